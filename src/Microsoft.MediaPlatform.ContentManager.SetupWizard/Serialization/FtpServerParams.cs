using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for an FTP server.
    /// </summary>
    public class FtpServerParams
    {
        /// <summary>
        /// Gets or sets the FTP server address.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Not a URI.")]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the FTP server username.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the FTP server password.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "The property has a getter.")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "The problem is not in this method")]
        public XmlCDataSection Password { get; set; }
    }
}
