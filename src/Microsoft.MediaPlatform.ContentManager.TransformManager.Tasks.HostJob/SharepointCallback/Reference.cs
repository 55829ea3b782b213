namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Asset", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.MediaPlatform.Conten" +
        "tManager.AssetsManagementService.Service")]
    public partial class Asset : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssetIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssetNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Content[] ContentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectUriField;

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
        public string AssetId {
            get {
                return this.AssetIdField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetIdField, value) != true)) {
                    this.AssetIdField = value;
                    this.RaisePropertyChanged("AssetId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssetName {
            get {
                return this.AssetNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetNameField, value) != true)) {
                    this.AssetNameField = value;
                    this.RaisePropertyChanged("AssetName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Content[] Contents {
            get {
                return this.ContentsField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentsField, value) != true)) {
                    this.ContentsField = value;
                    this.RaisePropertyChanged("Contents");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProjectUri {
            get {
                return this.ProjectUriField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectUriField, value) != true)) {
                    this.ProjectUriField = value;
                    this.RaisePropertyChanged("ProjectUri");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Content", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.MediaPlatform.Conten" +
        "tManager.AssetsManagementService.Service")]
    public partial class Content : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssetNTFSPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssetUriField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetPlatformField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThumbnailUriField;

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
        public string AssetNTFSPath {
            get {
                return this.AssetNTFSPathField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetNTFSPathField, value) != true)) {
                    this.AssetNTFSPathField = value;
                    this.RaisePropertyChanged("AssetNTFSPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssetUri {
            get {
                return this.AssetUriField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetUriField, value) != true)) {
                    this.AssetUriField = value;
                    this.RaisePropertyChanged("AssetUri");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Duration {
            get {
                return this.DurationField;
            }
            set {
                if ((this.DurationField.Equals(value) != true)) {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetPlatform {
            get {
                return this.TargetPlatformField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetPlatformField, value) != true)) {
                    this.TargetPlatformField = value;
                    this.RaisePropertyChanged("TargetPlatform");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThumbnailUri {
            get {
                return this.ThumbnailUriField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbnailUriField, value) != true)) {
                    this.ThumbnailUriField = value;
                    this.RaisePropertyChanged("ThumbnailUri");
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


namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SharepointCallback.IAssetsManagementService")]
    public interface IAssetsManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAssetsManagementService/Update", ReplyAction="http://tempuri.org/IAssetsManagementService/UpdateResponse")]
        void Update(Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback.Asset asset);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AssetsManagementServiceClient : System.ServiceModel.ClientBase<Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback.IAssetsManagementService>, Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback.IAssetsManagementService {
        
        public AssetsManagementServiceClient() {
        }
        
        public AssetsManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AssetsManagementServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AssetsManagementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AssetsManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void Update(Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback.Asset asset) {
            base.Channel.Update(asset);
        }
    }
}
