// Stand-in for IIS Media Services' archiving: a publishing point that publishes "Archives" keeps what each encoder
// pushes, as received (ftyp, manifest, moov, fragments, mfra), in "<the point's archivePath>/Segment001/<stream id>".
// The archive path is the one the IIS configuration gives the point (the Microsoft.Web.Administration stand-in over
// the file named by IIS_APPLICATIONHOST_CONFIG); without that variable nothing is archived.
using System;
using System.IO;
using System.Linq;
using Microsoft.Web.Administration;

namespace IisMediaServices
{
    /// <summary>
    /// Copies a push into the publishing point's archive while the ingest reads it.
    /// </summary>
    internal sealed class IngestArchive : Stream
    {
        private readonly Stream input;
        private readonly string path;
        private FileStream archive;

        private IngestArchive(Stream input, string path)
        {
            this.input = input;
            this.path = path;
        }

        /// <summary>
        /// Wraps the pushed stream; what is read from it goes to the archive file when the point archives.
        /// </summary>
        public static Stream Open(string ismlPath, string streamId, Stream input, TextWriter log)
        {
            string archivePath = null;
            try
            {
                archivePath = FindArchivePath(Path.GetFullPath(ismlPath));
            }
            catch (Exception ex)
            {
                log.WriteLine("  no archive: {0}", ex.Message);
            }
            return new IngestArchive(input, archivePath == null ? null : Path.Combine(archivePath, "Segment001", streamId));
        }

        // The archive path of the point whose file is ismlPath, or null when the point does not archive.
        private static string FindArchivePath(string ismlPath)
        {
            // Without this variable set, this stub never archives, unlike IIS, which reads its own
            // applicationHost.config.
            string config = Environment.GetEnvironmentVariable(ServerManager.ConfigurationPathVariable);
            if (string.IsNullOrEmpty(config))
            {
                return null;
            }

            string folder = Path.GetDirectoryName(ismlPath);
            using (var serverManager = new ServerManager(config))
            {
                foreach (Site site in serverManager.Sites)
                {
                    foreach (Application application in site.Applications)
                    {
                        foreach (VirtualDirectory directory in application.VirtualDirectories)
                        {
                            string physical = Path.GetFullPath(directory.PhysicalPath).TrimEnd(Path.DirectorySeparatorChar);
                            if (folder != physical && !folder.StartsWith(physical + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                            {
                                continue;
                            }

                            string virtualPath = application.Path.TrimEnd('/') + (directory.Path == "/" ? string.Empty : directory.Path)
                                + folder.Substring(physical.Length).Replace(Path.DirectorySeparatorChar, '/');
                            ConfigurationMethodInstance call = serverManager.GetApplicationHostConfiguration()
                                .GetSection("system.webServer/media/liveStreaming").Methods["GetPublishingPoints"].CreateInstance();
                            call.Input["siteName"] = site.Name;
                            call.Input["virtualPath"] = virtualPath.Length == 0 ? "/" : virtualPath;
                            call.Execute();
                            ConfigurationElement point = call.Output.GetCollection()
                                .FirstOrDefault(p => string.Equals((string)p["name"], Path.GetFileName(ismlPath), StringComparison.OrdinalIgnoreCase));
                            return point == null || Convert.ToInt32(point["archives"]) == 0 ? null : (string)point["archivePath"];
                        }
                    }
                }
            }
            return null;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = input.Read(buffer, offset, count);
            if (read > 0 && path != null)
            {
                if (archive == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    archive = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                archive.Write(buffer, offset, read);
                archive.Flush();
            }
            else if (read == 0)
            {
                // the push ended: the archive file is complete
                Dispose(true);
            }
            return read;
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && archive != null)
            {
                archive.Dispose();
                archive = null;
            }
            base.Dispose(disposing);
        }
    }
}
