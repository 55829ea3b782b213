namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointFile", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPointFile : object, System.ComponentModel.INotifyPropertyChanged {

        private string AESEncryptionKeyField;

        private System.Uri AESEncryptionKeyUrlField;

        private bool AllowCachingOnDeviceField;

        private bool ArchiveField;

        private long ArchiveFrequencyInMinutesField;

        private bool AutoStartField;

        private bool BackwardCompatibilityField;

        private long DVRWindowInMinutesField;

        private bool EnableAESEncryptionField;

        private bool EnableMPEG2TSSupportField;

        private System.Collections.ObjectModel.ObservableCollection<Encoder> EncodersField;

        private System.TimeSpan EstimatedDurationField;

        private string FileNameField;

        private string FiltersField;

        private System.Int32 LookAheadChunksField;

        private System.Int32 MPEG2TSMaxBitrateInKbpsField;

        private System.Int32 MPEG2TSSegmentLengthInSecondsField;

        private bool PublishFragmentsField;

        private bool PublishStreamsField;

        private string SiteNameField;

        private SourceType SourceTypeField;

        private string TitleField;

        private string VirtualPathField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Encoder> Encoders {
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SourceType SourceType {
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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Encoder", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class Encoder : object, System.ComponentModel.INotifyPropertyChanged {

        private string CredentialFriendlyNameField;

        private System.Uri UrlField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CredentialFriendlyName {
            get {
                return this.CredentialFriendlyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CredentialFriendlyNameField, value) != true)) {
                    this.CredentialFriendlyNameField = value;
                    this.RaisePropertyChanged("CredentialFriendlyName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Uri Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPoint", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPoint : object, System.ComponentModel.INotifyPropertyChanged {

        private string ArchivePathField;

        private System.TimeSpan EstimatedDurationField;

        private System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> InputStreamsField;

        private long LastErrorField;

        private string NameField;

        private System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> OutputStreamsField;

        private string SiteNameField;

        private SourceType SourceTypeField;

        private PublishingPointStatus StatusField;

        private System.Uri UrlField;

        private string VirtualPathField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchivePath {
            get {
                return this.ArchivePathField;
            }
            set {
                if ((object.ReferenceEquals(this.ArchivePathField, value) != true)) {
                    this.ArchivePathField = value;
                    this.RaisePropertyChanged("ArchivePath");
                }
            }
        }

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<PublishingPointInputStream> InputStreams {
            get {
                return this.InputStreamsField;
            }
            set {
                if ((object.ReferenceEquals(this.InputStreamsField, value) != true)) {
                    this.InputStreamsField = value;
                    this.RaisePropertyChanged("InputStreams");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastError {
            get {
                return this.LastErrorField;
            }
            set {
                if ((this.LastErrorField.Equals(value) != true)) {
                    this.LastErrorField = value;
                    this.RaisePropertyChanged("LastError");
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
        public System.Collections.ObjectModel.ObservableCollection<PublishingPointOutputStream> OutputStreams {
            get {
                return this.OutputStreamsField;
            }
            set {
                if ((object.ReferenceEquals(this.OutputStreamsField, value) != true)) {
                    this.OutputStreamsField = value;
                    this.RaisePropertyChanged("OutputStreams");
                }
            }
        }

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SourceType SourceType {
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PublishingPointStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Uri Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }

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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointStatus", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPointStatus : object, System.ComponentModel.INotifyPropertyChanged {

        private State ArchiveStateField;

        private State FragmentStateField;

        private PublishingPointState SourceStateField;

        private State StreamStateField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public State ArchiveState {
            get {
                return this.ArchiveStateField;
            }
            set {
                if ((this.ArchiveStateField.Equals(value) != true)) {
                    this.ArchiveStateField = value;
                    this.RaisePropertyChanged("ArchiveState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public State FragmentState {
            get {
                return this.FragmentStateField;
            }
            set {
                if ((this.FragmentStateField.Equals(value) != true)) {
                    this.FragmentStateField = value;
                    this.RaisePropertyChanged("FragmentState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PublishingPointState SourceState {
            get {
                return this.SourceStateField;
            }
            set {
                if ((this.SourceStateField.Equals(value) != true)) {
                    this.SourceStateField = value;
                    this.RaisePropertyChanged("SourceState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public State StreamState {
            get {
                return this.StreamStateField;
            }
            set {
                if ((this.StreamStateField.Equals(value) != true)) {
                    this.StreamStateField = value;
                    this.RaisePropertyChanged("StreamState");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
