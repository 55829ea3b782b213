using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Logger service interface for LiveDashboard
    /// </summary>
    public interface ILoggerService
    {
        /// <summary>
        /// Occurs when a log is received.
        /// </summary>
        event EventHandler<DataEventArgs<Log>> LogReceived;

        /// <summary>
        /// Log a event.
        /// </summary>
        /// <param name="log">The log's information.</param>
        void Log(Log log);
    }
}
