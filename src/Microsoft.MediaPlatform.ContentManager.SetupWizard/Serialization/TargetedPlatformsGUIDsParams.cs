namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for targeted platforms GUIDs.
    /// </summary>
    public class TargetedPlatformsGUIDsParams
    {
        /// <summary>
        /// Gets or sets the smooth streaming platform GUID.
        /// </summary>
        public string SmoothStreaming { get; set; }

        /// <summary>
        /// Gets or sets the location of the file that contains the targeted platforms GUIDs.
        /// </summary>
        public string File { get; set; }
    }
}
