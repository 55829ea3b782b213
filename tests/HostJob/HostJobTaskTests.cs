/*
 * Runs jobs through the example host's Program.Run, laid out the way a job arrives: a source
 * folder, a ContentMessage file and a SMIL manifest that refers to it. The tests then check the
 * exit code, the log, the copied output and the asset updates sent to the assets management
 * service. HostJobFixture hosts that service once per class, with Record as the file the tests
 * read updates from, and puts the test bin folder first on PATH. Run deletes the record before
 * each job, so the updates read back belong to that job alone.
 */
namespace ContentManager.Tests.HostJob
{
    using System;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Xml.Linq;
    using Microsoft.MediaPlatform.ContentManager.AssetsManagementService.Service;
    using Xunit;

    /// <summary>
    /// The assets management service stand-in on 127.0.0.1:8751 and xcopy.exe on the PATH, for the whole class.
    /// </summary>
    public sealed class HostJobFixture : IDisposable
    {
        /// <summary>
        /// The same address is written into a manifest's metadata when a job has a callback.
        /// </summary>
        public const string Service = "http://127.0.0.1:8751/AssetsManagementService.svc";

        private readonly ServiceHost host;

        public HostJobFixture()
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "hostjob-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            this.Record = Path.Combine(this.Folder, "updates.xml");
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Prepending the bin folder to PATH changes the whole process and lasts for the rest
            // of the run.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            this.host = AssetsManagementService.Open(new Uri(Service), this.Record);
        }

        public string Folder { get; private set; }

        public string Record { get; private set; }

        public void Dispose()
        {
            // The host is closed before the folder holding the record file is deleted.
            this.host.Close();
            Directory.Delete(this.Folder, true);
        }
    }

    public class HostJobTaskTests : IClassFixture<HostJobFixture>
    {
        /// <summary>
        /// The data contract namespace of the update elements; Value and Contents look their
        /// children up in it.
        /// </summary>
        private static readonly XNamespace Dc = "http://schemas.datacontract.org/2004/07/Microsoft.MediaPlatform.ContentManager.AssetsManagementService.Service";

        private readonly HostJobFixture fixture;

        /// <summary>
        /// Names one path that Run does not write into the source folder, while still listing it in
        /// the FileList. Null means every file is written.
        /// </summary>
        private string absent;

        /// <summary>
        /// The namespace the manifest's elements are created in; it is None unless a test sets
        /// SMIL's namespace.
        /// </summary>
        private XNamespace smil = XNamespace.None;

        public HostJobTaskTests(HostJobFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RcJobCopiesTheSourceFolderAndReportsTheAsset()
        {
            // For RC the whole source tree is copied to output under A-7. The single reported
            // content is prefix/A-7/show.csm with empty platform and thumbnail parts.
            var job = this.Run("RC", "http://127.0.0.1/vod", true, "show.csm", "media/show.ismv");

            Assert.Equal(0, job.Code);
            Assert.True(File.Exists(Path.Combine(job.Output, "A-7", "show.csm")));
            Assert.True(File.Exists(Path.Combine(job.Output, "A-7", "media", "show.ismv")));
            var asset = job.Updates.Single();
            Assert.Equal(new[] { "http://localhost/sites/p1", "Show", "A-7" }, new[] { Value(asset, "ProjectUri"), Value(asset, "AssetName"), Value(asset, "AssetId") });
            Assert.Equal("http://127.0.0.1/vod/A-7/show.csm||", Contents(asset).Single());
        }

        [Fact]
        public void FiJobCopiesEachFileUnderItsPlatformAndReportsEach()
        {
            // "Web/a.mp4|Web/a.jpg" is file a.mp4 for platform Web with thumbnail a.jpg. The host
            // uses its own asset id rather than A-7 and copies each file under that id and its
            // platform.
            var job = this.Run("FI", "http://127.0.0.1/vod", true, "Web/a.mp4|Web/a.jpg", "Phone/b.mp4");

            Assert.Equal(0, job.Code);
            var asset = job.Updates.Single();
            string id = Value(asset, "AssetId");
            Assert.NotEqual("A-7", id);
            Assert.True(File.Exists(Path.Combine(job.Output, id, "Web", "a.mp4")));
            Assert.True(File.Exists(Path.Combine(job.Output, id, "Phone", "b.mp4")));
            // The contents follow FileList order. A file without a thumbnail ends with an empty
            // third part.
            Assert.Equal(new[] { "http://127.0.0.1/vod/" + id + "/Web/a.mp4|Web|http://127.0.0.1/vod/" + id + "/Web/a.jpg", "http://127.0.0.1/vod/" + id + "/Phone/b.mp4|Phone|" }, Contents(asset));
        }

        [Fact]
        public void JobWithoutTheCallbackPropertyLogsTheError()
        {
            // Without the callback element in the manifest's metadata, the job exits with 1, logs
            // the error and posts no update.
            var job = this.Run("RC", "http://127.0.0.1/vod", false, "show.csm");

            Assert.Equal(1, job.Code);
            Assert.Contains("Error: Task failed", job.Log);
            Assert.Empty(job.Updates);
        }

        // Transform Manager's job manifests are SMIL 2.0 documents, in SMIL's namespace.
        [Fact]
        public void JobManifestInTheSmilNamespaceIsRun()
        {
            // Puts the manifest's elements in SMIL's namespace; the host must still find them.
            this.smil = "http://www.w3.org/2001/SMIL20/Language";
            var job = this.Run("RC", "http://127.0.0.1/vod", true, "show.csm");

            Assert.Equal(0, job.Code);
            Assert.Equal("A-7", Value(job.Updates.Single(), "AssetId"));
        }

        [Theory]
        [InlineData("RC", "show.csm")]
        [InlineData("FI", "Web/a.mp4,Phone/b.mp4")]
        public void JobWhoseCopyFailsReportsNoAsset(string type, string files)
        {
            // The last listed file is left out of the source; for FI that is Phone/b.mp4. The
            // host's copy step therefore fails.
            this.absent = files.Split(',').Last();
            var job = this.Run(type, "http://127.0.0.1/vod", true, files.Split(','));

            Assert.Equal(1, job.Code);
            Assert.Contains("Error on Copy", job.Log);
            Assert.Empty(job.Updates);
        }

        private static string Value(XElement asset, string name)
        {
            // Returns null when the element is absent.
            return (string)asset.Element(Dc + name);
        }

        private static string[] Contents(XElement asset)
        {
            // Each content becomes "AssetUri|TargetPlatform|ThumbnailUri". A missing element gives
            // an empty part, because concatenation treats null as an empty string.
            return asset.Element(Dc + "Contents").Elements()
                .Select(c => Value(c, "AssetUri") + "|" + Value(c, "TargetPlatform") + "|" + Value(c, "ThumbnailUri")).ToArray();
        }

        /// <summary>
        /// Lays a job out as Transform Manager gets it (source files, ContentMessage, manifest) and runs it
        /// through the example host. A file is "platform/name" (FI) or a path under the source (RC), with
        /// "|platform/thumbnail" after it for a thumbnail.
        /// </summary>
        private JobRun Run(string type, string prefix, bool withCallback, params string[] files)
        {
            // A Guid-named folder for each job keeps the class's runs apart inside the fixture's
            // folder.
            string folder = Directory.CreateDirectory(Path.Combine(this.fixture.Folder, Guid.NewGuid().ToString("N"))).FullName;
            var list = new XElement("FileList");

            foreach (var file in files.Select(f => f.Split('|')))
            {
                // Every path, whether file or thumbnail, is written with its own path as its text,
                // except the one named by absent.
                foreach (var path in file.Where(p => p != this.absent))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, "source", path)));
                    File.WriteAllText(Path.Combine(folder, "source", path), path);
                }

                // FileName is the last path segment and, for FI only, TargetPlatform is the first.
                // For "Phone/b.mp4" that gives b.mp4 and Phone. Null children are skipped by
                // XElement, so RC files get no TargetPlatform and files without a "|" get no
                // Thumbnail.
                string[] parts = file[0].Split('/');
                list.Add(new XElement(
                    "EncodeFile",
                    new XElement("FileName", parts.Last()),
                    type == "FI" ? new XElement("TargetPlatform", parts[0]) : null,
                    file.Length > 1 ? new XElement("Thumbnail", file[1].Split('/').Last()) : null,
                    new XElement("Duration", "12.5")));
            }

            // Every message carries AssetID A-7 and the absolute source path the host copies from.
            new XElement(
                "ContentMessage",
                new XElement("ProjectUri", "http://localhost/sites/p1"),
                new XElement("Prefix", prefix),
                new XElement("AssetName", "Show"),
                new XElement("AssetID", "A-7"),
                new XElement("SourcePath", Path.Combine(folder, "source")),
                new XElement("AssetType", type),
                list).Save(Path.Combine(folder, "message.xml"));

            XNamespace cms = "urn:schemas-microsoft-com:mediaplatform:contentmanager:cms";
            // The cms-namespaced callback element appears only when withCallback is set. The
            // body's ref names message.xml relative to the manifest's folder.
            new XElement(
                this.smil + "smil",
                new XAttribute(XNamespace.Xmlns + "cms", cms),
                new XElement(this.smil + "head", new XElement(this.smil + "metadata", withCallback ? new XElement(cms + "AssetsManagementService", HostJobFixture.Service) : null)),
                new XElement(this.smil + "body", new XElement(this.smil + "ref", new XAttribute("src", "message.xml")))).Save(Path.Combine(folder, "job.smil"));

            // File.Delete does nothing if the record is already missing. If the host posts
            // nothing, the record stays absent and Updates is empty.
            File.Delete(this.fixture.Record);
            var log = new StringWriter();
            // The host writes its output under folder/output and its messages to the StringWriter
            // the assertions read.
            int code = TransformManagerHost.Program.Run(Path.Combine(folder, "job.smil"), Path.Combine(folder, "output"), log);
            var updates = File.Exists(this.fixture.Record) ? XDocument.Load(this.fixture.Record).Root.Elements().ToArray() : new XElement[0];
            return new JobRun { Code = code, Log = log.ToString(), Output = Path.Combine(folder, "output"), Updates = updates };
        }

        private class JobRun
        {
            public int Code;
            public string Log;
            public string Output;
            public XElement[] Updates;
        }
    }
}
