namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference {
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.ServiceModel;

    
    
    /// <summary>
    /// This class provide interface that indicate the methods for schedule XML service operation.
    /// Asynchronous Programming Model (APM) is used for WCF service operation.
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="ScheduleXMLServiceReference.IScheduleXMLOperations")]
    public interface IScheduleXMLOperations {
        
        /// <summary>
        /// This method is used to export the schedule from the specified site.
        /// </summary>
        /// <param name="siteUrl">The site URL.</param>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/ExportFromSite", ReplyAction="http://tempuri.org/IScheduleXMLOperations/ExportFromSiteResponse")]
        System.IAsyncResult BeginExportFromSite(string siteUrl, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginExportFromSite method.</param>
        void EndExportFromSite(System.IAsyncResult result);
        
        /// <summary>
        /// This method is used to export the schedule data.
        /// </summary>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/Export", ReplyAction="http://tempuri.org/IScheduleXMLOperations/ExportResponse")]
        System.IAsyncResult BeginExport(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginExport method.</param>
        void EndExport(System.IAsyncResult result);
        
        /// <summary>
        /// This method is used to echo the specified text.
        /// </summary>
        /// <param name="text">The specified text.</param>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/Echo", ReplyAction="http://tempuri.org/IScheduleXMLOperations/EchoResponse")]
        System.IAsyncResult BeginEcho(string text, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation and get the return result.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginEcho method.</param>
        /// <returns>The echoed text.</returns>
        string EndEcho(System.IAsyncResult result);
        
        /// <summary>
        /// This method is used to get the current web URL.
        /// </summary>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/GetCurrentWebUrl", ReplyAction="http://tempuri.org/IScheduleXMLOperations/GetCurrentWebUrlResponse")]
        System.IAsyncResult BeginGetCurrentWebUrl(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation and get the return result.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginGetCurrentWebUrl method.</param>
        /// <returns>The current web URL.</returns>
        string EndGetCurrentWebUrl(System.IAsyncResult result);
        
        /// <summary>
        /// This method is used to set on air state for specified asset.
        /// </summary>
        /// <param name="asset">The specified asset.</param>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/OnAir", ReplyAction="http://tempuri.org/IScheduleXMLOperations/OnAirResponse")]
        System.IAsyncResult BeginOnAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation and get the return result.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginOnAir method.</param>
        /// <returns>The result of the operation.</returns>
        bool EndOnAir(System.IAsyncResult result);
        
        /// <summary>
        /// This method is used to set off air state for specified asset.
        /// </summary>
        /// <param name="asset">The specified asset.</param>
        /// <param name="callback">Callback for when this operation is complete.</param>
        /// <param name="asyncState">The user state.</param>
        /// <returns>The IAsyncResult instance of related operation.</returns>
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScheduleXMLOperations/OffAir", ReplyAction="http://tempuri.org/IScheduleXMLOperations/OffAirResponse")]
        System.IAsyncResult BeginOffAir(Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference.Asset asset, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// This method is used to complete the current operation and get the return result.
        /// </summary>
        /// <param name="result">The IAsyncResult returned from related BeginOffAir method.</param>
        /// <returns>The result of the operation.</returns>
        bool EndOffAir(System.IAsyncResult result);
    }
}
