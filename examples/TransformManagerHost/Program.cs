// Does IIS Transform Manager's part for the HostJob task: reads a job manifest, hands the task the job's
// metadata and log, runs it, and prints the job log.
namespace TransformManagerHost
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks;
    using Microsoft.Web.Media.TransformManager;

    /// <summary>
    /// TransformManagerHost.exe job-manifest output-folder
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Wrong argument count gives exit code 2, with the usage on standard output.
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: TransformManagerHost.exe <job manifest> <output folder>");
                return 2;
            }

            return Run(args[0], args[1], Console.Out);
        }

        /// <summary>
        /// Runs the HostJob task on a job; returns 0 when the task finished, 1 when it failed.
        /// </summary>
        public static int Run(string manifestPath, string outputFolder, TextWriter log)
        {
            var logger = new JobLogger(log);

            try
            {
                var manifest = XDocument.Load(manifestPath);
                // Relative src paths in the manifest are resolved against this folder, the
                // manifest's own.
                string jobFolder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));

                // The job's files are given to the task by full path, as they lie in the job's folder.
                foreach (var src in manifest.Descendants(manifest.Root.Name.Namespace + "ref").Select(r => r.Attribute("src")).Where(a => a != null))
                {
                    // Path.Combine returns an already rooted src unchanged; only ref elements in
                    // the root element's namespace are rewritten.
                    src.Value = Path.Combine(jobFolder, src.Value);
                }

                // Does nothing when the folder already exists.
                Directory.CreateDirectory(outputFolder);

                // The task is disposed before "Task finished" is logged; an exception from
                // Initialize, Start or Dispose ends as exit code 1.
                using (var task = new HostJobTask())
                {
                    task.Initialize(new TaskStatus(), new JobMetadata(manifest, Path.GetFullPath(outputFolder)), logger);
                    task.Start();
                }

                logger.WriteLine(LogLevel.Info, "Task finished.");
                return 0;
            }
            catch (Exception e)
            {
                // Every failure, a manifest that does not load included, goes to the same log as
                // the task's own messages.
                logger.WriteLine(LogLevel.Error, "Task failed: " + e.Message);
                return 1;
            }
        }

        private class JobLogger : ILogger
        {
            private readonly TextWriter writer;

            public JobLogger(TextWriter writer)
            {
                this.writer = writer;
            }

            public void WriteLine(LogLevel level, string message)
            {
                // Local time, to the second.
                this.writer.WriteLine("{0:HH:mm:ss} {1}: {2}", DateTime.Now, level, message);
            }
        }

        private class TaskStatus : ITaskStatus
        {
        }

        private class JobMetadata : IJobMetadata
        {
            public JobMetadata(XDocument manifest, string outputFolder)
            {
                this.Manifest = manifest;
                this.OutputFolder = outputFolder;
            }

            public XDocument Manifest { get; private set; }

            public string OutputFolder { get; private set; }

            /// <summary>
            /// A job property is an element of the manifest's metadata with the property's name.
            /// </summary>
            public IManifestProperty GetProperty(XName name)
            {
                // Takes the first element with this name anywhere in the manifest; null when there
                // is none.
                var element = this.Manifest.Descendants(name).FirstOrDefault();
                return element == null ? null : new ManifestProperty(element.Value);
            }
        }

        private class ManifestProperty : IManifestProperty
        {
            public ManifestProperty(string value)
            {
                this.Value = value;
            }

            public string Value { get; private set; }
        }
    }
}
