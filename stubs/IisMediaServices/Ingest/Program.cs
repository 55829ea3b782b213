// Stand-in for IIS Media Services (Live Smooth Streaming publishing points): starts the ingest listener
// on a web site's folder that records what encoders push to its .isml publishing points.
using System;
using System.IO;
using System.Threading;

namespace IisMediaServices
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Usage: IisMediaServices.exe <web site folder> <url prefix, e.g. http://127.0.0.1:8701/>");
                return 2;
            }

            using (var server = new IngestServer(args[0], args[1], Console.Out))
            {
                server.Start();
                Console.WriteLine("Serving {0} at {1}; Ctrl+C stops.", Path.GetFullPath(args[0]), args[1]);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
