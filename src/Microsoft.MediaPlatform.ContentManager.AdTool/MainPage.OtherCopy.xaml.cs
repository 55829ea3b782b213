/*
 * Code-behind for the main ad-insertion page: it starts up services, lists media sessions, plays a
 * chosen session in two SMF players and inserts ad pods into a live stream. On Loaded, Bootstrap
 * obtains the repository, logger, ad insertion and live streaming services. From then on the
 * repository's IsLoading flag drives IsBusy, which sets IsNotBusy and the enabled state of the
 * refresh and insert buttons. Watching a session gives the same playlist item to Player and
 * AdPlayer, rebuilds the ad pod list from that session and loads stream names through a callback.
 * Markers on AdPlayer's "ad" data track are parsed and scheduled as ads, and the insert button
 * sends the selected pod to the insertion service at the current playback position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.MediaPlatform.ContentManager.AdTool.Controls;
using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services;
using Microsoft.SilverlightMediaFramework.Core;
using System.Collections.ObjectModel;
using Microsoft.SilverlightMediaFramework.Core.Media;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;
using System.Text;
using Microsoft.SilverlightMediaFramework.Plugins.Primitives;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    public partial class MainPage : UserControl, INotifyPropertyChanged
    {

        #region Dependency Properties

        /// <summary>
        /// The change callback keeps IsNotBusy as the inverse of IsBusy and recomputes the refresh
        /// and insert button states, so every IsBusy assignment also updates the UI.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(MainPage), new PropertyMetadata(false, (d, e) => ((MainPage)d).OnIsBusyChanged((bool)e.OldValue, (bool)e.NewValue)));

        /// <summary>
        /// Starts as true to match IsBusy's default of false; after that it is written only by
        /// OnIsBusyChanged.
        /// </summary>
        public static readonly DependencyProperty IsNotBusyProperty =
            DependencyProperty.Register("IsNotBusy", typeof(bool), typeof(MainPage), new PropertyMetadata(true));

        public static readonly DependencyProperty IsRefreshTimelineButtonEnabledProperty =
            DependencyProperty.Register("IsRefreshTimelineButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStartEncoderButtonEnabledProperty =
            DependencyProperty.Register("IsStartEncoderButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStopEncoderButtonEnabledProperty =
            DependencyProperty.Register("IsStopEncoderButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOnAirButtonEnabledProperty =
            DependencyProperty.Register("IsGoOnAirButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOffAirButtonEnabledProperty =
            DependencyProperty.Register("IsGoOffAirButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        /// <summary>
        /// The change callback moves the PropertyChanged subscription from the old session to the
        /// new one, so only the selected session's status changes reach the insert button logic.
        /// </summary>
        public static readonly DependencyProperty SelectedMediaSessionProperty =
            DependencyProperty.Register("SelectedMediaSession", typeof(MediaSession), typeof(MainPage), new PropertyMetadata(null, (d, e) => ((MainPage)d).OnSelectedMediaSessionChanged((MediaSession)e.OldValue, (MediaSession)e.NewValue)));

        /// <summary>
        /// Holds the View of mediaSessionCollectionViewSource; it stays null until bootstrapping
        /// succeeds.
        /// </summary>
        public static readonly DependencyProperty MediaSessionsProperty =
            DependencyProperty.Register("MediaSessions", typeof(ICollectionView), typeof(MainPage), new PropertyMetadata(null, null));

        public static readonly DependencyProperty PlayerVideoTitleProperty =
            DependencyProperty.Register("PlayerVideoTitle", typeof(string), typeof(MainPage), new PropertyMetadata(null, null));

        public static readonly DependencyProperty DashboardVersionProperty =
            DependencyProperty.Register("DashboardVersion", typeof(string), typeof(MainPage), new PropertyMetadata(null, null));

        public static readonly DependencyProperty AdPodsProperty =
            DependencyProperty.Register("AdPods", typeof(ObservableCollection<AdPod>), typeof(MainPage), new PropertyMetadata(null, null));

        public static readonly DependencyProperty SelectedStreamProperty =
            DependencyProperty.Register("SelectedStream", typeof(string), typeof(MainPage), new PropertyMetadata(null, null));

        public static readonly DependencyProperty StreamsProperty =
            DependencyProperty.Register("Streams", typeof(ObservableCollection<string>), typeof(MainPage), new PropertyMetadata(null, null));
     
        #endregion

        #region constructor

        /// <summary>
        /// Wraps the repository's Sessions collection once Bootstrap succeeds; its View is what the
        /// page exposes as MediaSessions.
        /// </summary>
        readonly CollectionViewSource mediaSessionCollectionViewSource = new CollectionViewSource();
        private readonly string siteUrl;
        private readonly string mmpcmSiteUrl;
        /// <summary>
        /// Assigned only in the successful Bootstrap branch, so it is null until then and
        /// LoadMediaSessions must not run before that.
        /// </summary>
        private MediaSessionRepository mediaSessionRepository;
        /// <summary>
        /// Also assigned only on successful bootstrap; WatchVideo, LogText and AdInsertCallBack log
        /// through it.
        /// </summary>
        private ILoggerService logger;

        public MainPage(string siteUrl)
        {
            this.siteUrl = siteUrl;
            // Removes the last '/' and everything after it, so "a/b/c" becomes "a/b". A non-null
            // URL with no '/' makes LastIndexOf return -1, and Remove(-1) throws
            // ArgumentOutOfRangeException.
            mmpcmSiteUrl = siteUrl != null ? siteUrl.Remove(siteUrl.LastIndexOf('/'))  : null;

            InitializeComponent();

            // Expose assembly version
            DashboardVersion = System.Reflection.Assembly.GetCallingAssembly().FullName;

            // Subscribe to loaded event, need to bootstrap after controls have been initialized
            Loaded += MainPage_Loaded;

            // Both collections are created here, before any handler runs, so later code can call
            // Clear, Add and Contains on them without null checks.
            AdPods = new ObservableCollection<AdPod>();
            Streams = new ObservableCollection<string>();

            // Player's play state feeds the insert button's enabled state. AdPlayer provides the
            // data-track events that carry the ad markers.
            Player.PlayStateChanged += PlayStateChanged;
            AdPlayer.MediaOpened += PlayerMediaOpened;
            AdPlayer.DataReceived += PlayerDataReceived;
        }

        /// <summary>
        /// Clears the current item and the playlist before calling Stop, leaving the player empty
        /// rather than paused on the old source.
        /// </summary>
        private static void StopPlayer(SMFPlayer player)
        {
            player.CurrentPlaylistItem = null;
            player.Playlist.Clear();
            player.Stop();
        }

        /// <summary>
        /// Runs on both BeforePropertyChanged and PropertyChanged of each listed pod. When
        /// "Selected" changes on one pod, the first other pod that is still Selected is cleared,
        /// which keeps the list moving toward a single selection.
        /// </summary>
        private void OnAdPodPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
            {
                var sentedAdPod = sender as AdPod;
                if (sentedAdPod != null)
                {
                    var adPod = AdPods.FirstOrDefault(a => a != sentedAdPod && a.Selected);
                    if (adPod != null)
                    {
                        adPod.Selected = false;
                    }
                }
            }
        }

        #endregion
// ReSharper disable EventNeverSubscribedTo.Global
        /// <summary>
        /// Fires when one of the INotifyPropertyChanged properties has changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
// ReSharper restore EventNeverSubscribedTo.Global

        #region Properties

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set
            {
                SetValue(IsBusyProperty, value);
            }
        }

        public bool IsNotBusy
        {
            get { return (bool)GetValue(IsNotBusyProperty); }
            set
            {
                SetValue(IsNotBusyProperty, value);
            }
        }

        public bool IsRefreshTimelineButtonEnabled
        {
            get { return (bool)GetValue(IsRefreshTimelineButtonEnabledProperty); }
            set
            {
                SetValue(IsRefreshTimelineButtonEnabledProperty, value);
            }
        }

        public bool IsStartEncoderButtonEnabled
        {
            get { return (bool)GetValue(IsStartEncoderButtonEnabledProperty); }
            set
            {
                SetValue(IsStartEncoderButtonEnabledProperty, value);
            }
        }

        public bool IsStopEncoderButtonEnabled
        {
            get { return (bool)GetValue(IsStopEncoderButtonEnabledProperty); }
            set
            {
                SetValue(IsStopEncoderButtonEnabledProperty, value);
            }
        }

        public bool IsGoOnAirButtonEnabled
        {
            get { return (bool)GetValue(IsGoOnAirButtonEnabledProperty); }
            set
            {
                SetValue(IsGoOnAirButtonEnabledProperty, value);
            }
        }

        public bool IsGoOffAirButtonEnabled
        {
            get { return (bool)GetValue(IsGoOffAirButtonEnabledProperty); }
            set
            {
                SetValue(IsGoOffAirButtonEnabledProperty, value);
            }
        }

        public MediaSession SelectedMediaSession
        {
            get { return (MediaSession)GetValue(SelectedMediaSessionProperty); }
            set
            {
                SetValue(SelectedMediaSessionProperty, value);
            }
        }

        public ICollectionView MediaSessions
        {
            get { return (ICollectionView)GetValue(MediaSessionsProperty); }
            set
            {
                SetValue(MediaSessionsProperty, value);
            }
        }

        public string PlayerVideoTitle
        {
            get { return (string)GetValue(PlayerVideoTitleProperty); }
            set
            {
                SetValue(PlayerVideoTitleProperty, value);
            }
        }

        public string DashboardVersion
        {
            get { return (string)GetValue(DashboardVersionProperty); }
            set
            {
                SetValue(DashboardVersionProperty, value);
            }
        }

        public ObservableCollection<AdPod> AdPods
        {
            get { return (ObservableCollection<AdPod>)GetValue(AdPodsProperty); }
            set
            {
                SetValue(AdPodsProperty, value);
                RaisePropertyChanged("AdPods");
            }
        }

        public ObservableCollection<string> Streams
        {
            get { return (ObservableCollection<string>)GetValue(StreamsProperty); }
            set
            {
                SetValue(StreamsProperty, value);
                RaisePropertyChanged("Streams");
            }
        }

        /// <summary>
        /// The CLR setter also raises INotifyPropertyChanged. Bindings that write the dependency
        /// property go straight through SetValue, so this extra notification is raised only when
        /// code assigns the property.
        /// </summary>
        public string SelectedStream
        {
            get { return (string)GetValue(SelectedStreamProperty); }
            set
            {
                SetValue(SelectedStreamProperty, value);
                RaisePropertyChanged("SelectedStream");
            }
        }

        /// <summary>
        /// Set from the bootstrapper on success; BtnInsert_Click sends ad insertions through it.
        /// </summary>
        public IAdInsertionService AdInsertionService { get; set; }

        protected LiveStreamingWrapper LiveStreamingService { get; private set; }

        #endregion

        #region Private functions

        /// <summary>
        /// IsNotBusy is updated first, then the refresh and insert buttons, all from the new busy
        /// value.
        /// </summary>
        private void OnIsBusyChanged(bool oldValue, bool newValue)
        {
            IsNotBusy = !newValue;
            UpdateIsRefreshTimlineButtonEnabled();
            UpdateButtonsIsEnabled();
        }

        private void OnSelectedMediaSessionChanged(MediaSession oldValue, MediaSession newValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= SelectedMediaSession_PropertyChanged;
            }
            if (newValue != null)
            {
                newValue.PropertyChanged += SelectedMediaSession_PropertyChanged;
            }

            UpdateButtonsIsEnabled();
        }

        /// <summary>
        /// IsBusy is set at the start and cleared here only on failure. On success it is later set
        /// from the repository's IsLoading through MediaSessionRepository_PropertyChanged, which is
        /// subscribed before LoadMediaSessions starts loading.
        /// </summary>
        private void Bootstrap()
        {
            IsBusy = true;

            var bootstrapper = new Bootstrapper();
            bootstrapper.Completed += (sender2, e2) =>
                {
                    // Logs collected during bootstrapping are written out first, because the
                    // logger's LogReceived handler is only attached on success.
                    foreach (var log in bootstrapper.Logs)
                    {
                        AppendLog(log);
                    }

                    // Any result other than true takes the failure branch, which only clears
                    // IsBusy and leaves the services unset.
                    if (bootstrapper.IsSuccessful == true)
                    {
                        AdInsertionService = bootstrapper.AdInsertionService;
                        LiveStreamingService = bootstrapper.LiveStreamingService;

                        mediaSessionRepository = bootstrapper.MediaSessionRepository;
                        logger = bootstrapper.LoggerService;

                        mediaSessionCollectionViewSource.Source = mediaSessionRepository.Sessions;
                        MediaSessions = mediaSessionCollectionViewSource.View;

                        mediaSessionRepository.PropertyChanged += MediaSessionRepository_PropertyChanged;

                        logger.LogReceived += Logger_LogReceived;

                        LoadMediaSessions();
                    }
                    else
                    {
                        IsBusy = false;
                    }
                };
            bootstrapper.Start(siteUrl);
        }

        private void LoadMediaSessions()
        {
            mediaSessionRepository.LoadAsync();
        }

        /// <summary>
        /// Builds the stream URI from the session type. Live uses LivePublishingPoint and VOD uses
        /// VodPublishingPoint. Any other type prefers a non-empty live point and falls back to the
        /// VOD point, leaving the URI null if both are empty.
        /// </summary>
        private void WatchVideo(MediaSession mediaSession)
        {
            Uri streamUrl = null;

            if (mediaSession != null)
            {
                PlayerVideoTitle = mediaSession.Title;

                try
                {
                    switch (mediaSession.MediaType)
                    {
                        case MediaType.Live:
                            streamUrl = new Uri(mediaSession.LivePublishingPoint);
                            break;
                        case MediaType.VOD:
                            streamUrl = new Uri(mediaSession.VodPublishingPoint);
                            break;
                        default:
                            if (!string.IsNullOrEmpty(mediaSession.LivePublishingPoint))
                            {
                                streamUrl = new Uri(mediaSession.LivePublishingPoint);
                            }
                            else if (!string.IsNullOrEmpty(mediaSession.VodPublishingPoint))
                            {
                                streamUrl = new Uri(mediaSession.VodPublishingPoint);
                            }
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // A null or malformed publishing point makes the Uri constructor throw; the
                    // error is logged and nothing new is played.
                    logger.Log(new ExceptionLog
                                   {
                                       Message = Resources.MainPage_WatchVideo_Failed_to_play_video,
                                       Exception = ex
                                   });
                    streamUrl = null;
                }
            }

            // Both players are stopped only when AdPlayer is currently playing. Otherwise the
            // playlists are just replaced below.
            if (AdPlayer.PlayState == MediaPluginState.Playing)
            {
                StopPlayer(Player);
                StopPlayer(AdPlayer);
            }
            if (streamUrl != null)
            {
                // A URL ending in "/manifest" in any letter case, such as
                // ".../live.isml/Manifest", is marked AdaptiveStreaming; other URLs use
                // NotSpecified.
                var publishingPoint = new PlaylistItem
                {
                    MediaSource = streamUrl,
                    DeliveryMethod = streamUrl.ToString().EndsWith("/manifest", StringComparison.OrdinalIgnoreCase)
                                         ? DeliveryMethods.AdaptiveStreaming
                                         : DeliveryMethods.NotSpecified,
                };

                Player.Playlist.Clear();
                AdPlayer.Playlist.Clear();
                // The same item goes to both players: Player is the one watched by the insert
                // button logic, and AdPlayer raises the data events that drive ad scheduling.
                Player.Playlist.Add(publishingPoint);
                AdPlayer.Playlist.Add(publishingPoint);

                Player.Play();
                AdPlayer.Play();
            }
        }

        private void UpdateIsRefreshTimlineButtonEnabled()
        {
            IsRefreshTimelineButtonEnabled = !IsBusy;
        }

        private void UpdateButtonsIsEnabled()
        {
            // Insert is enabled only when the page is not busy, a Live session is selected, Player
            // is playing and at least one ad pod is listed. Changes to AdPods alone do not call
            // this, so the state is refreshed on the next busy, session or play-state change.
            btnInsert.IsEnabled = !IsBusy && SelectedMediaSession!=null && SelectedMediaSession.MediaType == MediaType.Live && Player.PlayState.Equals(MediaPluginState.Playing) && AdPods.Count()>0;
        }

        private void AppendLog(Log log)
        {
            // Formats the timestamp and message through a resource format string with invariant
            // culture, then appends the result to the log text box.
            var text = String.Format(CultureInfo.InvariantCulture, Resources.MainPage_AppendLog_, log.Timestamp.ToLongTimeString(), log.GetMessageToLog());
            LogTextBox.Text += text;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Only IsLoading is handled, and it is copied into IsBusy, so loading sessions disables
        /// the busy-dependent buttons.
        /// </summary>
        private void MediaSessionRepository_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsLoading":
                    IsBusy = mediaSessionRepository.IsLoading;
                    break;
            }
        }

        /// <summary>
        /// Encoding or asset state changes on the selected session re-run the insert button check.
        /// </summary>
        private void SelectedMediaSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "EncodingStatus":
                    UpdateButtonsIsEnabled();
                    break;
                case "AssetState":
                    UpdateButtonsIsEnabled();
                    break;
            }
        }

        private void PlayStateChanged(object sender, CustomEventArgs<MediaPluginState> e)
        {
            UpdateButtonsIsEnabled();
        }

        private void PlayerDataReceived(object sender, DataReceivedInfo e)
        {
           // The marker payload is read as UTF-8 text over the whole byte array before being
           // parsed into ad entries.
           string markers = Encoding.UTF8.GetString(e.Data, 0, e.Data.Length); 

            var list = AdProvider.ExtractAdData(markers);

            // The first ad is scheduled at the chunk's timestamp. After that the time is set to
            // null, and each call receives the context returned by the previous one, so the ads
            // are chained rather than given their own start times.
            TimeSpan? timeActive = e.DataChunk.Timestamp;
            IAdContext adcontext = null;

            //Scheduling all ads that are located on the SCTE35 marker
            foreach (var data in list)
            {
               adcontext= AdPlayer.ScheduleAdvertisement(new Uri(data.Url), DeliveryMethods.AdaptiveStreaming, timeActive, null, null, false, adcontext, null);
               timeActive = null;
              
            }         
        }

        /// <summary>
        /// Subscribing to the "ad" track when media opens is what lets AdPlayer raise DataReceived
        /// for PlayerDataReceived.
        /// </summary>
        private void PlayerMediaOpened(object sender, EventArgs e)
        {
            AdPlayer.SubscribeToDataStreams(new[] {"ad"});//the underlying tracks we are subscribing to were defined in the manifest 
        }
        #endregion

        #region Control Events

        private void Logger_LogReceived(object sender, DataEventArgs<Log> e)
        {
            AppendLog(e.Data);
        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            Bootstrap();
        }

        private void RefreshTimelineButton_Click(object sender, RoutedEventArgs e)
        {
            LoadMediaSessions();
        }

        /// <summary>
        /// Setting both dates makes the calendar select today and also scroll its display to today.
        /// </summary>
        private void TodayButton_Click(object sender, RoutedEventArgs e)
        {
            TimelineCalendar.SelectedDate = DateTime.Now;
            TimelineCalendar.DisplayDate = DateTime.Now;
        }
       
        #endregion

        /// <summary>
        /// Playback starts first, then the pod list is rebuilt from the selected session, then
        /// stream names are requested. A null session plays nothing and leaves the pod list empty.
        /// </summary>
        private void WatchButon_Click(object sender, RoutedEventArgs e)
        {


            WatchVideo(SelectedMediaSession);

            DisplayAdPods();

            LoadStreams();
            
        }

        /// <summary>
        /// Requests stream names for the session's live publishing point; the results arrive in
        /// GetStreamsCompleted.
        /// </summary>
        private void LoadStreams()
        {
            if (SelectedMediaSession == null) return;
            LiveStreamingService.GetStreams(SelectedMediaSession.LivePublishingPoint, GetStreamsCompleted);
        }

        /// <summary>
        /// Replaces the list with the returned names after StripExtension, adding each resulting
        /// name only once. The first entry becomes SelectedStream. An empty result leaves
        /// SelectedStream as it was.
        /// </summary>
        private void GetStreamsCompleted(List<string> obj)
        {
            Streams.Clear();
            string stripedStream;
            foreach (var stream in obj)
            {
                 stripedStream = ExtensionMethods.StripExtension(stream);
                if (!Streams.Contains(stripedStream))
                {
                    Streams.Add(stripedStream);

                }
            }
            if (Streams.Count >= 1) SelectedStream = Streams[0];
           
        }

        /// <summary>
        /// The page's list is cleared before the guard, so choosing a session with no pods empties
        /// it.
        /// </summary>
        private void DisplayAdPods()
        {
            
            AdPods.Clear();
            if (SelectedMediaSession == null || SelectedMediaSession.AdPods.Count() == 0)
            {
                return;
            }
             
            foreach (AdPod ap in SelectedMediaSession.AdPods)
            {
                // Each pod reports Selected changes to OnAdPodPropertyChanged, which clears other
                // selections.
                ap.BeforePropertyChanged+=  OnAdPodPropertyChanged;
                ap.PropertyChanged +=OnAdPodPropertyChanged;
               
                ap.Selected = ap.Equals( SelectedMediaSession.AdPods);
                AdPods.Add(ap);
            }

            // The guard above ensures at least one pod was added, so index 0 exists. Selecting it
            // lets the handler deselect any other pod.
            AdPods[0].Selected = true;
          
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Caches the result of GetSelectedAdPod for BtnInsert_Click.
        /// </summary>
        private AdPod selectedAdPod;

        /// <summary>
        /// Returns the first pod with Selected set, or null if none is selected.
        /// </summary>
        private AdPod GetSelectedAdPod()
        {
            selectedAdPod = AdPods.FirstOrDefault(adpod=>adpod.Selected);
            return selectedAdPod;
        }

        private void LogText(string text)
        {
            logger.Log(new Log() {Message = text});
        }

        /// <summary>
        /// Checks run in order: a stream must be selected, then a pod; each failure logs a message
        /// and returns before any insertion.
        /// </summary>
        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedStream == null)
            {
               LogText(Resources.MainPage_btnInsert_Click_No_stream_selected);
                return;
            }
            selectedAdPod = GetSelectedAdPod();
            if (selectedAdPod == null)
            {
               LogText(Resources.MainPage_btnInsert_Click_No_AdPods_selected);
                return;
            }
            LogText(Resources.MainPage_btnInsert_Click_Inserting_AdPod__ + selectedAdPod.Title);

            // The value passed is the playback position's Ticks, in 100-nanosecond units.
            long currentTimeInSeconds = Player.PlaybackPosition.Ticks;
            // The pod is copied into a local so the callback receives this pod even if
            // selectedAdPod is reassigned before the insertion completes.
            var insertedAdPod = selectedAdPod;
            
            // The target URL is the session's live publishing point combined with the selected
            // stream through NormalizeLiveEventUrl. The track name "ad" is the same name AdPlayer
            // subscribes to.
            AdInsertionService.InsertAd(new Uri(SelectedMediaSession.LivePublishingPoint.NormalizeLiveEventUrl(SelectedStream)), currentTimeInSeconds, "ad", selectedAdPod.Ad, result => AdInsertCallBack(insertedAdPod, result));

        }

        /// <summary>
        /// Deselects the inserted pod and, if it was first, moves it to the end before reselecting
        /// the head. For example, pods [A, B, C] with A inserted become [B, C, A] with B selected.
        /// The boolean result is logged whether it is true or false.
        /// </summary>
        private void AdInsertCallBack(AdPod insertedAdPod, bool obj)
        {
            insertedAdPod.Selected = false;
            if (AdPods.IndexOf(insertedAdPod) == 0)
            {//must move it to be at the bottom of the list otherwise we will insert on the same location in the media item

                AdPods.Remove(insertedAdPod);
                AdPods.Add(insertedAdPod);
            }
            if (AdPods.Count > 0) AdPods[0].Selected = true;
            logger.Log(new Log() {Message = Resources.MainPage_AdInsertCallBack_Insertion_result__ + obj});

        }

        /// <summary>
        /// Rejects an empty name or an exact duplicate, then appends the typed name unchanged. If
        /// no stream was selected yet, the first list entry is selected, which is the new one only
        /// when the list was empty.
        /// </summary>
        private void BtnAddManualStreamClick(object sender, RoutedEventArgs e)
        {
            var stream = txtManualStream.Text;

            if (string.IsNullOrEmpty(stream))
            {
                LogText(Resources.MainPage_BtnAddManualStreamClick_Please_enter_a_name_for_the_stream);
                return;
            }
            if (Streams.Contains(stream))
            {
                LogText(Resources.MainPage_BtnAddManualStreamClick_Stream_already_exists);
                return;

            }
            Streams.Add(stream);
            if (SelectedStream == null) SelectedStream = Streams[0]; //auto select when its the first item added to the list
        }
    }
}
