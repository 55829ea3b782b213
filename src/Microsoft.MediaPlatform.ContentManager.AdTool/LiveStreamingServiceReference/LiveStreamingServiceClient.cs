namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    using System;
    using System.Net;
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    
    
    /// <summary>
    /// Represents the proxy client to the <see cref="ILiveStreamingService"/> service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LiveStreamingServiceClient : System.ServiceModel.ClientBase<ILiveStreamingService>, ILiveStreamingService {
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginAddPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndAddPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onAddPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointsDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointStatusDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginStartPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndStartPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onStartPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginStopPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndStopPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onStopPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginShutdownPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndShutdownPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onShutdownPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginDeletePublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndDeletePublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onDeletePublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointInputStreamsDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointInputStreamsDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointInputStreamsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointInputStreamsFromUrlDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointInputStreamsFromUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointInputStreamsFromUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointOutputStreamsDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointOutputStreamsDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointOutputStreamsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginEditPublishingPointDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndEditPublishingPointDelegate;
        
        private System.Threading.SendOrPostCallback onEditPublishingPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointFileDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointFileDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointLastKnownTimestampDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointLastKnownTimestampDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointLastKnownTimestampCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginGetPublishingPointLastFragmentDurationDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndGetPublishingPointLastFragmentDurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublishingPointLastFragmentDurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <summary>
        /// Initializes a new instance of the LiveStreamingServiceClient class.
        /// </summary>
        public LiveStreamingServiceClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the LiveStreamingServiceClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration.</param>
        public LiveStreamingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LiveStreamingServiceClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public LiveStreamingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LiveStreamingServiceClient class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public LiveStreamingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LiveStreamingServiceClient class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public LiveStreamingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
        /// <value>The cookie container.</value>
        /// <remarks>
        /// Gets the cookie container used to store HTTP cookies across calls.
        /// </remarks>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an H" +
                            "ttpCookieContainerBindingElement.");
                }
            }
        }

        /// <summary>
        /// Occurs when the AddPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<AddPublishingPointCompletedEventArgs> AddPublishingPointCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPoints operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointsCompletedEventArgs> GetPublishingPointsCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointCompletedEventArgs> GetPublishingPointCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointStatus operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointStatusCompletedEventArgs> GetPublishingPointStatusCompleted;

        /// <summary>
        /// Occurs when the StartPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<StartPublishingPointCompletedEventArgs> StartPublishingPointCompleted;

        /// <summary>
        /// Occurs when the StopPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<StopPublishingPointCompletedEventArgs> StopPublishingPointCompleted;

        /// <summary>
        /// Occurs when the ShutdownPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<ShutdownPublishingPointCompletedEventArgs> ShutdownPublishingPointCompleted;

        /// <summary>
        /// Occurs when the DeletePublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<DeletePublishingPointCompletedEventArgs> DeletePublishingPointCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointInputStreams operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointInputStreamsCompletedEventArgs> GetPublishingPointInputStreamsCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointInputStreamsFromUrl operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointInputStreamsFromUrlCompletedEventArgs> GetPublishingPointInputStreamsFromUrlCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointOutputStreams operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointOutputStreamsCompletedEventArgs> GetPublishingPointOutputStreamsCompleted;

        /// <summary>
        /// Occurs when the EditPublishingPoint operation has completed. 
        /// </summary>
        public event EventHandler<EditPublishingPointCompletedEventArgs> EditPublishingPointCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointFile operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointFileCompletedEventArgs> GetPublishingPointFileCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointLastKnownTimestamp operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointLastKnownTimestampCompletedEventArgs> GetPublishingPointLastKnownTimestampCompleted;

        /// <summary>
        /// Occurs when the GetPublishingPointLastFragmentDuration operation has completed. 
        /// </summary>
        public event EventHandler<GetPublishingPointLastFragmentDurationCompletedEventArgs> GetPublishingPointLastFragmentDurationCompleted;

        /// <summary>
        /// Occurs when the Open operation has completed. 
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        /// <summary>
        /// Occurs when the Close operation has completed. 
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginAddPublishingPoint(PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddPublishingPoint(publishingPointFile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool ILiveStreamingService.EndAddPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndAddPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginAddPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PublishingPointFile publishingPointFile = ((PublishingPointFile)(inValues[0]));
            return ((ILiveStreamingService)(this)).BeginAddPublishingPoint(publishingPointFile, callback, asyncState);
        }
        
        private object[] OnEndAddPublishingPoint(System.IAsyncResult result) {
            bool retVal = ((ILiveStreamingService)(this)).EndAddPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddPublishingPointCompleted(object state) {
            if ((this.AddPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddPublishingPointCompleted(this, new AddPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddPublishingPointAsync(PublishingPointFile publishingPointFile) {
            this.AddPublishingPointAsync(publishingPointFile, null);
        }
        
        public void AddPublishingPointAsync(PublishingPointFile publishingPointFile, object userState) {
            if ((this.onBeginAddPublishingPointDelegate == null)) {
                this.onBeginAddPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginAddPublishingPoint);
            }
            if ((this.onEndAddPublishingPointDelegate == null)) {
                this.onEndAddPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndAddPublishingPoint);
            }
            if ((this.onAddPublishingPointCompletedDelegate == null)) {
                this.onAddPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginAddPublishingPointDelegate, new object[] {
                        publishingPointFile}, this.onEndAddPublishingPointDelegate, this.onAddPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPoints(string siteName, string virtualPath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPoints(siteName, virtualPath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<PublishingPoint> ILiveStreamingService.EndGetPublishingPoints(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPoints(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPoints(siteName, virtualPath, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPoints(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PublishingPoint> retVal = ((ILiveStreamingService)(this)).EndGetPublishingPoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointsCompleted(object state) {
            if ((this.GetPublishingPointsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointsCompleted(this, new GetPublishingPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointsAsync(string siteName, string virtualPath) {
            this.GetPublishingPointsAsync(siteName, virtualPath, null);
        }
        
        public void GetPublishingPointsAsync(string siteName, string virtualPath, object userState) {
            if ((this.onBeginGetPublishingPointsDelegate == null)) {
                this.onBeginGetPublishingPointsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPoints);
            }
            if ((this.onEndGetPublishingPointsDelegate == null)) {
                this.onEndGetPublishingPointsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPoints);
            }
            if ((this.onGetPublishingPointsCompletedDelegate == null)) {
                this.onGetPublishingPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointsDelegate, new object[] {
                        siteName,
                        virtualPath}, this.onEndGetPublishingPointsDelegate, this.onGetPublishingPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPoint ILiveStreamingService.EndGetPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPoint(System.IAsyncResult result) {
            PublishingPoint retVal = ((ILiveStreamingService)(this)).EndGetPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointCompleted(object state) {
            if ((this.GetPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointCompleted(this, new GetPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointAsync(string siteName, string virtualPath, string publishingPointName) {
            this.GetPublishingPointAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void GetPublishingPointAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginGetPublishingPointDelegate == null)) {
                this.onBeginGetPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPoint);
            }
            if ((this.onEndGetPublishingPointDelegate == null)) {
                this.onEndGetPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPoint);
            }
            if ((this.onGetPublishingPointCompletedDelegate == null)) {
                this.onGetPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndGetPublishingPointDelegate, this.onGetPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointStatus(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPointStatus ILiveStreamingService.EndGetPublishingPointStatus(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointStatus(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointStatus(System.IAsyncResult result) {
            PublishingPointStatus retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointStatusCompleted(object state) {
            if ((this.GetPublishingPointStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointStatusCompleted(this, new GetPublishingPointStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointStatusAsync(string siteName, string virtualPath, string publishingPointName) {
            this.GetPublishingPointStatusAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void GetPublishingPointStatusAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginGetPublishingPointStatusDelegate == null)) {
                this.onBeginGetPublishingPointStatusDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointStatus);
            }
            if ((this.onEndGetPublishingPointStatusDelegate == null)) {
                this.onEndGetPublishingPointStatusDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointStatus);
            }
            if ((this.onGetPublishingPointStatusCompletedDelegate == null)) {
                this.onGetPublishingPointStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointStatusDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndGetPublishingPointStatusDelegate, this.onGetPublishingPointStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginStartPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPointStatus ILiveStreamingService.EndStartPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndStartPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginStartPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginStartPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndStartPublishingPoint(System.IAsyncResult result) {
            PublishingPointStatus retVal = ((ILiveStreamingService)(this)).EndStartPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartPublishingPointCompleted(object state) {
            if ((this.StartPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartPublishingPointCompleted(this, new StartPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartPublishingPointAsync(string siteName, string virtualPath, string publishingPointName) {
            this.StartPublishingPointAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void StartPublishingPointAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginStartPublishingPointDelegate == null)) {
                this.onBeginStartPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginStartPublishingPoint);
            }
            if ((this.onEndStartPublishingPointDelegate == null)) {
                this.onEndStartPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndStartPublishingPoint);
            }
            if ((this.onStartPublishingPointCompletedDelegate == null)) {
                this.onStartPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginStartPublishingPointDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndStartPublishingPointDelegate, this.onStartPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginStopPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPointStatus ILiveStreamingService.EndStopPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndStopPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginStopPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginStopPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndStopPublishingPoint(System.IAsyncResult result) {
            PublishingPointStatus retVal = ((ILiveStreamingService)(this)).EndStopPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStopPublishingPointCompleted(object state) {
            if ((this.StopPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StopPublishingPointCompleted(this, new StopPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StopPublishingPointAsync(string siteName, string virtualPath, string publishingPointName) {
            this.StopPublishingPointAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void StopPublishingPointAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginStopPublishingPointDelegate == null)) {
                this.onBeginStopPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginStopPublishingPoint);
            }
            if ((this.onEndStopPublishingPointDelegate == null)) {
                this.onEndStopPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndStopPublishingPoint);
            }
            if ((this.onStopPublishingPointCompletedDelegate == null)) {
                this.onStopPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginStopPublishingPointDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndStopPublishingPointDelegate, this.onStopPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginShutdownPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPointStatus ILiveStreamingService.EndShutdownPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndShutdownPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginShutdownPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginShutdownPublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndShutdownPublishingPoint(System.IAsyncResult result) {
            PublishingPointStatus retVal = ((ILiveStreamingService)(this)).EndShutdownPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnShutdownPublishingPointCompleted(object state) {
            if ((this.ShutdownPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ShutdownPublishingPointCompleted(this, new ShutdownPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ShutdownPublishingPointAsync(string siteName, string virtualPath, string publishingPointName) {
            this.ShutdownPublishingPointAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void ShutdownPublishingPointAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginShutdownPublishingPointDelegate == null)) {
                this.onBeginShutdownPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginShutdownPublishingPoint);
            }
            if ((this.onEndShutdownPublishingPointDelegate == null)) {
                this.onEndShutdownPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndShutdownPublishingPoint);
            }
            if ((this.onShutdownPublishingPointCompletedDelegate == null)) {
                this.onShutdownPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnShutdownPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginShutdownPublishingPointDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndShutdownPublishingPointDelegate, this.onShutdownPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginDeletePublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeletePublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool ILiveStreamingService.EndDeletePublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndDeletePublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginDeletePublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginDeletePublishingPoint(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndDeletePublishingPoint(System.IAsyncResult result) {
            bool retVal = ((ILiveStreamingService)(this)).EndDeletePublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeletePublishingPointCompleted(object state) {
            if ((this.DeletePublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeletePublishingPointCompleted(this, new DeletePublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeletePublishingPointAsync(string siteName, string virtualPath, string publishingPointName) {
            this.DeletePublishingPointAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void DeletePublishingPointAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginDeletePublishingPointDelegate == null)) {
                this.onBeginDeletePublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginDeletePublishingPoint);
            }
            if ((this.onEndDeletePublishingPointDelegate == null)) {
                this.onEndDeletePublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndDeletePublishingPoint);
            }
            if ((this.onDeletePublishingPointCompletedDelegate == null)) {
                this.onDeletePublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeletePublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginDeletePublishingPointDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndDeletePublishingPointDelegate, this.onDeletePublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointInputStreams(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> ILiveStreamingService.EndGetPublishingPointInputStreams(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointInputStreams(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointInputStreams(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointInputStreams(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointInputStreams(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointInputStreams(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointInputStreamsCompleted(object state) {
            if ((this.GetPublishingPointInputStreamsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointInputStreamsCompleted(this, new GetPublishingPointInputStreamsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointInputStreamsAsync(string siteName, string virtualPath, string publishingPointName) {
            this.GetPublishingPointInputStreamsAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void GetPublishingPointInputStreamsAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginGetPublishingPointInputStreamsDelegate == null)) {
                this.onBeginGetPublishingPointInputStreamsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointInputStreams);
            }
            if ((this.onEndGetPublishingPointInputStreamsDelegate == null)) {
                this.onEndGetPublishingPointInputStreamsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointInputStreams);
            }
            if ((this.onGetPublishingPointInputStreamsCompletedDelegate == null)) {
                this.onGetPublishingPointInputStreamsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointInputStreamsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointInputStreamsDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndGetPublishingPointInputStreamsDelegate, this.onGetPublishingPointInputStreamsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointInputStreamsFromUrl(string url, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointInputStreamsFromUrl(url, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> ILiveStreamingService.EndGetPublishingPointInputStreamsFromUrl(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointInputStreamsFromUrl(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointInputStreamsFromUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string url = ((string)(inValues[0]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointInputStreamsFromUrl(url, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointInputStreamsFromUrl(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointInputStreamsFromUrl(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointInputStreamsFromUrlCompleted(object state) {
            if ((this.GetPublishingPointInputStreamsFromUrlCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointInputStreamsFromUrlCompleted(this, new GetPublishingPointInputStreamsFromUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointInputStreamsFromUrlAsync(string url) {
            this.GetPublishingPointInputStreamsFromUrlAsync(url, null);
        }
        
        public void GetPublishingPointInputStreamsFromUrlAsync(string url, object userState) {
            if ((this.onBeginGetPublishingPointInputStreamsFromUrlDelegate == null)) {
                this.onBeginGetPublishingPointInputStreamsFromUrlDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointInputStreamsFromUrl);
            }
            if ((this.onEndGetPublishingPointInputStreamsFromUrlDelegate == null)) {
                this.onEndGetPublishingPointInputStreamsFromUrlDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointInputStreamsFromUrl);
            }
            if ((this.onGetPublishingPointInputStreamsFromUrlCompletedDelegate == null)) {
                this.onGetPublishingPointInputStreamsFromUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointInputStreamsFromUrlCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointInputStreamsFromUrlDelegate, new object[] {
                        url}, this.onEndGetPublishingPointInputStreamsFromUrlDelegate, this.onGetPublishingPointInputStreamsFromUrlCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointOutputStreams(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> ILiveStreamingService.EndGetPublishingPointOutputStreams(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointOutputStreams(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointOutputStreams(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointOutputStreams(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointOutputStreams(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointOutputStreams(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointOutputStreamsCompleted(object state) {
            if ((this.GetPublishingPointOutputStreamsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointOutputStreamsCompleted(this, new GetPublishingPointOutputStreamsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointOutputStreamsAsync(string siteName, string virtualPath, string publishingPointName) {
            this.GetPublishingPointOutputStreamsAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void GetPublishingPointOutputStreamsAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginGetPublishingPointOutputStreamsDelegate == null)) {
                this.onBeginGetPublishingPointOutputStreamsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointOutputStreams);
            }
            if ((this.onEndGetPublishingPointOutputStreamsDelegate == null)) {
                this.onEndGetPublishingPointOutputStreamsDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointOutputStreams);
            }
            if ((this.onGetPublishingPointOutputStreamsCompletedDelegate == null)) {
                this.onGetPublishingPointOutputStreamsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointOutputStreamsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointOutputStreamsDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndGetPublishingPointOutputStreamsDelegate, this.onGetPublishingPointOutputStreamsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginEditPublishingPoint(PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditPublishingPoint(publishingPointFile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool ILiveStreamingService.EndEditPublishingPoint(System.IAsyncResult result) {
            return base.Channel.EndEditPublishingPoint(result);
        }
        
        private System.IAsyncResult OnBeginEditPublishingPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PublishingPointFile publishingPointFile = ((PublishingPointFile)(inValues[0]));
            return ((ILiveStreamingService)(this)).BeginEditPublishingPoint(publishingPointFile, callback, asyncState);
        }
        
        private object[] OnEndEditPublishingPoint(System.IAsyncResult result) {
            bool retVal = ((ILiveStreamingService)(this)).EndEditPublishingPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEditPublishingPointCompleted(object state) {
            if ((this.EditPublishingPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EditPublishingPointCompleted(this, new EditPublishingPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EditPublishingPointAsync(PublishingPointFile publishingPointFile) {
            this.EditPublishingPointAsync(publishingPointFile, null);
        }
        
        public void EditPublishingPointAsync(PublishingPointFile publishingPointFile, object userState) {
            if ((this.onBeginEditPublishingPointDelegate == null)) {
                this.onBeginEditPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginEditPublishingPoint);
            }
            if ((this.onEndEditPublishingPointDelegate == null)) {
                this.onEndEditPublishingPointDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndEditPublishingPoint);
            }
            if ((this.onEditPublishingPointCompletedDelegate == null)) {
                this.onEditPublishingPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditPublishingPointCompleted);
            }
            base.InvokeAsync(this.onBeginEditPublishingPointDelegate, new object[] {
                        publishingPointFile}, this.onEndEditPublishingPointDelegate, this.onEditPublishingPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointFile(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointFile(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishingPointFile ILiveStreamingService.EndGetPublishingPointFile(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointFile(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointFile(siteName, virtualPath, publishingPointName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointFile(System.IAsyncResult result) {
            PublishingPointFile retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointFileCompleted(object state) {
            if ((this.GetPublishingPointFileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointFileCompleted(this, new GetPublishingPointFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointFileAsync(string siteName, string virtualPath, string publishingPointName) {
            this.GetPublishingPointFileAsync(siteName, virtualPath, publishingPointName, null);
        }
        
        public void GetPublishingPointFileAsync(string siteName, string virtualPath, string publishingPointName, object userState) {
            if ((this.onBeginGetPublishingPointFileDelegate == null)) {
                this.onBeginGetPublishingPointFileDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointFile);
            }
            if ((this.onEndGetPublishingPointFileDelegate == null)) {
                this.onEndGetPublishingPointFileDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointFile);
            }
            if ((this.onGetPublishingPointFileCompletedDelegate == null)) {
                this.onGetPublishingPointFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointFileCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointFileDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName}, this.onEndGetPublishingPointFileDelegate, this.onGetPublishingPointFileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointLastKnownTimestamp(siteName, virtualPath, publishingPointName, trackName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        long ILiveStreamingService.EndGetPublishingPointLastKnownTimestamp(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointLastKnownTimestamp(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointLastKnownTimestamp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            string trackName = ((string)(inValues[3]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointLastKnownTimestamp(siteName, virtualPath, publishingPointName, trackName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointLastKnownTimestamp(System.IAsyncResult result) {
            long retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointLastKnownTimestamp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointLastKnownTimestampCompleted(object state) {
            if ((this.GetPublishingPointLastKnownTimestampCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointLastKnownTimestampCompleted(this, new GetPublishingPointLastKnownTimestampCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointLastKnownTimestampAsync(string siteName, string virtualPath, string publishingPointName, string trackName) {
            this.GetPublishingPointLastKnownTimestampAsync(siteName, virtualPath, publishingPointName, trackName, null);
        }
        
        public void GetPublishingPointLastKnownTimestampAsync(string siteName, string virtualPath, string publishingPointName, string trackName, object userState) {
            if ((this.onBeginGetPublishingPointLastKnownTimestampDelegate == null)) {
                this.onBeginGetPublishingPointLastKnownTimestampDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointLastKnownTimestamp);
            }
            if ((this.onEndGetPublishingPointLastKnownTimestampDelegate == null)) {
                this.onEndGetPublishingPointLastKnownTimestampDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointLastKnownTimestamp);
            }
            if ((this.onGetPublishingPointLastKnownTimestampCompletedDelegate == null)) {
                this.onGetPublishingPointLastKnownTimestampCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointLastKnownTimestampCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointLastKnownTimestampDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName,
                        trackName}, this.onEndGetPublishingPointLastKnownTimestampDelegate, this.onGetPublishingPointLastKnownTimestampCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ILiveStreamingService.BeginGetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishingPointLastFragmentDuration(siteName, virtualPath, publishingPointName, trackName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        long ILiveStreamingService.EndGetPublishingPointLastFragmentDuration(System.IAsyncResult result) {
            return base.Channel.EndGetPublishingPointLastFragmentDuration(result);
        }
        
        private System.IAsyncResult OnBeginGetPublishingPointLastFragmentDuration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteName = ((string)(inValues[0]));
            string virtualPath = ((string)(inValues[1]));
            string publishingPointName = ((string)(inValues[2]));
            string trackName = ((string)(inValues[3]));
            return ((ILiveStreamingService)(this)).BeginGetPublishingPointLastFragmentDuration(siteName, virtualPath, publishingPointName, trackName, callback, asyncState);
        }
        
        private object[] OnEndGetPublishingPointLastFragmentDuration(System.IAsyncResult result) {
            long retVal = ((ILiveStreamingService)(this)).EndGetPublishingPointLastFragmentDuration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublishingPointLastFragmentDurationCompleted(object state) {
            if ((this.GetPublishingPointLastFragmentDurationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishingPointLastFragmentDurationCompleted(this, new GetPublishingPointLastFragmentDurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPublishingPointLastFragmentDurationAsync(string siteName, string virtualPath, string publishingPointName, string trackName) {
            this.GetPublishingPointLastFragmentDurationAsync(siteName, virtualPath, publishingPointName, trackName, null);
        }
        
        public void GetPublishingPointLastFragmentDurationAsync(string siteName, string virtualPath, string publishingPointName, string trackName, object userState) {
            if ((this.onBeginGetPublishingPointLastFragmentDurationDelegate == null)) {
                this.onBeginGetPublishingPointLastFragmentDurationDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginGetPublishingPointLastFragmentDuration);
            }
            if ((this.onEndGetPublishingPointLastFragmentDurationDelegate == null)) {
                this.onEndGetPublishingPointLastFragmentDurationDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndGetPublishingPointLastFragmentDuration);
            }
            if ((this.onGetPublishingPointLastFragmentDurationCompletedDelegate == null)) {
                this.onGetPublishingPointLastFragmentDurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishingPointLastFragmentDurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublishingPointLastFragmentDurationDelegate, new object[] {
                        siteName,
                        virtualPath,
                        publishingPointName,
                        trackName}, this.onEndGetPublishingPointLastFragmentDurationDelegate, this.onGetPublishingPointLastFragmentDurationCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ILiveStreamingService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ILiveStreamingService CreateChannel() {
            return new LiveStreamingServiceClientChannel(this);
        }
        
        private class LiveStreamingServiceClientChannel : System.ServiceModel.ClientBase<ILiveStreamingService>.ChannelBase<ILiveStreamingService>, ILiveStreamingService {
            
            public LiveStreamingServiceClientChannel(System.ServiceModel.ClientBase<ILiveStreamingService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginAddPublishingPoint(PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = publishingPointFile;
                System.IAsyncResult _result = base.BeginInvoke("AddPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndAddPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("AddPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPoints(string siteName, string virtualPath, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = siteName;
                _args[1] = virtualPath;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPoints", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<PublishingPoint> EndGetPublishingPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<PublishingPoint> _result = ((System.Collections.ObjectModel.ObservableCollection<PublishingPoint>)(base.EndInvoke("GetPublishingPoints", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPoint EndGetPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPoint _result = ((PublishingPoint)(base.EndInvoke("GetPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointStatus", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPointStatus EndGetPublishingPointStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPointStatus _result = ((PublishingPointStatus)(base.EndInvoke("GetPublishingPointStatus", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStartPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("StartPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPointStatus EndStartPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPointStatus _result = ((PublishingPointStatus)(base.EndInvoke("StartPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStopPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("StopPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPointStatus EndStopPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPointStatus _result = ((PublishingPointStatus)(base.EndInvoke("StopPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("ShutdownPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPointStatus EndShutdownPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPointStatus _result = ((PublishingPointStatus)(base.EndInvoke("ShutdownPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeletePublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("DeletePublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndDeletePublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("DeletePublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointInputStreams", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> EndGetPublishingPointInputStreams(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> _result = ((System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream>)(base.EndInvoke("GetPublishingPointInputStreams", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointInputStreamsFromUrl(string url, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = url;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointInputStreamsFromUrl", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> EndGetPublishingPointInputStreamsFromUrl(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> _result = ((System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream>)(base.EndInvoke("GetPublishingPointInputStreamsFromUrl", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointOutputStreams", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> EndGetPublishingPointOutputStreams(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> _result = ((System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream>)(base.EndInvoke("GetPublishingPointOutputStreams", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEditPublishingPoint(PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = publishingPointFile;
                System.IAsyncResult _result = base.BeginInvoke("EditPublishingPoint", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndEditPublishingPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("EditPublishingPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointFile(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointFile", _args, callback, asyncState);
                return _result;
            }
            
            public PublishingPointFile EndGetPublishingPointFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                PublishingPointFile _result = ((PublishingPointFile)(base.EndInvoke("GetPublishingPointFile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                _args[3] = trackName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointLastKnownTimestamp", _args, callback, asyncState);
                return _result;
            }
            
            public long EndGetPublishingPointLastKnownTimestamp(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(base.EndInvoke("GetPublishingPointLastKnownTimestamp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = siteName;
                _args[1] = virtualPath;
                _args[2] = publishingPointName;
                _args[3] = trackName;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishingPointLastFragmentDuration", _args, callback, asyncState);
                return _result;
            }
            
            public long EndGetPublishingPointLastFragmentDuration(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(base.EndInvoke("GetPublishingPointLastFragmentDuration", _args, result)));
                return _result;
            }
        }
    }
}
