namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for publishing points.
    /// </summary>
    public class PublishingPointsParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether the publishing points should only be uninstalled.
        /// </summary>
        public bool UninstallOnly { get; set; }
        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL of the service.
        /// </summary>
        public string Url { get; set; }
    }
}
