namespace Microsoft.MediaPlatform.ContentManager.AdTool.Logging
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Represents a log entry that contains an exception.
    /// </summary>
    public class ExceptionLog : Log
    {
        #region Properties

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        public Exception Exception 
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message to log.
        /// </summary>
        /// <returns>The message string.</returns>
        public override string GetMessageToLog()
        {
            StringBuilder builder = new StringBuilder();
            // The message and stack trace are separated by a newline, but nothing follows the
            // stack trace, so the inner section must begin with its own newline.
            builder.AppendFormat(CultureInfo.InvariantCulture, "Exception: {0}{1}", this.Exception.Message, Environment.NewLine);
            builder.AppendFormat(CultureInfo.InvariantCulture, "Stack Trace: {0}", this.Exception.StackTrace);

            // Only the first inner exception is written; deeper levels of nesting are not walked.
            if (this.Exception.InnerException != null)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}Inner Exception: {1}{2}", Environment.NewLine, this.Exception.InnerException.Message, Environment.NewLine);
                builder.AppendFormat(CultureInfo.InvariantCulture, "Inner Stack Trace: {0}", this.Exception.InnerException.StackTrace);
            }

            return builder.ToString();
        }

        #endregion
    }
}
