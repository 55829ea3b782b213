namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    /// <summary>
    /// Specifies the command to be executed for a publishing point
    /// </summary>
    internal enum PublishingPointCommands
    {
        /// <summary>
        /// Start the publishing point.
        /// </summary>
        Start,

        /// <summary>
        /// Stop the publishing point.
        /// </summary>
        Stop,

        /// <summary>
        /// Shut down the publishing point.
        /// </summary>
        Shutdown,

        /// <summary>
        /// Gets the input streams of the publishing point.
        /// </summary>
        GetInputStreams,

        /// <summary>
        /// Gets the output streams of the publishing point.
        /// </summary>
        GetOutputStreams
    }
}
