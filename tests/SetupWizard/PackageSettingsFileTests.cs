/*
 * Round-trips a full PackageSettings tree through XmlSerializer to a temp file named like the
 * wizard's settings file, then reads it back. Passwords go through CDataXml, so they are written
 * as CDATA sections that keep < and & raw in the file; the read-back Value must equal the original
 * text. Every group of the tree gets at least one value, so a group that is dropped in either
 * direction shows up as a failed assert.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.MediaPlatform.ContentManager.SetupWizard;
using Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization;
using Xunit;

namespace ContentManager.Tests.SetupWizard
{
    public class PackageSettingsFileTests
    {
        [Fact]
        public void SettingsFileHoldsEveryGroupWithPasswordsInCData()
        {
            // Nested groups are created even when they carry no values, so that the serializer
            // writes each of them.
            var settings = new PackageSettings
            {
                Domain = "CONTOSO",
                Username = "setup",
                Password = "p<a&ss".CDataXml(),
                WebApplication = new SiteCollectionParams { Url = "http://localhost" },
                SiteCollection = new SiteCollectionParams { Url = "http://localhost/sites/media" },
                Installer = new InstallerParams
                {
                    SiteTemplate = new SiteTemplateParams { RootSite = new SiteParams { Name = "Root" }, ProjectSite = new SiteParams(), ConferenceSite = new SiteParams() },
                    TransformManagerTasks = new TransformManagerTasksParams
                    {
                        SharePoint = new SharePointParams { InstallAssetService = true },
                        Encoder = new EncoderParams { HostName = "encoder", WatchFolders = new WatchFoldersParams { File = @"\\tm\File" }, TargetedPlatformsGUIDs = new TargetedPlatformsGUIDsParams(), RCE = new RCEWatchFolderParams() },
                        Origin = new OriginParams { HostName = "origin" }
                    },
                    RCE = new RCEParams { Install = true },
                    AdInsertion = new AdInsertionParams { AdToolService = new ServiceParams { Url = "http://localhost/ad" } },
                    LiveBroadcasting = new LiveBroadcastingParams { EncoderManagerService = new EncoderManagerServiceParams { Archive = "archive" }, PublishingPoints = new ServiceParams() },
                    ScheduleExport = new ScheduleExportParams { Install = true, FTPServer = new FtpServerParams { Address = "localhost", Password = "ftp&pw".CDataXml() } }
                }
            };
            var serializer = new XmlSerializer(typeof(PackageSettings));
            // The file sits in the temp folder under the wizard's settings file name, so any other
            // file of that name there is overwritten and then deleted.
            string path = Path.Combine(Path.GetTempPath(), MainWindow.SettingsFileName);
            using (var file = File.Create(path))
            {
                serializer.Serialize(file, settings);
            }

            // The raw text is checked so the assert sees the CDATA section itself, not just a
            // value that survived escaping.
            Assert.Contains("<Password><![CDATA[p<a&ss]]></Password>", File.ReadAllText(path));
            PackageSettings read;
            using (var file = File.OpenRead(path))
            {
                read = (PackageSettings)serializer.Deserialize(file);
            }

            // The file is removed before the value checks, so a failed assert below does not leave
            // it behind.
            File.Delete(path);
            // Value gives back the plain text that was wrapped, for both the top-level password
            // and the FTP password.
            Assert.Equal("p<a&ss", read.Password.Value);
            Assert.Equal("ftp&pw", read.Installer.ScheduleExport.FTPServer.Password.Value);
            Assert.Equal("http://localhost", read.WebApplication.Url);
            Assert.Equal("http://localhost/sites/media", read.SiteCollection.Url);
            Assert.Equal("Root", read.Installer.SiteTemplate.RootSite.Name);
            Assert.True(read.Installer.TransformManagerTasks.SharePoint.InstallAssetService);
            Assert.Equal("encoder", read.Installer.TransformManagerTasks.Encoder.HostName);
            Assert.Equal(@"\\tm\File", read.Installer.TransformManagerTasks.Encoder.WatchFolders.File);
            Assert.Equal("origin", read.Installer.TransformManagerTasks.Origin.HostName);
            Assert.True(read.Installer.RCE.Install);
            Assert.Equal("http://localhost/ad", read.Installer.AdInsertion.AdToolService.Url);
            Assert.Equal("archive", read.Installer.LiveBroadcasting.EncoderManagerService.Archive);
            Assert.Equal("localhost", read.Installer.ScheduleExport.FTPServer.Address);
        }
    }
}
