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
        public const string Site = "Default Web Site";
        public const string ServiceUrl = "http://127.0.0.1:8712/LiveStreamingService.svc";
        public const int SitePort = 8713;

        private readonly ServiceHost host;
        private readonly IngestServer site;

        public LiveStreamingFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "cm-live-" + Guid.NewGuid().ToString("N"));
            LiveFolder = Path.Combine(Root, "www", "live");
            Directory.CreateDirectory(LiveFolder);
            string config = Path.Combine(Root, "applicationHost.config");
            File.WriteAllText(config,
                "<configuration><system.applicationHost>" +
                "<applicationPools><add name=\"DefaultAppPool\" /></applicationPools>" +
                "<sites><site name=\"" + Site + "\" id=\"1\">" +
                "<application path=\"/\" applicationPool=\"DefaultAppPool\">" +
                "<virtualDirectory path=\"/\" physicalPath=\"www\" />" +
                "<virtualDirectory path=\"/live\" physicalPath=\"www/live\" /></application>" +
                "<bindings><binding protocol=\"http\" bindingInformation=\"127.0.0.1:" + SitePort + ":\" /></bindings>" +
                "</site></sites></system.applicationHost>" +
                "<system.webServer><media><liveStreaming archivePath=\"archives\" /></media></system.webServer></configuration>");
            Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", config);

            site = new IngestServer(Path.Combine(Root, "www"), "http://127.0.0.1:" + SitePort + "/", TextWriter.Null);
            site.Start();

            host = new ServiceHost(typeof(LiveStreamingService), new Uri(ServiceUrl));
            host.AddServiceEndpoint(typeof(Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService), new BasicHttpBinding(), string.Empty);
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
        /// Creates a channel on the service's own contract, for the operations the 007 reference does not call.
        /// </summary>
        public Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService CreateChannel()
        {
            return ChannelFactory<Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(ServiceUrl));
        }

        public void Dispose()
        {
            host.Close();
            site.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
