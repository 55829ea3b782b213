namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for RCE.
    /// </summary>
    public class RCEParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to install the dashboard.
        /// </summary>
        public bool Install { get; set; }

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
