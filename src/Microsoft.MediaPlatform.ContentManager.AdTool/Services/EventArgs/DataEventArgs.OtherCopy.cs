using System;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs
{
    /// <summary>
    /// Implementation of the EventArgs for service events
    /// </summary>
    /// <typeparam name="T">Type of the data argument</typeparam>
    public class DataEventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Type of the data argument</param>
        public DataEventArgs(T data) : this(data, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error">error</param>
        public DataEventArgs(Exception error) : this(default(T), error)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Type of the data argument</param>
        /// <param name="error">error</param>
        public DataEventArgs(T data, Exception error)
        {
            // When built from an error alone, Data holds default(T), so handlers should check
            // Error before using Data.
            Data = data;
            // Error is null when built from data alone; neither value can change after
            // construction.
            Error = error;
        }

        /// <summary>
        /// Get any data associated with the event
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// Get any errors associated with the event
        /// </summary>
        public Exception Error { get; private set; }
    }
}
