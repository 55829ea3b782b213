namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.EncoderManagerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EncoderManagerService.IEncoderManagerService")]
    public interface IEncoderManagerService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEncoderManagerService/Start", ReplyAction="http://tempuri.org/IEncoderManagerService/StartResponse")]
        System.IAsyncResult BeginStart(string groupID, string assetID, System.AsyncCallback callback, object asyncState);
        
        bool EndStart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEncoderManagerService/StartMulticast", ReplyAction="http://tempuri.org/IEncoderManagerService/StartMulticastResponse")]
        System.IAsyncResult BeginStartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, System.AsyncCallback callback, object asyncState);
        
        bool EndStartMulticast(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEncoderManagerService/Stop", ReplyAction="http://tempuri.org/IEncoderManagerService/StopResponse")]
        System.IAsyncResult BeginStop(string groupID, string assetID, System.AsyncCallback callback, object asyncState);
        
        bool EndStop(System.IAsyncResult result);
    }
}
