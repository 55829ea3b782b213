namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// Represents an multicast settings
    /// </summary>
    public class MulticastData
    {
        /// <summary>
        /// Gets or sets PortFrom
        /// </summary>
        public int PortFrom { get; set; }

        /// <summary>
        /// Gets or sets PortTo
        /// </summary>
        public int PortTo { get; set; }

        /// <summary>
        /// Gets or sets SourceIP
        /// </summary>
        public string SourceIP { get; set; }

        /// <summary>
        /// Gets or sets DestinationIP
        /// </summary>
        public string DestinationIP { get; set; }
    }
}
