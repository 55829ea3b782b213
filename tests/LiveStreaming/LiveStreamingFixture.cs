using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
using Microsoft.Web.Media.LiveStreaming.ServiceLibrary;
using Xunit;

namespace ContentManager.Tests.LiveStreaming
{
    /// <summary>
    /// An IIS stand-in configuration over a temporary site folder, a web server answering on the site's
    /// binding (127.0.0.1:8711) and the live streaming service hosted on 127.0.0.1:8710.
    /// </summary>
    public sealed class LiveStreamingFixture : IDisposable
    {
        public const string Site = "Default Web Site";
        public const string ServiceUrl = "http://127.0.0.1:8710/LiveStreamingService.svc";
        public const int SitePort = 8711;

        private readonly ServiceHost host;
        private readonly TcpListener site;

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
                "<virtualDirectory path=\"/\" physicalPath=\"www\" /></application>" +
                "<bindings><binding protocol=\"http\" bindingInformation=\"127.0.0.1:" + SitePort + ":\" /></bindings>" +
                "</site></sites></system.applicationHost>" +
                "<system.webServer><media><liveStreaming archivePath=\"archives\" /></media></system.webServer></configuration>");
            Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", config);

            site = new TcpListener(IPAddress.Loopback, SitePort);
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

        public void Dispose()
        {
            host.Close();
            site.Stop();
            Directory.Delete(Root, true);
        }
    }
}
