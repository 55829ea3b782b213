/*
 * Lists the input stream IDs of a live publishing point by calling the LiveStreaming service and
 * handing them to a callback. GetStreams builds a fresh client through CreateClient, attaches a
 * completion handler and starts the asynchronous request. The result reaches the caller only
 * through the callback. The static EndPoint must be set before GetStreams runs, since every client
 * is built from it.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Windows.Resources;
using System.Linq;
using System.Collections.Generic;
using Microsoft.MediaPlatform.ContentManager.AdTool.LiveStreamingServiceReference;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// Wrapper around the LiveStreaming service reference, which provides a synchronous interface
    /// to the asynchronous service reference.
    /// </summary>
    public class LiveStreamingWrapper : ILiveStreamingService
    {
        #region Properties

        /// <summary>
        /// Shared by all instances and read each time a client is created.
        /// </summary>
        public static string EndPoint { get; set; }

        #endregion

        #region LiveStreamingService Methods

        /// <summary>
        /// Gets streams for given url.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="getStreamsCallback">Method to handle result of getting streams.</param>
        public void GetStreams(string url, Action<List<string>> getStreamsCallback)
        {
            LiveStreamingServiceClient client = CreateClient();

            // The handler is attached before the request starts, so the completion cannot be
            // missed.
            client.GetPublishingPointInputStreamsFromUrlCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    client.Abort();
                    // A failed call produces an empty list, so the callback sees the same thing as
                    // a publishing point with no streams.
                    getStreamsCallback(new List<string>());
                    return;
                }

                try
                {
                    List<string> streams = new List<string>();
                    if (e.Result != null)
                    {
                        // Only each stream's Id is kept, in the order the service returned them.
                        streams.AddRange(e.Result.Select(publishingPointInputStream => publishingPointInputStream.Id));
                    }
                    getStreamsCallback(streams);
                }
                catch (Exception)
                {
                    // The faulted client is aborted, and the exception from the callback is then
                    // rethrown unchanged.
                    client.Abort();
                    throw;
                }
            };

            client.GetPublishingPointInputStreamsFromUrlAsync(url);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the LiveStreaming service client.
        /// </summary>
        /// <returns></returns>
        private static LiveStreamingServiceClient CreateClient()
        {
            // Raising both size limits to int.MaxValue lets large stream lists through, past the
            // binding's default limits.
            BasicHttpBinding binding = new BasicHttpBinding
            {
                Name = "LiveStreamingApiBinding",
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
            };

            var serviceEndPointAddress = new EndpointAddress(EndPoint);
            return new LiveStreamingServiceClient(binding, serviceEndPointAddress);
        }

        #endregion
    }
}
