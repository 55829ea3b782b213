/*
 * Renders SharePoint pages that hold web parts through WebPartPages.Render and checks the HTML
 * that comes back. xUnit makes a new instance for each test, and the constructor makes a root site
 * and project web under a random name, so tests never share content; Dispose deletes only the
 * content file. The Silverlight web parts must emit their two scripts once plus a createSL call.
 * The player reads its asset's content URL and thumbnail, and the Schedule.xml export button
 * uploads to an FTP folder and reports success or the error.
 */
namespace ContentManager.Tests.WebParts
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using ContentManager.Tests.ScheduleXml;
    using Microsoft.MediaPlatform.ContentManager.AdToolWebPart;
    using Microsoft.MediaPlatform.ContentManager.LiveDashboardWebPart.LiveDashboardWebPart;
    using Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart;
    using Microsoft.MediaPlatform.ContentManager.SilverlightPlayer.Player;
    using Microsoft.SharePoint;
    using SharePointHost;
    using Xunit;

    /// <summary>The web parts on pages of a project web of a root site of their own, as the SharePoint host renders them.</summary>
    [Collection("FTP site")]
    public sealed class WebPartTests : IDisposable
    {
        /// <summary>
        /// The random name keeps the site URL, content file and FTP folder apart from those of
        /// other tests.
        /// </summary>
        private readonly string name = "webparts-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        private readonly string site;

        private readonly string web;

        private readonly string contentFile;

        public WebPartTests()
        {
            this.site = "http://localhost/sites/" + this.name;
            this.web = this.site + "/project1";
            this.contentFile = SharePointContent.ContentFile(this.name);
            // No RCE folder is given, unlike in ProjectSiteFixture, since no test here starts an
            // approval.
            Farm.NewSite(this.site, "MMPCM", null);
            Farm.NewWeb(this.site, "project1", "Project 1", string.Empty);
        }

        [Fact]
        public void LiveDashboardIncludesTheScriptsOnceAndCreatesItsXap()
        {
            // The ad tool is rendered on the same page so that the scripts must appear once, taken
            // from the folder of the first web part.
            string page = this.Render("/SitePages/Live%20Dashboard.aspx", null, typeof(LiveDashboardWebPart), typeof(AdToolWebPart));

            AssertScripts(page, this.site + "/LiveDashboardModule/");
            // The call fixes the host element, the size, the xap under the site's module folder,
            // and an MS.SP.url init parameter holding the project web's URL.
            Assert.Contains("createSL('silverlightHost', '1250', '1500', '" + this.site + "/LiveDashboardModule/LiveDashboard.xap', 'MS.SP.url=" + this.web + "');", page);
        }

        [Fact]
        public void AdToolIncludesTheScriptsOnceAndCreatesItsXap()
        {
            string page = this.Render("/SitePages/AdTool%20Dashboard.aspx", null, typeof(AdToolWebPart), typeof(LiveDashboardWebPart));

            AssertScripts(page, this.site + "/AdToolModule/");
            Assert.Contains("createSL('silverlightHost', '1250', '1500', '" + this.site + "/AdToolModule/AdTool.xap', 'MS.SP.url=" + this.web + "');", page);
        }

        [Fact]
        public void PlayerPlaysTheContentUrlOfTheAssetWithItsThumbnail()
        {
            // Thumbnail and ContentUrl are in "url, description" form, and the player must pass on
            // only the URL part.
            int keynote = Farm.AddItem(this.web, "Assets", new Dictionary<string, string>
            {
                { "ContentType", "LiveAsset" }, { "Title", "Keynote" }, { "Thumbnail", "http://localhost/thumbs/key.jpg, Keynote" },
            });
            // The Content item links to the asset through the "id;#title" lookup form.
            Farm.AddItem(this.web, "Content", new Dictionary<string, string>
            {
                { "AssetLookup", keynote + ";#Keynote" }, { "ContentUrl", "http://127.0.0.1/live/key.isml/Manifest, Keynote" },
            });
            // Rehearsal has neither a Content item nor a thumbnail, so both init parameters render
            // empty.
            int rehearsal = Farm.AddItem(this.web, "Assets", new Dictionary<string, string> { { "ContentType", "LiveAsset" }, { "Title", "Rehearsal" } });

            string page = this.Render("/Lists/Assets/DispForm.aspx?ID=" + keynote, null, typeof(PlayerWebPart), typeof(AdToolWebPart));
            // With the player first, the scripts come from the site root rather than from a module
            // folder.
            AssertScripts(page, this.site + "/");
            Assert.Contains("'" + this.site + "/SilverlightPlayer.xap', 'Url=http://127.0.0.1/live/key.isml/Manifest,ThumbSource=http://localhost/thumbs/key.jpg');", page);
            Assert.Contains("'Url=,ThumbSource=');", this.Render("/Lists/Assets/DispForm.aspx?ID=" + rehearsal, null, typeof(PlayerWebPart)));
        }

        [Fact]
        public void ScheduleXmlExportButtonExportsToTheFtpSiteOrShowsTheError()
        {
            string folder = "ftp://" + ScheduleSite.Ftp + "/" + this.name;
            // A folder named after this site keeps the upload apart on the shared FTP server; the
            // response is closed at once to release the connection.
            ScheduleSite.Request(folder, WebRequestMethods.Ftp.MakeDirectory).Close();
            // The export reads its FTP address, including the folder, and its credentials from the
            // root web's Config list.
            Farm.AddItem(this.site, "Config", new Dictionary<string, string>
            {
                { "FTPServerAddress", ScheduleSite.Ftp + "/" + this.name }, { "FTPServerUsername", "mmpcm" }, { "FTPServerPassword", "mmpcm" },
            });

            Assert.Contains("value=\"Export Schedule.xml\"", this.Render("/SitePages/Metadata%20Export.aspx", null, typeof(ScheduleXmlExportWebPart)));
            // The second render passes the button name, and the page must then show the ok image
            // and the success text.
            string page = this.Render("/SitePages/Metadata%20Export.aspx", "ScheduleXmlButton", typeof(ScheduleXmlExportWebPart));
            Assert.Contains("src=\"/_layouts/images/ScheduleXmlWebPart/ok.png\"", page);
            Assert.Contains("Schedule.xml file successfully exported to FTP site", page);
            using (WebResponse schedule = ScheduleSite.Request(folder + "/Schedule.xml", WebRequestMethods.Ftp.DownloadFile))
            {
                // The uploaded file must parse as XML whose root element is Schedule.
                Assert.Equal("Schedule", XElement.Load(schedule.GetResponseStream()).Name.LocalName);
            }

            SPListItem config = new SPSite(this.site).RootWeb.Lists["Config"].GetItemById(1);
            // The address is moved to one where no FTP server listens, so the next export must
            // fail.
            config["FTPServerAddress"] = "127.0.0.1:8740";
            config.Update();
            page = this.Render("/SitePages/Metadata%20Export.aspx", "ScheduleXmlButton", typeof(ScheduleXmlExportWebPart));
            Assert.Contains("src=\"/_layouts/images/ScheduleXmlWebPart/fail.png\"", page);
            Assert.Contains("There was an error exporting Schedule.xml to FTP site.</span>", page);
            // The page shows the connection error's own message after the "Error:" prefix.
            Assert.Contains(">Error: Unable to connect to the remote server", page);
        }

        public void Dispose()
        {
            File.Delete(this.contentFile);
        }

        /// <summary>Asserts that the page includes Silverlight.js and SPSilverlight.js once, from the first web part's folder.</summary>
        private static void AssertScripts(string page, string folder)
        {
            // The regex captures the src of each script tag in page order, and the list must be
            // exactly these two, so a duplicate or a second folder fails the test.
            Assert.Equal(
                new[] { folder + "Silverlight.js", folder + "SPSilverlight.js" },
                Regex.Matches(page, "<script src=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private string Render(string page, string button, params Type[] webParts)
        {
            // The page path is appended to the project web's URL, and the web parts are passed by
            // assembly-qualified name.
            return WebPartPages.Render(this.web + page, webParts.Select(t => t.AssemblyQualifiedName), button);
        }
    }
}
