/*
 * Resolves IIS sites, applications, application pools and publishing-point data through a
 * ServerManager, and converts between IIS bindings and URLs. GetApplication is the shared lookup.
 * GetApplicationPool, EnsureWorkerProcessRunning and GetPublishingPointPhysicalPath all go through
 * it, so a missing site or path fails the same way in each. EnsureWorkerProcessRunning uses
 * GetSitePathUrl to build a URL whose request wakes the pool's worker process, and GetSitePathUrl
 * uses ParseIPInfoFromBindingInformation to split binding strings. ParseUrl works the other way,
 * mapping a stream URL back to a started site and folder. Virtual paths pass through
 * SanitizeVirtualPath, which is idempotent, so sanitizing again further down a call chain is
 * harmless.
 */
namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Microsoft.Web.Administration;

    internal sealed class IisHelper
    {
        /// <summary>
        /// Private so that this class, which has only static members, cannot be instantiated.
        /// </summary>
        private IisHelper()
        {
        }

        /// <summary>
        /// Returns the IIS application that serves virtualPath in siteName, falling back to the
        /// root application when the path is only a virtual directory of it. For example, "live"
        /// becomes "/live". If the site has no application "/live" but its root application has a
        /// virtual directory "/live", the root application is returned. A missing site, or a path
        /// that is neither an application nor a root virtual directory, writes an error event and
        /// throws ArgumentException.
        /// </summary>
        internal static Application GetApplication(ServerManager serverManager, string siteName, string virtualPath)
        {
            if (serverManager == null)
            {
                throw new ArgumentNullException("serverManager");
            }

            Site site = serverManager.Sites[siteName];
            if (site == null)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.SiteNotFoundError, EventLogEntryType.Error);
                throw new ArgumentException(Resources.SiteNotFoundError, "siteName");
            }

            virtualPath = SanitizeVirtualPath(virtualPath);
            Application app = site.Applications[virtualPath];
            if (app == null)
            {
                // If the root application itself is missing, there is nothing to fall back to.
                if (virtualPath == "/")
                {
                    EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.ApplicationNotFoundError, EventLogEntryType.Error);
                    throw new ArgumentException(Resources.ApplicationNotFoundError, "virtualPath");
                }

                app = site.Applications["/"]; // root Application

                // dont need to check whether there is a normal Application with this path as that was checked for above first.
                VirtualDirectory vDir = app.VirtualDirectories[virtualPath];
                if (vDir == null)
                {
                    EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.ApplicationNotFoundError, EventLogEntryType.Error);
                    throw new ArgumentException(Resources.ApplicationNotFoundError, "virtualPath");
                }
            }

            return app;
        }

        /// <summary>
        /// Makes sure the path's application pool and site are started and that exactly one worker
        /// process serves the pool, throwing otherwise. Start() is called only when the state is
        /// not already Started, and the state it returns must be Started.
        /// </summary>
        internal static void EnsureWorkerProcessRunning(ServerManager serverManager, string siteName, string virtualPath)
        {
            ApplicationPool appPool = GetApplicationPool(serverManager, siteName, virtualPath);

            if (appPool == null)
            {
                throw new ArgumentException(Resources.ApplicationPoolNotFound, "siteName");
            }
            else
            {
                if (appPool.State != ObjectState.Started && ObjectState.Started != appPool.Start())
                {
                    throw new InvalidOperationException(Resources.CannotStartAppPoolError);
                }

                Site site = serverManager.Sites[siteName];
                if (site == null)
                {
                    throw new ArgumentException(Resources.SiteNotFoundError, "siteName");
                }
                else
                {
                    if (site.State != ObjectState.Started && ObjectState.Started != site.Start())
                    {
                        throw new InvalidOperationException(Resources.CannotStartSiteError);
                    }
                }

                virtualPath = SanitizeVirtualPath(virtualPath);
                int attemptsCount = 2;  // We try to start WP by sending a request.
                string sitePathUrl = null;

                // The loop ends as soon as a worker process appears, or after two requests.
                while (appPool.GetCollection("workerProcesses").Count == 0 && attemptsCount > 0)
                {
                    if (sitePathUrl == null)
                    {
                        sitePathUrl = GetSitePathUrl(site, virtualPath);
                    }

                    // A site without an HTTP or HTTPS binding gives an empty URL. The loop then
                    // stops, and the count checks below report that no worker process is running.
                    if (string.IsNullOrEmpty(sitePathUrl))
                    {
                        break;
                    }

                    WebClient webClient = new WebClient();
                    try
                    {
                        // The response does not matter; the request only makes IIS activate a
                        // worker process for the pool.
                        webClient.DownloadData(sitePathUrl);
                    }
                    catch
                    {
                        // We expect an error to be thrown trying to connect to the site.
                    }
                    finally
                    {
                        webClient.Dispose();
                    }

                    // If the pool is no longer started after the request, the method stops trying
                    // and throws at once.
                    if (appPool.State != ObjectState.Started)
                    {
                        throw new InvalidOperationException(Resources.ErrorStartingAppPool);
                    }

                    attemptsCount--;
                }

                // Check there are any WorkerProcess running. If more that one is running, we cannot identify
                // a particular type of workload.
                WorkerProcessCollection wpCollection = appPool.GetCollection("workerProcesses", typeof(WorkerProcessCollection)) as WorkerProcessCollection;
                if (wpCollection == null)
                {
                    throw new InvalidOperationException(Resources.CannotAccessWorkerProcessCollection);
                }

                if (wpCollection.Count == 0)
                {
                    throw new InvalidOperationException(Resources.WorkerProcessNotStartedError);
                }

                if (wpCollection.Count > 1)
                {
                    throw new InvalidOperationException(Resources.TooManyWorkerProcessesError);
                }
            }
        }

        /// <summary>
        /// Runs the liveStreaming section's GetPublishingPoints method on the applicationHost
        /// configuration, with the site name and the sanitized virtual path as inputs, and returns
        /// the collection element from its output. Because it reads applicationHost rather than the
        /// application's own configuration, it does not call GetApplication.
        /// </summary>
        internal static ConfigurationElement GetPublishingPointsConfigurationElement(ServerManager serverManager, string siteName, string virtualPath)
        {
            if (serverManager == null)
            {
                throw new ArgumentNullException("serverManager");
            }

            virtualPath = SanitizeVirtualPath(virtualPath);

            // If the current application is unavailable, we can still get the app
            Configuration appHostConfig = serverManager.GetApplicationHostConfiguration();
            ConfigurationSection liveStreamingSection = appHostConfig.GetSection(LiveStreamingConstants.LiveStreamingSectionPath);
            ConfigurationMethodInstance methodInstance = liveStreamingSection.Methods[LiveStreamingConstants.GetPublishingPointsMethod].CreateInstance();
            methodInstance.Input["siteName"] = siteName;
            methodInstance.Input["virtualPath"] = virtualPath;
            methodInstance.Execute();
            return methodInstance.Output.GetCollection();
        }

        internal static string GetSitePathUrl(Site site, string virtualPath)
        {
            if (site == null)
            {
                throw new ArgumentNullException("site");
            }

            virtualPath = SanitizeVirtualPath(virtualPath);
            string sitePathUrl = string.Empty;
            foreach (Binding binding in site.Bindings)
            {
                if (!binding.Protocol.Equals(Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase) &&
                    !binding.Protocol.Equals(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string port = binding.EndPoint.Port.ToString(CultureInfo.InvariantCulture);
                string ip;

                // The Binding.EndPoint.Address returns "0.0.0.0" when the binding address is not specified.
                // We'll try to parse the Url from the Binding Information string.
                string hostHeader = ParseIPInfoFromBindingInformation(binding.BindingInformation, 2);

                if (!string.IsNullOrEmpty(hostHeader))
                {
                    ip = hostHeader;
                }
                else
                {
                    // The Binding.EndPoint.Address returns "0.0.0.0" when the binding address is not specified.
                    ip = ParseIPInfoFromBindingInformation(binding.BindingInformation, 0);

                    if (string.IsNullOrEmpty(ip))
                    {
                        ip = "localhost";
                    }
                    else if (string.Equals(ip, "*", StringComparison.OrdinalIgnoreCase))
                    {
                        ip = "localhost";
                    }
                }

                sitePathUrl = binding.Protocol + Uri.SchemeDelimiter + ip + ":" + port;
                // Only the first matching binding is used, even if a later one would give a
                // different host.
                break;
            }

            if (!string.IsNullOrEmpty(sitePathUrl))
            {
                sitePathUrl += virtualPath;
                // For path "/" the URL already ends in "/", so nothing is appended; for "/live" a
                // slash is appended.
                if (!sitePathUrl.EndsWith("/", StringComparison.CurrentCultureIgnoreCase))
                {
                    sitePathUrl += "/";
                }
            }

            return sitePathUrl;
        }

        /// <summary>
        /// Runs a configuration method on item without setting any inputs and returns the method's
        /// output element.
        /// </summary>
        internal static ConfigurationElement InvokeConfigurationMethod(ConfigurationElement item, string methodName)
        {
            ConfigurationMethod method = item.Methods[methodName];
            ConfigurationMethodInstance methodInstance = method.CreateInstance();
            methodInstance.Execute();
            return methodInstance.Output;
        }

        /// <summary>
        /// Resolves a publishing point's folder: the physical path of the virtual directory behind
        /// virtualPath, joined with publishingPointName, with environment variables such as
        /// %SystemDrive% expanded. If GetApplication returned the root application, the virtual
        /// directory is looked up by virtualPath. Otherwise virtualPath is the application itself,
        /// and the application's own directory "/" is used.
        /// </summary>
        internal static string GetPublishingPointPhysicalPath(string siteName, string virtualPath, string publishingPointName)
        {
            using (ServerManager serverManager = new ServerManager())
            {
                virtualPath = SanitizeVirtualPath(virtualPath);
                Application app = GetApplication(serverManager, siteName, virtualPath);

                // Appending the publishingPoint name to the virtualPath to get to parent folder of the PP folder
                string fullPath = Path.Combine(app.VirtualDirectories[app.Path == "/" ? virtualPath : "/"].PhysicalPath, publishingPointName);
                fullPath = Environment.ExpandEnvironmentVariables(fullPath);

                return fullPath;
            }
        }

        internal static bool ParseUrl(string url, out Site site, out string virtualFolder, out string fileName)
        {
            site = null;
            virtualFolder = null;

            // AbsolutePath returns virtualPath and FileName which is contains /manifest suffix. Hence using the following approach.
            // also remove trailing '/' if the path ends in that.
            if (url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }

            if (url.ToUpper().EndsWith("/MANIFEST"))
            {
                url = url.Substring(0, url.Length - 9); // 9 is the length of '/manifest'
            }

            fileName = Path.GetFileName(url);
            if (!string.IsNullOrEmpty(fileName))
            {
                url = url.Substring(0, url.Length - fileName.Length);
            }

            Uri uri = new Uri(url);
            ServerManager serverManager = new ServerManager();
            // Candidates are started sites with an HTTP or HTTPS binding on the URL's port. When
            // the URL names no port, uri.Port is the scheme default, 80 or 443.
            Site[] runningSites = serverManager.Sites.Where(x => x.Bindings.Any(binding => (binding.Protocol.Equals(Uri.UriSchemeHttp) || binding.Protocol.Equals(Uri.UriSchemeHttps)) && binding.EndPoint.Port == uri.Port) && x.State == ObjectState.Started).ToArray();

            string host = uri.Host;
            host = host.ToUpper();
            // A URL by IP address (as GetSitePathUrl builds it) names no host header either.
            if (host.Equals(Dns.GetHostName().ToUpper()) || host.Equals("LOCALHOST") || uri.HostNameType == UriHostNameType.IPv4 || uri.HostNameType == UriHostNameType.IPv6)
            {
                Site siteWithoutHost = runningSites.SingleOrDefault(x => x.Bindings.Any(binding => string.IsNullOrEmpty(binding.Host)));
                if (siteWithoutHost != null)
                {
                    site = siteWithoutHost;
                    virtualFolder = uri.AbsolutePath.Trim('/');
                    return true;
                }
            }
            else
            {
                // A named host must exactly equal some binding's host header.
                Site siteWithMatchingHost = runningSites.SingleOrDefault(x => x.Bindings.Any(binding => binding.Host.Equals(uri.Host)));
                if (siteWithMatchingHost != null)
                {
                    site = siteWithMatchingHost;
                    virtualFolder = uri.AbsolutePath.Trim('/');
                    return true;
                }
            }

            fileName = null;
            return false;
        }

        /// <summary>
        /// Adds a leading "/" when missing: "live" becomes "/live", "" becomes "/", and "/live"
        /// stays unchanged, so applying it twice gives the same result.
        /// </summary>
        private static string SanitizeVirtualPath(string virtualPath)
        {
            if (!virtualPath.StartsWith("/", StringComparison.OrdinalIgnoreCase))
            {
                virtualPath = "/" + virtualPath;
            }

            return virtualPath;
        }

        /// <summary>
        /// Looks up the pool by the application's pool name; the caller treats a null result as a
        /// missing pool.
        /// </summary>
        private static ApplicationPool GetApplicationPool(ServerManager serverManager, string siteName, string virtualPath)
        {
            Application app = GetApplication(serverManager, siteName, virtualPath);
            return serverManager.ApplicationPools[app.ApplicationPoolName];
        }

        /// <summary>
        /// This method parses a given bindingInformation string with three different components viz. (i) IPv4 or IPv6 address, (ii) port, 
        /// and (iii) host header, and extracts a specific element.<see href="http://www.iis.net/ConfigReference/system.applicationHost/sites/site/bindings/binding"/>
        /// </summary>
        /// <param name="bindingInformation">
        /// The bindings information component of the Binding instance.
        /// </param>
        /// <param name="returnItem">
        /// 0 for IP address, 1 for Port and 2 for host header.
        /// </param>
        /// <returns>
        /// The IPv4 or IPv6 address, or Port or host header that exists in binding information.
        /// </returns>
        private static string ParseIPInfoFromBindingInformation(string bindingInformation, int returnItem)
        {
            string ip = string.Empty;
            string port = string.Empty;
            string hostHeader = string.Empty;

            string[] parsedBInfo = bindingInformation.Split(new char[] { ':' });
            // Three parts is the plain case: "*:80:" gives IP "*", port "80" and an empty host
            // header.
            if (parsedBInfo.Length == 3)
            {
                ip = parsedBInfo[0];
                port = parsedBInfo[1];
                hostHeader = parsedBInfo[2];
            }
            else if (parsedBInfo.Length > 2)
            {
                // More than three parts means an IPv6 address whose own colons split it, so the
                // last two colons separate port and host. For "[::1]:80:" the split has five parts
                // and j points at the colon before "80". The result is IP "[::1]", port "80" and
                // an empty host header.
                int i = bindingInformation.LastIndexOf(':');
                int j = bindingInformation.Substring(0, i).LastIndexOf(':');

                ip = bindingInformation.Substring(0, j);
                hostHeader = parsedBInfo[parsedBInfo.Length - 1];
                port = parsedBInfo[parsedBInfo.Length - 2];                
            }

            // With fewer than three parts, every item stays empty.
            if (returnItem == 0)
            {
                return ip;
            }

            if (returnItem == 1)
            {
                return port;
            }

            if (returnItem == 2)
            {
                return hostHeader;
            }

            // Any other returnItem value yields an empty string.
            return string.Empty;
        }
    }
}
