namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Track", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class Track : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EncodedBitrateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IncomingBitrateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IncomingFragmentDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IncomingFragmentTimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IncomingFragmentWaitTimeInMillisecondsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long RequestRateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EncodedBitrate {
            get {
                return this.EncodedBitrateField;
            }
            set {
                if ((this.EncodedBitrateField.Equals(value) != true)) {
                    this.EncodedBitrateField = value;
                    this.RaisePropertyChanged("EncodedBitrate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IncomingBitrate {
            get {
                return this.IncomingBitrateField;
            }
            set {
                if ((this.IncomingBitrateField.Equals(value) != true)) {
                    this.IncomingBitrateField = value;
                    this.RaisePropertyChanged("IncomingBitrate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IncomingFragmentDuration {
            get {
                return this.IncomingFragmentDurationField;
            }
            set {
                if ((this.IncomingFragmentDurationField.Equals(value) != true)) {
                    this.IncomingFragmentDurationField = value;
                    this.RaisePropertyChanged("IncomingFragmentDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IncomingFragmentTimestamp {
            get {
                return this.IncomingFragmentTimestampField;
            }
            set {
                if ((this.IncomingFragmentTimestampField.Equals(value) != true)) {
                    this.IncomingFragmentTimestampField = value;
                    this.RaisePropertyChanged("IncomingFragmentTimestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IncomingFragmentWaitTimeInMilliseconds {
            get {
                return this.IncomingFragmentWaitTimeInMillisecondsField;
            }
            set {
                if ((this.IncomingFragmentWaitTimeInMillisecondsField.Equals(value) != true)) {
                    this.IncomingFragmentWaitTimeInMillisecondsField = value;
                    this.RaisePropertyChanged("IncomingFragmentWaitTimeInMilliseconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long RequestRate {
            get {
                return this.RequestRateField;
            }
            set {
                if ((this.RequestRateField.Equals(value) != true)) {
                    this.RequestRateField = value;
                    this.RaisePropertyChanged("RequestRate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InputStreamState", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public enum InputStreamState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Started = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 2,
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointState", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public enum PublishingPointState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Starting = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Started = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopping = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShuttingDown = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 7,
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SourceType", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public enum SourceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pull = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Push = 1,
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="State", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public enum State : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Started = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 3,
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/iis/media/v4/Management", ConfigurationName="LiveStreamingService.ILiveStreamingService")]
    public interface ILiveStreamingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/AddPublishing" +
            "Point", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/AddPublishing" +
            "PointResponse")]
        bool AddPublishingPoint(Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile publishingPointFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPoints", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointsResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPoint[] GetPublishingPoints(string siteName, string virtualPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPoint GetPublishingPoint(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointStatus", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointStatusResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus GetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StartPublishi" +
            "ngPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StartPublishi" +
            "ngPointResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus StartPublishingPoint(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StopPublishin" +
            "gPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StopPublishin" +
            "gPointResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus StopPublishingPoint(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/ShutdownPubl" +
            "ishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/ShutdownPubl" +
            "ishingPointResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus ShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/DeletePublis" +
            "hingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/DeletePublis" +
            "hingPointResponse")]
        bool DeletePublishingPoint(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointInputStreams", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointInputStreamsResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointInputStream[] GetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointOutputStreams", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointOutputStreamsResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointOutputStream[] GetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/EditPublishi" +
            "ngPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/EditPublishi" +
            "ngPointResponse")]
        bool EditPublishingPoint(Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile publishingPointFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointFile", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointFileResponse")]
        Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile GetPublishingPointFile(string siteName, string virtualPath, string publishingPointName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointLastKnownTimestamp", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointLastKnownTimestampResponse")]
        long GetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointLastFragmentDuration", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPublishin" +
            "gPointLastFragmentDurationResponse")]
        long GetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName);
    }
}
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LiveStreamingServiceClient : System.ServiceModel.ClientBase<Microsoft.MediaPlatform.ContentManager.LiveStreamingService.ILiveStreamingService>, Microsoft.MediaPlatform.ContentManager.LiveStreamingService.ILiveStreamingService {
        
        public LiveStreamingServiceClient() {
        }
        
        public LiveStreamingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LiveStreamingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveStreamingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LiveStreamingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool AddPublishingPoint(Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile publishingPointFile) {
            return base.Channel.AddPublishingPoint(publishingPointFile);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPoint[] GetPublishingPoints(string siteName, string virtualPath) {
            return base.Channel.GetPublishingPoints(siteName, virtualPath);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPoint GetPublishingPoint(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.GetPublishingPoint(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus GetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.GetPublishingPointStatus(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus StartPublishingPoint(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.StartPublishingPoint(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus StopPublishingPoint(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.StopPublishingPoint(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointStatus ShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.ShutdownPublishingPoint(siteName, virtualPath, publishingPointName);
        }
        
        public bool DeletePublishingPoint(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.DeletePublishingPoint(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointInputStream[] GetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.GetPublishingPointInputStreams(siteName, virtualPath, publishingPointName);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointOutputStream[] GetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.GetPublishingPointOutputStreams(siteName, virtualPath, publishingPointName);
        }
        
        public bool EditPublishingPoint(Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile publishingPointFile) {
            return base.Channel.EditPublishingPoint(publishingPointFile);
        }
        
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.PublishingPointFile GetPublishingPointFile(string siteName, string virtualPath, string publishingPointName) {
            return base.Channel.GetPublishingPointFile(siteName, virtualPath, publishingPointName);
        }
        
        public long GetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName) {
            return base.Channel.GetPublishingPointLastKnownTimestamp(siteName, virtualPath, publishingPointName, trackName);
        }
        
        public long GetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName) {
            return base.Channel.GetPublishingPointLastFragmentDuration(siteName, virtualPath, publishingPointName, trackName);
        }
    }
}
namespace Microsoft.MediaPlatform.ContentManager.EncoderStatusService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EncoderStatusService.IEncoderStatus")]
    public interface IEncoderStatus {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEncoderStatus/UpdateStatus", ReplyAction="http://tempuri.org/IEncoderStatus/UpdateStatusResponse")]
        void UpdateStatus(byte groupId, string eventId, string status);
    }
}
namespace Microsoft.MediaPlatform.ContentManager.EncoderManager {
    
    
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IEncoderManagerService {
        
        [System.ServiceModel.OperationContractAttribute()]
        bool Start(string groupID, string assetID);
        
        [System.ServiceModel.OperationContractAttribute(Name="StartMulticast")]
        bool Start(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool Stop(string groupID, string assetID);
    }
}
