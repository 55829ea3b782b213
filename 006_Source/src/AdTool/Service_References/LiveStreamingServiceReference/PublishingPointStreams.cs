namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointInputStream", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPointInputStream : object, System.ComponentModel.INotifyPropertyChanged {

        private string ArchiveFileNameField;

        private string IdField;

        private System.Collections.ObjectModel.ObservableCollection<Sink> SinksField;

        private System.Collections.ObjectModel.ObservableCollection<Source> SourcesField;

        private InputStreamState StateField;

        private System.Collections.ObjectModel.ObservableCollection<Track> TracksField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchiveFileName {
            get {
                return this.ArchiveFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ArchiveFileNameField, value) != true)) {
                    this.ArchiveFileNameField = value;
                    this.RaisePropertyChanged("ArchiveFileName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Sink> Sinks {
            get {
                return this.SinksField;
            }
            set {
                if ((object.ReferenceEquals(this.SinksField, value) != true)) {
                    this.SinksField = value;
                    this.RaisePropertyChanged("Sinks");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Source> Sources {
            get {
                return this.SourcesField;
            }
            set {
                if ((object.ReferenceEquals(this.SourcesField, value) != true)) {
                    this.SourcesField = value;
                    this.RaisePropertyChanged("Sources");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InputStreamState State {
            get {
                return this.StateField;
            }
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Track> Tracks {
            get {
                return this.TracksField;
            }
            set {
                if ((object.ReferenceEquals(this.TracksField, value) != true)) {
                    this.TracksField = value;
                    this.RaisePropertyChanged("Tracks");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointOutputStream", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPointOutputStream : object, System.ComponentModel.INotifyPropertyChanged {

        private long LastFragmentTimestampField;

        private string NameField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastFragmentTimestamp {
            get {
                return this.LastFragmentTimestampField;
            }
            set {
                if ((this.LastFragmentTimestampField.Equals(value) != true)) {
                    this.LastFragmentTimestampField = value;
                    this.RaisePropertyChanged("LastFragmentTimestamp");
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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Source", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class Source : object, System.ComponentModel.INotifyPropertyChanged {

        private string NameField;

        private string StatusField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
        public string Status {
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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Sink", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class Sink : object, System.ComponentModel.INotifyPropertyChanged {

        private string NameField;

        private string StatusField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
        public string Status {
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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Track", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class Track : object, System.ComponentModel.INotifyPropertyChanged {

        private long EncodedBitrateField;

        private long IdField;

        private long IncomingBitrateField;

        private long IncomingFragmentDurationField;

        private long IncomingFragmentTimestampField;

        private long IncomingFragmentWaitTimeInMillisecondsField;

        private string NameField;

        private long RequestRateField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
