namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// This class is a Data object that encapsulate the O2I 'Ad' object.
    /// </summary>
    public class AdData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the url of the ad.
        /// </summary>
        /// <value>The url.</value>
        public string Url
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the duration of the ad.
        /// </summary>
        /// <value>The duration.</value>
        public ulong Duration
        {
            // Duration is unsigned, so it can never hold a negative value.
            get;
            set;
        }
        #endregion
    }
}
