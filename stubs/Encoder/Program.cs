// Stand-in for a live encoder device: starts its command listener (see EncoderDevice.cs).
using System;
using System.Threading;

namespace LiveEncoder
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: Encoder.exe <command url prefix, e.g. http://127.0.0.1:8722/encoder1/>");
                return 2;
            }

            using (var encoder = new EncoderDevice(args[0], Console.Out))
            {
                encoder.Start();
                Console.WriteLine("Encoder at {0}; Ctrl+C stops.", args[0]);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
