namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Browser;
    using System.Xml.Linq;

    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
    using Microsoft.SharePoint.Client;

    /// <summary>
    /// Builds the ad pod XML sent for insertion from the pod's items in the SharePoint Assets list.
    /// </summary>
    public class AdProvider : IAdProvider
    {
        /// <summary>
        /// The pod.
        /// </summary>
        private const string AdPodTag = "<AdPod Name=\"{0}\" ID=\"{1}\" Duration=\"{2}\">{3}</AdPod>";

        /// <summary>
        /// The ad.
        /// </summary>
        private const string AdTag = "<Ad Duration=\"{0}\"><![CDATA[ {1} ]]></Ad>";

        /// <summary>
        /// The current AdPod.
        /// </summary>
        private AdPod currentAdPod;

        /// <summary>
        /// The project site URL.
        /// </summary>
        private string projectSiteUrl;

        /// <summary>
        /// MMPCM site url.
        /// </summary>
        private string mmpcmSiteUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdProvider"/> class.
        /// </summary>
        /// <param name="projectSiteUrl">
        /// The project Site Url.
        /// </param>
        /// <param name="mmpcmSiteUrl">
        /// The MMPCM Site Url.
        /// </param>
        public AdProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
            this.MmpcmSiteUrl = mmpcmSiteUrl;
        }

        /// <summary>
        /// Gets or sets CurrentAdPod.
        /// </summary>
        public AdPod CurrentAdPod
        {
            get
            {
                return this.currentAdPod;
            }

            set
            {
                this.currentAdPod = value;
            }
        }

        /// <summary>
        /// Gets or sets the project site Url.
        /// </summary>
        public string ProjectSiteUrl
        {
            get
            {
                return this.projectSiteUrl;
            }

            set
            {
                this.projectSiteUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the MMPCM site URL.
        /// </summary>
        public string MmpcmSiteUrl
        {
            get
            {
                return this.mmpcmSiteUrl;
            }

            set
            {
                this.mmpcmSiteUrl = value;
            }
        }

        #region Public Methods

        /// <summary>
        /// The extract ad data.
        /// </summary>
        /// <param name="xml">
        /// The XML.
        /// </param>
        /// <returns>
        /// The extract ad data.
        /// </returns>
        public static List<AdData> ExtractAdData(string xml)
        {
            // Returns null on malformed XML, a missing Duration attribute, or a Duration that is
            // not an unsigned integer. No Ad elements yields an empty list, not null.
            var adData = new List<AdData>();

            try
            {
                var xmlDoc = XElement.Parse(xml);
                foreach (var adXml in xmlDoc.Descendants("Ad"))
                {
                    var duration = Convert.ToUInt64(adXml.Attribute("Duration").Value, CultureInfo.InvariantCulture);
                    adData.Add(new AdData { Duration = duration, Url = adXml.Value.Trim() });
                }
            }
            catch (Exception)
            {
                return null;
            }

            return adData;
        }

        /// <summary>
        /// The make ad.
        /// </summary>
        /// <param name="adpod">
        /// The selected adpod.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The adpod is null.
        /// </exception>
        public void MakeAd(AdPod adpod)
        {
            if (adpod == null)
            {
                throw new ArgumentNullException("adpod");
            }

            // Overwritten on every call, so a shared provider holds the last pod made.
            this.CurrentAdPod = adpod;

            var projectClientContext = new ClientContext(this.ProjectSiteUrl);
            projectClientContext.Load(projectClientContext.Web);

            var assetsList = projectClientContext.Web.Lists.GetByTitle("Assets");
            var query = new CamlQuery { ViewXml = ExtensionMethods.BuildDynamicQueryByIds(adpod.Ads) };
            var items = assetsList.GetItems(query);

            projectClientContext.Load(assetsList);
            projectClientContext.Load(items);
            // One synchronous round trip here, then one more per asset for its streaming URL.
            projectClientContext.ExecuteQuery();

            long duration = 0;
            var ad = string.Empty;
            var tags = new List<string>();

            foreach (var item in items)
            {
                // Converts minutes to ticks, with a missing Duration counting as zero. Example:
                // assets of 2 and 0.5 minutes give 1,200,000,000 + 300,000,000 = 1,500,000,000
                // ticks.
                var itemDuration = TimeSpan.FromMinutes(Convert.ToDouble(item["Duration"] ?? 0, CultureInfo.InvariantCulture)).Ticks;
                duration += itemDuration;
                tags.MergeWithArray((object[])item["TaxKeyword"]);

                ad += string.Format(
                    CultureInfo.InvariantCulture, 
                    AdTag, 
                    itemDuration, 
                    SharePointDataProvider.QuerySmoothStreamingUrl(this.ProjectSiteUrl, (int)item["ID"]));
            }

            adpod.Duration = duration;
            // For the example above, this is "00:02:30".
            adpod.DurationString = new TimeSpan(duration).ToString();
            // Duration here and in each Ad element is in ticks, written with the invariant culture
            // so ExtractAdData parses it back.
            adpod.Ad = string.Format(CultureInfo.InvariantCulture, AdPodTag, HttpUtility.HtmlEncode(this.CurrentAdPod.Title), this.CurrentAdPod.Guid, duration, ad);
            adpod.Tags = tags.ToString("; ");
        }
        #endregion
    }
}
