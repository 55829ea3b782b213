// Does IIS's part for the WCF services: opens a ServiceHost for each service of App.config's
// system.serviceModel section and keeps them open until Ctrl+C.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;

namespace ServicesHost
{
    internal static class Program
    {
        private static int Main()
        {
            var section = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            var hosts = new List<ServiceHost>();
            foreach (ServiceElement service in section.Services)
            {
                // The host is declared outside the try so that the catch can abort one that was
                // constructed but failed to open; it is still null when FindType or the
                // constructor threw.
                ServiceHost host = null;
                try
                {
                    host = new ServiceHost(FindType(service.Name));
                    host.Open();
                    // Only hosts whose Open succeeded are added, so the shutdown loop closes
                    // opened hosts only.
                    hosts.Add(host);
                    foreach (var endpoint in host.Description.Endpoints)
                    {
                        Console.WriteLine("{0} at {1} ({2})", service.Name, endpoint.Address.Uri,
                            string.Join(", ", endpoint.Behaviors.Select(b => b.GetType().Name)));
                    }
                }
                catch (Exception ex)
                {
                    // Abort tears the host down without a graceful close. One failing service is
                    // reported, and the loop goes on to the next.
                    host?.Abort();
                    Console.Error.WriteLine("{0} not opened: {1}", service.Name, ex.Message);
                }
            }

            // Exit code 1 means no service could be opened, so there is nothing to wait for.
            if (hosts.Count == 0)
            {
                return 1;
            }

            var stop = new ManualResetEvent(false);
            // Setting e.Cancel keeps the process alive after Ctrl+C, so WaitOne returns and the
            // hosts are closed before Main exits with 0.
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            Console.WriteLine("Running; Ctrl+C stops.");
            stop.WaitOne();
            hosts.ForEach(h => h.Close());
            return 0;
        }

        // The service types live in the assemblies beside this program.
        private static Type FindType(string name)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Every DLL beside the program is loaded in turn, and the first that defines the full
            // type name wins; the assemblies stay loaded.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    Type type = Assembly.LoadFrom(file).GetType(name);
                    if (type != null)
                    {
                        return type;
                    }
                }
                catch (BadImageFormatException)
                {
                    // not a .NET assembly
                }
            }
            // Main catches this and prints it as the service not being opened.
            throw new TypeLoadException("Service type not found: " + name);
        }
    }
}
