namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for an origin.
    /// </summary>
    public class OriginParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to create the hosting folder.
        /// </summary>
        public bool CreateHostingFolder { get; set; }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        public string HostName { get; set; }
       
        /// <summary>
        /// Gets or sets the URL prefix.
        /// </summary>
        public string UrlPrefix { get; set; }

        /// <summary>
        /// Gets or sets the hosting folder.
        /// </summary>
        public string HostingFolder { get; set; }
    }
}
