/*
 * Lists the input stream ids of a live publishing point. GetStreams queries the LiveStreaming
 * service asynchronously through a new client for each call, bound to the static EndPoint, and
 * hands the ids to the callback once the response arrives.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using LiveStreamingServiceReference;

    public class LiveStreamingWrapper : ILiveStreamingService
    {
        public static string EndPoint { get; set; }

        public void GetStreams(string url, Action<List<string>> getStreamsCallback)
        {
            var client = CreateClient();

            client.GetPublishingPointInputStreamsFromUrlCompleted += (s, e) =>
            {
                // On a failed call the client is aborted and the callback gets an empty list, the
                // same result as a point with no streams.
                if (e.Error != null)
                {
                    client.Abort();
                    getStreamsCallback(new List<string>());
                    return;
                }

                try
                {
                    var streamList = new List<string>();

                    // A null result likewise leaves the list empty.
                    if (null != e.Result)
                    {
                        streamList.AddRange(e.Result.Select(publishingPointInputStream => publishingPointInputStream.Id));
                    }

                    getStreamsCallback(streamList);
                }
                catch (Exception)
                {
                    // If the callback throws, the client is aborted and the exception is rethrown.
                    client.Abort();
                    throw;
                }
            };

            client.GetPublishingPointInputStreamsFromUrlAsync(url);
        }

        private static LiveStreamingServiceClient CreateClient()
        {
            // Setting both size limits to Int32.MaxValue keeps long stream lists from exceeding
            // the binding's message size.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None) 
            { 
                Name = "LiveStreamingApiBinding", 
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue
            };

            var address = new EndpointAddress(EndPoint);

            return new LiveStreamingServiceClient(binding, address);
        }
    }
}
