namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.EncoderManagerService {
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Represents the proxy client to the encoder manager service (<see cref="IEncoderManagerService"/>).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EncoderManagerServiceClient : System.ServiceModel.ClientBase<IEncoderManagerService>, IEncoderManagerService {
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate onBeginStartDelegate;
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate onEndStartDelegate;
        
        private System.Threading.SendOrPostCallback onStartCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate onBeginStartMulticastDelegate;
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate onEndStartMulticastDelegate;
        
        private System.Threading.SendOrPostCallback onStartMulticastCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate onBeginStopDelegate;
        
        private System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate onEndStopDelegate;
        
        private System.Threading.SendOrPostCallback onStopCompletedDelegate;
        
        /// <summary>
        /// Initializes a new instance of the EncoderManagerServiceClient class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public EncoderManagerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Occurs when the Start operation has completed.
        /// </summary>
        public event EventHandler<StartCompletedEventArgs> StartCompleted;
        
        /// <summary>
        /// Occurs when the StartMulticast operation has completed.
        /// </summary>
        public event EventHandler<StartMulticastCompletedEventArgs> StartMulticastCompleted;
        
        /// <summary>
        /// Occurs when the Stop operation has completed.
        /// </summary>
        public event EventHandler<StopCompletedEventArgs> StopCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEncoderManagerService.BeginStart(string groupID, string assetID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStart(groupID, assetID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IEncoderManagerService.EndStart(System.IAsyncResult result) {
            return base.Channel.EndStart(result);
        }
        
        private System.IAsyncResult OnBeginStart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string groupID = ((string)(inValues[0]));
            string assetID = ((string)(inValues[1]));
            return ((IEncoderManagerService)(this)).BeginStart(groupID, assetID, callback, asyncState);
        }
        
        private object[] OnEndStart(System.IAsyncResult result) {
            bool retVal = ((IEncoderManagerService)(this)).EndStart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartCompleted(object state) {
            if ((this.StartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartCompleted(this, new StartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the encoders of a group for an asset.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        public void StartAsync(string groupID, string assetID) {
            this.StartAsync(groupID, assetID, null);
        }
        
        /// <summary>
        /// Starts the encoders of a group for an asset.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        /// <param name="userState">The user state.</param>
        public void StartAsync(string groupID, string assetID, object userState) {
            if ((this.onBeginStartDelegate == null)) {
                this.onBeginStartDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate(this.OnBeginStart);
            }
            if ((this.onEndStartDelegate == null)) {
                this.onEndStartDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate(this.OnEndStart);
            }
            if ((this.onStartCompletedDelegate == null)) {
                this.onStartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartCompleted);
            }
            base.InvokeAsync(this.onBeginStartDelegate, new object[] {
                        groupID,
                        assetID}, this.onEndStartDelegate, this.onStartCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEncoderManagerService.BeginStartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMulticast(groupID, assetID, multicastPortFrom, multicastPortTo, multicastSourceIP, multicastDestinationIP, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IEncoderManagerService.EndStartMulticast(System.IAsyncResult result) {
            return base.Channel.EndStartMulticast(result);
        }
        
        private System.IAsyncResult OnBeginStartMulticast(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string groupID = ((string)(inValues[0]));
            string assetID = ((string)(inValues[1]));
            int multicastPortFrom = ((int)(inValues[2]));
            int multicastPortTo = ((int)(inValues[3]));
            string multicastSourceIP = ((string)(inValues[4]));
            string multicastDestinationIP = ((string)(inValues[5]));
            return ((IEncoderManagerService)(this)).BeginStartMulticast(groupID, assetID, multicastPortFrom, multicastPortTo, multicastSourceIP, multicastDestinationIP, callback, asyncState);
        }
        
        private object[] OnEndStartMulticast(System.IAsyncResult result) {
            bool retVal = ((IEncoderManagerService)(this)).EndStartMulticast(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartMulticastCompleted(object state) {
            if ((this.StartMulticastCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartMulticastCompleted(this, new StartMulticastCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the encoders of a group for an asset, streaming to a multicast address.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        /// <param name="multicastPortFrom">The multicast port from.</param>
        /// <param name="multicastPortTo">The multicast port to.</param>
        /// <param name="multicastSourceIP">The multicast source IP.</param>
        /// <param name="multicastDestinationIP">The multicast destination IP.</param>
        public void StartMulticastAsync(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP) {
            this.StartMulticastAsync(groupID, assetID, multicastPortFrom, multicastPortTo, multicastSourceIP, multicastDestinationIP, null);
        }
        
        /// <summary>
        /// Starts the encoders of a group for an asset, streaming to a multicast address.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        /// <param name="multicastPortFrom">The multicast port from.</param>
        /// <param name="multicastPortTo">The multicast port to.</param>
        /// <param name="multicastSourceIP">The multicast source IP.</param>
        /// <param name="multicastDestinationIP">The multicast destination IP.</param>
        /// <param name="userState">The user state.</param>
        public void StartMulticastAsync(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, object userState) {
            if ((this.onBeginStartMulticastDelegate == null)) {
                this.onBeginStartMulticastDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate(this.OnBeginStartMulticast);
            }
            if ((this.onEndStartMulticastDelegate == null)) {
                this.onEndStartMulticastDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate(this.OnEndStartMulticast);
            }
            if ((this.onStartMulticastCompletedDelegate == null)) {
                this.onStartMulticastCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMulticastCompleted);
            }
            base.InvokeAsync(this.onBeginStartMulticastDelegate, new object[] {
                        groupID,
                        assetID,
                        multicastPortFrom,
                        multicastPortTo,
                        multicastSourceIP,
                        multicastDestinationIP}, this.onEndStartMulticastDelegate, this.onStartMulticastCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IEncoderManagerService.BeginStop(string groupID, string assetID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStop(groupID, assetID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IEncoderManagerService.EndStop(System.IAsyncResult result) {
            return base.Channel.EndStop(result);
        }
        
        private System.IAsyncResult OnBeginStop(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string groupID = ((string)(inValues[0]));
            string assetID = ((string)(inValues[1]));
            return ((IEncoderManagerService)(this)).BeginStop(groupID, assetID, callback, asyncState);
        }
        
        private object[] OnEndStop(System.IAsyncResult result) {
            bool retVal = ((IEncoderManagerService)(this)).EndStop(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStopCompleted(object state) {
            if ((this.StopCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StopCompleted(this, new StopCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Stops the encoders of a group for an asset.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        public void StopAsync(string groupID, string assetID) {
            this.StopAsync(groupID, assetID, null);
        }
        
        /// <summary>
        /// Stops the encoders of a group for an asset.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        /// <param name="userState">The user state.</param>
        public void StopAsync(string groupID, string assetID, object userState) {
            if ((this.onBeginStopDelegate == null)) {
                this.onBeginStopDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.BeginOperationDelegate(this.OnBeginStop);
            }
            if ((this.onEndStopDelegate == null)) {
                this.onEndStopDelegate = new System.ServiceModel.ClientBase<IEncoderManagerService>.EndOperationDelegate(this.OnEndStop);
            }
            if ((this.onStopCompletedDelegate == null)) {
                this.onStopCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopCompleted);
            }
            base.InvokeAsync(this.onBeginStopDelegate, new object[] {
                        groupID,
                        assetID}, this.onEndStopDelegate, this.onStopCompletedDelegate, userState);
        }
        
        protected override IEncoderManagerService CreateChannel() {
            return new EncoderManagerServiceClientChannel(this);
        }
        
        private class EncoderManagerServiceClientChannel : System.ServiceModel.ClientBase<IEncoderManagerService>.ChannelBase<IEncoderManagerService>, IEncoderManagerService {
            
            public EncoderManagerServiceClientChannel(System.ServiceModel.ClientBase<IEncoderManagerService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginStart(string groupID, string assetID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = groupID;
                _args[1] = assetID;
                System.IAsyncResult _result = base.BeginInvoke("Start", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndStart(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Start", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = groupID;
                _args[1] = assetID;
                _args[2] = multicastPortFrom;
                _args[3] = multicastPortTo;
                _args[4] = multicastSourceIP;
                _args[5] = multicastDestinationIP;
                System.IAsyncResult _result = base.BeginInvoke("StartMulticast", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndStartMulticast(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("StartMulticast", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStop(string groupID, string assetID, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = groupID;
                _args[1] = assetID;
                System.IAsyncResult _result = base.BeginInvoke("Stop", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndStop(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("Stop", _args, result)));
                return _result;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class StartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public StartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public class StartMulticastCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public StartMulticastCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public class StopCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public StopCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
