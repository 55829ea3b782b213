namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    /// <summary>
    /// The asset MediaType
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Not available
        /// </summary>
        NotAvailable = 0,

        /// <summary>
        /// Live
        /// </summary>
        Live,

        /// <summary>
        /// VOD
        /// </summary>
        VOD,
    }
}
