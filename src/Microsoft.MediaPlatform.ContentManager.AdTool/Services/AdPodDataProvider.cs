using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Data Provider for Ad Pods from SharePoint.
    /// </summary>
    public class AdPodDataProvider : IAdPodDataProvider
    {
        #region Fields  

        /// <summary>
        /// Template to build AdPods xml query.
        /// </summary>
        private const string AdPodsQuery = "<View><Query><Where>{0}</Where></Query></View>";

        /// <summary>
        /// Template to build AdPods xml query.
        /// </summary>
        private const string AdPodsOr = "<Or><Eq><FieldRef Name='ID' /><Value Type='Counter'>{0}</Value></Eq>{1}</Or>";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdPodDataProvider"/> class.
        /// </summary>
        /// <param name="projectSiteUrl">The project site URL.</param>
        /// <param name="mmpcmSiteUrl">The MMPCM site URL.</param>
        public AdPodDataProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            ProjectSiteUrl = projectSiteUrl;
            MmpcmSiteUrl = mmpcmSiteUrl;
        } 

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the project site URL.
        /// </summary>
        /// <value>The project site URL.</value>
        public string ProjectSiteUrl { get; set; }

        /// <summary>
        /// Gets or sets the MMPCM site URL.
        /// </summary>
        /// <value>The MMPCM site URL.</value>
        public string MmpcmSiteUrl { get; set; }

        #endregion

        #region IAdPodDataProvider Members

        /// <summary>
        /// Gets the ad pods now.
        /// </summary>
        /// <param name="adpodIds">The adpod ids.</param>
        public List<AdPod> GetAdPodsNow(IEnumerable<int> adpodIds)
        {
            //Fetch adpods from SharePoint.
            ClientContext clientContext = new ClientContext(ProjectSiteUrl);
            // Loads the pods named by adpodIds from the AdPods list in one synchronous query.
            // ExecuteQuery blocks the calling thread.
            clientContext.Load(clientContext.Web);
            List list = clientContext.Web.Lists.GetByTitle("AdPods");
            CamlQuery query = new CamlQuery() { ViewXml = adpodIds.BuildDynamicQueryByIds() };
            ListItemCollection items = list.GetItems(query);
            clientContext.Load(list);
            clientContext.Load(items);
            clientContext.ExecuteQuery();
            List<AdPod> adpods = new List<AdPod>();
            // One provider serves every pod. After the loop, its CurrentAdPod is the last pod
            // built.
            AdProvider adProvider = new AdProvider(ProjectSiteUrl, MmpcmSiteUrl);
            // Server order decides which pod comes first and is therefore Selected. An empty
            // result returns an empty list.
            foreach (ListItem item in items)
            {
                //Build AdPods from SharePoint ListItem Data.
                AdPod adpod = new AdPod()
                {
                    Selected = item == items[0],
                    Id = (int)item["ID"],
                    Title = (string)item["Title"],
                    Ads = item["AdAssets"] != null ? ((FieldLookupValue[])item["AdAssets"]).GetIdsFromLookupValueCollection() : new List<int>(),
                    Guid = item["GUID"]
                };
                // Adds one synchronous query per pod, plus one per asset for its streaming URL, so
                // cost grows with pods times assets.
                adProvider.MakeAd(adpod);
                adpods.Add(adpod);
            }
            return adpods;
        } 

        #endregion
    }
}
