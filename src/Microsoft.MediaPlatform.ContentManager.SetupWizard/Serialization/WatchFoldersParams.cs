namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for watch folders.
    /// </summary>
    public class WatchFoldersParams
    {
        /// <summary>
        /// Gets or sets the location of the file watch folders.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Gets or sets the location of the http watch folders.
        /// </summary>
        public string Hosting { get; set; }

        /// <summary>
        /// Gets or sets the location of the RCE watch folders.
        /// </summary>
        public string RCE { get; set; }
    }
}
