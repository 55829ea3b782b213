using System;
using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Service which is responsible for logging. Can be used to notify subscribers when logs are available in a cross threaded capacity
    /// </summary>
    public class LoggerService : ILoggerService
    {
        #region ILoggerService Members
        /// <summary>
        /// --See <see cref="ILoggerService.LogReceived"/> for more details
        /// </summary>
        public event EventHandler<EventArgs.DataEventArgs<Logging.Log>> LogReceived;

        /// <summary>
        /// --See <see cref="ILoggerService.Log"/> for more details
        /// </summary>
        public void Log(Logging.Log log)
        {
            this.OnLogReceived(new EventArgs.DataEventArgs<Log>(log));
        }
        #endregion

        #region Events
        /// <summary>
        /// Raises the log received event
        /// </summary>
        /// <param name="e">event args</param>
        public void OnLogReceived(EventArgs.DataEventArgs<Log> e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave it null; the lambda captures this copy.
            EventHandler<EventArgs.DataEventArgs<Log>> handler = this.LogReceived;
            if (handler != null)
            {
                //Invoke the event on the UI thread
                System.Windows.Threading.Dispatcher dispatcher = System.Windows.Deployment.Current.Dispatcher;
                // BeginInvoke only queues the call, so Log returns before any handler runs. Sender
                // is always passed as null.
                dispatcher.BeginInvoke(() => handler(null, e));
            }
        }
        #endregion
    }
}
