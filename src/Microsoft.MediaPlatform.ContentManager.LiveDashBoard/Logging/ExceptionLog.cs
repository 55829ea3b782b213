/*
 * Formats an exception for logging as text: the outer exception's message and stack trace, then
 * the message and stack trace of its direct inner exception when one is present.
 */
using System;
using System.Globalization;
using System.Text;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging
{
    /// <summary>
    /// Class that defines logging fields for exceptions.
    /// </summary>
    public class ExceptionLog : Log
    {
        #region Properties

        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message to log.
        /// </summary>
        public override string GetMessageToLog()
        {
            var builder = new StringBuilder();
            // Exception must be set before this is called, or reading its Message throws.
            builder.AppendFormat(CultureInfo.InvariantCulture, "Exception: {0}{1}", this.Exception.Message, System.Environment.NewLine);
            builder.AppendFormat(CultureInfo.InvariantCulture, "Stack Trace: {0}", this.Exception.StackTrace);
            // Only one level of inner exception is written; anything nested deeper is left out.
            if (this.Exception.InnerException != null)
            {
                // The leading newline is needed because the outer stack trace was appended without
                // one.
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}Inner Exception: {1}{2}", System.Environment.NewLine, this.Exception.InnerException.Message, System.Environment.NewLine);
                builder.AppendFormat(CultureInfo.InvariantCulture, "Inner Stack Trace: {0}", this.Exception.InnerException.StackTrace);
            }

            return builder.ToString();
        }
        #endregion
    }
}
