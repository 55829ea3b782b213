/*
 * Loads the items of the "AdPods" SharePoint list on the project site whose IDs are requested,
 * turns each into an AdPod and has an AdProvider fill in its ads. All list data comes back in one
 * round trip to the server, after which each item is mapped in the order the list returned it.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Data provider service for AdPods.
    /// </summary>
    public class AdPodDataProvider : IAdPodDataProvider
    {
        const string AdPodsQuery = "<View><Query><Where>{0}</Where></Query></View>";

        /// <summary>
        /// {0} takes one ID and {1} takes the rest of the condition, so nesting this template
        /// chains several ID matches under Or.
        /// </summary>
        const string AdPodsOr = "<Or><Eq><FieldRef Name='ID' /><Value Type='Counter'>{0}</Value></Eq>{1}</Or>";

        /// <summary>
        /// ProjectSiteUrl
        /// </summary>
        private string projectSiteUrl;

        /// <summary>
        /// The MMPCM site URL.
        /// </summary>
        private string mmpcmSiteUrl;


        /// <summary>
        /// Constructor
        /// </summary>
        public AdPodDataProvider(string projectSiteUrl,string mmpcmSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
            this.MmpcmSiteUrl = mmpcmSiteUrl;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the SiteUrl.
        /// </summary>
        public string ProjectSiteUrl { set { this.projectSiteUrl = value; } get { return projectSiteUrl; } }

        /// <summary>
        /// Gets or sets the MMPCM SiteUrl.
        /// </summary>
        public string MmpcmSiteUrl { set { this.mmpcmSiteUrl = value; } get { return mmpcmSiteUrl; } }
        #endregion

        /// <summary>
        /// Gets the ad pods.
        /// </summary>
        /// <param name="adpodIds">The IDS.</param>
        public List<AdPod> GetAdPodsNow(IEnumerable<int> adpodIds)
        {
            var context = new ClientContext(ProjectSiteUrl);
            context.Load(context.Web);
            var webSite = context.Web;
            var adPodsList = webSite.Lists.GetByTitle("AdPods");
            // The CAML view XML is built from the requested IDs by an extension method.
            var camlQuery = new CamlQuery { ViewXml = adpodIds.BuildDynamicQueryByIds() };
            var adPodsListItems = adPodsList.GetItems(camlQuery);
            context.Load(adPodsList);
            context.Load(adPodsListItems);
            // Each Load call above only queues work; the items are not filled until this single
            // ExecuteQuery sends the batch.
            context.ExecuteQuery();

            var results = new List<AdPod>();
            var adProvider = new AdProvider(ProjectSiteUrl,MmpcmSiteUrl);

            foreach (var adPodListItem in adPodsListItems)
            {
                // AdAssets is a multi-value lookup field; it reads as null when the pod has no
                // assets, which gives an empty ad ID list.
                var adLists = (FieldLookupValue[])adPodListItem["AdAssets"];
                var adPod = new AdPod
                {
                    Selected = adPodListItem == adPodsListItems[0],
                    Id = (int)adPodListItem["ID"],
                    Title = (string)adPodListItem["Title"],
                    Ads = adLists != null ? adLists.GetIdsFromLookupValueCollection() : new List<int>(),
                    Guid = adPodListItem["GUID"]
                };

                // MakeAd runs once per pod, using both site URLs passed to this provider.
                adProvider.MakeAd(adPod);
                results.Add(adPod);
            }

            return results;
        }
    }
}
