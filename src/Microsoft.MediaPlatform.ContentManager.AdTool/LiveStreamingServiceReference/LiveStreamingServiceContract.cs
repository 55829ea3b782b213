namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PublishingPointState", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.Se" +
        "rviceLibrary")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InputStreamState", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.Se" +
        "rviceLibrary")]
    public enum InputStreamState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Started = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="State", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.Se" +
        "rviceLibrary")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SourceType", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.Se" +
        "rviceLibrary")]
    public enum SourceType : int {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pull = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Push = 1,
    }
}


namespace Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/iis/media/v4/Management", ConfigurationName="LiveStreamingServiceReference.ILiveStreamingService")]
    public interface ILiveStreamingService {

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/AddPul" +
            "blishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/AddPubli" +
            "shingPointResponse")]
        System.IAsyncResult BeginAddPublishingPoint(Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState);
        
        bool EndAddPublishingPoint(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPub" +
            "lishingPoints", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointsResponse")]
        System.IAsyncResult BeginGetPublishingPoints(string siteName, string virtualPath, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPoint> EndGetPublishingPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPub" +
            "lishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointResponse")]
        System.IAsyncResult BeginGetPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPoint EndGetPublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPub" +
            "lishingPointStatus", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointStatusResponse")]
        System.IAsyncResult BeginGetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointStatus EndGetPublishingPointStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StartPubl" +
            "ishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StartPubl" +
            "ishingPointResponse")]
        System.IAsyncResult BeginStartPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointStatus EndStartPublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StopPubl" +
            "ishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/StopPubli" +
            "shingPointResponse")]
        System.IAsyncResult BeginStopPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointStatus EndStopPublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/Shutd" +
            "ownPublishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/Shutd" +
            "ownPublishingPointResponse")]
        System.IAsyncResult BeginShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointStatus EndShutdownPublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/Delet" +
            "ePublishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/Delet" +
            "ePublishingPointResponse")]
        System.IAsyncResult BeginDeletePublishingPoint(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        bool EndDeletePublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointInputStreams", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointInputStreamsResponse")]
        System.IAsyncResult BeginGetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointInputStream> EndGetPublishingPointInputStreams(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointInputStreamsFromUrl", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointInputStreamsFromUrlResponse")]
        System.IAsyncResult BeginGetPublishingPointInputStreamsFromUrl(string url, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointInputStream> EndGetPublishingPointInputStreamsFromUrl(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointOutputStreams", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointOutputStreamsResponse")]
        System.IAsyncResult BeginGetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointOutputStream> EndGetPublishingPointOutputStreams(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/EditP" +
            "ublishingPoint", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/EditP" +
            "ublishingPointResponse")]
        System.IAsyncResult BeginEditPublishingPoint(Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointFile publishingPointFile, System.AsyncCallback callback, object asyncState);
        
        bool EndEditPublishingPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointFile", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointFileResponse")]
        System.IAsyncResult BeginGetPublishingPointFile(string siteName, string virtualPath, string publishingPointName, System.AsyncCallback callback, object asyncState);
        
        Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference.PublishingPointFile EndGetPublishingPointFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointLastKnownTimestamp", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointLastKnownTimestampResponse")]
        System.IAsyncResult BeginGetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState);
        
        long EndGetPublishingPointLastKnownTimestamp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointLastFragmentDuration", ReplyAction="http://schemas.microsoft.com/iis/media/v4/Management/ILiveStreamingService/GetPubl" +
            "ishingPointLastFragmentDurationResponse")]
        System.IAsyncResult BeginGetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName, System.AsyncCallback callback, object asyncState);
        
        long EndGetPublishingPointLastFragmentDuration(System.IAsyncResult result);
    }
}
