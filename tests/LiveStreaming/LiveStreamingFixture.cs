using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
using Microsoft.Web.Media.LiveStreaming.ServiceLibrary;
using IisMediaServices;

namespace ContentManager.Tests.LiveStreaming
{
    /// <summary>
    /// An IIS stand-in configuration over a temporary site folder, the ingest stand-in serving it on the
    /// site's binding (127.0.0.1:8713) and the live streaming service hosted on 127.0.0.1:8712.
    /// </summary>
    public sealed class LiveStreamingFixture : IDisposable
    {
        public const string Site = IisSite.Name;
        public const string ServiceUrl = "http://127.0.0.1:8712/LiveStreamingService.svc";
        public const int SitePort = 8713;

        private readonly ServiceHost host;
        private readonly IngestServer site;

        public LiveStreamingFixture()
        {
            // Each fixture gets its own root. The "live" virtual path of the site is the www/live
            // folder under it.
            Root = Path.Combine(Path.GetTempPath(), "cm-live-" + Guid.NewGuid().ToString("N"));
            LiveFolder = Path.Combine(Root, "www", "live");
            site = IisSite.Start(Root, SitePort);

            host = new ServiceHost(typeof(LiveStreamingService), new Uri(ServiceUrl));
            // An empty relative address puts the endpoint at ServiceUrl itself.
            host.AddServiceEndpoint(typeof(Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService), new BasicHttpBinding(), string.Empty);
            // Exception details let tests read the service's own error text from a FaultException.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
        }

        public string Root { get; private set; }

        public string LiveFolder { get; private set; }

        public LiveStreamingServiceClient CreateClient()
        {
            return new LiveStreamingServiceClient(new BasicHttpBinding(), new EndpointAddress(ServiceUrl));
        }

        /// <summary>
        /// Creates a channel on the service's own contract, for the operations the encoder manager's reference does not call.
        /// </summary>
        public Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService CreateChannel()
        {
            return ChannelFactory<Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(ServiceUrl));
        }

        public void Dispose()
        {
            host.Close();
            site.Dispose();
            // Root is removed recursively only after both servers stop, because it still holds the
            // .isml files the tests wrote.
            Directory.Delete(Root, true);
        }
    }
}
