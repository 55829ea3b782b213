using System.Diagnostics.CodeAnalysis;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for a site collection.
    /// </summary>
    public class SiteCollectionParams

    {
        /// <summary>
        /// Gets or sets the site URL.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Not a URI.")]
        public string Url { get; set; }
    }
}
