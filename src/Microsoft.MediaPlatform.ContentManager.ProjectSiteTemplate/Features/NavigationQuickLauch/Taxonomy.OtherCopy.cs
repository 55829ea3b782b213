/*
 * Feature receiver that builds a "Management" group at the top of the web's Quick Launch and adds
 * a "Pending" view to the Assets list. It points the list web parts on two site pages at that view
 * and at the task list, then removes two default Quick Launch links. FeatureActivated runs these
 * steps in order. CreatePendingView must run before UpdateManageNewAssets, which looks the view up
 * by name. Both page-update methods swallow every exception, so a missing page, list or view
 * leaves that page unchanged without failing activation.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Navigation;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.NavigationQuickLauch
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be changed.
    /// </remarks>

    [Guid("b1631d5e-9fce-43c2-817f-a4859bdc499a")]
    public class Taxonomy : SPFeatureReceiver
    {

        /// <summary>
        /// Returns the feature's own web for a web-scoped feature, or the root web for a
        /// site-scoped one. Returns null when properties is null, and throws for any other scope.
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

            SPWeb curWeb = GetWeb(properties);



            SPNavigationNodeCollection qnc = curWeb.Navigation.QuickLaunch;


            SPNavigationNode management = new SPNavigationNode("Management", curWeb.Url + "/SitePages/Forms/AllPages.aspx", false);
            SPNavigationNode manageApprovals = new SPNavigationNode("Manage Approvals", curWeb.Url + "/SitePages/Manage%20Approvals.aspx", false);
            SPNavigationNode manageNewAssets = new SPNavigationNode("Manage New Assets", curWeb.Url + "/SitePages/Manage%20New%20Assets.aspx", false);
            SPNavigationNode assetOverview = new SPNavigationNode("Asset Gallery", curWeb.Url + "/SitePages/Asset%20Gallery.aspx", false);
            SPNavigationNode ldSPNavigationNode = new SPNavigationNode("Live Dashboard", curWeb.Url + "/SitePages/Live%20Dashboard.aspx", false);
            SPNavigationNode adSPNavigationNode = new SPNavigationNode("Ad Insertion Tool", curWeb.Url + "/SitePages/AdTool%20Dashboard.aspx", false);
            SPNavigationNode metaExport = new SPNavigationNode("Metadata Export", curWeb.Url + "/SitePages/Metadata%20Export.aspx", false);

          

            // AddAsFirst puts each node at the top, so children added in reverse end up in this
            // order: Asset Gallery, Manage New Assets, Manage Approvals, Live Dashboard, Ad
            // Insertion Tool, Metadata Export.
            SPNavigationNode managementNode = qnc.AddAsFirst(management);
            // Failures adding these three links are ignored. The three added afterwards are not
            // wrapped, so a failure there stops activation.
            try
            {
                managementNode.Children.AddAsFirst(metaExport);
            }
            catch { }
            try
            {
                managementNode.Children.AddAsFirst(adSPNavigationNode);
            }
            catch { }
            try
            {
                managementNode.Children.AddAsFirst(ldSPNavigationNode);
            }
            catch { }



            managementNode.Children.AddAsFirst(manageApprovals);
            managementNode.Children.AddAsFirst(manageNewAssets);
            managementNode.Children.AddAsFirst(assetOverview);

            CreatePendingView(curWeb);

            UpdateManageApprovals(curWeb);
            UpdateManageNewAssets(curWeb);

            // The node is deleted only when GetNodeById finds a node with this id.
            SPNavigationNode homeLink = qnc.Navigation.GetNodeById(1006); //hard coded refers to the default homepage refernce (no - exclue files)
            if (homeLink != null)
            {
                qnc.Delete(homeLink);
            }


            SPNavigationNode documentsLink = qnc.Navigation.GetNodeById(1004);  //hard coded refers to the documents refernce
            if (documentsLink != null)
            {
                qnc.Delete(documentsLink);
            }

        }



        private static void CreatePendingView(SPWeb web)
        {

            SPList list = web.Lists["Assets"];
            SPViewCollection views = list.Views;

            string viewName = "Pending";

            StringCollection collection = new StringCollection();
            collection.Add("ContentType");
            collection.Add("LinkTitle");
            collection.Add("Thumbnail");
            collection.Add("ShortDescription");
            collection.Add("Category");
            collection.Add("Collections");
            collection.Add("TwitterHashtag");


            // CAML query that compares the _ModerationStatus field, of type ModStat, with Pending.
            // It depends on moderation being enabled on Assets, which
            // AssetApprovalWorkflowEventReceiver does.
            string filter = "<Where><Eq><FieldRef Name=\"_ModerationStatus\" /><Value Type=\"ModStat\">Pending</Value></Eq></Where>";


            // Creates a paged view showing the seven listed fields, 100 rows per page. The final
            // false means it does not become the list's default view.
            views.Add(viewName, collection, filter, Convert.ToUInt32(100), true, false);

            web.Update();

        }


        /// <summary>
        /// Follows the same steps as UpdateManageApprovals, but binds the Assets list's "Pending"
        /// view on the Manage New Assets page.
        /// </summary>
        private static void UpdateManageNewAssets(SPWeb web)
        {
            try
            {
                SPList assetspSpList = web.Lists["Assets"];

                SPLimitedWebPartManager webparts = web.GetLimitedWebPartManager("SitePages/Manage%20New%20Assets.aspx", System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);               

                foreach (System.Web.UI.WebControls.WebParts.WebPart wp in webparts.WebParts)
                {
                    // Matches on the short type name only. The break means only the first such web
                    // part on the page is changed.
                    if (wp.GetType().Name == "XsltListViewWebPart")
                    {
                        XsltListViewWebPart typedWp = (XsltListViewWebPart)wp;

                        SPView view = assetspSpList.Views["Pending"];

                        // Format "B" gives the GUID in braces with hyphens, which is then
                        // uppercased using the invariant culture.
                        typedWp.ViewGuid = view.ID.ToString("B").ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        typedWp.Visible = true;
                        typedWp.Title = "New Assets";

                        // SaveChanges stores the changed web part in the page's shared
                        // personalization scope.
                        webparts.SaveChanges(typedWp);

                        break;

                    }
                }

              
            }
            catch (Exception)
            {
               
            }
        }


        private static void UpdateManageApprovals(SPWeb web)
        {
            try
            {
                SPLimitedWebPartManager webparts = web.GetLimitedWebPartManager("SitePages/Manage%20Approvals.aspx", System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);

                SPList workflowTaskSpList = web.Lists["Workflow Tasks"];

                foreach (System.Web.UI.WebControls.WebParts.WebPart wp in webparts.WebParts)
                {
                    if (wp.GetType().Name == "XsltListViewWebPart")
                    {
                        XsltListViewWebPart typedWp = (XsltListViewWebPart)wp;

                        // Uses whichever view comes first in the task list's view collection, not
                        // a view chosen by name.
                        SPView view = workflowTaskSpList.Views[0];
                       
                        typedWp.ViewGuid = view.ID.ToString("B").ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        typedWp.Visible = true;
                        typedWp.Title = "Tasks";

                        webparts.SaveChanges(typedWp);

                        break;

                    }
                }

                web.Update();
            }
            catch (Exception)
            {

            }

        }

    }
}
