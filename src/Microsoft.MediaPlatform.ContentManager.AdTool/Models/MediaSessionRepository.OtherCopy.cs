namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Services;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;

    /// <summary>
    /// Represents a collection of media sessions.
    /// </summary>
    public class MediaSessionRepository : INotifyPropertyChanged
    {
        #region Fields

        private ISharePointDataProvider sharePointDataProvider;

        private bool isLoading;

        private ILoggerService logger;

        private string projectUri;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaSessionRepository"/> class.
        /// </summary>
        /// <param name="projectUri">The project uri.</param>
        /// <param name="sharePointDataProvider">The share point data provider.</param>
        /// <param name="logger">The logger.</param>
        public MediaSessionRepository(string projectUri, ISharePointDataProvider sharePointDataProvider, ILoggerService logger)
        {
            this.projectUri = projectUri;
            this.sharePointDataProvider = sharePointDataProvider;
            this.logger = logger;
            // The collection is created once and afterwards only cleared and refilled, so bindings
            // to this instance stay valid across loads.
            this.Sessions = new ObservableCollection<MediaSession>();

            // Each LoadAsync call relies on one of these two provider events to set IsLoading back
            // to false.
            this.sharePointDataProvider.GetEventsComplete += this.SharePointDataProvider_GetEventsComplete;
            this.sharePointDataProvider.GetEventsError += this.SharePointDataProvider_GetEventsError;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is loading.
        /// </summary>
        /// <value><c>true</c> if this instance is loading; otherwise, <c>false</c>.</value>
        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            private set
            {
                // Equal values are ignored, so PropertyChanged fires only on a real change.
                if (this.isLoading != value)
                {
                    this.isLoading = value;
                    this.RaisePropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Gets the sessions.
        /// </summary>
        /// <value>The sessions.</value>
        public ObservableCollection<MediaSession> Sessions
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads asynchronously.
        /// </summary>
        public void LoadAsync()
        {
            // The flag is set before the request, so it is already true if the provider raises
            // completion synchronously; otherwise that completion could be followed by setting it
            // back to true.
            this.IsLoading = true;
            this.logger.Log(new Log() { Message = Resources.MediaSessionRepository_LoadAsync_Loading_sessions__Requesting_assets_ });
            this.sharePointDataProvider.GetEvents();
        }

        /// <summary>
        /// Loads the sessions.
        /// </summary>
        /// <param name="assets">The assets.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null checked with an exception")]
        private void LoadSessions(IEnumerable<Asset> assets)
        {
            // Clearing first makes a reload replace the previous sessions rather than append to
            // them; an empty asset sequence leaves Sessions empty.
            this.Sessions.Clear();
            this.logger.Log(new Log() { Message = Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Assets_received_ });

            foreach (var asset in assets)
            {
                var session = new MediaSession(asset);
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Loaded__0____1__, asset.AssetName, asset.AssetId) });
                // Sessions keep the order in which the assets are enumerated.
                this.Sessions.Add(session);
            }

            this.logger.Log(new Log() { Message = Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Complete_ });
            // The flag drops only after every session has been added, so observers reacting to it
            // see the complete list.
            this.IsLoading = false;
        }

        /// <summary>
        /// Raises a PropertyChanged event (per <see cref="!:http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.aspx">INotifyPropertyChanged</see>) if there are any subscribers.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Inner validation for not null occurs.  CallerMemberName cannot be used due to Silverlight limitation.")]
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handles the GetEventsComplete event of the sharePointDataProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs&lt;IEnumerable&lt;Asset&gt;&gt;"/> instance containing the event data.</param>
        private void SharePointDataProvider_GetEventsComplete(object sender, DataEventArgs<IEnumerable<Asset>> e)
        {
            // LoadSessions changes Sessions and IsLoading, whose change notifications go to the
            // UI. Off the dispatcher thread the call is marshalled there; on it, the call runs
            // directly.
            if (!Deployment.Current.Dispatcher.CheckAccess())
            {
                // BeginInvoke only queues the call, so this handler returns before the sessions
                // are loaded.
                Deployment.Current.Dispatcher.BeginInvoke(new Action<IEnumerable<Asset>>(this.LoadSessions), e.Data);
            }
            else
            {
                this.LoadSessions(e.Data);
            }
        }

        /// <summary>
        /// Handles the GetEventsError event of the sharePointDataProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs&lt;IEnumerable&lt;Asset&gt;&gt;"/> instance containing the event data.</param>
        private void SharePointDataProvider_GetEventsError(object sender, DataEventArgs<IEnumerable<Asset>> e)
        {
            // Clears the loading flag. Any sessions from an earlier successful load are left in
            // place.
            this.IsLoading = false;
            // e.Error becomes the ExceptionLog's Exception, whose message text is built from that
            // exception's Message and StackTrace.
            this.logger.Log(new ExceptionLog() { Message = Resources.MediaSessionRepository_SharePointDataProvider_GetEventsError_Loading_sessions__Asset_loading_error, Exception = e.Error });
        }
        #endregion
    }
}
