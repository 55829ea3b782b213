namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference {
    using System.Runtime.Serialization;
    using System;
    


   [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Asset", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.MediaPlatform.ContentManager.Sc" +
        "heduleXMLService.Entities")]
    public partial class Asset : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime AssetEndTimeField;
        
        private string AssetIdField;
        
        private string AssetNameField;
        
        private string AssetPublishingPointField;
        
        private string AssetShortTitleField;
        
        private System.DateTime AssetStartTimeField;
        
        private string AssetStateField;
        
        private string ProjectUriField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte GroupId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models.MulticastData Multicast { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AssetEndTime {
            get {
                return this.AssetEndTimeField;
            }
            set {
                if ((this.AssetEndTimeField.Equals(value) != true)) {
                    this.AssetEndTimeField = value;
                    this.RaisePropertyChanged("AssetEndTime");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AssetPublishingPoint {
            get {
                return this.AssetPublishingPointField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetPublishingPointField, value) != true)) {
                    this.AssetPublishingPointField = value;
                    this.RaisePropertyChanged("AssetPublishingPoint");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AssetShortTitle {
            get {
                return this.AssetShortTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetShortTitleField, value) != true)) {
                    this.AssetShortTitleField = value;
                    this.RaisePropertyChanged("AssetShortTitle");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AssetStartTime {
            get {
                return this.AssetStartTimeField;
            }
            set {
                if ((this.AssetStartTimeField.Equals(value) != true)) {
                    this.AssetStartTimeField = value;
                    this.RaisePropertyChanged("AssetStartTime");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AssetState {
            get {
                return this.AssetStateField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetStateField, value) != true)) {
                    this.AssetStateField = value;
                    this.RaisePropertyChanged("AssetState");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
}
