using System;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs
{
    /// <summary>
    /// Provides generic data event args.
    /// </summary>
    /// <typeparam name="T">Type of the data.</typeparam>
    public class DataEventArgs<T> : System.EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DataEventArgs(T data)
            : this(data, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public DataEventArgs(Exception error)
            : this(default(T), error)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="error">The error.</param>
        public DataEventArgs(T data, Exception error)
        {
            // The single-argument constructors leave the other value null or default, so an
            // instance normally carries either Data or Error. When T is Exception, new
            // DataEventArgs<Exception>(ex) chooses the error constructor, because a non-generic
            // parameter wins the overload tie, and sets Error, not Data.
            this.Data = data;
            this.Error = error;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public T Data { get; private set; }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The error.</value>
        public Exception Error { get; private set; }

        #endregion
    }
}
