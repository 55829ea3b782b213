using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of package settings.
    /// </summary>
    public class PackageSettings : UninstallableParams
    {

        /// <summary>
        /// Gets or sets a value indicating whether to enable debug mode.
        /// </summary>
        public bool Debug { get; set; }


        /// <summary>
        /// Gets or sets the domain name.
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "The property has a getter.")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "The problem is not in this method")]
        public XmlCDataSection Password { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        public string Username { get; set; }
       
        /// <summary>
        /// Gets or sets a value indicating whether to edit the host file.
        /// </summary>
        public bool EditHostFile { get; set; }

        /// <summary>
        /// Gets or sets the Web Application parameters.
        /// </summary>
        public SiteCollectionParams WebApplication { get; set; }

        /// <summary>
        /// Gets or sets the site collection parameters.
        /// </summary>
        public SiteCollectionParams SiteCollection { get; set; }

        /// <summary>
        /// Gets or sets the installer parameters.
        /// </summary>
        public InstallerParams Installer { get; set; }

        /// <summary>
        /// Gets or sets the feature ids.
        /// </summary>
        public FeatureIdsParams FeatureIds { get; set; }

        /// <summary>
        /// Gets or sets the SharePoint WSPs.
        /// </summary>
        public SharePointWSPsParams SharePointWSPs { get; set; }
    }
}
