/*
 * Runs python3's pyftpdlib module as a child process on the host and port in ScheduleSite.Ftp,
 * serving a new temporary folder with write access for one user. The constructor returns only once
 * the port accepts a TCP connection. As a collection fixture it is created once for the FTP site
 * collection, and Dispose stops the process and deletes the folder.
 */
namespace ContentManager.Tests.ScheduleXml
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// The FTP site the schedule is exported to (Debian's pyftpdlib on ScheduleSite.Ftp, user mmpcm, into a temporary folder),
    /// started once for the tests of the "FTP site" collection and stopped when they end.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        /// <summary>
        /// Root of the served tree. Each ScheduleSite creates its own subfolder here, and
        /// everything is removed on Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mmpcm-ftp-" + Guid.NewGuid().ToString("N"));

        private readonly Process process;

        public FtpServer()
        {
            Directory.CreateDirectory(this.folder);
            // Ftp has the form host:port, so the first part is the address and the second the
            // port.
            string[] address = ScheduleSite.Ftp.Split(':');
            // Listens on that address and port, allows writes, serves the folder for a single user
            // and uses a fixed passive port range.
            this.process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i " + address[0] + " -p " + address[1] + " -w -d " + this.folder + " -u mmpcm -P mmpcm -r 8741-8744")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            });
            // Standard error is redirected and drained by an empty handler, so the server's log is
            // read and discarded rather than filling the pipe.
            this.process.ErrorDataReceived += (sender, e) => { };
            this.process.BeginErrorReadLine();
            // Polls every 100 milliseconds. The filter swallows a refused connection only while
            // fewer than 100 tries have failed and the process is still running; after that the
            // SocketException escapes and the fixture fails to start.
            for (int i = 0; ; i++)
            {
                try
                {
                    // The connection is closed at once; it only proves that the server is
                    // listening.
                    new TcpClient(address[0], int.Parse(address[1])).Close();
                    return;
                }
                catch (SocketException) when (i < 100 && !this.process.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // The process is waited on before the folder it serves is deleted.
            this.process.Kill();
            this.process.WaitForExit();
            Directory.Delete(this.folder, true);
        }
    }

    /// <summary>
    /// Tests marked with this collection share one FtpServer, and xUnit does not run tests of the
    /// same collection in parallel.
    /// </summary>
    [CollectionDefinition("FTP site")]
    public class FtpSiteCollection : ICollectionFixture<FtpServer>
    {
    }
}
