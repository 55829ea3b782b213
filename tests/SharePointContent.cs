using System;
using System.IO;

// The tests open WCF service hosts, which Mono does not open safely from parallel test collections: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ContentManager.Tests
{
    /// <summary>
    /// The SharePoint stand-in's content folder of the tests: SharePointContent beside them, named by SharePointContentFolder.
    /// </summary>
    internal static class SharePointContent
    {
        /// <summary>Names the folder (creating it) and returns the content file of the site collection of that name in it.</summary>
        public static string ContentFile(string name)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SharePointContent");
            Directory.CreateDirectory(folder);
            // The folder is published in the process environment under SharePointContentFolder,
            // the name the SharePoint host reads.
            Environment.SetEnvironmentVariable("SharePointContentFolder", folder);
            // Each site collection gets one file, e.g. "mmpcm-1a2b3c4d.xml".
            return Path.Combine(folder, name + ".xml");
        }
    }
}
