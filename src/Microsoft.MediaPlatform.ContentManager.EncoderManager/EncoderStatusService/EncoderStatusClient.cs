namespace Microsoft.MediaPlatform.ContentManager.EncoderStatusService
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    using Microsoft.MediaPlatform.ContentManager.EncoderStatusService;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EncoderStatusClient : System.ServiceModel.ClientBase<IEncoderStatus>, IEncoderStatus {
        
        public EncoderStatusClient() {
        }
        
        public EncoderStatusClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EncoderStatusClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EncoderStatusClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EncoderStatusClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void UpdateStatus(byte groupId, string eventId, string status) {
            base.Channel.UpdateStatus(groupId, eventId, status);
        }
    }
}
