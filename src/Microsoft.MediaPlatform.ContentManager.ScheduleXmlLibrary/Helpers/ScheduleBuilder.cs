namespace Microsoft.MediaPlatform.ContentManager.ScheduleXmlLibrary.Helpers
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using Microsoft.SharePoint;

    /// <summary>
    /// Builds Schedule.xml from the live assets of project webs and sends it to the FTP site.
    /// </summary>
    /// <remarks>
    /// The FTP site is named by the first item of the root web's Config list (FTPServerAddress, FTPServerUsername,
    /// FTPServerPassword: the ScheduleExport FTP server settings of the setup).
    /// </remarks>
    public class ScheduleBuilder
    {
        /// <summary>
        /// The name of the file sent to the FTP site.
        /// </summary>
        private const string ScheduleFileName = "Schedule.xml";

        /// <summary>
        /// The targeted platform whose content URL is the asset's publishing point.
        /// </summary>
        private const string SmoothStreamingPlatform = "Smooth Streaming";

        /// <summary>
        /// The duration in minutes of an asset without an estimated duration.
        /// </summary>
        private const double DefaultDuration = 60;

        /// <summary>
        /// Exports the schedule of every project of the current site collection (its root web's Projects list).
        /// </summary>
        public void ExportScheduleXml()
        {
            // Context objects belong to the request and are not disposed here.
            SPSite site = SPContext.Current.Site;
            SPWeb rootWeb = site.RootWeb;
            XElement schedule = new XElement("Schedule");

            foreach (SPListItem project in rootWeb.Lists["Projects"].Items)
            {
                object projectSite = project["ProjectSite"];
                if (projectSite != null)
                {
                    using (SPWeb projectWeb = site.OpenWeb(new Uri(new SPFieldUrlValue(projectSite.ToString()).Url).AbsolutePath))
                    {
                        AddProject(schedule, projectWeb);
                    }
                }
            }

            // The file is sent once for all projects, and is sent even when it holds no assets.
            Send(schedule, rootWeb);
        }

        /// <summary>
        /// Exports the schedule of one project web.
        /// </summary>
        /// <param name="projectWebUrl">The URL of the project web.</param>
        public void ExportScheduleXml(Uri projectWebUrl)
        {
            if (projectWebUrl == null)
            {
                throw new ArgumentNullException("projectWebUrl");
            }

            XElement schedule = new XElement("Schedule");
            // OpenWeb() without arguments opens the web the URL points to. The Config list is read
            // from that collection's root web.
            using (SPSite site = new SPSite(projectWebUrl.AbsoluteUri))
            {
                using (SPWeb projectWeb = site.OpenWeb())
                {
                    AddProject(schedule, projectWeb);
                }

                Send(schedule, site.RootWeb);
            }
        }

        /// <summary>
        /// Adds the approved live assets of a project web to the schedule.
        /// </summary>
        /// <param name="schedule">The Schedule element.</param>
        /// <param name="projectWeb">The project web.</param>
        private static void AddProject(XElement schedule, SPWeb projectWeb)
        {
            SPList contentList = projectWeb.Lists["Content"];

            foreach (SPListItem asset in projectWeb.Lists["Assets"].Items)
            {
                // Items of other content types are skipped. A null ModerationInformation
                // (moderation off) counts as approved.
                if (asset.ContentType.Name != "LiveAsset" ||
                    (asset.ModerationInformation != null && asset.ModerationInformation.Status != SPModerationStatusType.Approved))
                {
                    continue;
                }

                // With no StartTime the entry starts at export time. A start of 10:00 with
                // EstimatedDuration 90 ends at 11:30, and without a duration it ends at 11:00.
                DateTime startTime = asset["StartTime"] != null ? Convert.ToDateTime(asset["StartTime"], CultureInfo.InvariantCulture) : DateTime.Now;
                double duration = asset["EstimatedDuration"] != null
                    ? Convert.ToDouble(asset["EstimatedDuration"], CultureInfo.InvariantCulture)
                    : DefaultDuration;

                schedule.Add(new XElement(
                    "Asset",
                    new XElement("ProjectUri", projectWeb.Url),
                    new XElement("AssetId", asset["AssetID"]),
                    new XElement("AssetName", asset["Title"]),
                    new XElement("AssetShortTitle", asset["ShortTitle"]),
                    new XElement("AssetPublishingPoint", GetContentUrl(contentList, asset.ID)),
                    new XElement("AssetStartTime", XmlConvert.ToString(startTime, XmlDateTimeSerializationMode.Unspecified)),
                    new XElement("AssetEndTime", XmlConvert.ToString(startTime.AddMinutes(duration), XmlDateTimeSerializationMode.Unspecified)),
                    new XElement("AssetState", asset["AssetState"])));
            }
        }

        /// <summary>
        /// Gets the Smooth Streaming (not mobile) content URL of an asset.
        /// </summary>
        /// <param name="contentList">The Content list.</param>
        /// <param name="assetId">The asset's item ID.</param>
        /// <returns>The URL, or an empty string when the asset has no such content.</returns>
        private static string GetContentUrl(SPList contentList, int assetId)
        {
            SPQuery contentQuery = new SPQuery()
            {
                Query = "<Where><Eq><FieldRef Name='AssetLookup' LookupId='TRUE'/><Value Type='Lookup'>" + assetId.ToString(CultureInfo.InvariantCulture) + "</Value></Eq></Where>"
            };

            foreach (SPListItem content in contentList.GetItems(contentQuery))
            {
                object platforms = content["TargetedPlatformsLookUp"];
                // Platforms are matched by their display text, which must be exactly "Smooth
                // Streaming".
                bool isSmoothStreaming = platforms != null &&
                    new SPFieldLookupValueCollection(platforms.ToString()).Any(p => p.LookupValue == SmoothStreamingPlatform);

                // The first matching item wins. A missing Mobile value counts as false.
                if (isSmoothStreaming && !Convert.ToBoolean(content["Mobile"] ?? false, CultureInfo.InvariantCulture) && content["ContentUrl"] != null)
                {
                    return new SPFieldUrlValue(content["ContentUrl"].ToString()).Url;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends the schedule as Schedule.xml to the FTP site named by the Config list of the root web.
        /// </summary>
        /// <param name="schedule">The Schedule element.</param>
        /// <param name="rootWeb">The root web of the site collection.</param>
        private static void Send(XElement schedule, SPWeb rootWeb)
        {
            SPListItemCollection configItems = rootWeb.Lists["Config"].Items;
            // Only the first Config item is read.
            string address = configItems.Count > 0 ? configItems[0]["FTPServerAddress"] as string : null;
            if (string.IsNullOrEmpty(address))
            {
                throw new InvalidOperationException("The Config list of " + rootWeb.Url + " names no FTPServerAddress.");
            }

            if (!address.Contains("://"))
            {
                address = "ftp://" + address;
            }

            byte[] data;
            using (MemoryStream stream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark. The writer is disposed before
                // ToArray so every byte is flushed.
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                {
                    new XDocument(schedule).Save(writer);
                }

                data = stream.ToArray();
            }

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(address.TrimEnd('/') + "/" + ScheduleFileName));
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.UseBinary = true;
            request.ContentLength = data.Length;

            string userName = configItems[0]["FTPServerUsername"] as string;
            // Without a user name no credentials are set, and the request's default login is used.
            if (!string.IsNullOrEmpty(userName))
            {
                request.Credentials = new NetworkCredential(userName, configItems[0]["FTPServerPassword"] as string);
            }

            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(data, 0, data.Length);
            }

            // The upload completes here. An FTP failure surfaces as a WebException.
            request.GetResponse().Close();
        }
    }
}
