/*
 * Wraps a WCF schedule service client behind IScheduleService. Each public method builds a fresh
 * client from the static EndPoint, attaches a completion handler, then starts the async call, so
 * results reach the caller only through the supplied callback. If the service reports an error or
 * the callback throws, that client is aborted.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.SharePoint.Client;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference;


namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    public class ScheduleXmlServiceWrapper :IScheduleService
    {
        /// <summary>
        /// Must hold a valid address before any call, because CreateClient reads it for every new
        /// client; changing it affects only clients created afterward.
        /// </summary>
        public static string EndPoint { get; set; }

        public void OnAir(ScheduleXMLServiceReference.Asset asset, Action<bool> onAirCallback)
        {
            var client = CreateClient();

            // The handler is attached before OnAirAsync starts, so the completion event cannot
            // fire unobserved.
            client.OnAirCompleted += (s, e) =>
                               {
                                   if (e.Error != null)
                                   {
                                       // A service error is reported to the caller as false, so it
                                       // looks the same as the service returning false.
                                       client.Abort();
                                       onAirCallback(false);
                                       return;
                                   }

                                   try
                                   {
                                       // Result is read only after the Error check, since reading
                                       // it on a failed call would throw.
                                       onAirCallback(e.Result);
                                   }
                                   catch (Exception)
                                   {
                                       // The client is aborted before the callback's exception is
                                       // rethrown out of the completion handler.
                                       client.Abort();
                                       throw;
                                   }
                               };

            client.OnAirAsync(asset);
        }

        public void OffAir(ScheduleXMLServiceReference.Asset asset, Action<bool> offAirCallback)
        {
            var client = CreateClient();

            // Same pattern as OnAir: a service error becomes false, and a callback exception
            // aborts the client and is rethrown.
            client.OffAirCompleted += (s, e) =>
                               {
                                   if (e.Error != null)
                                   {
                                       client.Abort();
                                       offAirCallback(false);
                                       return;
                                   }

                                   try
                                   {
                                       offAirCallback(e.Result);
                                   }
                                   catch (Exception)
                                   {
                                       client.Abort();
                                       throw;
                                   }
                               };

            client.OffAirAsync(asset);
        }

        public void ExportFromSite(string siteUrl, Action exportFromSiteCallback)
        {
            var client = CreateClient();

            client.ExportFromSiteCompleted += (s, e) =>
            {
                // Unlike OnAir and OffAir, a service error is rethrown from the handler, and the
                // callback is never invoked.
                if (e.Error != null)
                {
                    client.Abort();
                    throw e.Error;
                }

                try
                {
                    exportFromSiteCallback();
                }
                catch (Exception)
                {
                    client.Abort();
                    throw;
                }
            };

            client.ExportFromSiteAsync(siteUrl);
        }

        private static ScheduleXMLOperationsClient CreateClient()
        {

            // Int32.MaxValue sizes lift the default message limits, and both send and receive time
            // out after 45 seconds.
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding()
                                                    {
                                                        Name = "BasicHttpBinding_IScheduleXmlService",
                                                        MaxReceivedMessageSize = Int32.MaxValue,
                                                        MaxBufferSize = Int32.MaxValue,
                                                        SendTimeout = TimeSpan.FromSeconds(45),
                                                        ReceiveTimeout = TimeSpan.FromSeconds(45)
                                                    };
            var endpoint = new EndpointAddress(EndPoint);
            return new ScheduleXMLOperationsClient(basicHttpBinding, endpoint);
        }
    }
}
