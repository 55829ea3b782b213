namespace Microsoft.MediaPlatform.ContentManager.AdTool.AdInsertionServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InsertAdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <remarks/>
        public InsertAdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EndStreamCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <remarks/>
        public EndStreamCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AdInsertionServiceClient : System.ServiceModel.ClientBase<IAdInsertionService>, IAdInsertionService {
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate onBeginInsertAdDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate onEndInsertAdDelegate;
        
        private System.Threading.SendOrPostCallback onInsertAdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate onBeginEndStreamDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate onEndEndStreamDelegate;
        
        private System.Threading.SendOrPostCallback onEndStreamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        /// <remarks/>
        public AdInsertionServiceClient() {
        }

        /// <remarks/>
        public AdInsertionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public AdInsertionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AdInsertionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AdInsertionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }

        /// <remarks/>
        public event System.EventHandler<InsertAdCompletedEventArgs> InsertAdCompleted;
        
        /// <remarks/>
        public event System.EventHandler<EndStreamCompletedEventArgs> EndStreamCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IAdInsertionService.BeginInsertAd(System.Uri publishingPointUrl, ulong time, string trackName, string ad, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertAd(publishingPointUrl, time, trackName, ad, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IAdInsertionService.EndInsertAd(System.IAsyncResult result) {
            return base.Channel.EndInsertAd(result);
        }
        
        private System.IAsyncResult OnBeginInsertAd(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Uri publishingPointUrl = ((System.Uri)(inValues[0]));
            ulong time = ((ulong)(inValues[1]));
            string trackName = ((string)(inValues[2]));
            string ad = ((string)(inValues[3]));
            return ((IAdInsertionService)(this)).BeginInsertAd(publishingPointUrl, time, trackName, ad, callback, asyncState);
        }
        
        private object[] OnEndInsertAd(System.IAsyncResult result) {
            bool retVal = ((IAdInsertionService)(this)).EndInsertAd(result);
            return new object[] {
                    retVal};
        }
        
        private void OnInsertAdCompleted(object state) {
            if ((this.InsertAdCompleted != null)) {
                System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertAdCompleted(this, new InsertAdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void InsertAdAsync(System.Uri publishingPointUrl, ulong time, string trackName, string ad) {
            this.InsertAdAsync(publishingPointUrl, time, trackName, ad, null);
        }
        
        /// <remarks/>
        public void InsertAdAsync(System.Uri publishingPointUrl, ulong time, string trackName, string ad, object userState) {
            if ((this.onBeginInsertAdDelegate == null)) {
                this.onBeginInsertAdDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate(this.OnBeginInsertAd);
            }
            if ((this.onEndInsertAdDelegate == null)) {
                this.onEndInsertAdDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate(this.OnEndInsertAd);
            }
            if ((this.onInsertAdCompletedDelegate == null)) {
                this.onInsertAdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertAdCompleted);
            }
            base.InvokeAsync(this.onBeginInsertAdDelegate, new object[] {
                        publishingPointUrl,
                        time,
                        trackName,
                        ad}, this.onEndInsertAdDelegate, this.onInsertAdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IAdInsertionService.BeginEndStream(string pushUrl, bool param, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndStream(pushUrl, param, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IAdInsertionService.EndEndStream(System.IAsyncResult result) {
            return base.Channel.EndEndStream(result);
        }
        
        private System.IAsyncResult OnBeginEndStream(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string pushUrl = ((string)(inValues[0]));
            bool param = ((bool)(inValues[1]));
            return ((IAdInsertionService)(this)).BeginEndStream(pushUrl, param, callback, asyncState);
        }
        
        private object[] OnEndEndStream(System.IAsyncResult result) {
            bool retVal = ((IAdInsertionService)(this)).EndEndStream(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEndStreamCompleted(object state) {
            if ((this.EndStreamCompleted != null)) {
                System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndStreamCompleted(this, new EndStreamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EndStreamAsync(string pushUrl, bool param) {
            this.EndStreamAsync(pushUrl, param, null);
        }
        
        /// <remarks/>
        public void EndStreamAsync(string pushUrl, bool param, object userState) {
            if ((this.onBeginEndStreamDelegate == null)) {
                this.onBeginEndStreamDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate(this.OnBeginEndStream);
            }
            if ((this.onEndEndStreamDelegate == null)) {
                this.onEndEndStreamDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate(this.OnEndEndStream);
            }
            if ((this.onEndStreamCompletedDelegate == null)) {
                this.onEndStreamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndStreamCompleted);
            }
            base.InvokeAsync(this.onBeginEndStreamDelegate, new object[] {
                        pushUrl,
                        param}, this.onEndEndStreamDelegate, this.onEndStreamCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAdInsertionService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IAdInsertionService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IAdInsertionService CreateChannel() {
            return new AdInsertionServiceClientChannel(this);
        }
        
        private class AdInsertionServiceClientChannel : System.ServiceModel.ClientBase<IAdInsertionService>.ChannelBase<IAdInsertionService>, IAdInsertionService {
            
            public AdInsertionServiceClientChannel(System.ServiceModel.ClientBase<IAdInsertionService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginInsertAd(System.Uri publishingPointUrl, ulong time, string trackName, string ad, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = publishingPointUrl;
                _args[1] = time;
                _args[2] = trackName;
                _args[3] = ad;
                System.IAsyncResult _result = base.BeginInvoke("InsertAd", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndInsertAd(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("InsertAd", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEndStream(string pushUrl, bool param, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = pushUrl;
                _args[1] = param;
                System.IAsyncResult _result = base.BeginInvoke("EndStream", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndEndStream(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("EndStream", _args, result)));
                return _result;
            }
        }
    }
}
