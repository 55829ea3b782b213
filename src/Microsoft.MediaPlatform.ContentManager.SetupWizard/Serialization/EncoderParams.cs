namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for an encoder.
    /// </summary>
    public class EncoderParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to configure the encoder.
        /// </summary>
        public bool Configure { get; set; }

        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the location of the temp folder.
        /// </summary>
        public string Temp { get; set; }

        /// <summary>
        /// Gets or sets the Targeted Platform GUIDs parameters.
        /// </summary>
        public TargetedPlatformsGUIDsParams TargetedPlatformsGUIDs { get; set; }

        /// <summary>
        /// Gets or sets the watch folder parameters.
        /// </summary>
        public WatchFoldersParams WatchFolders { get; set; }

        /// <summary>
        /// Gets or sets the RCE parameters.
        /// </summary>
        public RCEWatchFolderParams RCE { get; set; }      
    }
}
