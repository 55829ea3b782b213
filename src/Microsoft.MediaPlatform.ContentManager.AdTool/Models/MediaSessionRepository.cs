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
    /// Represents a collection of media sessions
    /// </summary>
    public class MediaSessionRepository : INotifyPropertyChanged
    {
        /// <summary>
        /// The ID of the underlying SharePoint list
        /// </summary>
        private string projectUri;

        /// <summary>
        /// Backing store for the IsLoading property.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// The data service for the repository
        /// </summary>
        private ISharePointDataProvider sharePointDataProvider;

        /// <summary>
        /// The ILogger instance
        /// </summary>
        private ILoggerService logger;

        /// <summary>
        /// Initializes a new instance of the MediaSessionRepository class.
        /// </summary>
        /// <param name="projectUri">
        /// The URI of the underlying SharePoint project
        /// </param>
        /// <param name="sharePointDataProvider">
        /// A data service for the repository
        /// </param>
        /// <param name="logger">
        /// An ILogger instance
        /// </param>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:DisposeObjectsBeforeLosingScope",
            Justification = "The ILogger object is passed to the Bootstrapper and it is disposed when the logger is disposed")]
        public MediaSessionRepository(string projectUri, ISharePointDataProvider sharePointDataProvider, ILoggerService logger)
        {
            this.projectUri = projectUri;
            this.sharePointDataProvider = sharePointDataProvider;
            this.logger = logger;

            // The collection is created once here and afterwards only cleared and refilled, so
            // bindings to Sessions keep the same instance across reloads.
            this.Sessions = new ObservableCollection<MediaSession>();

            // Both handlers are attached in the constructor, so sharePointDataProvider must not be
            // null. They are never detached, so the provider keeps this repository reachable for
            // as long as it lives.
            this.sharePointDataProvider.GetEventsComplete += new EventHandler<DataEventArgs<IEnumerable<Asset>>>(this.SharePointDataProvider_GetEventsComplete);
            this.sharePointDataProvider.GetEventsError += new EventHandler<DataEventArgs<IEnumerable<Asset>>>(this.SharePointDataProvider_GetEventsError);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a value indicating whether data is currently loading
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }

            private set
            {
                if (this.isLoading != value)
                {
                    this.isLoading = value;
                    this.RaisePropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Gets the collection of MediaSession instances
        /// </summary>
        public ObservableCollection<MediaSession> Sessions { get; private set; }

        /// <summary>
        /// Loads the sessions asynchronously
        /// </summary>
        public void LoadAsync()
        {
            // This is set before the request so listeners see the loading state even when the
            // provider completes at once. It is cleared when sessions finish loading or when an
            // error arrives.
            this.IsLoading = true;

            logger.Log(new Log { Message = Resources.MediaSessionRepository_LoadAsync_Loading_sessions__Requesting_assets_ });

            // The results come back only through the two events wired in the constructor.
            this.sharePointDataProvider.GetEvents();
        }

        /// <summary>
        /// Loads the sessions from the array of assets
        /// </summary>
        /// <param name="assets">The array of assets</param>
        private void LoadSessions(IEnumerable<Asset> assets)
        {
            // Clearing first makes a reload replace the previous list instead of appending to it.
            // An empty asset sequence leaves Sessions empty and still ends loading.
            this.Sessions.Clear();

            logger.Log(new Log { Message = Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Assets_received_ });

            foreach (var asset in assets)
            {
                var loadedSession = new MediaSession(asset);

                // The invariant culture keeps the log text the same on every machine.
                logger.Log(new Log { Message = string.Format(CultureInfo.InvariantCulture, Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Loaded__0____1__, asset.AssetName, asset.AssetId) });
                
                this.Sessions.Add(loadedSession);
            }

            logger.Log(new Log { Message = Resources.MediaSessionRepository_LoadSessions_Loading_sessions__Complete_ });
            this.IsLoading = false;
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of changed property
        /// </param>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Occurs when an asset has been loaded
        /// </summary>
        /// <param name="sender">
        /// The data service
        /// </param>
        /// <param name="e">
        /// The assets
        /// </param>
        private void SharePointDataProvider_GetEventsComplete(object sender, DataEventArgs<IEnumerable<Asset>> e)
        {
            // Sessions is an ObservableCollection watched by UI bindings, so it is changed only on
            // the UI thread. Results raised on another thread are queued to the dispatcher.
            if (!Deployment.Current.Dispatcher.CheckAccess())
            {
                Deployment.Current.Dispatcher.BeginInvoke(new Action<IEnumerable<Asset>>(this.LoadSessions), e.Data);
                // BeginInvoke only queues the call. Returning here stops the sessions from also
                // being loaded on the calling thread.
                return;
            }

            this.LoadSessions(e.Data);
        }

        /// <summary>
        /// Occurs when asset loading fails
        /// </summary>
        /// <param name="sender">
        /// The data service
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void SharePointDataProvider_GetEventsError(object sender, DataEventArgs<IEnumerable<Asset>> e)
        {
            // Sessions is left as it was, so sessions from an earlier load stay visible after a
            // failed reload. This runs on whichever thread raised the error.
            this.IsLoading = false;
            this.logger.Log(new ExceptionLog { Message = Resources.MediaSessionRepository_SharePointDataProvider_GetEventsError_Loading_sessions__Asset_loading_error, Exception = e.Error });
        }
    }
}
