/*
 * Hosts the ad-insertion page. When the page loads, a bootstrapper supplies the ad insertion, live
 * streaming, session repository and logger services, and the repository's sessions are exposed
 * through a collection view. Watching a session plays its publishing point in the visible Player
 * and also in AdPlayer, which subscribes to the "ad" data stream; ad data arriving there is parsed
 * and scheduled as chained advertisements. Inserting sends the selected pod's ad at Player's
 * current position to the chosen stream, and the callback rotates the pod list and reselects its
 * first pod. IsBusy feeds IsNotBusy and the refresh and insert button states, which are also
 * recomputed on play-state and session changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;
using Microsoft.SilverlightMediaFramework.Core;
using Microsoft.SilverlightMediaFramework.Core.Media;
using Microsoft.SilverlightMediaFramework.Plugins.Primitives;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    public partial class MainPage : UserControl, INotifyPropertyChanged
    {
        public MainPage(string siteUrl)
        {
            this.siteUrl = siteUrl;
            // Cuts siteUrl at its last '/', so "a/b/c" becomes "a/b"; a non-null siteUrl without
            // any '/' makes LastIndexOf return -1, and Remove then throws
            // ArgumentOutOfRangeException.
            mmpcmSiteUrl = siteUrl != null ? siteUrl.Remove(siteUrl.LastIndexOf('/')) : null;

            // Must run before the Player and AdPlayer subscriptions below, because those named
            // elements are created from the XAML here.
            InitializeComponent();

            // Set the version of the Dashboard
            this.DashboardVersion = System.Reflection.Assembly.GetCallingAssembly().FullName;

            // Bootstrapping waits for Loaded instead of running in the constructor.
            this.Loaded += MainPage_Loaded;
            // UpdateButtonsIsEnabled calls AdPods.Count(), so AdPods must be non-null before the
            // first PlayStateChanged can reach it.
            AdPods = new ObservableCollection<AdPod>();
            Streams = new ObservableCollection<string>();
            Player.PlayStateChanged += PlayStateChanged;

            // AdPlayer plays the same item as Player; once its media opens it subscribes to data
            // streams, and the data it receives drives ad scheduling.
            AdPlayer.MediaOpened += PlayerMediaOpened;
            AdPlayer.DataReceived += PlayerDataReceived;
        }

        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The change callback recomputes IsNotBusy and both button states whenever IsBusy flips.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(MainPage), new PropertyMetadata(
                false, (d, e) => { ((MainPage)d).OnIsBusyChanged((bool)e.OldValue, (bool)e.NewValue); }
                ));
       	
		/// <summary>
		/// Inverse of IsBusy for bindings; in this class it is only written from OnIsBusyChanged.
		/// </summary>
		public static readonly DependencyProperty IsNotBusyProperty = DependencyProperty.Register(
            "IsNotBusy", typeof(bool), typeof(MainPage), new PropertyMetadata(true));

        public static readonly DependencyProperty IsRefreshTimelineButtonEnabledProperty = DependencyProperty.Register(
            "IsRefreshTimelineButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStartEncoderButtonEnabledProperty = DependencyProperty.Register(
            "IsStartEncoderButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStopEncoderButtonEnabledProperty = DependencyProperty.Register(
            "IsStopEncoderButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOnAirButtonEnabledProperty = DependencyProperty.Register(
            "IsGoOnAirButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOffAirButtonEnabledProperty = DependencyProperty.Register(
            "IsGoOffAirButtonEnabled", typeof(bool), typeof(MainPage), new PropertyMetadata(false));

        /// <summary>
        /// The change callback moves the PropertyChanged subscription from the old session to the
        /// new one.
        /// </summary>
        public static readonly DependencyProperty SelectedMediaSessionProperty = DependencyProperty.Register(
            "SelectedMediaSession", typeof(MediaSession), typeof(MainPage), new PropertyMetadata(
                null, (d, e) => { ((MainPage)d).OnSelectedMediaSessionChanged((MediaSession)e.OldValue, (MediaSession)e.NewValue); }
                ));
       
        /// <summary>
        /// Set once bootstrapping succeeds to the view over the repository's sessions; null until
        /// then.
        /// </summary>
        public static readonly DependencyProperty MediaSessionsProperty = DependencyProperty.Register(
            "MediaSessions", typeof(ICollectionView), typeof(MainPage), new PropertyMetadata(null));

        public static readonly DependencyProperty PlayerVideoTitleProperty = DependencyProperty.Register(
            "PlayerVideoTitle", typeof(string), typeof(MainPage), new PropertyMetadata(null));

        public static readonly DependencyProperty DashboardVersionProperty = DependencyProperty.Register(
            "DashboardVersion", typeof(string), typeof(MainPage), new PropertyMetadata(null));
        
        public static readonly DependencyProperty AdPodsProperty = DependencyProperty.Register(
            "AdPods", typeof(ObservableCollection<AdPod>), typeof(MainPage), new PropertyMetadata(null));
        
        public static readonly DependencyProperty SelectedStreamProperty = DependencyProperty.Register(
            "SelectedStream", typeof(string), typeof(MainPage), new PropertyMetadata(null));

        public static readonly DependencyProperty StreamsProperty = DependencyProperty.Register(
            "Streams", typeof(ObservableCollection<string>), typeof(MainPage), new PropertyMetadata(null));

        #endregion

        #region Private fields & Constants
        // for live dashboard
        private readonly CollectionViewSource mediaSessionCollectionViewSource = new CollectionViewSource();
        

        // for ad-tool
        private AdPod selectedAdPod;

        /// <summary>
        /// Handed to the bootstrapper as its start argument.
        /// </summary>
        private string siteUrl;

        private string mmpcmSiteUrl;

        /// <summary>
        /// Assigned only when bootstrapping succeeds, and so is logger below.
        /// </summary>
        private MediaSessionRepository mediaSessionRepository;
        private ILoggerService logger;

        #endregion

        #region Properties

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public bool IsNotBusy
        {
            get { return (bool)GetValue(IsNotBusyProperty); }
            set { SetValue(IsNotBusyProperty, value); }
        }

        public bool IsRefreshTimelineButtonEnabled
        {
            get { return (bool)GetValue(IsRefreshTimelineButtonEnabledProperty); }
            set { SetValue(IsRefreshTimelineButtonEnabledProperty, value); }
        }

        public bool IsStartEncoderButtonEnabled
        {
            get { return (bool)GetValue(IsStartEncoderButtonEnabledProperty); }
            set { SetValue(IsStartEncoderButtonEnabledProperty, value); }
        }

        public bool IsStopEncoderButtonEnabled
        {
            get { return (bool)GetValue(IsStopEncoderButtonEnabledProperty); }
            set { SetValue(IsStopEncoderButtonEnabledProperty, value); }
        }

        public bool IsGoOnAirButtonEnabled
        {
            get { return (bool)GetValue(IsGoOnAirButtonEnabledProperty); }
            set { SetValue(IsGoOnAirButtonEnabledProperty, value); }
        }

        public bool IsGoOffAirButtonEnabled
        {
            get { return (bool)GetValue(IsGoOffAirButtonEnabledProperty); }
            set { SetValue(IsGoOffAirButtonEnabledProperty, value); }
        }

        public MediaSession SelectedMediaSession
        {
            get { return (MediaSession)GetValue(SelectedMediaSessionProperty); }
            set { SetValue(SelectedMediaSessionProperty, value); }
        }
        
        public ICollectionView MediaSessions
        {
            get { return (ICollectionView)GetValue(MediaSessionsProperty); }
            set { SetValue(MediaSessionsProperty, value); }
        }

        public string PlayerVideoTitle
        {
            get { return (string)GetValue(PlayerVideoTitleProperty); }
            set { SetValue(PlayerVideoTitleProperty, value); }
        }

        public string DashboardVersion
        {
            get { return (string)GetValue(DashboardVersionProperty); }
            set { SetValue(DashboardVersionProperty, value); }
        }

        public ObservableCollection<AdPod> AdPods
        {
            get { return (ObservableCollection<AdPod>)GetValue(AdPodsProperty); }
            // Besides setting the dependency property, it raises the class's own PropertyChanged
            // so INotifyPropertyChanged listeners also see the change.
            set { SetValue(AdPodsProperty, value); RaisePropertyChanged("AdPods"); }
        }


        public ObservableCollection<string> Streams
        {
            get { return (ObservableCollection<string>)GetValue(StreamsProperty); }
            set { SetValue(StreamsProperty, value); RaisePropertyChanged("Streams"); }
        }

        public string SelectedStream
        {
            get { return (string)GetValue(SelectedStreamProperty); }
            set { SetValue(SelectedStreamProperty, value); RaisePropertyChanged("SelectedStream"); }
        }

        /// <summary>
        /// Filled from the bootstrapper on success and used by BtnInsert_Click to send ads.
        /// </summary>
        public IAdInsertionService AdInsertionService { get; set; }

        protected LiveStreamingWrapper LiveStreamingService { get; private set; }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Clears the current item and the playlist before Stop, so the player is left with nothing
        /// queued to resume.
        /// </summary>
        private static void StopPlayer(SMFPlayer player)
        {
            player.CurrentPlaylistItem = null;
            player.Playlist.Clear();
            player.Stop();
        }

        /// <summary>
        /// Subscribed to both BeforePropertyChanged and PropertyChanged of each displayed pod. When
        /// a pod reports a Selected change, the first other pod still selected is deselected, so
        /// choosing one pod clears the earlier choice.
        /// </summary>
        private void OnAdPodPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
            {
               var sentAdPod = sender as AdPod;
               if (sentAdPod != null)
               {
                   var adPod = AdPods.FirstOrDefault(a => a != sentAdPod && a.Selected);
                   if (adPod != null)
                   {
                       adPod.Selected = false;
                   }
               }
            }
        }


        private void PlayStateChanged(object sender, CustomEventArgs<MediaPluginState> e)
        {
            this.UpdateButtonsIsEnabled();
        }

        /// <summary>
        /// The payload bytes are decoded as UTF-8 text and parsed into ad breaks by
        /// AdProvider.ExtractAdData.
        /// </summary>
        private void PlayerDataReceived(object sender, DataReceivedInfo e)
        {
            var dataStr = System.Text.Encoding.UTF8.GetString(e.Data, 0, e.Data.Length);
            var adBreaks = AdProvider.ExtractAdData(dataStr);

            // Only the first break gets the data chunk's timestamp; for example, with three breaks
            // the second and third are passed a null start time and the context returned for the
            // break before them.
            TimeSpan? startTime = e.DataChunk.Timestamp;

            IAdContext currentContext = null;
            // If no breaks are parsed, nothing is scheduled.
            foreach (var adBreak in adBreaks)
            {
                currentContext = AdPlayer.ScheduleAdvertisement(
                    new Uri(adBreak.Url),
                    DeliveryMethods.AdaptiveStreaming, 
                    startTime, null, null, false, currentContext, null);

                startTime = null; 
            }
        }

        /// <summary>
        /// Subscription happens once media opens; it asks for the "ad" data stream, which is what
        /// PlayerDataReceived parses.
        /// </summary>
        private void PlayerMediaOpened(object sender, EventArgs e)
        {
            this.AdPlayer.SubscribeToDataStreams(new[] { "ad" });
        }

        /// <summary>
        /// Refresh is enabled exactly when not busy, and the insert button is recomputed because it
        /// also requires !IsBusy.
        /// </summary>
        private void OnIsBusyChanged(bool oldValue, bool newValue)
        {
            this.IsNotBusy = !newValue;
            this.UpdateIsRefreshTimelineButtonEnabled();
            this.UpdateButtonsIsEnabled();
        }

        /// <summary>
        /// Unsubscribing from the old session stops its EncodingStatus and AssetState changes from
        /// updating the buttons after it is deselected.
        /// </summary>
        private void OnSelectedMediaSessionChanged(MediaSession oldValue, MediaSession newValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= this.SelectedMediaSession_PropertyChanged;
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += this.SelectedMediaSession_PropertyChanged;
            }

            this.UpdateButtonsIsEnabled();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets IsBusy first so the insert button is disabled and refresh stays disabled while
        /// services are being created.
        /// </summary>
        private void Bootstrap()
        {
            IsBusy = true;

            Bootstrapper bootstrapper = new Bootstrapper();
            // Runs when the bootstrapper finishes; the bootstrapper's logs are written to the log
            // box whether or not it succeeded.
            bootstrapper.Completed += (sender2, e2) =>
            {
                foreach (var log in bootstrapper.Logs)
                {
                    AppendLog(log);
                }

                // Any result other than true takes the failure branch, which only clears IsBusy
                // and leaves every service null.
                if (bootstrapper.IsSuccessful == true)
                {
                    AdInsertionService = bootstrapper.AdInsertionService;
                    LiveStreamingService = bootstrapper.LiveStreamingService;

                    mediaSessionRepository = bootstrapper.MediaSessionRepository;
                    logger = bootstrapper.LoggerService;

                    // wrap media session collection
                    mediaSessionCollectionViewSource.Source = mediaSessionRepository.Sessions;
                    MediaSessions = mediaSessionCollectionViewSource.View;
                    // From here the repository's IsLoading state drives IsBusy.
                    mediaSessionRepository.PropertyChanged += MediaSessionRepository_PropertyChanged;

                    logger.LogReceived += Logger_LogReceived;

                    // IsBusy stays true after success; it is cleared only when the repository
                    // reports an IsLoading change.
                    LoadMediaSessions();
                }
                else
                {
                    IsBusy = false;
                }
            };
            // Started after the Completed handler is attached, so the completion cannot be missed.
            bootstrapper.Start(siteUrl);
        }

        private void LoadMediaSessions()
        {
            mediaSessionRepository.LoadAsync();
        }

        /// <summary>
        /// Live sessions play the live publishing point and VOD sessions the VOD one; any other
        /// media type tries the live point first, then the VOD point.
        /// </summary>
        private void WatchVideo(MediaSession mediaSession)
        {
            Uri uriToPlay = null;
            if (mediaSession != null)
            {
                PlayerVideoTitle = mediaSession.Title;
                // A null or malformed publishing point string makes the Uri constructor throw; the
                // error is logged and nothing new is played.
                try
                {
                    switch (mediaSession.MediaType)
                    {
                        case MediaType.Live:
                            uriToPlay = new Uri(mediaSession.LivePublishingPoint);
                            break;
                        case MediaType.VOD:
                            uriToPlay = new Uri(mediaSession.VodPublishingPoint);
                            break;
                        default:
                            if (!String.IsNullOrEmpty(mediaSession.LivePublishingPoint))
                            {
                                uriToPlay = new Uri(mediaSession.LivePublishingPoint);
                            }
                            else if (!String.IsNullOrEmpty(mediaSession.VodPublishingPoint))
                            {
                                uriToPlay = new Uri(mediaSession.VodPublishingPoint);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    logger.Log(new ExceptionLog { Message = AdTool.Resources.MainPage_WatchVideo_Failed_to_play_video, Exception = ex });
                    uriToPlay = null;
                }
            }

            // The running players are stopped only when AdPlayer reports Playing; a null session
            // can therefore stop playback without starting anything.
            if ((this.AdPlayer.PlayState == MediaPluginState.Playing))
            {
                StopPlayer(this.Player);
                StopPlayer(this.AdPlayer);
            }

            if (uriToPlay != null)
            {
                // URIs ending in "/manifest", compared case-insensitively, are played as adaptive
                // streaming; any other URI gets DeliveryMethods.NotSpecified.
                var playlistItem = new PlaylistItem
                {
                    MediaSource = uriToPlay,
                    DeliveryMethod = uriToPlay.ToString().EndsWith("/manifest", StringComparison.OrdinalIgnoreCase)
                        ? DeliveryMethods.AdaptiveStreaming
                        : DeliveryMethods.NotSpecified
                };

                // Both playlists are emptied first so each player ends up holding only this one
                // item.
                Player.Playlist.Clear();
                AdPlayer.Playlist.Clear();

                // the main player displays stuff onscreen
                Player.Playlist.Add(playlistItem);

                // our hidden player loads up the playlist in order to listen for data events
                AdPlayer.Playlist.Add(playlistItem);

                // if the very first item doesn't pixel hit when we call play, there't no way to detect it
                // better to get these guys playing
                this.Player.Play();
                this.AdPlayer.Play();
            }
        }

        private void UpdateIsRefreshTimelineButtonEnabled()
        {
            IsRefreshTimelineButtonEnabled = !IsBusy;
        }

        /// <summary>
        /// Insert is enabled only when the page is not busy, a live session is selected, Player is
        /// playing and at least one ad pod is listed.
        /// </summary>
        private void UpdateButtonsIsEnabled()
        {
            this.btnInsert.IsEnabled = !IsBusy && SelectedMediaSession != null
                                       && SelectedMediaSession.MediaType == MediaType.Live
                                       && this.Player.PlayState.Equals(MediaPluginState.Playing)
                                       && AdPods.Count() > 0;
        }

        /// <summary>
        /// Formats the entry's time and message with a resource format string and appends it to the
        /// log text box.
        /// </summary>
        private void AppendLog(Log log)
        {
            string logText = string.Format(CultureInfo.InvariantCulture, AdTool.Resources.MainPage_AppendLog_, log.Timestamp.ToLongTimeString(), log.GetMessageToLog());
            LogTextBox.Text += logText;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Only IsLoading is handled; every other repository property change is ignored.
        /// </summary>
        private void MediaSessionRepository_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsLoading":
                    IsBusy = mediaSessionRepository.IsLoading;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Encoding status and asset state changes recompute the insert button; other session
        /// properties are ignored.
        /// </summary>
        private void SelectedMediaSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "EncodingStatus":
                    this.UpdateButtonsIsEnabled();
                    break;
                case "AssetState":
                    this.UpdateButtonsIsEnabled();
                    break;
                default:
                    break;
            }
        }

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

        private void TodayButton_Click(object sender, RoutedEventArgs e)
        {
            // Display today
            this.TimelineCalendar.SelectedDate = DateTime.Now;
            this.TimelineCalendar.DisplayDate = DateTime.Now;
        }

        /// <summary>
        /// Starts playback first, then fills the ad pod list and requests the session's streams.
        /// </summary>
        private void WatchButon_Click(object sender, RoutedEventArgs e)
        {
            WatchVideo(SelectedMediaSession);

            DisplayAdPods();

            this.LoadStreams();
        }

        private void LoadStreams()
        {
            // Without a selected session there is no publishing point to ask for streams.
            if (this.SelectedMediaSession == null) return;

            // Results come back asynchronously through GetStreamsCompleted.
            this.LiveStreamingService.GetStreams(this.SelectedMediaSession.LivePublishingPoint, this.GetStreamsCompleted);

        }

        /// <summary>
        /// The list is rebuilt from scratch, so manually added streams are dropped when streams are
        /// reloaded.
        /// </summary>
        private void GetStreamsCompleted(List<string> streamIds)
        {
            Streams.Clear();

            foreach (string stream in streamIds)
            {
                // Remove the .isml extension:
                string streamName = stream.StripExtension();
                    
                // Duplicates are checked after stripping, so two ids that strip to the same name,
                // such as "cam1.isml" and "cam1", produce a single entry.
                if (!Streams.Contains(streamName))
                    Streams.Add(streamName);
            }
            // When no streams come back, SelectedStream keeps its previous value.
            if (Streams.Count >= 1)
            {
                this.SelectedStream = Streams[0];
            }
        }

        /// <summary>
        /// The page's list is cleared even when the new session has no pods, so pods from an
        /// earlier session do not remain.
        /// </summary>
        private void DisplayAdPods()
        {
            AdPods.Clear();

            if (SelectedMediaSession == null || SelectedMediaSession.AdPods.Count() == 0) return;

            foreach (var adPod in SelectedMediaSession.AdPods)
            {
                // Removing the handlers before adding them keeps repeated Watch clicks from
                // stacking duplicate subscriptions on the same pod.
                adPod.BeforePropertyChanged -= OnAdPodPropertyChanged;
                adPod.PropertyChanged -= OnAdPodPropertyChanged;
                adPod.BeforePropertyChanged += OnAdPodPropertyChanged;
                adPod.PropertyChanged += OnAdPodPropertyChanged;

                // Only the pod equal to the session's first pod is marked selected while the list
                // is being filled.
                adPod.Selected = adPod.Equals(SelectedMediaSession.AdPods[0]);
                AdPods.Add(adPod);
            }

            // select the first one by default
            AdPods[0].Selected = true;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the first selected pod in selectedAdPod as well as returning it; null when none
        /// is selected.
        /// </summary>
        private AdPod GetSelectedAdPod()
        {
            selectedAdPod = AdPods.FirstOrDefault(adpod => adpod.Selected);

            return selectedAdPod;
        }

        private void LogText(string text)
        {
            this.logger.Log(new Log { Message = text });
        }
        #endregion

        /// <summary>
        /// Logs a message and stops when no stream or no ad pod is selected.
        /// </summary>
        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedStream == null)
            {
                LogText(AdTool.Resources.MainPage_btnInsert_Click_No_stream_selected);
                return;
            }

            selectedAdPod = GetSelectedAdPod();
            if (selectedAdPod == null)
            {
                LogText(AdTool.Resources.MainPage_btnInsert_Click_No_AdPods_selected);
                return;
            }

            LogText(AdTool.Resources.MainPage_btnInsert_Click_Inserting_AdPod__ + selectedAdPod.Title);


            // The position is taken in ticks of 100 nanoseconds, so five seconds into playback
            // sends 50,000,000.
            long timeStamp = this.Player.PlaybackPosition.Ticks;
            // Captured in a local so the callback receives the pod that was actually inserted,
            // even if selectedAdPod changes before the result arrives.
            AdPod insertedAdPod = selectedAdPod;

            // The target URI is built from the live publishing point normalized with the selected
            // stream name, and the ad is sent on the "ad" data stream.
            this.AdInsertionService.InsertAd(new Uri(SelectedMediaSession.LivePublishingPoint.NormalizeLiveEventUrl(this.SelectedStream)), timeStamp, "ad", selectedAdPod.Ad,
                result => AdInsertCallBack(insertedAdPod, result));
        }

        /// <summary>
        /// Runs whether or not the insertion succeeded; only the log line reports the result.
        /// </summary>
        void AdInsertCallBack(AdPod insertedAdPod, bool result)
        {
            insertedAdPod.Selected = false;

            // if we inserted the top one (most latent) move it to the bottom
            if (AdPods.IndexOf(insertedAdPod)==0)
            {
                AdPods.Remove(insertedAdPod);
                AdPods.Add(insertedAdPod);
            }

            // always select the top one
            if (AdPods.Count > 0)
            {
                AdPods[0].Selected = true;
            }
            
            logger.Log(new Log {Message = AdTool.Resources.MainPage_AdInsertCallBack_Insertion_result__ + result});
        }

        /// <summary>
        /// Adds a stream name typed by the user; empty and duplicate names are only logged.
        /// </summary>
        private void BtnAddManualStreamClick(object sender, RoutedEventArgs e)
        {
            var text = this.txtManualStream.Text;

            if (string.IsNullOrEmpty(text))
            {
                this.LogText(AdTool.Resources.MainPage_BtnAddManualStreamClick_Please_enter_a_name_for_the_stream);
                return;
            }

            if (Streams.Contains(text))
            {
                this.LogText(AdTool.Resources.MainPage_BtnAddManualStreamClick_Stream_already_exists);
                return;
            }

            Streams.Add(text);

            // A manually added stream becomes selected only when no stream was selected yet.
            if (this.SelectedStream == null)
            {
                this.SelectedStream = Streams[0];
            }
        }
    }
}
