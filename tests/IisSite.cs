using System;
using System.IO;
using IisMediaServices;

namespace ContentManager.Tests
{
    /// <summary>
    /// The IIS stand-in site "Default Web Site" over root/www (virtual directory live = www/live, application app = www/app, archives under
    /// root/archives), its applicationHost.config named by IIS_APPLICATIONHOST_CONFIG, served by the ingest stand-in.
    /// </summary>
    internal static class IisSite
    {
        public const string Name = "Default Web Site";

        /// <summary>Writes the site's configuration under root and starts the ingest stand-in on 127.0.0.1:port.</summary>
        public static IngestServer Start(string root, int port)
        {
            Directory.CreateDirectory(Path.Combine(root, "www", "live"));
            Directory.CreateDirectory(Path.Combine(root, "www", "app"));
            string config = Path.Combine(root, "applicationHost.config");
            File.WriteAllText(config,
                "<configuration><system.applicationHost>" +
                "<applicationPools><add name=\"DefaultAppPool\" /></applicationPools>" +
                "<sites><site name=\"" + Name + "\" id=\"1\">" +
                "<application path=\"/\" applicationPool=\"DefaultAppPool\">" +
                "<virtualDirectory path=\"/\" physicalPath=\"www\" />" +
                "<virtualDirectory path=\"/live\" physicalPath=\"www/live\" /></application>" +
                "<application path=\"/app\" applicationPool=\"DefaultAppPool\"><virtualDirectory path=\"/\" physicalPath=\"www/app\" /></application>" +
                "<bindings><binding protocol=\"http\" bindingInformation=\"127.0.0.1:" + port + ":\" /></bindings>" +
                "</site></sites></system.applicationHost>" +
                "<system.webServer><media><liveStreaming archivePath=\"archives\" /></media></system.webServer></configuration>");
            // This is process-wide, so every test in the process sees this site's configuration.
            Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", config);

            // Serves root/www, the site's root virtual directory, on the same port.
            IngestServer site = new IngestServer(Path.Combine(root, "www"), "http://127.0.0.1:" + port + "/", TextWriter.Null);
            site.Start();
            return site;
        }
    }
}
