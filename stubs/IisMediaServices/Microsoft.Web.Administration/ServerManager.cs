// Stand-in for Microsoft.Web.Administration (IIS 7+ management API): ServerManager over a local
// applicationHost.config file (sites with bindings, applications, virtual directories with physical paths,
// application pools), with the run-time state of sites, pools and their worker processes.
namespace Microsoft.Web.Administration
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Xml.Linq;

    /// <summary>
    /// States of sites and application pools.
    /// </summary>
    public enum ObjectState
    {
        /// <summary>
        /// The library's enum also has Starting, Stopping and Unknown; this stub keeps only these
        /// two values, with the library's numbers.
        /// </summary>
        Started = 1,
        Stopped = 3
    }

    /// <summary>
    /// Reads the IIS configuration. The file is named by the environment variable IIS_APPLICATIONHOST_CONFIG,
    /// else by the appSettings key "applicationHostConfig" of the program (relative to the program's folder);
    /// relative paths in the file are taken from its own folder.
    /// </summary>
    public sealed class ServerManager : IDisposable
    {
        /// <summary>
        /// The environment variable naming the configuration file.
        /// </summary>
        public const string ConfigurationPathVariable = "IIS_APPLICATIONHOST_CONFIG";

        private readonly XElement liveStreaming;

        /// <summary>
        /// The file comes from IIS_APPLICATIONHOST_CONFIG or the appSettings key, resolved against
        /// the program's folder; the library's constructor opens the machine's own IIS
        /// configuration without any setting.
        /// </summary>
        public ServerManager()
            : this(Environment.GetEnvironmentVariable(ConfigurationPathVariable) ?? FromProgramFolder(ConfigurationManager.AppSettings["applicationHostConfig"]))
        {
        }

        public ServerManager(string applicationHostConfigurationPath)
        {
            if (string.IsNullOrEmpty(applicationHostConfigurationPath))
            {
                throw new InvalidOperationException("No IIS configuration file: set " + ConfigurationPathVariable + " or the appSettings key applicationHostConfig.");
            }

            string path = Path.GetFullPath(Environment.ExpandEnvironmentVariables(applicationHostConfigurationPath));
            this.ConfigurationFolder = Path.GetDirectoryName(path);
            this.Sites = new SiteCollection();
            this.ApplicationPools = new ApplicationPoolCollection();

            XElement root = XDocument.Load(path).Root;
            XElement host = root.Element("system.applicationHost");
            foreach (XElement pool in host.Elements("applicationPools").Elements("add"))
            {
                this.ApplicationPools.Add(new ApplicationPool(this, pool));
            }

            foreach (XElement site in host.Elements("sites").Elements("site"))
            {
                this.Sites.Add(new Site(this, site));
            }

            this.liveStreaming = root.Elements("system.webServer").Elements("media").Elements("liveStreaming").FirstOrDefault() ?? new XElement("liveStreaming");
        }

        public SiteCollection Sites { get; private set; }

        public ApplicationPoolCollection ApplicationPools { get; private set; }

        internal string ConfigurationFolder { get; private set; }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration(this, this.liveStreaming);
        }

        public void Dispose()
        {
        }

        private static string FromProgramFolder(string path)
        {
            return path == null ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        /// <summary>
        /// Resolves a path of the configuration file (environment variables, relative to its folder).
        /// </summary>
        internal string ResolvePath(string path)
        {
            return Path.GetFullPath(Path.Combine(this.ConfigurationFolder, Environment.ExpandEnvironmentVariables(path ?? string.Empty)));
        }

        /// <summary>
        /// Maps a virtual path of a site to its physical folder through the longest virtual directory
        /// that holds it, or null when none does.
        /// </summary>
        internal string MapPath(Site site, string virtualPath)
        {
            virtualPath = "/" + (virtualPath ?? string.Empty).Trim('/');
            string best = null;
            string rest = null;
            foreach (Application app in site.Applications)
            {
                foreach (VirtualDirectory dir in app.VirtualDirectories)
                {
                    string full = app.Path.TrimEnd('/') + (dir.Path == "/" ? string.Empty : dir.Path);
                    full = full.Length == 0 ? "/" : full;
                    bool holds = full == "/" || virtualPath.Equals(full, StringComparison.OrdinalIgnoreCase)
                        || virtualPath.StartsWith(full + "/", StringComparison.OrdinalIgnoreCase);
                    if (holds && (best == null || full.Length > best.Length))
                    {
                        best = full;
                        rest = Path.Combine(dir.PhysicalPath, virtualPath.Substring(full.Length).Trim('/'));
                    }
                }
            }

            return rest;
        }
    }

    /// <summary>
    /// The application host configuration.
    /// </summary>
    public sealed class Configuration
    {
        private readonly ServerManager serverManager;
        private readonly XElement liveStreaming;

        internal Configuration(ServerManager serverManager, XElement liveStreaming)
        {
            this.serverManager = serverManager;
            this.liveStreaming = liveStreaming;
        }

        /// <summary>
        /// Gets a section; the stand-in knows system.webServer/media/liveStreaming.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath)
        {
            // Every section path but the live streaming one throws ArgumentException here, where
            // the library serves any section its configuration schema defines.
            if (!string.Equals(sectionPath, LiveStreamingRuntime.SectionPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Unknown configuration section: " + sectionPath, "sectionPath");
            }

            return LiveStreamingRuntime.CreateSection(this.serverManager, this.liveStreaming);
        }
    }

    /// <summary>
    /// A web site.
    /// </summary>
    public sealed class Site : ConfigurationElement
    {
        internal Site(ServerManager serverManager, XElement element)
        {
            this.Name = (string)element.Attribute("name");
            this["name"] = this.Name;
            this.Applications = new ApplicationCollection();
            this.Bindings = new BindingCollection();
            // State is read once from serverAutoStart, with a missing attribute counting as
            // started, rather than asked of the running server as the library does.
            this.State = (bool?)element.Attribute("serverAutoStart") == false ? ObjectState.Stopped : ObjectState.Started;
            foreach (XElement binding in element.Elements("bindings").Elements("binding"))
            {
                this.Bindings.Add(new Binding((string)binding.Attribute("protocol"), (string)binding.Attribute("bindingInformation")));
            }

            foreach (XElement app in element.Elements("application"))
            {
                this.Applications.Add(new Application(serverManager, app));
            }
        }

        public string Name { get; private set; }

        public ApplicationCollection Applications { get; private set; }

        public BindingCollection Bindings { get; private set; }

        public ObjectState State { get; private set; }

        /// <summary>
        /// Only sets State in memory; the library asks IIS to start the site.
        /// </summary>
        public ObjectState Start()
        {
            this.State = ObjectState.Started;
            return this.State;
        }
    }

    /// <summary>
    /// A binding of a site: protocol and "address:port:host header".
    /// </summary>
    public sealed class Binding : ConfigurationElement
    {
        internal Binding(string protocol, string bindingInformation)
        {
            this.Protocol = protocol;
            this.BindingInformation = bindingInformation;
            int last = bindingInformation.LastIndexOf(':');
            int port = bindingInformation.LastIndexOf(':', last - 1);
            this.Host = bindingInformation.Substring(last + 1);
            IPAddress address;
            if (!IPAddress.TryParse(bindingInformation.Substring(0, port).Trim('[', ']'), out address))
            {
                address = IPAddress.Any;
            }

            this.EndPoint = new IPEndPoint(address, int.Parse(bindingInformation.Substring(port + 1, last - port - 1)));
        }

        public string Protocol { get; private set; }

        public string BindingInformation { get; private set; }

        public string Host { get; private set; }

        public IPEndPoint EndPoint { get; private set; }
    }

    /// <summary>
    /// An application of a site.
    /// </summary>
    public sealed class Application : ConfigurationElement
    {
        internal Application(ServerManager serverManager, XElement element)
        {
            this.Path = (string)element.Attribute("path");
            this["path"] = this.Path;
            this.ApplicationPoolName = (string)element.Attribute("applicationPool") ?? "DefaultAppPool";
            this.VirtualDirectories = new VirtualDirectoryCollection();
            foreach (XElement dir in element.Elements("virtualDirectory"))
            {
                this.VirtualDirectories.Add(new VirtualDirectory((string)dir.Attribute("path"), serverManager.ResolvePath((string)dir.Attribute("physicalPath"))));
            }
        }

        public string Path { get; private set; }

        public string ApplicationPoolName { get; private set; }

        public VirtualDirectoryCollection VirtualDirectories { get; private set; }
    }

    /// <summary>
    /// A virtual directory of an application.
    /// </summary>
    public sealed class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(string path, string physicalPath)
        {
            this.Path = path;
            this["path"] = path;
            this.PhysicalPath = physicalPath;
        }

        public string Path { get; private set; }

        public string PhysicalPath { get; private set; }
    }

    /// <summary>
    /// An application pool. Its worker processes are the web servers that answer on the bindings of the
    /// sites it runs (the ingest stand-in when it is started).
    /// </summary>
    public sealed class ApplicationPool : ConfigurationElement
    {
        private readonly ServerManager serverManager;

        internal ApplicationPool(ServerManager serverManager, XElement element)
        {
            this.serverManager = serverManager;
            this.Name = (string)element.Attribute("name");
            this["name"] = this.Name;
            this.State = (bool?)element.Attribute("autoStart") == false ? ObjectState.Stopped : ObjectState.Started;
        }

        public string Name { get; private set; }

        public ObjectState State { get; private set; }

        /// <summary>
        /// Only sets State in memory; the library asks IIS to start the pool.
        /// </summary>
        public ObjectState Start()
        {
            this.State = ObjectState.Started;
            return this.State;
        }

        /// <summary>
        /// The library lists the pool's running worker processes. Here the list is empty for a pool
        /// that is not started. Otherwise it holds one empty WorkerProcess for each distinct http
        /// or https endpoint of a started site that has an application in this pool and accepts a
        /// TCP connection within two seconds. Any-address bindings are tried on loopback.
        /// </summary>
        protected override ConfigurationElementCollection LoadCollection(string collectionName)
        {
            if (!string.Equals(collectionName, "workerProcesses", StringComparison.OrdinalIgnoreCase))
            {
                return base.LoadCollection(collectionName);
            }

            var processes = new WorkerProcessCollection();
            if (this.State != ObjectState.Started)
            {
                return processes;
            }

            var endPoints = this.serverManager.Sites
                .Where(site => site.State == ObjectState.Started && site.Applications.Any(app => string.Equals(app.ApplicationPoolName, this.Name, StringComparison.OrdinalIgnoreCase)))
                .SelectMany(site => site.Bindings)
                .Where(binding => binding.Protocol == "http" || binding.Protocol == "https")
                .Select(binding => new IPEndPoint(binding.EndPoint.Address.Equals(IPAddress.Any) ? IPAddress.Loopback : binding.EndPoint.Address, binding.EndPoint.Port))
                .Distinct();
            foreach (IPEndPoint endPoint in endPoints.Where(Answers))
            {
                processes.Add(new WorkerProcess());
            }

            return processes;
        }

        private static bool Answers(IPEndPoint endPoint)
        {
            using (var client = new TcpClient(endPoint.AddressFamily))
            {
                try
                {
                    IAsyncResult connect = client.BeginConnect(endPoint.Address, endPoint.Port, null, null);
                    return connect.AsyncWaitHandle.WaitOne(2000) && client.Connected;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// A worker process of an application pool.
    /// </summary>
    public sealed class WorkerProcess : ConfigurationElement
    {
    }

    public sealed class WorkerProcessCollection : ConfigurationElementCollection
    {
    }

    public sealed class BindingCollection : ConfigurationElementCollectionBase<Binding>
    {
    }

    public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        public new Site this[string name]
        {
            get { return this.Find("name", name); }
        }
    }

    public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        public new Application this[string path]
        {
            get { return this.Find("path", path); }
        }
    }

    public sealed class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
    {
        public new VirtualDirectory this[string path]
        {
            get { return this.Find("path", path); }
        }
    }

    public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        public new ApplicationPool this[string name]
        {
            get { return this.Find("name", name); }
        }
    }
}
