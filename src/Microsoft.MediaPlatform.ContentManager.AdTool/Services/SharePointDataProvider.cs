namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;
    using Microsoft.SharePoint.Client;

    /// <summary>
    /// The SharePoint data provider utility.
    /// </summary>
    public class SharePointDataProvider : ISharePointDataProvider
    {
        /// <summary>
        /// CAML query for all ad encoders which are registered for an event
        /// </summary>
        private const string EventsQuery = "<View><Query><Where><And><Eq><FieldRef Name='AssetState' />" +
                                           "<Value Type='Choice'>Live</Value></Eq><And><Eq><FieldRef Name=\"ContentType\" />" +
                                           "<Value Type=\"Text\">LiveAsset</Value></Eq><Eq>" +
                                           "<FieldRef Name=\"_ModerationStatus\" />" +
                                           "<Value Type=\"ModStat\">Approved</Value></Eq></And></And></Where></Query></View>";

        /// <summary>
        /// CAML query for the multicast details
        /// </summary>
        private const string MulticastQuery = "<View><Query><Where><Eq><FieldRef Name=\"ID\" />" +
                                              "<Value Type=\"Number\">{0}</Value></Eq></Where></Query></View>";

        /// <summary>
        /// Caml query for assets
        /// </summary>
        private const string ContentQuery = "<View><Query><Where><And><Eq><" +
                                            "FieldRef Name='AssetLookup' LookupId='TRUE'" +
                                            " /><Value Type='Lookup'>{0}</Value></Eq><And><Eq><FieldRef" +
                                            " Name='TargetedPlatformsLookUp' /><Value Type='Lookup'" +
                                            ">Smooth Streaming</Value></Eq><Eq><FieldRef Name='Mobile' />" +
                                            "<Value Type='Boolean'>0</Value></Eq></And></And></Where></Query></View>";

        /// <summary>
        /// Initializes a new instance of the SharePointDataProvider class 
        /// </summary>
        /// <param name="projectSiteUrl">The projectSiteUrl to use.</param>
        /// <param name="mmpcmSiteUrl">The mmpcmSiteUrl to use.</param>
        public SharePointDataProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
            this.MmpcmSiteUrl = mmpcmSiteUrl;
        }

        /// <summary>
        /// Completion event when retrieving configuration details is complete.
        /// </summary>
        public event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigComplete;

        /// <summary>
        /// Error event when retrieving configuration details has failed.
        /// </summary>
        public event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigError;

        /// <summary>
        /// Completion event when retrieving event data is complete.
        /// </summary>
        public event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsComplete;

        /// <summary>
        /// Error event when retrieving event data has failed.
        /// </summary>
        public event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsError;

        /// <summary>
        /// Gets or sets ProjectSiteUrl.
        /// </summary>
        public string ProjectSiteUrl { get; set; }

        /// <summary>
        /// Gets or sets MmpcmSiteUrl.
        /// </summary>
        public string MmpcmSiteUrl { get; set; }

        /// <summary>
        /// Gets or sets EventsListItemCollection.
        /// </summary>
        protected ListItemCollection EventsListItemCollection { get; set; }
        
        /// <summary>
        /// Gets or sets ConfigListItemCollection.
        /// </summary>
        protected ListItemCollection ConfigListItemCollection { get; set; }

        /// <summary>
        /// Query smooth streaming URL manifest
        /// </summary>
        /// <param name="projectSiteUrl">
        /// The project Site Url.
        /// </param>
        /// <param name="assetId">
        /// The asset Id.
        /// </param>
        /// <param name="manifestUrl">
        /// The manifestUrl.
        /// </param>
        /// <returns>
        /// Number of items for the URL.
        /// </returns>
        public static int QuerySmoothStreamingUrlManifest(string projectSiteUrl, int assetId, out string manifestUrl)
        {
            // Runs synchronously on its own context, so the calling thread blocks until SharePoint
            // answers.
            ClientContext projectSiteContext = new ClientContext(projectSiteUrl);
            projectSiteContext.Load(projectSiteContext.Web);

            List contentsList = projectSiteContext.Web.Lists.GetByTitle("Content");

            // The id is formatted with the invariant culture so the CAML value has no
            // culture-specific digits or grouping. The query matches Content items that look up
            // this asset, target Smooth Streaming and have Mobile set to false.
            CamlQuery query = new CamlQuery
            {
                ViewXml = string.Format(CultureInfo.InvariantCulture, ContentQuery, assetId)
            };

            ListItemCollection content = contentsList.GetItems(query);

            projectSiteContext.Load(contentsList);
            projectSiteContext.Load(content);
            projectSiteContext.ExecuteQuery();

            string url = null;
            // Only the first match supplies the URL. Further matches are ignored but still
            // counted. With no match, manifestUrl stays null.
            if (content.Count > 0)
            {
                url = ((FieldUrlValue)content[0]["ContentUrl"]).Url;
            }

            manifestUrl = url;
            // Returns the number of matching items, not whether a URL was found.
            return content.Count;
        }

        /// <summary>
        /// Retrieve the smooth streaming URL.
        /// </summary>
        /// <param name="projectSiteUrl">
        /// The project Site Url.
        /// </param>
        /// <param name="assetId">
        /// The asset Id.
        /// </param>
        /// <returns>
        /// The smooth streaming URL.
        /// </returns>
        public static string QuerySmoothStreamingUrl(string projectSiteUrl, int assetId)
        {
            string manifestUrl;
            // When nothing matches, callers get string.Empty rather than the null manifest URL.
            int count = QuerySmoothStreamingUrlManifest(projectSiteUrl, assetId, out manifestUrl);
            if (count >= 1)
            {
                return manifestUrl;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        public void GetEvents()
        {
            // Asynchronous. The outcome arrives through GetEventsComplete or GetEventsError. The
            // item collection is kept in a property because the callback reads it after
            // ExecuteQueryAsync finishes. A call made before the previous one completes replaces
            // the collection that the pending callback will read.
            ClientContext projectSiteContext = new ClientContext(this.ProjectSiteUrl);
            projectSiteContext.Load(projectSiteContext.Web);

            List assetsList = projectSiteContext.Web.Lists.GetByTitle("Assets");

            // Filters Assets to items that are in state Live, of content type LiveAsset and
            // approved by moderation.
            CamlQuery query = new CamlQuery
            {
                ViewXml = EventsQuery
            };

            this.EventsListItemCollection = assetsList.GetItems(query);

            projectSiteContext.Load(assetsList);
            projectSiteContext.Load(this.EventsListItemCollection);            
            projectSiteContext.ExecuteQueryAsync(this.OnGetEventsCompleted, this.OnGetEventsFailed);
        }

        /// <summary>
        /// Load configuration data.
        /// </summary>
        public void LoadConfigData()
        {
            // The Web is not loaded here, only the Config list and its items.
            ClientContext mmpcmSiteContext = new ClientContext(this.MmpcmSiteUrl);

            List configList = mmpcmSiteContext.Web.Lists.GetByTitle("Config");

            // An empty CamlQuery applies no filter. OnLoadConfigData reads only the first returned
            // item.
            CamlQuery query = new CamlQuery();

            this.ConfigListItemCollection = configList.GetItems(query);

            mmpcmSiteContext.Load(configList);
            mmpcmSiteContext.Load(this.ConfigListItemCollection);
            mmpcmSiteContext.ExecuteQueryAsync(this.OnLoadConfigData, this.OnLoadConfigDataFailed);
        }

        /// <summary>
        /// Retrieve the encoders for the event
        /// </summary>
        /// <param name="assetId">The asset Id.</param>
        public void GetEventEncoders(string assetId)
        {
        }

        /// <summary>
        /// The get events failed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void OnGetEventsFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // ExecuteQueryAsync calls back off the UI thread. The error is raised on the
            // dispatcher so handlers can touch UI elements.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    OnGetEventsError(new DataEventArgs<IEnumerable<Asset>>(args.Exception));
                });
        }

        /// <summary>
        /// The get events complete.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void OnGetEventsCompleted(object sender, ClientRequestSucceededEventArgs args)
        {
            // This callback runs off the UI thread. Each item triggers a synchronous Content query
            // and possibly an ad pod lookup, so the time taken grows with the number of live
            // assets.
            List<Asset> results = new List<Asset>();
            foreach (ListItem item in this.EventsListItemCollection)
            {
                // A missing StartTime falls back to now, and a stored one is converted to local
                // time. A missing EstimatedDuration counts as 60 minutes. For example, a start of
                // 14:00 with a duration of 90 gives an end of 15:30.
                DateTime startTime = item["StartTime"] != null ? ((DateTime)item["StartTime"]).ToLocalTime() : DateTime.Now;
                double estimatedDuration = item["EstimatedDuration"] != null ? (double)item["EstimatedDuration"] : 60;
                DateTime endTime = startTime.AddMinutes(estimatedDuration);

                string url;
                QuerySmoothStreamingUrlManifest(this.ProjectSiteUrl, (int)item["ID"], out url);

                // Assets without a Smooth Streaming Content URL are left out of the results.
                if (!string.IsNullOrEmpty(url))
                {
                    var adPodDataProvider = new AdPodDataProvider(this.ProjectSiteUrl, this.MmpcmSiteUrl);
                    // EncoderGroupID arrives as a double. Convert.ToByte rounds it to the nearest
                    // whole number (3.0 gives 3) and throws OverflowException outside 0–255. A
                    // missing ShortTitle becomes "NO_ID". Ad pods are fetched only when the AdPod
                    // lookup is set; otherwise the list is empty.
                    var singleEvent = new Asset
                    {
                        AssetId = item["AssetID"] as string,
                        GroupId = item["EncoderGroupID"] != null ? Convert.ToByte((double)item["EncoderGroupID"]) : (byte)0,
                        AssetShortTitle = item["ShortTitle"] != null ? item["ShortTitle"] as string : "NO_ID",
                        AssetName = item["Title"] as string,
                        AssetPublishingPoint = url,
                        ProjectUri = this.ProjectSiteUrl,
                        AssetState = item["AssetState"] as string,
                        AssetStartTime = startTime,
                        AssetEndTime = endTime,
                        AdPods = item["AdPod"] != null
                            ? adPodDataProvider.GetAdPodsNow(((FieldLookupValue[])item["AdPod"]).GetIdsFromLookupValueCollection()) : new List<AdPod>()
                    };

                    results.Add(singleEvent);
                }
            }
            
            // Completion is raised on the dispatcher even when no asset qualified, with an empty
            // list.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    this.GetEventsComplete(this, new DataEventArgs<IEnumerable<Asset>>(results));
                });
        }

        /// <summary>
        /// Get the multicast details.
        /// </summary>
        /// <param name="enableMulticast">
        /// The enable Multicast.
        /// </param>
        /// <param name="multicast">
        /// The multicast.
        /// </param>
        /// <returns>
        /// The multicast details.
        /// </returns>
        private MulticastData GetMulticastData(bool? enableMulticast, FieldLookupValue multicast)
        {
            // A null enableMulticast counts as not enabled. Without both the flag and a lookup,
            // the method returns null and sends no request.
            if (enableMulticast == true && multicast != null)
            {
                //// Because we need a separate call to retrieve the multicast data, we need to request outside the 
                //// scope of the query. We want to keep the requests async, this call is not completely async, but 
                //// since we call it from a background thread we expect it not to block the UI.
                ClientContext projectSiteContext = new ClientContext(this.ProjectSiteUrl);
                projectSiteContext.Load(projectSiteContext.Web);

                List multicastList = projectSiteContext.Web.Lists.GetByTitle("Multicast");

                CamlQuery multicastQuery = new CamlQuery
                {
                    ViewXml = string.Format(
                        CultureInfo.InvariantCulture, MulticastQuery, multicast.LookupId)
                };

                // The query filters on the lookup's ID, so at most one item is expected.
                ListItemCollection multicastItem = multicastList.GetItems(multicastQuery);

                projectSiteContext.Load(multicastList);
                projectSiteContext.Load(multicastItem);
                projectSiteContext.ExecuteQuery();

                // Empty port fields become 0. Non-empty ones are converted with the invariant
                // culture.
                ListItem item = multicastItem[0];
                return new MulticastData
                {
                    DestinationIP = item["DestinationIPaddress"] as string,
                    PortFrom = item["DestinationUDPPortFrom"] == null ? 0 : 
                        Convert.ToInt32(item["DestinationUDPPortFrom"], CultureInfo.InvariantCulture),
                    PortTo = item["DestinationUDPPortTo"] == null ? 0 : Convert.ToInt32(
                        item["DestinationUDPPortTo"], CultureInfo.InvariantCulture),
                    SourceIP = item["ServerSourceIPAddress"] as string
                };
            }

            return null;
        }

        /// <summary>
        /// The on load configuration data failed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void OnLoadConfigDataFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // The failure is wrapped as ConfigItem args, and OnGetConfigError rewraps it as
            // ServiceEndpointConfiguration args that carry only the error.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    OnGetConfigError(new DataEventArgs<ConfigItem>(args.Exception));
                });
        }

        /// <summary>
        /// The on load configuration data.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void OnLoadConfigData(object sender, ClientRequestSucceededEventArgs args)
        {
            // Only the first Config item is used. An empty list is reported through the error
            // event, never as a completion with a null configuration.
            if (this.ConfigListItemCollection.Count > 0)
            {
                ListItem configListItem = this.ConfigListItemCollection[0];
                var configuration = new ServiceEndpointConfiguration
                {
                    AdInsertionServiceEndPoint = configListItem["AdInsertionWebService"] != null
                        ? ((FieldUrlValue)configListItem["AdInsertionWebService"]).Url : null,
                    LiveStreamingService = configListItem["LiveStreamingService"] != null
                        ? ((FieldUrlValue)configListItem["LiveStreamingService"]).Url : null,
                };
                
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        this.GetConfigComplete(this, new DataEventArgs<ServiceEndpointConfiguration>(configuration));
                    });
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        OnGetConfigError(new DataEventArgs<ConfigItem>(new InvalidOperationException("The Config list has no items.")));
                    });
            }
        }

        /// <summary>
        /// The on get configuration error.
        /// </summary>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnGetConfigError(DataEventArgs<ConfigItem> e)
        {
            // The error is raised only when someone is subscribed.
            if (this.GetConfigError != null)
            {
                this.GetConfigError(this, new DataEventArgs<ServiceEndpointConfiguration>(e.Error));
            }
        }

        /// <summary>
        /// The on get events error.
        /// </summary>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnGetEventsError(DataEventArgs<IEnumerable<Asset>> e)
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // lead to invoking null.
            EventHandler<DataEventArgs<IEnumerable<Asset>>> handler = this.GetEventsError;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
