namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    using System;
    using System.Runtime.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointFile", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.Se" +
        "rviceLibrary")]
    public class PublishingPointFile : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AESEncryptionKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Uri AESEncryptionKeyUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowCachingOnDeviceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ArchiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ArchiveFrequencyInMinutesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AutoStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackwardCompatibilityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DVRWindowInMinutesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableAESEncryptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableMPEG2TSSupportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Encoder[] EncodersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan EstimatedDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FiltersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LookAheadChunksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MPEG2TSMaxBitrateInKbpsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MPEG2TSSegmentLengthInSecondsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MulticastEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MulticastGroupAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MulticastPortRangeHighField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MulticastPortRangeLowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MulticastSourceAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MulticastTimeToLiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PublishFragmentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PublishStreamsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SiteNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Microsoft.MediaPlatform.ContentManager.LiveStreamingService.SourceType SourceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualPathField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AESEncryptionKey {
            get {
                return this.AESEncryptionKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.AESEncryptionKeyField, value) != true)) {
                    this.AESEncryptionKeyField = value;
                    this.RaisePropertyChanged("AESEncryptionKey");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Uri AESEncryptionKeyUrl {
            get {
                return this.AESEncryptionKeyUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.AESEncryptionKeyUrlField, value) != true)) {
                    this.AESEncryptionKeyUrlField = value;
                    this.RaisePropertyChanged("AESEncryptionKeyUrl");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowCachingOnDevice {
            get {
                return this.AllowCachingOnDeviceField;
            }
            set {
                if ((this.AllowCachingOnDeviceField.Equals(value) != true)) {
                    this.AllowCachingOnDeviceField = value;
                    this.RaisePropertyChanged("AllowCachingOnDevice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Archive {
            get {
                return this.ArchiveField;
            }
            set {
                if ((this.ArchiveField.Equals(value) != true)) {
                    this.ArchiveField = value;
                    this.RaisePropertyChanged("Archive");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ArchiveFrequencyInMinutes {
            get {
                return this.ArchiveFrequencyInMinutesField;
            }
            set {
                if ((this.ArchiveFrequencyInMinutesField.Equals(value) != true)) {
                    this.ArchiveFrequencyInMinutesField = value;
                    this.RaisePropertyChanged("ArchiveFrequencyInMinutes");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AutoStart {
            get {
                return this.AutoStartField;
            }
            set {
                if ((this.AutoStartField.Equals(value) != true)) {
                    this.AutoStartField = value;
                    this.RaisePropertyChanged("AutoStart");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackwardCompatibility {
            get {
                return this.BackwardCompatibilityField;
            }
            set {
                if ((this.BackwardCompatibilityField.Equals(value) != true)) {
                    this.BackwardCompatibilityField = value;
                    this.RaisePropertyChanged("BackwardCompatibility");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DVRWindowInMinutes {
            get {
                return this.DVRWindowInMinutesField;
            }
            set {
                if ((this.DVRWindowInMinutesField.Equals(value) != true)) {
                    this.DVRWindowInMinutesField = value;
                    this.RaisePropertyChanged("DVRWindowInMinutes");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableAESEncryption {
            get {
                return this.EnableAESEncryptionField;
            }
            set {
                if ((this.EnableAESEncryptionField.Equals(value) != true)) {
                    this.EnableAESEncryptionField = value;
                    this.RaisePropertyChanged("EnableAESEncryption");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableMPEG2TSSupport {
            get {
                return this.EnableMPEG2TSSupportField;
            }
            set {
                if ((this.EnableMPEG2TSSupportField.Equals(value) != true)) {
                    this.EnableMPEG2TSSupportField = value;
                    this.RaisePropertyChanged("EnableMPEG2TSSupport");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Encoder[] Encoders {
            get {
                return this.EncodersField;
            }
            set {
                if ((object.ReferenceEquals(this.EncodersField, value) != true)) {
                    this.EncodersField = value;
                    this.RaisePropertyChanged("Encoders");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan EstimatedDuration {
            get {
                return this.EstimatedDurationField;
            }
            set {
                if ((this.EstimatedDurationField.Equals(value) != true)) {
                    this.EstimatedDurationField = value;
                    this.RaisePropertyChanged("EstimatedDuration");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Filters {
            get {
                return this.FiltersField;
            }
            set {
                if ((object.ReferenceEquals(this.FiltersField, value) != true)) {
                    this.FiltersField = value;
                    this.RaisePropertyChanged("Filters");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LookAheadChunks {
            get {
                return this.LookAheadChunksField;
            }
            set {
                if ((this.LookAheadChunksField.Equals(value) != true)) {
                    this.LookAheadChunksField = value;
                    this.RaisePropertyChanged("LookAheadChunks");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MPEG2TSMaxBitrateInKbps {
            get {
                return this.MPEG2TSMaxBitrateInKbpsField;
            }
            set {
                if ((this.MPEG2TSMaxBitrateInKbpsField.Equals(value) != true)) {
                    this.MPEG2TSMaxBitrateInKbpsField = value;
                    this.RaisePropertyChanged("MPEG2TSMaxBitrateInKbps");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MPEG2TSSegmentLengthInSeconds {
            get {
                return this.MPEG2TSSegmentLengthInSecondsField;
            }
            set {
                if ((this.MPEG2TSSegmentLengthInSecondsField.Equals(value) != true)) {
                    this.MPEG2TSSegmentLengthInSecondsField = value;
                    this.RaisePropertyChanged("MPEG2TSSegmentLengthInSeconds");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MulticastEnabled {
            get {
                return this.MulticastEnabledField;
            }
            set {
                if ((this.MulticastEnabledField.Equals(value) != true)) {
                    this.MulticastEnabledField = value;
                    this.RaisePropertyChanged("MulticastEnabled");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MulticastGroupAddress {
            get {
                return this.MulticastGroupAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.MulticastGroupAddressField, value) != true)) {
                    this.MulticastGroupAddressField = value;
                    this.RaisePropertyChanged("MulticastGroupAddress");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MulticastPortRangeHigh {
            get {
                return this.MulticastPortRangeHighField;
            }
            set {
                if ((this.MulticastPortRangeHighField.Equals(value) != true)) {
                    this.MulticastPortRangeHighField = value;
                    this.RaisePropertyChanged("MulticastPortRangeHigh");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MulticastPortRangeLow {
            get {
                return this.MulticastPortRangeLowField;
            }
            set {
                if ((this.MulticastPortRangeLowField.Equals(value) != true)) {
                    this.MulticastPortRangeLowField = value;
                    this.RaisePropertyChanged("MulticastPortRangeLow");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MulticastSourceAddress {
            get {
                return this.MulticastSourceAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.MulticastSourceAddressField, value) != true)) {
                    this.MulticastSourceAddressField = value;
                    this.RaisePropertyChanged("MulticastSourceAddress");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MulticastTimeToLive {
            get {
                return this.MulticastTimeToLiveField;
            }
            set {
                if ((this.MulticastTimeToLiveField.Equals(value) != true)) {
                    this.MulticastTimeToLiveField = value;
                    this.RaisePropertyChanged("MulticastTimeToLive");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PublishFragments {
            get {
                return this.PublishFragmentsField;
            }
            set {
                if ((this.PublishFragmentsField.Equals(value) != true)) {
                    this.PublishFragmentsField = value;
                    this.RaisePropertyChanged("PublishFragments");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PublishStreams {
            get {
                return this.PublishStreamsField;
            }
            set {
                if ((this.PublishStreamsField.Equals(value) != true)) {
                    this.PublishStreamsField = value;
                    this.RaisePropertyChanged("PublishStreams");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SiteName {
            get {
                return this.SiteNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SiteNameField, value) != true)) {
                    this.SiteNameField = value;
                    this.RaisePropertyChanged("SiteName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Microsoft.MediaPlatform.ContentManager.LiveStreamingService.SourceType SourceType {
            get {
                return this.SourceTypeField;
            }
            set {
                if ((this.SourceTypeField.Equals(value) != true)) {
                    this.SourceTypeField = value;
                    this.RaisePropertyChanged("SourceType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualPath {
            get {
                return this.VirtualPathField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualPathField, value) != true)) {
                    this.VirtualPathField = value;
                    this.RaisePropertyChanged("VirtualPath");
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
