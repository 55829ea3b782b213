namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for elements that can be either installed or uninstalled.
    /// </summary>
    public class UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether the package should only be uninstalled.
        /// </summary>
        public bool UninstallOnly { get; set; }
    }
}
