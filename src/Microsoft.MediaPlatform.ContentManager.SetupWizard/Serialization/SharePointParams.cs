namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for SharePoint.
    /// </summary>
    public class SharePointParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to install the asset service.
        /// </summary>
        public bool InstallAssetService { get; set; }
    }
}
