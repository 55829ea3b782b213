namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference {
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Represents the proxy client to the schedule XML service (<see cref="IScheduleXMLOperations"/>).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ScheduleXMLOperationsClient : System.ServiceModel.ClientBase<IScheduleXMLOperations>, IScheduleXMLOperations {
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate onBeginExportFromSiteDelegate;
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate onEndExportFromSiteDelegate;
        
        private System.Threading.SendOrPostCallback onExportFromSiteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate onBeginOnAirDelegate;
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate onEndOnAirDelegate;
        
        private System.Threading.SendOrPostCallback onOnAirCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate onBeginOffAirDelegate;
        
        private System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate onEndOffAirDelegate;
        
        private System.Threading.SendOrPostCallback onOffAirCompletedDelegate;
        
        /// <summary>
        /// Initializes a new instance of the ScheduleXMLOperationsClient class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public ScheduleXMLOperationsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Occurs when the ExportFromSite operation has completed.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportFromSiteCompleted;
        
        /// <summary>
        /// Occurs when the OnAir operation has completed.
        /// </summary>
        public event EventHandler<OnAirCompletedEventArgs> OnAirCompleted;
        
        /// <summary>
        /// Occurs when the OffAir operation has completed.
        /// </summary>
        public event EventHandler<OffAirCompletedEventArgs> OffAirCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginExportFromSite(string siteUrl, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportFromSite(siteUrl, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IScheduleXMLOperations.EndExportFromSite(System.IAsyncResult result) {
            base.Channel.EndExportFromSite(result);
        }
        
        private System.IAsyncResult OnBeginExportFromSite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string siteUrl = ((string)(inValues[0]));
            return ((IScheduleXMLOperations)(this)).BeginExportFromSite(siteUrl, callback, asyncState);
        }
        
        private object[] OnEndExportFromSite(System.IAsyncResult result) {
            ((IScheduleXMLOperations)(this)).EndExportFromSite(result);
            return null;
        }
        
        private void OnExportFromSiteCompleted(object state) {
            if ((this.ExportFromSiteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExportFromSiteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Exports the schedule of a project site.
        /// </summary>
        /// <param name="siteUrl">The site URL.</param>
        public void ExportFromSiteAsync(string siteUrl) {
            this.ExportFromSiteAsync(siteUrl, null);
        }
        
        /// <summary>
        /// Exports the schedule of a project site.
        /// </summary>
        /// <param name="siteUrl">The site URL.</param>
        /// <param name="userState">The user state.</param>
        public void ExportFromSiteAsync(string siteUrl, object userState) {
            if ((this.onBeginExportFromSiteDelegate == null)) {
                this.onBeginExportFromSiteDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate(this.OnBeginExportFromSite);
            }
            if ((this.onEndExportFromSiteDelegate == null)) {
                this.onEndExportFromSiteDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate(this.OnEndExportFromSite);
            }
            if ((this.onExportFromSiteCompletedDelegate == null)) {
                this.onExportFromSiteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportFromSiteCompleted);
            }
            base.InvokeAsync(this.onBeginExportFromSiteDelegate, new object[] {
                        siteUrl}, this.onEndExportFromSiteDelegate, this.onExportFromSiteCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginExport(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExport(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IScheduleXMLOperations.EndExport(System.IAsyncResult result) {
            base.Channel.EndExport(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginEcho(string text, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEcho(text, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IScheduleXMLOperations.EndEcho(System.IAsyncResult result) {
            return base.Channel.EndEcho(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginGetCurrentWebUrl(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentWebUrl(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IScheduleXMLOperations.EndGetCurrentWebUrl(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentWebUrl(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginOnAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginOnAir(asset, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IScheduleXMLOperations.EndOnAir(System.IAsyncResult result) {
            return base.Channel.EndOnAir(result);
        }
        
        private System.IAsyncResult OnBeginOnAir(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset = ((Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset)(inValues[0]));
            return ((IScheduleXMLOperations)(this)).BeginOnAir(asset, callback, asyncState);
        }
        
        private object[] OnEndOnAir(System.IAsyncResult result) {
            bool retVal = ((IScheduleXMLOperations)(this)).EndOnAir(result);
            return new object[] {
                    retVal};
        }
        
        private void OnOnAirCompleted(object state) {
            if ((this.OnAirCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OnAirCompleted(this, new OnAirCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Puts an asset on air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        public void OnAirAsync(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset) {
            this.OnAirAsync(asset, null);
        }
        
        /// <summary>
        /// Puts an asset on air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="userState">The user state.</param>
        public void OnAirAsync(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, object userState) {
            if ((this.onBeginOnAirDelegate == null)) {
                this.onBeginOnAirDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate(this.OnBeginOnAir);
            }
            if ((this.onEndOnAirDelegate == null)) {
                this.onEndOnAirDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate(this.OnEndOnAir);
            }
            if ((this.onOnAirCompletedDelegate == null)) {
                this.onOnAirCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOnAirCompleted);
            }
            base.InvokeAsync(this.onBeginOnAirDelegate, new object[] {
                        asset}, this.onEndOnAirDelegate, this.onOnAirCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IScheduleXMLOperations.BeginOffAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginOffAir(asset, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IScheduleXMLOperations.EndOffAir(System.IAsyncResult result) {
            return base.Channel.EndOffAir(result);
        }
        
        private System.IAsyncResult OnBeginOffAir(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset = ((Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset)(inValues[0]));
            return ((IScheduleXMLOperations)(this)).BeginOffAir(asset, callback, asyncState);
        }
        
        private object[] OnEndOffAir(System.IAsyncResult result) {
            bool retVal = ((IScheduleXMLOperations)(this)).EndOffAir(result);
            return new object[] {
                    retVal};
        }
        
        private void OnOffAirCompleted(object state) {
            if ((this.OffAirCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OffAirCompleted(this, new OffAirCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Takes an asset off air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        public void OffAirAsync(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset) {
            this.OffAirAsync(asset, null);
        }
        
        /// <summary>
        /// Takes an asset off air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="userState">The user state.</param>
        public void OffAirAsync(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, object userState) {
            if ((this.onBeginOffAirDelegate == null)) {
                this.onBeginOffAirDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.BeginOperationDelegate(this.OnBeginOffAir);
            }
            if ((this.onEndOffAirDelegate == null)) {
                this.onEndOffAirDelegate = new System.ServiceModel.ClientBase<IScheduleXMLOperations>.EndOperationDelegate(this.OnEndOffAir);
            }
            if ((this.onOffAirCompletedDelegate == null)) {
                this.onOffAirCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOffAirCompleted);
            }
            base.InvokeAsync(this.onBeginOffAirDelegate, new object[] {
                        asset}, this.onEndOffAirDelegate, this.onOffAirCompletedDelegate, userState);
        }
        
        protected override IScheduleXMLOperations CreateChannel() {
            return new ScheduleXMLOperationsClientChannel(this);
        }
        
        private class ScheduleXMLOperationsClientChannel : System.ServiceModel.ClientBase<IScheduleXMLOperations>.ChannelBase<IScheduleXMLOperations>, IScheduleXMLOperations {
            
            public ScheduleXMLOperationsClientChannel(System.ServiceModel.ClientBase<IScheduleXMLOperations> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginExportFromSite(string siteUrl, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = siteUrl;
                System.IAsyncResult _result = base.BeginInvoke("ExportFromSite", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportFromSite(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportFromSite", _args, result);
            }
            
            public System.IAsyncResult BeginExport(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Export", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExport(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Export", _args, result);
            }
            
            public System.IAsyncResult BeginEcho(string text, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = text;
                System.IAsyncResult _result = base.BeginInvoke("Echo", _args, callback, asyncState);
                return _result;
            }
            
            public string EndEcho(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Echo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCurrentWebUrl(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentWebUrl", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetCurrentWebUrl(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetCurrentWebUrl", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginOnAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = asset;
                System.IAsyncResult _result = base.BeginInvoke("OnAir", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndOnAir(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("OnAir", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginOffAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = asset;
                System.IAsyncResult _result = base.BeginInvoke("OffAir", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndOffAir(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("OffAir", _args, result)));
                return _result;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OnAirCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public OnAirCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public class OffAirCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public OffAirCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}
