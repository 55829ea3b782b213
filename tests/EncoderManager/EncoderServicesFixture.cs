/*
 * Builds, once for the "Encoder services" collection, everything the encoder tests run against.
 * That is a temporary root with a site served by an ingest server, a content file holding a
 * project site with an "Encoder Status" list, an encoder device for group 1, and three WCF
 * services hosted in an application domain of their own. The constructor writes every file and
 * sets the environment variables before it creates that domain, whose configuration file is the
 * one written under the root. Dispose unloads the domain first, then stops the encoder and the
 * site, and finally deletes the root.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using LiveEncoder;
using IisMediaServices;
using Xunit;

namespace ContentManager.Tests.EncoderManager
{
    /// <summary>
    /// The encoder manager, encoder status and live streaming services opened as ServicesHost opens them (from a
    /// configuration file, in an application domain of their own: 127.0.0.1:8725, 8726, 8727), over a temporary IIS
    /// stand-in site served by the ingest stand-in (127.0.0.1:8728), a project site content file and the encoder
    /// stand-in of group 1 (127.0.0.1:8729; group 3 names no encoder there). The collection runs alone: it sets IIS_APPLICATIONHOST_CONFIG and SharePointContentFolder.
    /// </summary>
    public sealed class EncoderServicesFixture : IDisposable
    {
        /// <summary>
        /// These addresses repeat the endpoints in ServicesConfiguration; changing one means
        /// changing the other.
        /// </summary>
        public const string ManagerUrl = "http://127.0.0.1:8725/EncoderManagerService.svc";
        public const string StatusUrl = "http://127.0.0.1:8726/EncoderStatusService.svc";
        public const string LiveStreamingUrl = "http://127.0.0.1:8727/LiveStreamingService.svc";
        /// <summary>
        /// Matches the ProjectSiteUrl setting and the Url of the inner Web in the content file, the
        /// web that holds the "Encoder Status" list.
        /// </summary>
        public const string ProjectUrl = "http://127.0.0.1:8726/sites/encoders/project1";

        private readonly IngestServer site;
        private readonly EncoderDevice encoder;
        private readonly AppDomain domain;

        public EncoderServicesFixture()
        {
            // A new Guid-named folder for each fixture keeps separate runs from sharing files.
            Root = Path.Combine(Path.GetTempPath(), "cm-encoders-" + Guid.NewGuid().ToString("N"));
            // IisSite.Start also sets IIS_APPLICATIONHOST_CONFIG for the whole process.
            site = IisSite.Start(Root, 8728);
            Directory.CreateDirectory(Path.Combine(Root, "content"));
            // Environment variables belong to the process, so the services' application domain
            // sees this value too.
            Environment.SetEnvironmentVariable("SharePointContentFolder", Path.Combine(Root, "content"));
            ContentFile = Path.Combine(Root, "content", "encoders.xml");
            // The file nests Site, Web, Web and List. The list's Field declarations are the
            // columns that StatusItems and Value later read as Value elements with a Field
            // attribute.
            File.WriteAllText(ContentFile,
                "<Site Id='" + Guid.NewGuid() + "' Url='http://127.0.0.1:8726/sites/encoders'>" +
                "<Web Id='" + Guid.NewGuid() + "' Url='http://127.0.0.1:8726/sites/encoders' Title='Encoders'>" +
                "<Web Id='" + Guid.NewGuid() + "' Url='" + ProjectUrl + "' Title='Project 1'>" +
                "<List Id='" + Guid.NewGuid() + "' Title='Encoder Status'><Field Name='AssetId' Type='Text' /><Field Name='GroupId' Type='Number' />" +
                "<Field Name='Status' Type='Text' /><Field Name='LiveUrl' Type='Text' /><Field Name='VodUrl' Type='Text' /></List></Web></Web></Site>");

            string config = Path.Combine(Root, "services.config");
            // Replacing ROOT gives the archive, vod and log settings absolute paths under this
            // fixture's root.
            File.WriteAllText(config, ServicesConfiguration.Replace("ROOT", Root));

            // Group 1's endpoint in ServicesConfiguration names this encoder. Group 3's endpoint
            // names a different path on the same listener.
            encoder = new EncoderDevice("http://127.0.0.1:8729/encoder1/", TextWriter.Null);
            encoder.Start();

            // ApplicationBase lets the domain load the test's service assemblies.
            // ConfigurationFile makes services.config the domain's own configuration, which
            // ServiceHost and ConfigurationManager read inside it.
            domain = AppDomain.CreateDomain("services", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // ServicesHost derives from MarshalByRefObject, so this returns a proxy and Open runs
            // inside the new domain.
            var host = (ServicesHost)domain.CreateInstanceAndUnwrap(typeof(ServicesHost).Assembly.FullName, typeof(ServicesHost).FullName);
            // The service types are passed as assembly-qualified names so they are resolved inside
            // the services' domain.
            host.Open(
                "Microsoft.MediaPlatform.ContentManager.EncoderManager.EncoderManagerService, Microsoft.MediaPlatform.ContentManager.EncoderManager",
                "Microsoft.MediaPlatform.ContentManager.EncoderStatusService.EncoderStatus, Microsoft.MediaPlatform.ContentManager.EncoderStatusService",
                "Microsoft.Web.Media.LiveStreaming.ServiceLibrary.LiveStreamingService, Microsoft.Web.Media.LiveStreaming.ServiceLibrary");
        }

        public string Root { get; private set; }

        public string ContentFile { get; private set; }

        /// <summary>Gets the items of the "Encoder Status" list in the content file.</summary>
        public XElement[] StatusItems(string assetId)
        {
            // The file is reloaded on every call, so the result shows the services' latest writes.
            // Items are matched on their AssetId value, and the result is an empty array when no
            // item matches.
            return XDocument.Load(ContentFile).Descendants("Item")
                .Where(i => i.Elements("Value").Any(v => (string)v.Attribute("Field") == "AssetId" && v.Value == assetId)).ToArray();
        }

        public static string Value(XElement item, string field)
        {
            // Returns null when the item has no value for the field; SingleOrDefault throws if
            // there is more than one.
            return item.Elements("Value").Where(v => (string)v.Attribute("Field") == field).Select(v => v.Value).SingleOrDefault();
        }

        public void Dispose()
        {
            // The services end with their domain, because their hosts are never closed one by one.
            // Unloading happens first so the services stop before the root they use is deleted.
            AppDomain.Unload(domain);
            encoder.Dispose();
            site.Dispose();
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// Does ServicesHost's part in the services' application domain: a ServiceHost per service, configured by the domain's file.
        /// </summary>
        public sealed class ServicesHost : MarshalByRefObject
        {
            /// <summary>
            /// A wrong type name throws here, because throwOnError is true, and so fails the
            /// fixture. Each host stays open until its domain is unloaded.
            /// </summary>
            public void Open(params string[] serviceTypes)
            {
                foreach (string type in serviceTypes)
                {
                    new ServiceHost(Type.GetType(type, true)).Open();
                }
            }
        }

        /// <summary>
        /// Only groups 1 and 3 are configured, which is why group 9 has no encoder. Both groups
        /// share the Smooth preset. includeExceptionDetailInFaults sends service exceptions to the
        /// test clients inside their faults.
        /// </summary>
        private const string ServicesConfiguration = @"<configuration>
  <configSections>
    <section name='EncodersConfiguration' type='Microsoft.MediaPlatform.ContentManager.EncoderManager.Configuration.EncodersConfiguration, Microsoft.MediaPlatform.ContentManager.EncoderManager' />
  </configSections>
  <EncodersConfiguration>
    <Encoders><add GroupID='1' EndPoint='http://127.0.0.1:8729/encoder1/' Preset='Smooth' /><add GroupID='3' EndPoint='http://127.0.0.1:8729/none/' Preset='Smooth' /></Encoders>
    <Presets><add Preset='Smooth' StreamName1='video.ismv' StreamName2='audio.isma' /></Presets>
  </EncodersConfiguration>
  <appSettings>
    <add key='LiveStreamingServiceEndPoint' value='http://127.0.0.1:8727/LiveStreamingService.svc' />
    <add key='EncoderStatusServiceEndPoint' value='http://127.0.0.1:8726/EncoderStatusService.svc' />
    <add key='SiteName' value='Default Web Site' />
    <add key='VirtualPath' value='live' />
    <add key='PublishingPointUrlPattern' value='http://127.0.0.1:8728/live/{0}.isml' />
    <add key='ArchiveFolder' value='ROOT/archives' />
    <add key='VODFolder' value='ROOT/www/vod' />
    <add key='ProjectSiteUrl' value='http://127.0.0.1:8726/sites/encoders/project1' />
    <add key='LiveUrlPattern' value='http://127.0.0.1:8728/live/{0}.isml/Manifest' />
    <add key='VodUrlPattern' value='http://127.0.0.1:8728/vod/{0}/' />
    <add key='LogFile' value='ROOT/status.log' />
  </appSettings>
  <system.serviceModel>
    <behaviors><serviceBehaviors><behavior name=''><serviceDebug includeExceptionDetailInFaults='true' /></behavior></serviceBehaviors></behaviors>
    <services>
      <service name='Microsoft.MediaPlatform.ContentManager.EncoderManager.EncoderManagerService'>
        <endpoint address='http://127.0.0.1:8725/EncoderManagerService.svc' binding='basicHttpBinding' contract='Microsoft.MediaPlatform.ContentManager.EncoderManager.IEncoderManagerService' />
      </service>
      <service name='Microsoft.MediaPlatform.ContentManager.EncoderStatusService.EncoderStatus'>
        <endpoint address='http://127.0.0.1:8726/EncoderStatusService.svc' binding='basicHttpBinding' contract='Microsoft.MediaPlatform.ContentManager.EncoderStatusService.IEncoderStatus' />
      </service>
      <service name='Microsoft.Web.Media.LiveStreaming.ServiceLibrary.LiveStreamingService'>
        <endpoint address='http://127.0.0.1:8727/LiveStreamingService.svc' binding='basicHttpBinding' contract='Microsoft.Web.Media.LiveStreaming.ServiceLibrary.ILiveStreamingService' />
      </service>
    </services>
  </system.serviceModel>
</configuration>";
    }

    /// <summary>
    /// DisableParallelization keeps this collection from running beside others, since the fixture
    /// changes process-wide environment variables.
    /// </summary>
    [CollectionDefinition("Encoder services", DisableParallelization = true)]
    public class EncoderServicesCollection : ICollectionFixture<EncoderServicesFixture>
    {
    }
}
