using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.SitePages
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("f8548805-1ffc-445a-98d7-90a1b77f89c0")]
    public class SitePagesEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Retrieves web object from the properties.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public static SPWeb GetWeb(SPFeatureReceiverProperties properties)
        {
            // Returns null for null properties; a site-scoped feature uses its root web; any other
            // scope throws SPException.
            SPWeb web = null;
            if (properties != null)
            {
                if (properties.Feature.Parent is SPWeb)
                {
                    web = (SPWeb)properties.Feature.Parent;
                }
                else if (properties.Feature.Parent is SPSite)
                {
                    web = ((SPSite)properties.Feature.Parent).RootWeb;
                }
                else
                {
                    throw new SPException("Unable to retrieve Web - this feature is not Site or Web-scoped.");
                }
            }
            return web;
        }
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            
            try
            {
                // Null properties lead to a null web here, which fails on the next line and is
                // rethrown as SPException.
                SPWeb site = GetWeb(properties);
                SPList defaultPageLibrary = site.Lists["Site Pages"];
                foreach (SPListItem li in defaultPageLibrary.Items)
                {
                    // Exact, case-sensitive comparison on the file name. Each match rewrites the
                    // welcome page, so with several, the last one in item order stays.
                    if (li.File.Name.Equals("Default.aspx"))
                    {
                        SPFolder root = site.RootFolder;
                        root.WelcomePage = li.Url;
                        root.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw new SPException("Unable to set the welcome page: " + ex.Message);
            }
        }
    }
}
