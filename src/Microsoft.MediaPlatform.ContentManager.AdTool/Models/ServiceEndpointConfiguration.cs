using System.Net.Browser;


namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// The service endpoint configuration (For MMPLCM and Ad insertion).
    /// </summary>
    public class ServiceEndpointConfiguration
    {
        /// <summary>
        /// The ad insertion service endpoint.
        /// </summary>
        private string adInsertionServiceEndPoint;

        /// <summary>
        /// The live streaming service endpoint.
        /// </summary>
        private string liveStreamingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceEndpointConfiguration" /> class.
        /// </summary>
        public ServiceEndpointConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceEndpointConfiguration" /> class.
        /// </summary>
        /// <param name="adinsertionServiceEndPoint">The adinsertion service end point.</param>
        /// <param name="liveStreamingService">The live streaming service.</param>
        public ServiceEndpointConfiguration(string adinsertionServiceEndPoint, string liveStreamingService)
        {
            // Both values are stored exactly as given. Nothing checks them for null, empty or URI
            // format, so callers must validate them before building requests. The parameterless
            // constructor leaves both null.
            this.AdInsertionServiceEndPoint = adinsertionServiceEndPoint;
            // The two setters are independent plain assignments, so the order of these two lines
            // has no effect.
            this.LiveStreamingService = liveStreamingService;
        }

        /// <summary>
        /// Gets or sets the ad insertion service end point.
        /// </summary>
        /// <value>
        /// The ad insertion service end point.
        /// </value>
        public string AdInsertionServiceEndPoint { get { return this.adInsertionServiceEndPoint; } set { this.adInsertionServiceEndPoint = value; } }

        /// <summary>
        /// Gets or sets the live streaming service.
        /// </summary>
        /// <value>
        /// The live streaming service.
        /// </value>
        public string LiveStreamingService { get { return this.liveStreamingService; } set { this.liveStreamingService = value; } }
    }
}
