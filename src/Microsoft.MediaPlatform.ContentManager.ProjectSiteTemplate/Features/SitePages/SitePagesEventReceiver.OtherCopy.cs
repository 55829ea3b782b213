using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.SitePages
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be changed.
    /// </remarks>

    [Guid("f8548805-1ffc-445a-98d7-90a1b77f89c0")]
    public class SitePagesEventReceiver : SPFeatureReceiver
    {

        /// <summary>
        /// Null properties return null; site scope maps to the root web, and any other scope
        /// throws.
        /// </summary>
        public static SPWeb GetWeb(SPFeatureReceiverProperties properties)
        {
            SPWeb site = null;
            if (properties != null)
            {
                if (properties.Feature.Parent is SPWeb)
                {
                    site = (SPWeb)properties.Feature.Parent;
                }

                else if (properties.Feature.Parent is SPSite)
                {
                    site = ((SPSite)properties.Feature.Parent).RootWeb;
                }

                else
                {
                    throw new SPException("Unable to retrieve Web - this feature is not Site or Web-scoped.");
                }
            }
            return site;
        }
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {

            try
            {

                SPWeb curWeb = GetWeb(properties);

                SPList pageLibrary = curWeb.Lists["Site Pages"];

                // Name match is ordinal and case-sensitive; every Default.aspx found sets the
                // welcome page, so the last one wins.
                foreach (SPListItem item in pageLibrary.Items)
                {

                    if (item.File.Name.Equals("Default.aspx"))
                    {

                        SPFolder root = curWeb.RootFolder;

                        //push it out to the webwelcome page property webroot
                        root.WelcomePage = item.Url;
                        // Persists the change; a missing Site Pages library or null web surfaces
                        // below as an SPException carrying only the original message.
                        root.Update();
                    }

                }
            }
            catch (Exception ex)
            {
                throw new SPException("Unable to set the welcome page: " + ex.Message);
            }

        }
    }
}
