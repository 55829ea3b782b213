namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Specifies the state of the program
    /// </summary>
    public enum State
    {
        /// <summary>
        /// The program is in the disabled state.
        /// </summary>
        Disabled,
        /// <summary>
        /// The program is in the started state.
        /// </summary>
        Started,
        /// <summary>
        /// The program is in the stopped state.
        /// </summary>
        Stopped,
        /// <summary>
        /// Program is not running.
        /// </summary>
        Unknown,
    }
}
