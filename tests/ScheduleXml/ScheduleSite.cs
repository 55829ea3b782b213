/*
 * Builds a site collection for one Schedule XML test: a root web with Projects and Config lists,
 * and two project webs, each with Assets, Targeted Platform and Content lists. One service host
 * gets an endpoint under each web's _vti_bin, and the Config list points at an FTP folder of the
 * site's own. Client opens a channel to one web's endpoint, Schedule downloads the exported file,
 * and Dispose aborts the host and deletes the content file.
 */
namespace ContentManager.Tests.ScheduleXml
{
    using System;
    using System.IO;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.Xml.Linq;
    using Microsoft.MediaPlatform.ContentManager.ScheduleXMLService;

    /// <summary>
    /// A site collection of its own (root web, project1, project2) served by the Schedule XML service on 127.0.0.1:8731
    /// under each web's _vti_bin, exporting to a folder of its own on the FTP server (127.0.0.1:2131, user mmpcm: FtpServer).
    /// </summary>
    internal sealed class ScheduleSite : IDisposable
    {
        /// <summary>
        /// Shared with FtpServer, which splits it into address and port.
        /// </summary>
        public const string Ftp = "127.0.0.1:2131";

        /// <summary>
        /// Template for the content file. {0} to {11} receive fresh GUIDs through string.Format,
        /// and the $ markers receive text. Project 1's Assets hold two approved items of different
        /// content types and a pending one, while project 2 holds one approved live asset.
        /// </summary>
        private const string Content = @"<Site Id='{0}' Url='$SITE'><Web Id='{1}' Url='$SITE' Title='Root'>
  <List Id='{2}' Title='Projects'><Field Name='ProjectSite' Type='URL' />
    <Item ID='1'><Value Field='Title'>Project 1</Value><Value Field='ProjectSite'>$SITE/project1</Value></Item>
    <Item ID='2'><Value Field='Title'>Project 2</Value><Value Field='ProjectSite'>$SITE/project2, Project 2</Value></Item></List>
  <List Id='{3}' Title='Config'><Field Name='FTPServerAddress' Type='Text' /><Field Name='FTPServerUsername' Type='Text' /><Field Name='FTPServerPassword' Type='Text' />
    <Item ID='1'><Value Field='FTPServerAddress'>$FTP</Value><Value Field='FTPServerUsername'>mmpcm</Value><Value Field='FTPServerPassword'>mmpcm</Value></Item></List>
  <Web Id='{4}' Url='$SITE/project1' Title='Project 1'>
    <List Id='{5}' Title='Assets' EnableModeration='TRUE'>$ASSETFIELDS
      <Item ID='1' ModerationStatus='Approved'><Value Field='Title'>Keynote</Value><Value Field='ContentTypeId'>0x0101</Value><Value Field='AssetID'>key-1</Value>
        <Value Field='ShortTitle'>KEY</Value><Value Field='AssetState'>NotAvailable</Value><Value Field='StartTime'>2026-12-10T18:00:00</Value><Value Field='EstimatedDuration'>90</Value></Item>
      <Item ID='2' ModerationStatus='Approved'><Value Field='Title'>Highlights</Value><Value Field='ContentTypeId'>0x0102</Value><Value Field='AssetID'>file-2</Value></Item>
      <Item ID='3' ModerationStatus='Pending'><Value Field='Title'>Rehearsal</Value><Value Field='ContentTypeId'>0x0101</Value><Value Field='AssetID'>draft-3</Value></Item></List>
    <List Id='{6}' Title='Targeted Platform'><Field Name='TPID' Type='Text' />
      <Item ID='1'><Value Field='Title'>Smooth Streaming</Value><Value Field='TPID'>7c4ee4d1-6221-491b-9432-207123f1eb32</Value></Item></List>
    <List Id='{7}' Title='Content'>$CONTENT1
      <Item ID='1'><Value Field='AssetLookup'>1;#Keynote</Value><Value Field='ContentUrl'>http://127.0.0.1/mobile/key.m3u8</Value><Value Field='Mobile'>1</Value><Value Field='TargetedPlatformsLookUp'>1;#Smooth Streaming</Value></Item></List></Web>
  <Web Id='{8}' Url='$SITE/project2' Title='Project 2'>
    <List Id='{9}' Title='Assets' EnableModeration='TRUE'>$ASSETFIELDS
      <Item ID='1' ModerationStatus='Approved'><Value Field='Title'>Final</Value><Value Field='AssetID'>final-1</Value><Value Field='AssetState'>Live</Value><Value Field='StartTime'>2026-12-11T20:00:00</Value></Item></List>
    <List Id='{10}' Title='Targeted Platform'><Field Name='TPID' Type='Text' />
      <Item ID='1'><Value Field='Title'>Smooth Streaming</Value><Value Field='TPID'>7c4ee4d1-6221-491b-9432-207123f1eb32</Value></Item></List>
    <List Id='{11}' Title='Content'>$CONTENT2
      <Item ID='1'><Value Field='AssetLookup'>1;#Final</Value><Value Field='ContentUrl'>http://127.0.0.1/live/final.isml/Manifest, Final</Value><Value Field='Mobile'>0</Value><Value Field='TargetedPlatformsLookUp'>1;#Smooth Streaming</Value></Item></List></Web>
</Web></Site>";

        /// <summary>
        /// Content types and fields placed into both Assets lists.
        /// </summary>
        private const string AssetFields = @"<ContentType Id='0x0101' Name='LiveAsset' /><ContentType Id='0x0102' Name='FileAsset' />
      <Field Name='ContentTypeId' Type='ContentTypeId' /><Field Name='AssetID' Type='Text' /><Field Name='ShortTitle' Type='Text' />
      <Field Name='AssetState' Type='Choice' /><Field Name='StartTime' Type='DateTime' /><Field Name='EstimatedDuration' Type='Number' />";

        /// <summary>
        /// $ASSETS and $PLATFORMS become {5} and {6} for project 1 and {9} and {10} for project 2
        /// before Format runs. Each Content list's lookups thus point at the Assets and Targeted
        /// Platform lists of its own web.
        /// </summary>
        private const string ContentFields = @"<Field Name='AssetLookup' Type='Lookup' List='$ASSETS' ShowField='Title' /><Field Name='ContentUrl' Type='URL' />
      <Field Name='Mobile' Type='Boolean' /><Field Name='TargetedPlatformsLookUp' Type='Lookup' List='$PLATFORMS' ShowField='Title' />";

        private readonly string contentFile;

        private readonly ServiceHost host;

        /// <param name="ftpAddress">The FTP address of the Config list; null for a new folder of the FTP server.</param>
        public ScheduleSite(string ftpAddress = null)
        {
            // The name gives both the site URL's last segment and the FTP folder name.
            string name = "schedule" + Guid.NewGuid().ToString("N").Substring(0, 8);
            this.Url = "http://127.0.0.1:8731/sites/" + name;
            this.FtpFolder = "ftp://" + Ftp + "/" + name;
            // With no address given, the Config list points at a new folder on the shared server
            // named after the site, created now with MKD. A given address is stored as it is, and
            // no folder is created.
            if (ftpAddress == null)
            {
                ftpAddress = Ftp + "/" + name;
                Request(this.FtpFolder, WebRequestMethods.Ftp.MakeDirectory).Close();
            }

            // An object array is needed so that string.Format takes it as its argument list, one
            // GUID per placeholder.
            object[] ids = new object[12];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = Guid.NewGuid();
            }

            // Markers are replaced before Format so that the placeholders inserted by
            // ContentFields are formatted too.
            string content = Content.Replace("$ASSETFIELDS", AssetFields)
                .Replace("$CONTENT1", ContentFields.Replace("$ASSETS", "{5}").Replace("$PLATFORMS", "{6}"))
                .Replace("$CONTENT2", ContentFields.Replace("$ASSETS", "{9}").Replace("$PLATFORMS", "{10}"));
            this.contentFile = SharePointContent.ContentFile(name);
            // $SITE and $FTP are replaced after Format, on the already formatted text.
            File.WriteAllText(this.contentFile, string.Format(content, ids)
                .Replace("$SITE", this.Url).Replace("$FTP", ftpAddress));

            // The host has no base address; each endpoint below is given an absolute URL.
            this.host = new ServiceHost(typeof(ScheduleXMLOperations));
            // The empty string stands for the root web.
            foreach (string web in new[] { string.Empty, "/project1", "/project2" })
            {
                this.host.AddServiceEndpoint(typeof(IScheduleXMLOperations), new BasicHttpBinding(), this.Url + web + "/_vti_bin/ScheduleXMLService.svc");
            }

            // Exception details go into faults, so tests can read the service's error text from a
            // FaultException.
            this.host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            this.host.Open();
        }

        public string Url { get; private set; }

        public string FtpFolder { get; private set; }

        public byte[] ContentFile
        {
            // Read from disk on each access, for before-and-after comparisons.
            get { return File.ReadAllBytes(this.contentFile); }
        }

        /// <summary>A service client for a web of the site ("", "/project1" or "/project2").</summary>
        public IScheduleXMLOperations Client(string web)
        {
            // A new factory per call, opening a channel to the given web's endpoint.
            return new ChannelFactory<IScheduleXMLOperations>(new BasicHttpBinding(), this.Url + web + "/_vti_bin/ScheduleXMLService.svc").CreateChannel();
        }

        /// <summary>Downloads the exported Schedule.xml from the FTP server.</summary>
        public XElement Schedule()
        {
            // The response is disposed after the whole document has been loaded from its stream.
            using (WebResponse response = Request(this.FtpFolder + "/Schedule.xml", WebRequestMethods.Ftp.DownloadFile))
            {
                return XElement.Load(response.GetResponseStream());
            }
        }

        public void Dispose()
        {
            // Abort closes the host at once without waiting for open calls; the FTP folder is left
            // for FtpServer to delete.
            this.host.Abort();
            File.Delete(this.contentFile);
        }

        /// <summary>Sends a request to the FTP server as user mmpcm.</summary>
        public static WebResponse Request(string url, string method)
        {
            // An ftp URL makes WebRequest.Create return an FtpWebRequest.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential("mmpcm", "mmpcm");
            // The caller owns the response and must dispose it.
            return request.GetResponse();
        }
    }
}
