/*
 * Drives a live-streaming dashboard page: it starts a bootstrapper on load and, if bootstrapping
 * succeeds, takes the media-session repository, encoder bank and logger from it, binds the session
 * list and starts loading sessions. The repository's IsLoading flag is mirrored into IsBusy, whose
 * change callback recomputes IsNotBusy and every button-enabled flag. Changing the selected
 * session moves a PropertyChanged subscription onto the new session so that its encoding-status
 * changes also refresh the buttons. Encoder commands and playback always act on the current
 * SelectedMediaSession, and log entries from both the bootstrapper and the logger are appended to
 * the log text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Microsoft.SilverlightMediaFramework.Core;
using Microsoft.SilverlightMediaFramework.Core.Media;
using Microsoft.SilverlightMediaFramework.Plugins.Primitives;

using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;

using System.Net.Browser;
using System.Reflection;
using System.Windows.Data;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;
using Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard
{
    public partial class MainPage : UserControl, INotifyPropertyChanged
    {
        #region attributes

        /// <summary>
        /// Address passed in by the host; it is handed unchanged to the bootstrapper when the page
        /// loads.
        /// </summary>
        private string siteUrl;
        /// <summary>
        /// The site address with everything from its last '/' onward removed, or null when no
        /// address was given.
        /// </summary>
        private string mmpcmSiteUrl;
 
        // source data
        private MediaSessionRepository mediaSessionRepository;
        /// <summary>
        /// Both services stay null until the bootstrapper reports success, so methods that use them
        /// rely on bootstrapping having finished first.
        /// </summary>
        private EncoderBank encoderBank;

        /// <summary>
        /// Taken from the bootstrapper on success; WatchVideo writes playback failures to it, and
        /// its LogReceived event feeds the log text box.
        /// </summary>
        private ILoggerService logger;

        /// <summary>
        /// Created once and later pointed at the repository's session collection; its View is what
        /// MediaSessions exposes for binding.
        /// </summary>
        private CollectionViewSource mediaSessionCollectionViewSource = new CollectionViewSource();

        #endregion

        #region constructors

        /// <summary>
        /// Only stores settings and wires the Loaded event; service creation is deferred to
        /// Bootstrap, which MainPage_Loaded runs.
        /// </summary>
        public MainPage(string siteUrl)
        {
            this.siteUrl = siteUrl;
            this.mmpcmSiteUrl = (siteUrl != null) ? siteUrl.Remove(siteUrl.LastIndexOf('/')) : null; 
                        
            InitializeComponent();

            // Records the full display name (name, version, culture, public key token) of the
            // assembly that called this constructor.
            DashboardVersion = Assembly.GetCallingAssembly().FullName;

            // Bootstrapping waits for Loaded, so it starts only after the page has been created
            // and added to the tree.
            Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Its change callback keeps IsNotBusy and all button-enabled flags in step; the callback
        /// runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(
                "IsBusy", 
                typeof(bool), 
                typeof(MainPage),
                new PropertyMetadata(false, (d, e) => ((MainPage)d).OnIsBusyChanged((bool)e.OldValue, (bool)e.NewValue)));

        /// <summary>
        /// Always the inverse of IsBusy, set by OnIsBusyChanged; it starts at true to match
        /// IsBusy's default of false.
        /// </summary>
        public static readonly DependencyProperty IsNotBusyProperty =
            DependencyProperty.Register("IsNotBusy", typeof(bool), typeof(MainPage), new PropertyMetadata(true));

        /// <summary>
        /// The five button-enabled flags all default to false and are written only by the Update
        /// methods below, never by the buttons themselves.
        /// </summary>
        public static readonly DependencyProperty IsRefreshTimelineButtonEnabledProperty =
            DependencyProperty.Register(
                "IsRefreshTimelineButtonEnabled", 
                typeof(bool), 
                typeof(MainPage), 
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsStartEncoderButtonEnabledProperty =
            DependencyProperty.Register(
                "IsStartEncoderButtonEnabled", 
                typeof(bool), 
                typeof(MainPage), 
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsStopEncoderButtonEnabledProperty =
            DependencyProperty.Register(
                "IsStopEncoderButtonEnabled", 
                typeof(bool), 
                typeof(MainPage), 
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOnAirButtonEnabledProperty =
            DependencyProperty.Register(
                "IsGoOnAirButtonEnabled", 
                typeof(bool), 
                typeof(MainPage), 
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsGoOffAirButtonEnabledProperty =
            DependencyProperty.Register(
                "IsGoOffAirButtonEnabled", 
                typeof(bool), 
                typeof(MainPage), 
                new PropertyMetadata(false));

        /// <summary>
        /// Its change callback moves the PropertyChanged subscription from the old session to the
        /// new one and recomputes the encoder buttons.
        /// </summary>
        public static readonly DependencyProperty SelectedMediaSessionProperty =
            DependencyProperty.Register(
                "SelectedMediaSession", 
                typeof(MediaSession), 
                typeof(MainPage),
                new PropertyMetadata(null, (d, e) => ((MainPage)d).OnSelectedMediaSessionChanged((MediaSession)e.OldValue, (MediaSession)e.NewValue)));

        /// <summary>
        /// Filled in only after a successful bootstrap, with the view built over the repository's
        /// sessions.
        /// </summary>
        public static readonly DependencyProperty MediaSessionsProperty =
            DependencyProperty.Register("MediaSessions", typeof(ICollectionView), typeof(MainPage), null);

        /// <summary>
        /// Set to the title of the session being watched, and cleared to null when no stream could
        /// be chosen.
        /// </summary>
        public static readonly DependencyProperty PlayerVideoTitleProperty =
            DependencyProperty.Register("PlayerVideoTitle", typeof(string), typeof(MainPage), null);

        public static readonly DependencyProperty DashboardVersionProperty =
            DependencyProperty.Register("DashboardVersion", typeof(string), typeof(MainPage), null);

        #endregion

        #region properties

        public bool IsBusy
        {
            get 
            { 
                return (bool)GetValue(IsBusyProperty);
            }

            set 
            { 
                SetValue(IsBusyProperty, value); 
            }
        }

        public bool IsNotBusy
        {
            get
            {
                return (bool)GetValue(IsNotBusyProperty);
            }

            set
            {
                SetValue(IsNotBusyProperty, value);
            }
        }

        public bool IsRefreshTimelineButtonEnabled
        {
            get
            {
                return (bool)GetValue(IsRefreshTimelineButtonEnabledProperty);
            }

            set 
            { 
                SetValue(IsRefreshTimelineButtonEnabledProperty, value); 
            }
        }


        public bool IsStartEncoderButtonEnabled
        {
            get 
            { 
                return (bool)GetValue(IsStartEncoderButtonEnabledProperty);
            }

            set 
            { 
                SetValue(IsStartEncoderButtonEnabledProperty, value); 
            }
        }

        public bool IsStopEncoderButtonEnabled
        {
            get 
            { 
                return (bool)GetValue(IsStopEncoderButtonEnabledProperty);
            }

            set 
            { 
                SetValue(IsStopEncoderButtonEnabledProperty, value); 
            }
        }
        public bool IsGoOnAirButtonEnabled
        {
            get 
            { 
                return (bool)GetValue(IsGoOnAirButtonEnabledProperty);
            }

            set 
            { 
                SetValue(IsGoOnAirButtonEnabledProperty, value); 
            }
        }

        public bool IsGoOffAirButtonEnabled
        {
            get 
            { 
                return (bool)GetValue(IsGoOffAirButtonEnabledProperty);
            }

            set 
            { 
                SetValue(IsGoOffAirButtonEnabledProperty, value); 
            }
        }

        public MediaSession SelectedMediaSession
        {
            get
            {
                return (MediaSession)GetValue(SelectedMediaSessionProperty);
            }

            set
            {
                SetValue(SelectedMediaSessionProperty, value);
            }
        }

        public ICollectionView MediaSessions
        {
            get 
            { 
                return (ICollectionView)GetValue(MediaSessionsProperty);
            }

            set 
            { 
                SetValue(MediaSessionsProperty, value); 
            }
        }

        public string PlayerVideoTitle
        {
            get
            {
                return (string)GetValue(PlayerVideoTitleProperty);
            }

            set
            {
                SetValue(PlayerVideoTitleProperty, value);
            }
        }

        public string DashboardVersion
        {
            get
            {
                return (string)GetValue(DashboardVersionProperty);
            }

            set
            {
                SetValue(DashboardVersionProperty, value);
            }
        }
        #endregion
        
        #region static methods

        /// <summary>
        /// Returns null for a null address; otherwise an address ending in "/manifest", compared
        /// without regard to case, is marked for adaptive streaming and any other address gets
        /// NotSpecified.
        /// </summary>
        private static PlaylistItem GenerateItem(Uri publishingPoint)
        {
            if (publishingPoint == null)
            {
                return null;
            }

            return new PlaylistItem()
            {
                MediaSource = publishingPoint,
                DeliveryMethod = publishingPoint.ToString().EndsWith("/manifest", StringComparison.OrdinalIgnoreCase) ? DeliveryMethods.AdaptiveStreaming : DeliveryMethods.NotSpecified
            };
        }

        /// <summary>
        /// Clears the current item and the playlist before stopping, so the player is left empty
        /// and ready for a single new item.
        /// </summary>
        private static void StopPlayer(SMFPlayer player)
        {
            player.CurrentPlaylistItem = null;
            player.Playlist.Clear();
            player.Stop();
        }

        #endregion
        
        #region methods
        
        /// <summary>
        /// IsBusy is raised at once; on success it is cleared later by the repository's IsLoading
        /// change, and on failure by the else branch below.
        /// </summary>
        private void Bootstrap()
        {
            IsBusy = true;            

            Bootstrapper bootstrapper = new Bootstrapper();

            // The handler is attached before Start so that a completion raised during Start is not
            // missed.
            bootstrapper.Completed += (sender, e) =>
            {
                foreach (var log in bootstrapper.Logs)
                {
                    // Bootstrapper logs are written to the text box whether or not bootstrapping
                    // succeeded.
                    AppendLog(log);
                }

                // Any value other than true takes the failure branch and leaves every service
                // null.
                if (bootstrapper.IsSuccessful == true)
                {
                    // Initialize services
                    mediaSessionRepository = bootstrapper.MediaSessionRepository;
                    encoderBank = bootstrapper.EncoderBank;
                    logger = bootstrapper.LoggerService;

                    // The view is built over the repository's collection, so later reloads show
                    // through the same view without rebinding.
                    mediaSessionCollectionViewSource.Source = mediaSessionRepository.Sessions;
                    MediaSessions = mediaSessionCollectionViewSource.View;

                    // Add event handlers

                    mediaSessionRepository.PropertyChanged += new PropertyChangedEventHandler(MediaSessionRepository_PropertyChanged);
                    logger.LogReceived += new EventHandler<DataEventArgs<Log>>(Logger_LogReceived);

                    // The repository handler is attached before the load starts, so the IsLoading
                    // change from this load already reaches IsBusy.
                    LoadMediaSessions();
                }
                else 
                {
                    // Without this the page would stay busy forever, since no repository exists to
                    // clear the flag.
                    IsBusy = false;
                }
            };

            bootstrapper.Start(siteUrl);
        }

        /// <summary>
        /// Starts an asynchronous load; completion is seen only through the repository's IsLoading
        /// change in MediaSessionRepository_PropertyChanged.
        /// </summary>
        private void LoadMediaSessions()
        {
            mediaSessionRepository.LoadAsync();
        }

        /// <summary>
        /// With no selected session this does nothing; the matching button is enabled only for a
        /// Live session whose encoding has not started.
        /// </summary>
        private void StartEncoder()
        {
            if (SelectedMediaSession != null)
            {
                encoderBank.StartEncoding(SelectedMediaSession);                
            }
        }

        /// <summary>
        /// With no selected session this does nothing; the matching button is enabled only for a
        /// VOD session whose encoding has started.
        /// </summary>
        private void StopEncoder()
        {
            if (SelectedMediaSession != null)
            {
                encoderBank.StopEncoding(SelectedMediaSession);                
            }
        }

        /// <summary>
        /// With no selected session this does nothing; the on-air and off-air buttons share the
        /// same rule, a Live session whose encoding has started.
        /// </summary>
        private void GoOnAir()
        {
            if (SelectedMediaSession != null)
            {                
                encoderBank.GoOnAir(SelectedMediaSession);                
            }
        }

        private void GoOffAir()
        {
            if (SelectedMediaSession != null)
            {
                encoderBank.GoOffAir(SelectedMediaSession);                
            }
        }

        /// <summary>
        /// Picks a stream address from the session, replaces the player's playlist with it and
        /// plays it; with a null session or no usable address, the title is cleared and the player
        /// is left stopped and empty.
        /// </summary>
        private void WatchVideo(MediaSession mediaSession)
        {           
            Uri publishingPoint = null;

            if (mediaSession != null)
            {
                PlayerVideoTitle = mediaSession.Title;

                try
                {
                    // Live and VOD sessions each use only their own address; any other media type
                    // prefers the live address and falls back to the VOD one, leaving null when
                    // both are empty.
                    switch (mediaSession.MediaType)
                    {
                        case MediaType.Live:
                            publishingPoint = new Uri(mediaSession.LivePublishingPoint);
                            break;

                        case MediaType.VOD:
                            publishingPoint = new Uri(mediaSession.VodPublishingPoint);
                            break;

                        default:
                            if (!String.IsNullOrEmpty(mediaSession.LivePublishingPoint))
                            {
                                publishingPoint = new Uri(mediaSession.LivePublishingPoint);
                            }
                            else if (!String.IsNullOrEmpty(mediaSession.VodPublishingPoint))
                            {
                                publishingPoint = new Uri(mediaSession.VodPublishingPoint);
                            }
                            break;
                    }
                }
                catch (System.Exception e)
                {
                    // A null or malformed address makes the Uri constructor throw; the error is
                    // logged and playback falls through to the stopped, empty player.
                    logger.Log(new ExceptionLog() { Message = LiveDashBoard.Resources.MainPage_WatchVideo_Failed_to_play_video, Exception = e });
                    publishingPoint = null;
                }
            }            

            if (publishingPoint != null)
            {                
                PlaylistItem playlistItem = new PlaylistItem()
                {
                    MediaSource = publishingPoint,
                    DeliveryMethod = publishingPoint.ToString().EndsWith("/manifest", StringComparison.OrdinalIgnoreCase) ? DeliveryMethods.AdaptiveStreaming : DeliveryMethods.NotSpecified
                };

                // The player is emptied first, so after this Add the playlist holds exactly this
                // one item.
                StopPlayer(Player);
                Player.Playlist.Add(playlistItem);
            }
            else
            {
                PlayerVideoTitle = null;
                StopPlayer(Player);
            }            
            // The count is 1 only when an item was just added and 0 when the player was emptied,
            // so Play runs only after a successful selection.
            if (Player.Playlist.Count == 1)
            {
                Player.Play();
            }
        }

        private void UpdateSelectedMediaSession()
        {
            if (SelectedMediaSession != null)
            {
                encoderBank.Update(SelectedMediaSession);
            }
        }

        /// <summary>
        /// Timeline refresh depends only on the busy state, not on the selection.
        /// </summary>
        private void UpdateIsRefreshTimelineButtonEnabled()
        {
            IsRefreshTimelineButtonEnabled = !IsBusy;
        }

        /// <summary>
        /// Every flag needs the page not busy and a session selected; the rest depends on the
        /// session's media type and encoding status, as each line below shows.
        /// </summary>
        private void UpdateEncoderButtonsIsEnabled()
        {
            // Start: Live session with encoding status NotStarted.
            IsStartEncoderButtonEnabled = !IsBusy && SelectedMediaSession != null && SelectedMediaSession.MediaType == MediaType.Live && SelectedMediaSession.EncodingStatus == EncodingStatus.NotStarted;
            // Stop: VOD session with encoding status Started.
            IsStopEncoderButtonEnabled = !IsBusy && SelectedMediaSession != null && SelectedMediaSession.MediaType == MediaType.VOD && SelectedMediaSession.EncodingStatus == EncodingStatus.Started;
            // On air and off air use the same test, so both buttons are always enabled or disabled
            // together.
            IsGoOnAirButtonEnabled = !IsBusy && SelectedMediaSession != null && SelectedMediaSession.MediaType == MediaType.Live && SelectedMediaSession.EncodingStatus == EncodingStatus.Started;
            IsGoOffAirButtonEnabled = !IsBusy && SelectedMediaSession != null && SelectedMediaSession.MediaType == MediaType.Live && SelectedMediaSession.EncodingStatus == EncodingStatus.Started;
        }

        /// <summary>
        /// Formats with the invariant culture, the entry's long-form time and its message through
        /// the resource format string, and appends the result to the existing text.
        /// </summary>
        private void AppendLog(Log log)
        {
            string logMessage = String.Format(CultureInfo.InvariantCulture, LiveDashBoard.Resources.MainPage_AppendLog_, log.Timestamp.ToLongTimeString(), log.GetMessageToLog());

            LogTextBox.Text += logMessage;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Called only by the IsBusy change callback; every busy transition recomputes the inverse
        /// flag and all buttons.
        /// </summary>
        private void OnIsBusyChanged(bool oldValue, bool newValue)
        {
            IsNotBusy = !newValue;

            UpdateIsRefreshTimelineButtonEnabled();            
            UpdateEncoderButtonsIsEnabled();
        }

        /// <summary>
        /// Unsubscribing the old session stops its later changes from affecting the buttons once
        /// another session is selected.
        /// </summary>
        private void OnSelectedMediaSessionChanged(MediaSession oldValue, MediaSession newValue)
        {
            if (oldValue != null)
            {
                // Removal works with a new delegate instance because delegates to the same method
                // on the same target compare equal.
                oldValue.PropertyChanged -= new PropertyChangedEventHandler(SelectedMediaSession_PropertyChanged);
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += new PropertyChangedEventHandler(SelectedMediaSession_PropertyChanged);
            }

            // Asks the encoder bank to refresh the new selection; it does nothing when the
            // selection was cleared to null.
            UpdateSelectedMediaSession();
            UpdateEncoderButtonsIsEnabled();
        }

        /// <summary>
        /// Only IsLoading is acted on; it becomes IsBusy, which clears the busy state after each
        /// load, including the first.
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
        /// Status changes on the selected session can enable or disable the encoder buttons without
        /// any change of selection.
        /// </summary>
        private void SelectedMediaSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "EncodingStatus":
                    UpdateEncoderButtonsIsEnabled();
                    break;

                case "AssetState":
                    UpdateEncoderButtonsIsEnabled();
                    break;
            }           
        }

        private void Logger_LogReceived(object sender, DataEventArgs<Log> e)
        {
            AppendLog(e.Data);
        }

        /// <summary>
        /// Runs once the page is in the tree and starts the whole setup through Bootstrap.
        /// </summary>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            Bootstrap();
        }

        private void RefreshTimelineButton_Click(object sender, RoutedEventArgs e)
        {
            LoadMediaSessions();
        }

        /// <summary>
        /// Setting both dates both selects today and scrolls the calendar to it.
        /// </summary>
        private void TodayButton_Click(object sender, RoutedEventArgs e)
        {
            TimelineCalendar.SelectedDate = DateTime.Now;
            TimelineCalendar.DisplayDate = DateTime.Now;
        }

        private void StartEncoderButton_Click(object sender, RoutedEventArgs e)
        {
            StartEncoder();
        }

        private void GoOnAirButton_Click(object sender, RoutedEventArgs e)
        {
            GoOnAir();
        }

        private void GoOffAirButton_Click(object sender, RoutedEventArgs e)
        {
            GoOffAir();
        }

        private void StopEncoderButton_Click(object sender, RoutedEventArgs e)
        {
            StopEncoder();
        }

        /// <summary>
        /// Starts playback of the current selection and then recomputes the encoder buttons.
        /// </summary>
        private void WatchButon_Click(object sender, RoutedEventArgs e)
        {
            WatchVideo(SelectedMediaSession);
            UpdateEncoderButtonsIsEnabled();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
