namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// Represents an ServiceEndpointConfiguration
    /// </summary>
    public class ServiceEndpointConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the ServiceEndpointConfiguration class.
        /// </summary>
        public ServiceEndpointConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceEndpointConfiguration class.
        /// </summary>
        /// <param name="adinsertionServiceEndPoint">adinsertionServiceEndPoint</param>
        /// <param name="liveStreamingService">liveStreamingService</param>
        public ServiceEndpointConfiguration(string adinsertionServiceEndPoint, string liveStreamingService)
        {
            // Both values are kept as passed, without validation, so null or empty strings are
            // accepted. The parameterless constructor instead leaves both properties null until
            // they are assigned.
            this.AdInsertionServiceEndPoint = adinsertionServiceEndPoint;
            this.LiveStreamingService = liveStreamingService;
        }

        /// <summary>
        /// Gets or sets AdInsertionServiceEndPoint
        /// </summary>
        public string AdInsertionServiceEndPoint { get; set; }

        /// <summary>
        /// Gets or sets LiveStreamingService
        /// </summary>
        public string LiveStreamingService { get; set; }
    }
}
