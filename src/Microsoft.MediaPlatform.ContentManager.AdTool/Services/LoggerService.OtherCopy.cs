/*
 * Publishes log entries to subscribers: Log wraps the entry in DataEventArgs, and OnLogReceived
 * raises LogReceived through the application dispatcher with a null sender.
 */
using System;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;
using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    public class LoggerService : ILoggerService
    {
        public event EventHandler<DataEventArgs<Log>> LogReceived;

        public void Log(Log log)
        {
            //Raise event to send log to consumer
            OnLogReceived(new DataEventArgs<Log>(log));
        }

        public void OnLogReceived(DataEventArgs<Log> e)
        {
            var handler = this.LogReceived;
            if (handler != null)
            {
                // BeginInvoke queues the handler on the UI dispatcher and returns at once, so
                // handlers run later on the UI thread rather than inside the Log call.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => handler(null, e));
            }
        }
    }
}
