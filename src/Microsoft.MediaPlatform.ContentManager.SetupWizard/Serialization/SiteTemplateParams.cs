namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for a site template.
    /// </summary>
    public class SiteTemplateParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets the root site parameters.
        /// </summary>
        public SiteParams RootSite { get; set; }

        /// <summary>
        /// Gets or sets the project site parameters.
        /// </summary>
        public SiteParams ProjectSite { get; set; }

        /// <summary>
        /// Gets or sets the conference site parameters.
        /// </summary>
        public SiteParams ConferenceSite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the installer can overwrite and existing site.
        /// </summary>
        public bool Overwrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to install the conference site.
        /// </summary>
        public bool InstallConferenceSite { get; set; }
    }
}
