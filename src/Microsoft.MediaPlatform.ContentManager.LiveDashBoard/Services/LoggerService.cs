using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Provides logging capabilities.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        #region ILoggerService Members

        /// <summary>
        /// Occurs when [log received].
        /// </summary>
        public event EventHandler<DataEventArgs<Log>> LogReceived;

        /// <summary>
        /// Logs the specified log.
        /// </summary>
        /// <param name="log">The log.</param>
        public void Log(ContentManager.LiveDashBoard.Logging.Log log)
        {
            // A null log is not rejected; it reaches handlers as null Data.
            this.OnLogReceived(new DataEventArgs<Log>(log));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="E:LogReceived"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> instance containing the event data.</param>
        public void OnLogReceived(DataEventArgs<Log> e)
        {
            var handler = this.LogReceived;

            if (handler != null)
            {
                // Handlers run later on the UI dispatcher, not inside Log, and the sender is null
                // rather than this service. Only handlers subscribed at this moment are called.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => handler(null, e));
            }
        }
        #endregion
    }
}
