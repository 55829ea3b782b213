using System;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.AdTool.AdInsertionServiceReference;
using System.Net;
using System.Windows.Resources;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Wrapper around the AdInsertion service reference, which provides a synchronous interface
    /// to the asynchronous service reference for insert ad.
    /// </summary>
    public class AdInsertionWrapper : IAdInsertionService
    {
        #region Properties

        /// <summary>
        /// Must hold the service address before InsertAd runs. Each call builds a new client from
        /// it, so a change affects only later calls.
        /// </summary>
        public static string EndPoint { get; set; }

        #endregion

        #region IAdInsertionService Members

        /// <summary>
        /// Inserts the ad break at the given time and calls the callback with the result.
        /// </summary>
        /// <param name="publishingPointUrl">The LiveStreamingPublishingPoint URL for the channel being published</param>
        /// <param name="time">The time (in milli-seconds).</param>
        /// <param name="trackName">Name of the ad pod track.</param>
        /// <param name="ad">The ad.</param>
        /// <param name="getDataCallback">Call back to handle the outcome of adding the ad break.</param>
        /// <returns></returns>
        public bool InsertAd(Uri publishingPointUrl, long time, string trackName, string ad, Action<bool> getDataCallback)
        {
            AdInsertionServiceClient client = CreateClient();

            // Runs when the reply arrives. A service fault reports false instead of throwing. An
            // exception from the callback aborts the client and is rethrown on the completion
            // thread, not to the caller of InsertAd.
            client.InsertAdCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    client.Abort();
                    getDataCallback(false);
                    return;
                }

                try
                {
                    getDataCallback(e.Result);
                }
                catch (Exception)
                {
                    client.Abort();
                    throw;
                }
            };

            client.InsertAdAsync(publishingPointUrl, Convert.ToUInt64(time), trackName, ad);

            // The ad break has only been requested at this point, so the return value carries no
            // result.
            return false;
        } 

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the AdInsertion service client.
        /// </summary>
        /// <returns>AdInsertionServiceClient</returns>
        private static AdInsertionServiceClient CreateClient()
        {
            // Both limits are raised together. Buffered transfer requires MaxBufferSize to equal
            // MaxReceivedMessageSize, or the channel cannot be built, and the default 64 KB would
            // reject large replies.
            BasicHttpBinding binding = new BasicHttpBinding
            {
                Name = "AdInsertionApiBinding",
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
            };

            var serviceEndPointAddress = new EndpointAddress(EndPoint);
            return new AdInsertionServiceClient(binding, serviceEndPointAddress);
        } 
        #endregion
    }
}
