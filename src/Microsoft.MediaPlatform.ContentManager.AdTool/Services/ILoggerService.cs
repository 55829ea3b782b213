/*
 * Logging contract: a Log method that takes an entry, and a LogReceived event that delivers Log
 * entries wrapped in DataEventArgs.
 */
using System;
using System.Windows;
using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    public interface ILoggerService
    {
        event EventHandler<DataEventArgs<Log>> LogReceived;
        void Log(Log log);
    }
}
