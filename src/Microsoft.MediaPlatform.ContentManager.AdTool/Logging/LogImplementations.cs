using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Logging
{
    /// <summary>
    /// A base class for the log isn't required in this project but
    /// it has a defined structure so it can be extended at a later date
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public Log()
        {
            // Local time taken once at construction, so it marks when this object was built, not
            // when a handler later sees it.
            this.Timestamp = DateTime.Now;
        }

        /// <summary>
        /// Gets or sets the message for the log
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets the timestamp for when the log was created
        /// </summary>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Returns the message that should be logged
        /// </summary>
        /// <returns></returns>
        public virtual string GetMessageToLog()
        {
            return this.Message;
        }

    }

    /// <summary>
    /// Log with details relating to an exception
    /// </summary>
    public class ExceptionLog : Log
    {
        /// <summary>
        /// Gets or sets the exception that was raised
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Returns the message that should be logged
        /// </summary>
        /// <returns></returns>
        public override string GetMessageToLog()
        {
            StringBuilder builder = new StringBuilder();
            // Exception must be set before this is called, because its members are read without a
            // null check. Invariant culture keeps the layout the same whatever the current culture
            // is.
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "Exception: {0}{1}", this.Exception.Message, Environment.NewLine);
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "Stack Trace: {0}", this.Exception.StackTrace);
            // Only one level of inner exception is written; deeper inner exceptions are left out.
            if (this.Exception.InnerException != null)
            {
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}Inner Exception: {1}{2}", Environment.NewLine, this.Exception.InnerException.Message, Environment.NewLine);
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "Inner Stack Trace: {0}", this.Exception.InnerException.StackTrace);
            }

            return builder.ToString();
        }
    }
}
