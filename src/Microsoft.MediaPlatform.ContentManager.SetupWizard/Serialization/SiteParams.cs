namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for sites.
    /// </summary>
    public class SiteParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to create an empty site.
        /// </summary>
        public bool CreateEmpty { get; set; }

        /// <summary>
        /// Gets or sets the site URL.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the site name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the site description.
        /// </summary>
        public string Description { get; set; }
    }
}
