using System;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging
{
    /// <summary>
    /// Class that defines logging fields.
    /// </summary>
    public class Log
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging.Log"/> class.
        /// </summary>
        public Log()
        {
            // Local time taken when the entry is created, not when it is written; only the
            // constructor sets it.
            this.Timestamp = DateTime.Now;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Gets the message to log.
        /// </summary>
        public virtual string GetMessageToLog()
        {
            // Returns Message unchanged, so this is null if Message was never set.
            return this.Message;
        }
        #endregion
    }
}
