namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    /// <summary>
    /// This class holds an information about a sink
    /// </summary>
    public class Sink
    {
        /// <summary>
        /// Gets or sets The name of the sink.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the status of the sink.
        /// </summary>
        public string Status
        {
            // Free text rather than one of the state enums, so compare it as a string.
            get;
            set;
        }
    }
}
