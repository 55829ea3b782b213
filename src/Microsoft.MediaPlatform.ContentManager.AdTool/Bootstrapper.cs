namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Services;

    /// <summary>
    /// Responsible for creating the object graph.
    /// </summary>
    public class Bootstrapper
    {
        #region Fields

        /// <summary>
        /// Set before any work is done, so even a first call that fails blocks a second Start.
        /// </summary>
        private bool isStartCalled;

        private ISharePointDataProvider sharePointDataProvider;

        /// <summary>
        /// Collects entries added directly here, plus those the logger raises through LogReceived
        /// while subscribed.
        /// </summary>
        private List<Log> logs = new List<Log>();

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the operation has completed.
        /// </summary>
        public event EventHandler Completed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the wrapper object for the live streaming service.
        /// </summary>
        public LiveStreamingWrapper LiveStreamingService
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether or not the bootstrapper was able to
        /// complete all of the core operations.  Null indicates the operation has not completed.
        /// </summary>
        public bool? IsSuccessful
        {
            // Stays null until GetConfigComplete or GetConfigError sets it, or until Start catches
            // an exception while the logger exists.
            get;
            private set;
        }

        /// <summary>
        /// Gets all the logs produced by the bootstrapper.
        /// </summary>
        public IEnumerable<Log> Logs 
        {
            get
            {
                return logs;
            }
        }

        /// <summary>
        /// Gets the repository of media sessions.
        /// </summary>
        public MediaSessionRepository MediaSessionRepository
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the logger service.
        /// </summary>
        public ILoggerService LoggerService
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the service configuration.
        /// </summary>
        public ServiceEndpointConfiguration Configuration
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the ad insertion service.
        /// </summary>
        public IAdInsertionService AdInsertionService
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the process of creating all objects and loading necessary data.
        /// This will raise the 'Completed' event when the process is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when this method has been called previously.</exception>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This ensures everything gets handled during bootstrapping.")]
        public void Start(string siteUrl)
        {
            // Throws on a second call whatever the outcome of the first.
            if (isStartCalled)
            {
                throw new InvalidOperationException(Resources.Bootstrapper_Start_The_bootstrapper_can_only_be_started_once_);
            }

            isStartCalled = true;

            try
            {
                this.logs.Add(new Log() { Message = Resources.Bootstrapper_Start_Starting_the_bootstrapper_ });

                // The order matters: each step uses what the step before created. The logger is
                // used by both service steps, and the data provider is passed to the repository.
                this.CreateLogger();
                this.CreateCoreServices(siteUrl);
                this.CreateModelServices(siteUrl);

                // On success, Completed is raised from the GetConfigComplete handler, not from
                // Start. On failure, it is raised from GetConfigError or from the catch below.
                this.sharePointDataProvider.LoadConfigData();
            }
            catch (Exception ex)
            {
                if (this.LoggerService != null)
                {
                    // IsSuccessful is set before Completed is raised, so handlers see the final
                    // state.
                    this.LoggerService.Log(new ExceptionLog() { Exception = ex, Message = Resources.Bootstrapper_Start_Failed_to_start_bootstrapper_ });

                    this.IsSuccessful = false;
                    this.RaiseCompleted();

                }
            }
            finally
            {
                if (this.LoggerService != null)
                {
                    // Once Start returns, entries logged through LoggerService no longer reach
                    // Logs. This includes the one logged in GetConfigComplete.
                    this.LoggerService.LogReceived -= this.LoggerService_LogReceived;
                }
            }
        }

        /// <summary>
        /// Called when [creating logger].
        /// </summary>
        protected virtual void CreateLogger()
        {
            this.LoggerService = new LoggerService();
            // The handler is subscribed before the first Log call, so the creation message is
            // captured in Logs.
            this.LoggerService.LogReceived += this.LoggerService_LogReceived;

            this.LoggerService.Log(new Log() { Message = Resources.Bootstrapper_CreateLogger_Created_logging_service_ });
        }

        /// <summary>
        /// Called when [creating core services].
        /// </summary>
        protected virtual void CreateCoreServices(string siteUrl)
        {
            string sharePointHost = siteUrl;
            // Drops the last path segment, e.g. "a/b/c" becomes "a/b" and "a/b/" becomes "a/b". A
            // null siteUrl gives a null root. A value with no '/' makes Remove throw, and Start's
            // catch handles it.
            string sharePointRootUrl = siteUrl?.Remove(siteUrl.LastIndexOf('/'));
            this.sharePointDataProvider = new SharePointDataProvider(sharePointHost, sharePointRootUrl);
            // Both handlers are attached here, before Start calls LoadConfigData, so neither
            // outcome is missed.
            this.sharePointDataProvider.GetConfigComplete += this.SharePointDataProvider_GetConfigComplete;
            this.sharePointDataProvider.GetConfigError += this.SharePointDataProvider_GetConfigError;

            this.AdInsertionService = new AdInsertionWrapper();
            // This instance exists before any endpoint is configured. It is replaced once the
            // configuration arrives.
            this.LiveStreamingService = new LiveStreamingWrapper();

            this.LoggerService.Log(new Log() { Message = Resources.Bootstrapper_CreateCoreServices_Created_core_services_ });
        }

        /// <summary>
        /// Called when [creating model services].
        /// </summary>
        protected virtual void CreateModelServices(string siteUrl)
        {
            this.MediaSessionRepository = new MediaSessionRepository(siteUrl, this.sharePointDataProvider, this.LoggerService);

            this.LoggerService.Log(new Log() { Message = Resources.Bootstrapper_CreateModelServices_Created_model_services_ });
        }

        /// <summary>
        /// Handles the GetConfigComplete event of the sharePointDataProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs&lt;Microsoft.MediaPlatform.ContentManager.AdTool.Models.ServiceEndpointConfiguration&gt;"/> instance containing the event data.</param>
        private void SharePointDataProvider_GetConfigComplete(object sender, Services.EventArgs.DataEventArgs<ServiceEndpointConfiguration> e)
        {
            this.LoggerService.Log(new Log() { Message = Resources.Bootstrapper_SharePointDataProvider_GetConfigComplete_Configuration_loaded_ });
            this.Configuration = e.Data;
            // Set before RaiseCompleted, so Completed handlers read true.
            this.IsSuccessful = true;

            // The static endpoints are assigned first, then the live streaming wrapper is
            // recreated. AdInsertionService keeps the instance built in CreateCoreServices.
            AdInsertionWrapper.EndPoint = this.Configuration.AdInsertionServiceEndPoint;
            LiveStreamingWrapper.EndPoint = this.Configuration.LiveStreamingService;

            this.LiveStreamingService = new LiveStreamingWrapper();
            this.RaiseCompleted();
        }

        /// <summary>
        /// Handles the GetConfigError event of the sharePointDataProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs&lt;Microsoft.MediaPlatform.ContentManager.AdTool.Models.ServiceEndpointConfiguration&gt;"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "There is a lot more error handling code here, so this is deceptive.")]
        private void SharePointDataProvider_GetConfigError(object sender, Services.EventArgs.DataEventArgs<ServiceEndpointConfiguration> e)
        {
            // Added straight to the list rather than through LoggerService.
            this.logs.Add(new ExceptionLog() { Exception = e.Error, Message = Resources.Bootstrapper_SharePointDataProvider_GetConfigError_Loading_configuration_failed_ });
            this.IsSuccessful = false;
            this.RaiseCompleted();
        }

        /// <summary>
        /// Handles the LogReceived event of the LoggerService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs.DataEventArgs&lt;Microsoft.MediaPlatform.ContentManager.AdTool.Logging.Log&gt;"/> instance containing the event data.</param>
        private void LoggerService_LogReceived(object sender, Services.EventArgs.DataEventArgs<Log> e)
        {
            this.logs.Add(e.Data);
        }

        /// <summary>
        /// Raises the Completed event if there are any subscribers.
        /// </summary>
        private void RaiseCompleted()
        {
            if (this.Completed != null)
            {
                this.Completed(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
