// Stand-in for the Content Manager's assets management service: the console that hosts it.
namespace Microsoft.MediaPlatform.ContentManager.AssetsManagementService
{
    using System;
    using System.Threading;

    /// <summary>
    /// Microsoft.MediaPlatform.ContentManager.AssetsManagementService.exe [address] [record file]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:8750/AssetsManagementService.svc");
            string recordFile = args.Length > 1 ? args[1] : "updates.xml";

            using (Service.AssetsManagementService.Open(address, recordFile))
            {
                Console.WriteLine("Assets management service on {0}, recording updates in {1}", address, recordFile);

                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
