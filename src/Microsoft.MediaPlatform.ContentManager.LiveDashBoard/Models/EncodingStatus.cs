namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    /// <summary>
    /// The asset encoding status
    /// </summary>
    public enum EncodingStatus
    {
        /// <summary>
        /// Not Started
        /// </summary>
        NotStarted = 0,
        
        /// <summary>
        /// Starting
        /// </summary>
        Starting,

        /// <summary>
        /// Started
        /// </summary>
        Started,

        /// <summary>
        /// OnAir
        /// </summary>
        OnAir,

        /// <summary>
        /// Offair
        /// </summary>
        OffAir,

        /// <summary>
        /// Stopping
        /// </summary>
        Stopping,

        /// <summary>
        /// Stopped
        /// </summary>
        Stopped,
    }
}
