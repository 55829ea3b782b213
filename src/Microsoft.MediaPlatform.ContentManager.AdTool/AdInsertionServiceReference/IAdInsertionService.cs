namespace Microsoft.MediaPlatform.ContentManager.AdTool.AdInsertionServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AdInsertionServiceReference.IAdInsertionService")]
    public interface IAdInsertionService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAdInsertionService/InsertAd", ReplyAction="http://tempuri.org/IAdInsertionService/InsertAdResponse")]
        System.IAsyncResult BeginInsertAd(System.Uri publishingPointUrl, ulong time, string trackName, string ad, System.AsyncCallback callback, object asyncState);
        
        bool EndInsertAd(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IAdInsertionService/EndStream", ReplyAction="http://tempuri.org/IAdInsertionService/EndStreamResponse")]
        System.IAsyncResult BeginEndStream(string pushUrl, bool parameter, System.AsyncCallback callback, object asyncState);
        
        bool EndEndStream(System.IAsyncResult result);
    }
}
