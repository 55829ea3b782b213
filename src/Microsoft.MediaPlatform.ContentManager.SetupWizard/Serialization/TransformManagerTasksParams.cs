namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of transform manager tasks parameters.
    /// </summary>
    public class TransformManagerTasksParams
    {
        /// <summary>
        /// Gets or sets the SharePoint settings.
        /// </summary>
        public SharePointParams SharePoint { get; set; }

        /// <summary>
        /// Gets or sets the encoder settings.
        /// </summary>
        public EncoderParams Encoder { get; set; }

        /// <summary>
        /// Gets or sets the origin settings.
        /// </summary>
        public OriginParams Origin { get; set; }
    }
}
