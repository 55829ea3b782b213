namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Specifies the state of the streaming publishing point.
    /// </summary>
    public enum PublishingPointState
    {
        /// <summary>
        /// The publishing point is stopped and may be in the process of attempting to establish its ingest connections.
        /// </summary>
        Idle,

        /// <summary>
        /// The publishing point is in the process of starting.
        /// </summary>
        Starting,

        /// <summary>
        /// The publishing point has started and is accepting incoming requests.
        /// </summary>
        Started,

        /// <summary>
        /// The publishing point is in the process of stopping and has already stopped accepting incoming requests.
        /// </summary>
        Stopping,

        /// <summary>
        /// The publishing point is stopped and is no longer accepting incoming requests.
        /// </summary>
        Stopped,

        /// <summary>
        /// The publishing point is in the process of shutting down and has already stopped accepting incoming requests.
        /// </summary>
        ShuttingDown,

        /// <summary>
        /// The publishing point has encountered an error which it failed to recover from and has shut down, most likely on its own.
        /// </summary>
        Error,

        /// <summary>
        /// The publishing point is not running.
        /// </summary>
        Unknown
    }
}
