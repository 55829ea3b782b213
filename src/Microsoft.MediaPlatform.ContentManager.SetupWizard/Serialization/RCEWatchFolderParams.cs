namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for RCE watch folders.
    /// </summary>
    public class RCEWatchFolderParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to set the magic folder to RCE.
        /// </summary>
        public bool SetMagicFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to unset the magic folder to RCE.
        /// </summary>
        public bool UnsetMagicFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to create the RCE folder.
        /// </summary>
        public bool CreateFolder { get; set; }
    }
}
