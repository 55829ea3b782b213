namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Specifies the state of the publishing point input stream.
    /// </summary>
    public enum InputStreamState
    {
        /// <summary>
        /// The input stream is disconnected from the publishing point and is not attempting to reconnect yet.
        /// </summary>
        Idle,

        /// <summary>
        /// The input stream is connected to the publishing point and is ready for use.
        /// </summary>
        Started,

        /// <summary>
        /// Publishing point shutdown in progress.
        /// </summary>
        Stopped
    }
}
