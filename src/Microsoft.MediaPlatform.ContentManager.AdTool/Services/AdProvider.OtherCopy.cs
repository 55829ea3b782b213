using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.SharePoint.Client;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
using System.Xml.Linq;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Provides methods for working with Ads/AdPods
    /// </summary>
    public class AdProvider : IAdProvider
    {
        #region Constants

        /// <summary>
        /// Template for ad pod xml.
        /// </summary>
        private const string AdPodTag = "<AdPod Name=\"{0}\" ID=\"{1}\" Duration=\"{2}\">{3}</AdPod>";

        /// <summary>
        /// Template for ad xml.
        /// </summary>
        private const string AdTag = "<Ad Duration=\"{0}\"><![CDATA[ {1} ]]></Ad>";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdProvider"/> class.
        /// </summary>
        /// <param name="projectSiteUrl">The project site URL.</param>
        /// <param name="mmpcmSiteUrl">The MMPCM site URL.</param>
        public AdProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            ProjectSiteUrl = projectSiteUrl;
            MmpcmSiteUrl = mmpcmSiteUrl;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current ad pod.
        /// </summary>
        /// <value>The current ad pod.</value>
        public AdPod CurrentAdPod { get; set; }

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

        #region Static Methods
        /// <summary>
        /// Extracts adpod data from xml.
        /// </summary>
        /// <param name="xml">The adpod xml.</param>
        /// <returns></returns>
        public static List<AdData> ExtractAdData(string xml)
        {
            // Returns null, not a partial list, if the XML is malformed, an Ad lacks Duration, or
            // a Duration is not an unsigned integer. No Ad elements gives an empty list.
            List<AdData> adData = new List<AdData>();
            try
            {
                XElement rootElement = XElement.Parse(xml);
                // Descendants finds Ad at any depth, so the AdPod wrapper written by MakeAd parses
                // directly.
                foreach (var element in rootElement.Descendants("Ad"))
                {
                    ulong duration = Convert.ToUInt64(element.Attribute("Duration").Value, CultureInfo.InvariantCulture);
                    // Trim removes the spaces AdTag puts around the CDATA content.
                    adData.Add(new AdData() { Duration = duration, Url = element.Value.Trim() });
                }
            }
            catch (Exception)
            {
                return null;
            }
            return adData;
        }
        #endregion

        #region IAdProvider Members
        /// <summary>
        /// Makes the ad pod.
        /// </summary>
        /// <param name="adpod">The adpod.</param>
        public void MakeAd(AdPod adpod)
        {
            if (adpod == null)
            {
                throw new ArgumentNullException("adpod");
            }
            CurrentAdPod = adpod;
            ClientContext clientContext = new ClientContext(ProjectSiteUrl);
            clientContext.Load(clientContext.Web);
            List list = clientContext.Web.Lists.GetByTitle("Assets");
            CamlQuery query = new CamlQuery() { ViewXml = adpod.Ads.BuildDynamicQueryByIds() };
            ListItemCollection items = list.GetItems(query);
            clientContext.Load(list);
            clientContext.Load(items);
            clientContext.ExecuteQuery();
            // Sum of the asset durations, in ticks.
            long duration = 0;
            string innerTags = string.Empty;
            List<string> adTags = new List<string>();
            foreach (ListItem item in items)
            {
                // The Duration field holds minutes, and a missing value counts as zero. Example:
                // 0.5 becomes 300,000,000 ticks.
                TimeSpan minutes = TimeSpan.FromMinutes(Convert.ToDouble(item["Duration"] ?? 0, CultureInfo.InvariantCulture));
                long tickDuration = minutes.Ticks;
                duration += tickDuration;
                adTags.MergeWithArray((object[])item["TaxKeyword"]);
                // The URL sits in CDATA, so characters such as & need no escaping. An asset with
                // no matching Content item yields an empty URL. Invariant formatting keeps the
                // numbers readable by ExtractAdData.
                innerTags += string.Format(CultureInfo.InvariantCulture, AdTag, tickDuration, SharePointDataProvider.QuerySmoothStreamingUrl(ProjectSiteUrl, (int)item["ID"]));
            }
            adpod.Duration = duration;
            adpod.DurationString = new TimeSpan(duration).ToString();
            // The title is HTML-encoded so quotes and angle brackets stay inside the Name
            // attribute.
            adpod.Ad = string.Format(CultureInfo.InvariantCulture, AdPodTag, HttpUtility.HtmlEncode(CurrentAdPod.Title), CurrentAdPod.Guid, duration, innerTags);
            adpod.Tags = adTags.ToString("; ");
        } 

        #endregion
    }
}
