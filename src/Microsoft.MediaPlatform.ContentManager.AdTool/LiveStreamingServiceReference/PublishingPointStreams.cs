namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointInputStream", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLi" +
        "brary")]
    public class PublishingPointInputStream : object, System.ComponentModel.INotifyPropertyChanged {

        private string IdField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
    public class PublishingPointOutputStream : object {
    }
}
