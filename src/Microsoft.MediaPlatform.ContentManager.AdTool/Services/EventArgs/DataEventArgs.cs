namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs
{
    using System;

    /// <summary>
    /// Generic event arguments class
    /// </summary>
    /// <typeparam name="T">the type</typeparam>
    public class DataEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DataEventArgs( T data )
            : this( data, null ) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public DataEventArgs( Exception error )
            : this( default( T ), error )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="error">The error.</param>
        public DataEventArgs( T data, Exception error )
        {
            // Both values may be set at once. The single-argument constructors leave the other one
            // as null or default(T).
            this.Data = data;
            // When built from an error alone, Data is default(T), so handlers should test Error
            // before reading Data. A value-type T gives zero, not null.
            this.Error = error;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The contained data.</value>
        public T Data { get; private set; }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The contained error.</value>
        public Exception Error { get; private set; }
    }
}
