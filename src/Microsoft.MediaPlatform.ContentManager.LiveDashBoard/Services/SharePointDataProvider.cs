/*
 * Reads live event assets and service endpoint settings from SharePoint lists through the client
 * object model, and reports the results as events on the UI dispatcher. GetEvents starts an
 * asynchronous load of approved LiveAsset items from the "Assets" list. Its success callback then
 * runs, for each item, a blocking query against "Content" for a Smooth Streaming URL and, when
 * multicast is enabled, another against "Multicast", and gathers the Asset objects it builds.
 * LoadConfigData reads the first item of the "Config" list on the second site into a
 * ServiceEndpointConfiguration. Each item collection is kept in a protected property between the
 * call that starts a load and its callback, so starting a second load before the first completes
 * replaces the collection that callback reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;
using Microsoft.SharePoint.Client;
using Asset = Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset;

using EventArgs = System.EventArgs;

#pragma warning disable
namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    public class SharePointDataProvider : ISharePointDataProvider
    {
        /// <summary>
        /// Only stores the two site URLs; no request is sent until GetEvents or LoadConfigData is
        /// called.
        /// </summary>
        public SharePointDataProvider(string projectSiteUrl, string mmpcmSiteUrl)
        {
            ProjectSiteUrl = projectSiteUrl;
            MmpcmSiteUrl = mmpcmSiteUrl;
        }

        /// <summary>
        /// CAML filter that keeps items whose content type is LiveAsset and whose moderation status
        /// is Approved.
        /// </summary>
        private const string EventsQuery =
            @"<View><Query><Where><And><Eq><FieldRef Name=""ContentType"" /><Value Type=""Text"">LiveAsset</Value></Eq><Eq><FieldRef Name=""_ModerationStatus"" /><Value Type=""ModStat"">Approved</Value></Eq></And></Where></Query></View>";

        /// <summary>
        /// The {0} placeholder receives a multicast lookup id, so the query matches the single item
        /// with that ID.
        /// </summary>
        private const string MulticastQuery =
            @"<View><Query><Where><Eq><FieldRef Name=""ID"" /><Value Type=""Number"">{0}</Value></Eq></Where></Query></View>";

        /// <summary>
        /// The {0} placeholder receives an asset item ID; matches Content items linked to that
        /// asset that target Smooth Streaming and have Mobile set to false.
        /// </summary>
        private const string ContentQuery =
            @"<View><Query><Where><And><Eq><FieldRef Name='AssetLookup' LookupId='TRUE' /><Value Type='Lookup'>{0}</Value></Eq><And><Eq><FieldRef Name='TargetedPlatformsLookUp' /><Value Type='Lookup'>Smooth Streaming</Value></Eq><Eq><FieldRef Name='Mobile' /><Value Type='Boolean'>0</Value></Eq></And></And></Where></Query></View>";

        public string ProjectSiteUrl { get; set; }
    	public string MmpcmSiteUrl { get; set; }
        /// <summary>
        /// Assigned by GetEvents and read by OnGetEventsCompleted; its items are only filled once
        /// the asynchronous query succeeds.
        /// </summary>
        protected ListItemCollection EventsListItemCollection { get; set; }
        /// <summary>
        /// Assigned by LoadConfigData and read by OnLoadConfigData once that query succeeds.
        /// </summary>
        protected ListItemCollection ConfigListItemCollection { get; set; }

        /// <summary>
        /// Blocks the calling thread for one round trip, returns the number of matching Content
        /// items and outputs the ContentUrl of the first match, or null when there is none. For
        /// example, three matches return 3 and the URL of the item at index 0.
        /// </summary>
        public static int QuerySmoothStreamingUrlManifest(string projectSiteUrl, int assetId, out string manifestUrl)
        {
            // Start by querying content for SS
            ClientContext _currentContext = new ClientContext(projectSiteUrl);
            _currentContext.Load(_currentContext.Web);
            List ContentList = _currentContext.Web.Lists.GetByTitle("Content");
            // Invariant culture keeps the text of the id independent of the current culture.
            string viewXml = String.Format(CultureInfo.InvariantCulture, ContentQuery, assetId);
            CamlQuery camlQueryForContent = new CamlQuery { ViewXml = viewXml };
            ListItemCollection matchingContent = ContentList.GetItems(camlQueryForContent);

            _currentContext.Load(ContentList);
            _currentContext.Load(matchingContent);

            // Count and the item fields are only populated after this call returns.
            _currentContext.ExecuteQuery();

            // Return null if none, otherwise the first match
            String url = null;

            if (matchingContent.Count > 0)
            {
                url = ((FieldUrlValue)matchingContent[0]["ContentUrl"]).Url;
            }

            manifestUrl = url;
            return matchingContent.Count;
        }

        /// <summary>
        /// Converts the no-match case into an empty string rather than null.
        /// </summary>
        public static string QuerySmoothStreamingUrl(string projectSiteUrl, int assetId)
        {
            string manifestUrl;
            int count = QuerySmoothStreamingUrlManifest(projectSiteUrl, assetId, out manifestUrl);
            if (count >= 1)
                return manifestUrl;
                    
            return String.Empty;
        }

        /// <summary>
        /// Returns at once; the outcome arrives later through GetEventsComplete or GetEventsError.
        /// </summary>
        public void GetEvents()
        {
            ClientContext _currentContext = new ClientContext(ProjectSiteUrl);
            _currentContext.Load(_currentContext.Web);
            List EventsList = _currentContext.Web.Lists.GetByTitle("Assets");
            CamlQuery camlQueryForAssets = new CamlQuery { ViewXml = EventsQuery };
            EventsListItemCollection = EventsList.GetItems(camlQueryForAssets);

            _currentContext.Load(EventsList);
            _currentContext.Load(EventsListItemCollection);

            // The callbacks are not run on the UI thread, which is why each one goes through
            // Deployment.Current.Dispatcher.
            _currentContext.ExecuteQueryAsync(OnGetEventsCompleted, OnGetEventsFailed);
        }

        /// <summary>
        /// An empty CamlQuery returns every item of the Config list; only the first one is used
        /// later.
        /// </summary>
        public void LoadConfigData()
        {
            ClientContext currentContext = new ClientContext(MmpcmSiteUrl);
            List configurationList = currentContext.Web.Lists.GetByTitle("Config");
            CamlQuery camlQuery = new CamlQuery();
            ConfigListItemCollection = configurationList.GetItems(camlQuery);

            currentContext.Load(configurationList);
            currentContext.Load(ConfigListItemCollection);

            currentContext.ExecuteQueryAsync(OnLoadConfigData, OnLoadConfigDataFailed);
        }

        public void GetEventEncoders(string assetId)
        {
        }

        private void OnGetEventsFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // Wraps the exception in DataEventArgs and raises GetEventsError on the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(() =>OnGetEventsError(new DataEventArgs<IEnumerable<Asset>>(args.Exception)));
        }

        /// <summary>
        /// Runs one blocking Content query per loaded item, plus one Multicast query for each item
        /// with multicast enabled, so the callback takes longer as the list grows.
        /// </summary>
        private void OnGetEventsCompleted(Object sender, ClientRequestSucceededEventArgs args)
        {
            var results = new List<Asset>();
            foreach (ListItem assetListItem in EventsListItemCollection)
            {
                // A stored start time is converted to local time, and a missing one falls back to
                // now. A missing duration counts as 60 minutes, so a 14:00 start with
                // EstimatedDuration 90 ends at 15:30, and with no duration at 15:00.
                var startTime = (assetListItem["StartTime"] != null) ?
                    ((DateTime)assetListItem["StartTime"]).ToLocalTime() : DateTime.Now;
                var duration = (assetListItem["EstimatedDuration"] != null) ? 
                    (double)assetListItem["EstimatedDuration"] : 60; 
                var endTime = startTime.AddMinutes(duration);

                string manifestUrl;
                // The match count is discarded; manifestUrl stays null when the asset has no
                // matching Content item.
                QuerySmoothStreamingUrlManifest(ProjectSiteUrl, (int)assetListItem["ID"], out manifestUrl);

                // Convert.ToByte rounds the EncoderGroupID number to the nearest whole value and
                // throws OverflowException outside 0 to 255. A missing ShortTitle becomes "NO_ID".
                var asset = new Asset
                                {
                                    AssetId = assetListItem["AssetID"] as string,
                                    GroupId = Convert.ToByte((double)assetListItem["EncoderGroupID"]),
                                    AssetShortTitle = (assetListItem["ShortTitle"] != null) ? assetListItem["ShortTitle"] as string : "NO_ID",
                                    AssetName = assetListItem["Title"] as string,
                                    AssetPublishingPoint = manifestUrl,
                                    ProjectUri = ProjectSiteUrl,
                                    AssetState = assetListItem["AssetState"] as string,
                                    AssetStartTime = startTime,
                                    AssetEndTime = endTime,
                                    Multicast = GetMulticastData(assetListItem["EnableMulticast"] as bool?,
                                                                       assetListItem["Multicast"] as FieldLookupValue)


                                };
                results.Add(asset);
            }

            // The completed list is handed to subscribers on the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(() => GetEventsComplete(this, new DataEventArgs<IEnumerable<Asset>>(results)));
        }

        /// <summary>
        /// Returns null unless multicast is explicitly enabled and a lookup is set; otherwise it
        /// makes a blocking query for the referenced Multicast item and copies its addresses and
        /// port range.
        /// </summary>
        private MulticastData GetMulticastData(bool? enableMulticast, FieldLookupValue multicast)
        {
            // Comparing the nullable to true already fails for null, so the HasValue test adds
            // nothing.
            if(enableMulticast == true && enableMulticast.HasValue && multicast != null)
            {
                //leverage previously existing way to query multicast items
                ClientContext _currentContext = new ClientContext(ProjectSiteUrl);
                _currentContext.Load(_currentContext.Web);
                List MulticastList = _currentContext.Web.Lists.GetByTitle("Multicast");


                string viewXml = String.Format(CultureInfo.InvariantCulture, MulticastQuery, multicast.LookupId);
                CamlQuery camlQueryForMulticast = new CamlQuery { ViewXml = viewXml };
                ListItemCollection matchingMulticast = MulticastList.GetItems(camlQueryForMulticast);

                _currentContext.Load(MulticastList);
                _currentContext.Load(matchingMulticast);
                _currentContext.ExecuteQuery();

                // The query filters on ID, so at most one item is expected and the first is taken.
                var multicastItem = matchingMulticast[0];
                return new MulticastData 
                            {
                                DestinationIP = multicastItem["DestinationIPaddress"] as string,
                                PortFrom = (multicastItem["DestinationUDPPortFrom"] == null) ? 0 : Convert.ToInt32(multicastItem["DestinationUDPPortFrom"], CultureInfo.InvariantCulture),
                                PortTo = (multicastItem["DestinationUDPPortTo"] == null) ? 0 : Convert.ToInt32(multicastItem["DestinationUDPPortTo"], CultureInfo.InvariantCulture),
                                SourceIP = multicastItem["ServerSourceIPAddress"] as string
                            };
            }

            return null;
        }

        private void OnLoadConfigDataFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // Passes the exception to OnGetConfigError on the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(() => 
                OnGetConfigError(new DataEventArgs<ConfigItem>(args.Exception)));
        }

        private void OnLoadConfigData(object sender, ClientRequestSucceededEventArgs args)
        {
            // When the Config list is empty, neither GetConfigComplete nor GetConfigError is
            // raised.
            if (ConfigListItemCollection.Count > 0)
            {
                var configListItem = ConfigListItemCollection[0];

                // ScheduleServiceEndPoint and ScheduleXmlServiceEndPoint are both read from the
                // same ScheduleXmlService field; every missing field becomes null.
                var configuration = new ServiceEndpointConfiguration
                                     {
                                         ScheduleServiceEndPoint =
                                             (configListItem["ScheduleXmlService"] != null)
                                                 ? ((FieldUrlValue) configListItem["ScheduleXmlService"]).Url
                                                 : null,
                                         AdInsertionServiceEndPoint =
                                             (configListItem["AdInsertionWebService"] != null)
                                                 ? ((FieldUrlValue) configListItem["AdInsertionWebService"]).Url
                                                 : null,
                                         LiveStreamingService =
                                             (configListItem["LiveStreamingService"] != null)
                                                 ? ((FieldUrlValue) configListItem["LiveStreamingService"]).Url
                                                 : null,
                                         ScheduleXmlServiceEndPoint =
                                             (configListItem["ScheduleXmlService"] != null)
                                                 ? ((FieldUrlValue) configListItem["ScheduleXmlService"]).Url
                                                 : null,
                                         EncoderManagerServiceEndPoint = (configListItem["EncoderManagerWebService"] != null) ? ((FieldUrlValue)configListItem["EncoderManagerWebService"]).Url : null

                                     };

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    GetConfigComplete(this, new DataEventArgs<ServiceEndpointConfiguration>(configuration)));
            }
        }

        /// <summary>
        /// Builds new args carrying only the exception, typed for the
        /// ServiceEndpointConfiguration-based GetConfigError event.
        /// </summary>
        private void OnGetConfigError(DataEventArgs<ConfigItem> e)
        {
            if (GetConfigError != null)
            {
                GetConfigError(this, new DataEventArgs<ServiceEndpointConfiguration>(e.Error));
            }
        }

        private void OnGetEventsError(DataEventArgs<IEnumerable<Asset>> e)
        {
            // The event is raised only when it has subscribers.
            if (GetEventsError != null)
                GetEventsError(this, e);
        }

        /// <summary>
        /// Raised on the UI dispatcher with the endpoints read from the first Config item.
        /// </summary>
        public event 
        EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigComplete;
        public event 
        EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigError;

        /// <summary>
        /// Raised on the UI dispatcher with one Asset per approved LiveAsset item.
        /// </summary>
        public event 
        EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsComplete;
        public event 
        EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsError;
    }
}
