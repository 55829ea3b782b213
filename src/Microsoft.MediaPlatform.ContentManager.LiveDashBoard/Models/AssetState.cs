namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    /// <summary>
    /// The asset state.
    /// </summary>
    public enum AssetState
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
