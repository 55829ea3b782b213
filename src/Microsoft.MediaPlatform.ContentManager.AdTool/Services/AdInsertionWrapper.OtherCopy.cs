/*
 * Sends an ad to a publishing point track by calling the AdInsertion service asynchronously over
 * an unsecured HTTP binding aimed at the static EndPoint, which must be set before InsertAd runs.
 * Each call builds its own client, and the service's answer reaches the caller through
 * getDataCallback when the call completes.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    using System;
    using System.ServiceModel;
    using AdInsertionServiceReference;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

    public class AdInsertionWrapper : IAdInsertionService
    {
        public static string EndPoint { get; set; }

        public bool InsertAd(Uri publishingPointUrl, long time, string trackName, string ad, Action<bool> getDataCallback)
        {
            bool result = false;
            var client = CreateClient();

            client.InsertAdCompleted += (s, e) =>
            {
                // A failed call aborts the client and hands false to the callback instead of
                // raising an exception.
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
                    // If the callback throws, the client is aborted before the exception is
                    // rethrown.
                    client.Abort();
                    throw;
                }
            };

            // Convert.ToUInt64 throws OverflowException for a negative time, so nothing is sent.
            client.InsertAdAsync(publishingPointUrl, Convert.ToUInt64(time), trackName, ad);

            return result;
        }

        private static AdInsertionServiceClient CreateClient()
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None) 
            { 
                Name = "AdInsertionApiBinding", 
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue
            };

            var address = new EndpointAddress(EndPoint);

            return new AdInsertionServiceClient(binding, address);
        }
    }
}
