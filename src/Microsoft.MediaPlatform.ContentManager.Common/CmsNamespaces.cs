namespace Microsoft.MediaPlatform.ContentManager.Common
{
    using System.Xml.Linq;

    /// <summary>
    /// XML namespaces of the Content Manager.
    /// </summary>
    public static class CmsNamespaces
    {
        /// <summary>
        /// The cms namespace of the job properties the Content Manager sets in a Transform Manager job
        /// (cms:URLPattern, cms:AssetsManagementService).
        /// </summary>
        public static readonly XNamespace Cms = "urn:schemas-microsoft-com:mediaplatform:contentmanager:cms";
    }
}
