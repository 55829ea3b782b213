/*
 * When the feature is activated, builds a Management group at the top of the web's Quick Launch.
 * It then adds a Pending view to the Assets list and points the list view web parts on the Manage
 * Approvals and Manage New Assets pages at the task list and at that view. Finally it removes two
 * Quick Launch nodes, selected by ID. GetWeb resolves the web for either a web-scoped or a
 * site-scoped feature. CreatePendingView has to run before UpdateManageNewAssets, because the
 * latter looks the view up by name.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.NavigationQuickLauch
{

    [Guid("b1631d5e-9fce-43c2-817f-a4859bdc499a")]
    public class Taxonomy : SPFeatureReceiver
    {
        /// <summary>
        /// Retrieves web object from the properties.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public static SPWeb GetWeb(SPFeatureReceiverProperties properties)
        {
            // Stays null when properties is null. A web-scoped feature yields its own web, a
            // site-scoped feature yields its root web, and any other scope throws SPException.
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
        /// <summary>
        /// Adds the management nodes to the quick launch and sets up the management pages.
        /// </summary>
        /// <param name="properties">The properties from SharePoint.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // properties must not be null here, because GetWeb would then return null and the
            // Navigation access below would fail.
            SPWeb site = GetWeb(properties);

            SPNavigationNodeCollection quickLaunchNodes = site.Navigation.QuickLaunch;

            // Each URL is absolute: the web URL followed by the page path, with spaces in page
            // names written as %20. The false argument marks each node as not external.
            SPNavigationNode management = new SPNavigationNode("Management", site.Url + "/SitePages/Forms/AllPages.aspx", false);
            SPNavigationNode manageApprovals = new SPNavigationNode("Manage Approvals", site.Url + "/SitePages/Manage%20Approvals.aspx", false);
            SPNavigationNode manageNewAssets = new SPNavigationNode("Manage New Assets", site.Url + "/SitePages/Manage%20New%20Assets.aspx", false);
            SPNavigationNode assetGallery = new SPNavigationNode("Asset Gallery", site.Url + "/SitePages/Asset%20Gallery.aspx", false);

            SPNavigationNode liveDashboard = new SPNavigationNode("Live Dashboard", site.Url + "/SitePages/Live%20Dashboard.aspx", false);
            SPNavigationNode adInsertionTool = new SPNavigationNode("Ad Insertion Tool", site.Url + "/SitePages/AdTool%20Dashboard.aspx", false);
            SPNavigationNode metadataExport = new SPNavigationNode("Metadata Export", site.Url + "/SitePages/Metadata%20Export.aspx", false);


            // The node returned by AddAsFirst is the one now stored in the collection. Children
            // must be added through this returned node, which is why it is reassigned.
            management = quickLaunchNodes.AddAsFirst(management);
            // Each AddAsFirst puts its child at the top, so children added later come first. The
            // final order is Asset Gallery, Manage New Assets, Manage Approvals, Live Dashboard,
            // Ad Insertion Tool, Metadata Export. Failures for the first three children are
            // ignored, and a failing child is simply left out.
            try
            {
                management.Children.AddAsFirst(metadataExport);
            }
            catch { }
            try
            {
                management.Children.AddAsFirst(adInsertionTool);
            }
            catch { }
            try
            {
                management.Children.AddAsFirst(liveDashboard);
            }
            catch { }       
            management.Children.AddAsFirst(manageApprovals);
            management.Children.AddAsFirst(manageNewAssets);
            management.Children.AddAsFirst(assetGallery);

            // The order matters: the Pending view must exist before UpdateManageNewAssets looks it
            // up by name.
            CreatePendingView(site);
            UpdateManageApprovals(site);
            UpdateManageNewAssets(site);

            // The nodes with these IDs are deleted only when GetNodeById finds them; when a node
            // is absent, that step is skipped.
            SPNavigationNode homeNode = quickLaunchNodes.Navigation.GetNodeById(1006);
            if (homeNode != null)
            {
                quickLaunchNodes.Delete(homeNode);
            }

            SPNavigationNode documentsNode = quickLaunchNodes.Navigation.GetNodeById(1004);
            if (documentsNode != null)
            {
                quickLaunchNodes.Delete(documentsNode);
            }


               
        }

        /// <summary>
        /// Create Moderated Asset View
        /// </summary>
        /// <param name="web"></param>
        private static void CreatePendingView(SPWeb web)
        {
            // Adds a paged view named Pending with seven fields and 100 rows per page, without
            // making it the default view.
            SPList assetsList = web.Lists["Assets"];
            SPViewCollection spviews = assetsList.Views;
            string viewName = "Pending";
            StringCollection fields = new StringCollection();
            fields.Add("ContentType");
            fields.Add("LinkTitle");
            fields.Add("Thumbnail");
            fields.Add("ShortDescription");
            fields.Add("Category");
            fields.Add("Collections");
            fields.Add("TwitterHashtag");
            // This CAML filter keeps only items whose _ModerationStatus is Pending. It depends on
            // moderation being enabled on Assets, which the approval workflow receiver does.
            string query = "<Where><Eq><FieldRef Name=\"_ModerationStatus\" /><Value Type=\"ModStat\">Pending</Value></Eq></Where>";
            uint rowLimit = 100;
            bool isPaged = true;
            bool makeDefault = false;
            spviews.Add(viewName, fields, query, rowLimit, isPaged, makeDefault);
            web.Update();
        }


        /// <summary>
        /// Update Moderated Asset View
        /// </summary>
        /// <param name="web"></param>
        private static void UpdateManageNewAssets(SPWeb web)
        {

            // Any exception, such as a missing page, list, view or web part, is swallowed, so
            // activation carries on with the web part unchanged.
            try
            {
                SPList assetsQueue = web.Lists["Assets"];
                SPLimitedWebPartManager manager = web.GetLimitedWebPartManager("SitePages/Manage%20New%20Assets.aspx", System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);
                foreach (System.Web.UI.WebControls.WebParts.WebPart webPart in manager.WebParts)
                {
                    // Web parts are matched by runtime type name, and the break means only the
                    // first XsltListViewWebPart on the page is changed.
                    if (webPart.GetType().Name == "XsltListViewWebPart")
                    {
                        XsltListViewWebPart newAssetsWebPart = (XsltListViewWebPart)webPart;
                        SPView newView = assetsQueue.Views["Pending"];
                        // The view ID is written in braced "B" format and in invariant upper case.
                        newAssetsWebPart.ViewGuid = newView.ID.ToString("B").ToUpper(CultureInfo.InvariantCulture);
                        newAssetsWebPart.Visible = true;
                        newAssetsWebPart.Title = "New Assets";
                        // SaveChanges stores the changed web part in the page's shared
                        // personalization scope.
                        manager.SaveChanges(newAssetsWebPart);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Get away with our life
            }
        }

        /// <summary>
        /// Update Task View
        /// </summary>
        /// <param name="web"></param>
        private static void UpdateManageApprovals(SPWeb web)
        {
            // Exceptions are swallowed here too, so a missing page or task list leaves the Manage
            // Approvals page unchanged.
            try
            {
                SPLimitedWebPartManager manager = web.GetLimitedWebPartManager("SitePages/Manage%20Approvals.aspx", System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);
                SPList tasksQueue = web.Lists["Workflow Tasks"];
                foreach (System.Web.UI.WebControls.WebParts.WebPart webPart in manager.WebParts)
                {
                    
                    if (webPart.GetType().Name == "XsltListViewWebPart")
                    {
                        XsltListViewWebPart tasksWebPart = (XsltListViewWebPart)webPart;
                        // The first view of Workflow Tasks is chosen by position, not by name.
                        SPView taskView = tasksQueue.Views[0];
                        tasksWebPart.ViewGuid = taskView.ID.ToString("B").ToUpper(CultureInfo.InvariantCulture);
                        tasksWebPart.Visible = true;
                        tasksWebPart.Title = "Tasks";
                        manager.SaveChanges(tasksWebPart);
                        break;
                    }
                }
                web.Update();
            }
            catch (Exception)
            {
                // Get away with our life
            }
        }
    }
}
