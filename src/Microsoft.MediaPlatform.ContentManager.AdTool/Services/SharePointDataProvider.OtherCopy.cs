using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;
using Microsoft.SharePoint.Client;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Sharepoint data provider.
    /// </summary>
    public class SharePointDataProvider : ISharePointDataProvider
    {
        /// <summary>
        /// Query string for Events.
        /// Uses the Assets List with "AssetState" = Live
        /// </summary>
        private const string EventsQuery =
            "<View><Query><Where><And><Eq><FieldRef Name='AssetState' /><Value Type='Choice'>Live</Value></Eq>" +
            "<And><Eq><FieldRef Name=\"ContentType\" /><Value Type=\"Text\">LiveAsset</Value></Eq><Eq>" +
            "<FieldRef Name=\"_ModerationStatus\" /><Value Type=\"ModStat\">Approved</Value></Eq></And></And></Where></Query></View>";

        /// <summary>
        /// Query string for getting Multicast information.
        /// </summary>
        private const string MulticastQuery = "<View><Query><Where><Eq><FieldRef Name=\"ID\" />" +
                                              "<Value Type=\"Number\">{0}</Value></Eq></Where></Query></View>";

        /// <summary>
        /// Query string for getting smooth streaming link.
        /// </summary>
        private const string ContentQuery = "<View><Query><Where><And><Eq><FieldRef Name='AssetLookup' LookupId='TRUE' /><Value Type='Lookup'>{0}</Value></Eq><And><Eq><FieldRef Name='TargetedPlatformsLookUp' /><Value Type='Lookup'>Smooth Streaming</Value></Eq><Eq><FieldRef Name='Mobile' /><Value Type='Boolean'>0</Value></Eq></And></And></Where></Query></View>";

        /// <summary>
        /// Configuration loaded event.
        /// </summary>
        public event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigComplete;

        /// <summary>
        /// Configuration request resulted into error.
        /// </summary>
        public event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigError;

        /// <summary>
        /// Event query complete.
        /// </summary>
        public event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsComplete;

        /// <summary>
        /// Event query resulted into an error.
        /// </summary>
        public event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsError;

        /// <summary>
        /// Gets or sets Url to project site.
        /// </summary>
        public string ProjectSiteUrl { get; set; }

        /// <summary>
        /// Gets or sets Url to mmpcm sites.
        /// </summary>
        public string MmpcmSiteUrl { get; set; }

        /// <summary>
        /// Event query results.
        /// </summary>
        protected ListItemCollection EventsListItemCollection { get; set; }

        /// <summary>
        /// Configuration settings list item collection.
        /// </summary>
        protected ListItemCollection ConfigListItemCollection { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharePointDataProvider" /> class.
        /// </summary>
        /// <param name="projectSiteUrl">Url to project site.</param>
        /// <param name="mmpcmSiteUrl">Url to mmpcm sites.</param>
        public SharePointDataProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
            this.MmpcmSiteUrl = mmpcmSiteUrl;
        }

        /// <summary>
        /// Return an applicable smooth streaming link from the Content List.
        /// </summary>
        /// <param name="projectSiteUrl">Project Site Url.</param>
        /// <param name="assetId">Asset Id from Assets List.</param>
        /// <returns>Match item count</returns>
        public static int QuerySmoothStreamingUrlManifest(string projectSiteUrl, int assetId, out string manifestUrl)
        {
            // Stays null when nothing matches.
            manifestUrl = null;
            ClientContext context = new ClientContext(projectSiteUrl);
            context.Load(context.Web); // this is the web retrieval call.
            // ContentQuery keeps Content items whose AssetLookup ID equals assetId, that target
            // Smooth Streaming, and that are not flagged Mobile. LookupId='TRUE' compares the
            // lookup ID, not its display text.
            List targetList = context.Web.Lists.GetByTitle("Content");

            CamlQuery query = new CamlQuery();
            query.ViewXml = string.Format(CultureInfo.InvariantCulture, ContentQuery, assetId);

            ListItemCollection results = targetList.GetItems(query);
            context.Load(targetList);
            context.Load(results);
            // Synchronous round trip that blocks the calling thread.
            context.ExecuteQuery();

            if (results.Count > 0)
            {
                // Only the first match is used. Its ContentUrl must be set, or the cast gives null
                // and reading Url throws.
                manifestUrl = ((FieldUrlValue)(results[0]["ContentUrl"])).Url;
            }

            // The count lets callers tell no match (0) from several matches (above 1).
            return results.Count;
        }

        /// <summary>
        /// Return an applicable smooth streaming link from the Content List.
        /// </summary>
        /// <param name="projectSiteUrl">Project Site Url.</param>
        /// <param name="assetId">Asset Id from Assets List.</param>
        /// <returns>Smooth streaming URL or null otherwise.</returns>
        public static string QuerySmoothStreamingUrl(string projectSiteUrl, int assetId)
        {
            string manifestUrl;

            var matches = QuerySmoothStreamingUrlManifest(projectSiteUrl, assetId, out manifestUrl);

            // Returns an empty string, not null, when nothing matches, so the result can go
            // straight into the ad XML.
            return matches < 1 ? string.Empty : manifestUrl;
        }

        /// <summary>
        /// Gets list of events available on service.
        /// </summary>
        public void GetEvents()
        {
            // Asynchronous. Results arrive through GetEventsComplete or GetEventsError on the UI
            // thread.
            var context = new ClientContext(this.ProjectSiteUrl);
            context.Load(context.Web); // this is the web retrieval call.
            var targetList = context.Web.Lists.GetByTitle("Assets");

            var query = new CamlQuery();
            query.ViewXml = EventsQuery;

            // Kept in a property because OnGetEventsCompleted reads it. A second GetEvents before
            // the first finishes replaces it.
            this.EventsListItemCollection = targetList.GetItems(query);
            context.Load(targetList);
            context.Load(this.EventsListItemCollection);
            context.ExecuteQueryAsync(this.OnGetEventsCompleted, this.OnGetEventsFailed);
        }

        /// <summary>
        /// Load configuration settings from sharepoint list.
        /// </summary>
        public void LoadConfigData()
        {
            var context = new ClientContext(this.MmpcmSiteUrl);

            // Reads the Config list on the MMPCM site, not the project site.
            var targetList = context.Web.Lists.GetByTitle("Config");

            var query = new CamlQuery();

            this.ConfigListItemCollection = targetList.GetItems(query);
            context.Load(targetList);
            context.Load(this.ConfigListItemCollection);
            context.ExecuteQueryAsync(this.OnLoadConfigData, this.OnLoadConfigDataFailed);
        }

        /// <summary>
        /// Get event encoders.
        /// </summary>
        /// <param name="assetId">Asset id.</param>
        public void GetEventEncoders(string assetId)
        {
        }

        private void OnGetEventsFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // ExecuteQueryAsync callbacks do not run on the UI thread, so the error is raised
            // through the dispatcher.
            Deployment.Current.Dispatcher.BeginInvoke(() => this.OnGetEventsError(new DataEventArgs<IEnumerable<Asset>>(args.Exception)));
        }

        /// <summary>
        /// Process event query results.
        /// </summary>
        private void OnGetEventsCompleted(object sender, ClientRequestSucceededEventArgs args)
        {
            // Runs off the UI thread, which lets the synchronous queries below run here: one per
            // event for its manifest, and more for its ad pods.
            List<Asset> results = new List<Asset>();

            foreach (var listItem in EventsListItemCollection)
            {
                // StartTime is converted to local time. A missing value defaults to now, and a
                // missing EstimatedDuration to 60 minutes. Example: a start of 14:00 with 90
                // minutes ends at 15:30.
                var startTime = listItem["StartTime"] != null ? ((DateTime)listItem["StartTime"]).ToLocalTime() : DateTime.Now;
                var estimatedDuration = listItem["EstimatedDuration"] != null ? (double)listItem["EstimatedDuration"] : 60;
                var endTime = startTime.AddMinutes(estimatedDuration);

                string manifestUrl;
                Int32 id = ((Int32)listItem["ID"]);
                QuerySmoothStreamingUrlManifest(ProjectSiteUrl, id, out manifestUrl);
                // Events with no Smooth Streaming Content item are left out of the results.
                if (string.IsNullOrEmpty(manifestUrl))
                {
                    continue; // No likely smoothstreaming content item was found! Do not include this item...
                }

                var adPodSvc = new AdPodDataProvider(ProjectSiteUrl, MmpcmSiteUrl);
                // EncoderGroupID is a number field read as double. Convert.ToByte rounds it and
                // throws OverflowException outside 0 to 255. A missing ShortTitle becomes "NO_ID",
                // and a missing AdPod an empty list.
                var asset = new Asset
                                {
                                    AssetId = listItem["AssetID"] as string, // guid created from onet web service.
                                    GroupId = listItem["EncoderGroupID"] != null ? Convert.ToByte((double)listItem["EncoderGroupID"]) : (byte)0,
                                    AssetShortTitle = listItem["ShortTitle"] != null ? listItem["ShortTitle"] as string : "NO_ID",
                                    AssetName = listItem["Title"] as string,
                                    AssetPublishingPoint = manifestUrl, // parsed from the smoothstreaming Content
                                    ProjectUri = ProjectSiteUrl,
                                    AssetState = listItem["AssetState"] as string,
                                    AssetStartTime = startTime,
                                    AssetEndTime = endTime,
                                    AdPods = listItem["AdPod"] != null ? adPodSvc.GetAdPodsNow(((FieldLookupValue[])listItem["AdPod"]).GetIdsFromLookupValueCollection()) : new List<AdPod>()
                                };
                results.Add(asset);
            }

            // Raised on the UI thread once every event has been processed.
            Deployment.Current.Dispatcher.BeginInvoke(() => this.GetEventsComplete(this, new DataEventArgs<IEnumerable<Asset>>(results)));
        }

        /// <summary>
        /// Get multicast data.
        /// </summary>
        /// <param name="enableMulticast">Determines whether asset is multicast or not.</param>
        /// <param name="multicast">Multicast id.</param>
        /// <returns>Multicast data</returns>
        private MulticastData GetMulticastData(bool? enableMulticast, FieldLookupValue multicast)
        {
            // Returns data only when multicast is enabled and a Multicast item is linked.
            // Otherwise it returns null.
            if (enableMulticast == true && enableMulticast != null && multicast != null)
            {
                var context = new ClientContext(this.ProjectSiteUrl);
                context.Load(context.Web); // this is the web retrieval call.
                var targetList = context.Web.Lists.GetByTitle("Multicast");

                var query = new CamlQuery();
                query.ViewXml = string.Format(CultureInfo.InvariantCulture, MulticastQuery, multicast.LookupId);

                var results = targetList.GetItems(query);
                context.Load(targetList);
                context.Load(results);
                context.ExecuteQuery();

                // The linked ID must match at least one Multicast item, or indexing the empty
                // collection throws.
                var multicastListItem = results[0];

                // Missing port fields become 0.
                var multicastData = new MulticastData
                                            {
                                                DestinationIP = multicastListItem["DestinationIPaddress"] as string,
                                                PortFrom = multicastListItem["DestinationUDPPortFrom"] == null ? 0 : Convert.ToInt32(multicastListItem["DestinationUDPPortFrom"], CultureInfo.InvariantCulture),
                                                PortTo = multicastListItem["DestinationUDPPortTo"] == null ? 0 : Convert.ToInt32(multicastListItem["DestinationUDPPortTo"], CultureInfo.InvariantCulture),
                                                SourceIP = multicastListItem["ServerSourceIPAddress"] as string
                                            };

                return multicastData;
            }

            return null;
        }

        /// <summary>
        /// Handles a failed request for the configuration settings.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="args">Event Arguments.</param>
        private void OnLoadConfigDataFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // Reports the failure as a config error, raised on the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(() => this.OnGetConfigError(new DataEventArgs<ConfigItem>(args.Exception)));
        }

        /// <summary>
        /// Processes the configuration query results.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event Arguments.</param>
        private void OnLoadConfigData(object sender, ClientRequestSucceededEventArgs args)
        {
            // Only the first Config item is used. An empty list is raised as an error instead.
            if (ConfigListItemCollection.Count > 0)
            {
                var configListItem = ConfigListItemCollection[0];
                // A missing service URL field leaves that endpoint null.
                var configItem = new ServiceEndpointConfiguration
                    {
                        AdInsertionServiceEndPoint = configListItem["AdInsertionWebService"] != null ? ((FieldUrlValue)configListItem["AdInsertionWebService"]).Url : null,
                        LiveStreamingService = configListItem["LiveStreamingService"] != null ? ((FieldUrlValue)configListItem["LiveStreamingService"]).Url : null
                    };

                Deployment.Current.Dispatcher.BeginInvoke(
                    () => this.GetConfigComplete(this, new DataEventArgs<ServiceEndpointConfiguration>(configItem)));
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(
                    () => this.OnGetConfigError(new DataEventArgs<ConfigItem>(new InvalidOperationException("The Config list has no items."))));
            }
        }

        /// <summary>
        /// Copies only the error into the ServiceEndpointConfiguration args that GetConfigError
        /// subscribers expect. Nothing is raised when there are no subscribers.
        /// </summary>
        private void OnGetConfigError(DataEventArgs<ConfigItem> e)
        {
            if (this.GetConfigError != null)
            {
                this.GetConfigError(this, new DataEventArgs<ServiceEndpointConfiguration>(e.Error));
            }
        }

        /// <summary>
        /// Error when attempting to load events.
        /// </summary>
        /// <param name="e">Event Arguments.</param>
        private void OnGetEventsError(DataEventArgs<IEnumerable<Asset>> e)
        {
            // With no subscribers, the error is dropped.
            if (this.GetEventsError != null)
            {
                this.GetEventsError(this, e);
            }
        }
    }
}
