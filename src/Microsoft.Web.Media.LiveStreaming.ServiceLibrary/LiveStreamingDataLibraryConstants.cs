namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    internal sealed class LiveStreamingDataLibraryConstants
    {
        // The namespace of the data contracts, as the clients' service references name it.
        public const string DataContractsNamespace = "http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary";

        /// <summary>
        /// Private constructor, so the class only holds constants and cannot be instantiated from
        /// outside.
        /// </summary>
        private LiveStreamingDataLibraryConstants()
        {
        }
    }
}
