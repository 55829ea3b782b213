namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for the Ad Insertion package.
    /// </summary>
    public class AdInsertionParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to install the Ad Insertion dashboard.
        /// </summary>
        public bool InstallDashboard { get; set; }

        /// <summary>
        /// Gets or sets the Ad Tool Service parameters.
        /// </summary>
        public ServiceParams AdToolService { get; set; }
    }
}
