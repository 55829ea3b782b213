/*
 * Drives the schedule service end to end through ScheduleSite. Each test builds a site, calls one
 * operation through the WCF client that Client hands out for a web path, and then checks two
 * things: the SharePoint lists, read through SPSite, and the Asset elements that site.Schedule()
 * yields. OnAir and OffAir switch an asset's state and its Content item and report success as a
 * bool. ExportFromSite and Export rebuild the schedule for one project web or for the whole site
 * collection. Calls that fail must leave the stored list content byte for byte as it was, which
 * the tests compare through ContentFile.
 */
namespace ContentManager.Tests.ScheduleXml
{
    using System.Linq;
    using System.ServiceModel;
    using System.Xml.Linq;
    using Microsoft.MediaPlatform.ContentManager.ScheduleXMLService.Entities;
    using Microsoft.SharePoint;
    using Xunit;

    /// <summary>The Schedule XML service's operations through a WCF client, and the schedule builder's rules.</summary>
    [Collection("FTP site")]
    public class ScheduleXmlServiceTests
    {
        /// <summary>
        /// Live manifest URL that OnAir passes as the publishing point; it must come back as the
        /// Content item's URL and in the exported Asset.
        /// </summary>
        private const string LiveUrl = "http://127.0.0.1/live/key.isml/Manifest";

        /// <summary>
        /// VOD manifest URL that OffAir passes; it replaces the content URL of the project2 asset.
        /// </summary>
        private const string VodUrl = "http://127.0.0.1/vod/final.ism/Manifest";

        [Fact]
        public void EchoReturnsTheText()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // An empty path makes the client talk to the root web; Echo only has to hand its
                // argument back unchanged.
                Assert.Equal("x", site.Client(string.Empty).Echo("x"));
            }
        }

        [Fact]
        public void CurrentWebIsTheWebTheRequestWasSentTo()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // The path given to Client picks the web the request goes to, so GetCurrentWebUrl
                // must answer with the site URL plus that same path.
                Assert.Equal(site.Url + "/project1", site.Client("/project1").GetCurrentWebUrl());
            }
        }

        [Fact]
        public void OnAirMakesTheAssetLiveWithItsContentAndExports()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // The Asset names the project web by full URL and the asset by AssetId; OnAir
                // answers true only when the whole switch succeeded.
                Assert.True(site.Client("/project1").OnAir(new Asset { ProjectUri = site.Url + "/project1", AssetId = "key-1", AssetPublishingPoint = LiveUrl }));

                using (SPSite spSite = new SPSite(site.Url))
                {
                    SPWeb project = spSite.OpenWeb("project1");
                    Assert.Equal("Live", project.Lists["Assets"].GetItemById(1)["AssetState"]);
                    // Content item 2 must link to asset 1 in SharePoint's "id;#title" lookup form,
                    // carry the live URL, not be flagged mobile, and target the Smooth Streaming
                    // platform.
                    SPListItem content = project.Lists["Content"].GetItemById(2);
                    Assert.Equal(
                        new object[] { "1;#Keynote", LiveUrl, false, "1;#Smooth Streaming" },
                        new[] { content["AssetLookup"], content["ContentUrl"], content["Mobile"], content["TargetedPlatformsLookUp"] });
                }

                // The export is checked on the first Asset element, which must show the new state
                // and the live URL as its publishing point.
                XElement asset = site.Schedule().Element("Asset");
                Assert.Equal(new[] { "key-1", "Live", LiveUrl }, new[] { (string)asset.Element("AssetId"), (string)asset.Element("AssetState"), (string)asset.Element("AssetPublishingPoint") });
            }
        }

        [Fact]
        public void OffAirMakesTheAssetVodWithTheVodUrlAndExports()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                Assert.True(site.Client("/project2").OffAir(new Asset { ProjectUri = site.Url + "/project2", AssetId = "final-1", AssetPublishingPoint = VodUrl }));

                using (SPSite spSite = new SPSite(site.Url))
                {
                    SPWeb project = spSite.OpenWeb("project2");
                    // OffAir sets the state text to "VOD" and writes the VOD URL into the asset's
                    // existing Content item 1.
                    Assert.Equal("VOD", project.Lists["Assets"].GetItemById(1)["AssetState"]);
                    Assert.Equal(VodUrl, project.Lists["Content"].GetItemById(1)["ContentUrl"]);
                }

                XElement asset = site.Schedule().Element("Asset");
                Assert.Equal(new[] { "VOD", VodUrl }, new[] { (string)asset.Element("AssetState"), (string)asset.Element("AssetPublishingPoint") });
            }
        }

        [Fact]
        public void OnAirOfAnUnknownAssetLeavesTheListsUnchanged()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // The whole stored content is taken as bytes, so the comparison below catches any
                // write to the lists, not just to the fields checked elsewhere.
                byte[] before = site.ContentFile;

                // No asset has this AssetId. The return value is not checked here, only that
                // nothing was written.
                site.Client("/project1").OnAir(new Asset { ProjectUri = site.Url + "/project1", AssetId = "nobody", AssetPublishingPoint = LiveUrl });

                Assert.Equal(before, site.ContentFile);
            }
        }

        [Fact]
        public void OnAirWithoutTheTargetedPlatformAndOffAirWithoutContentFailAndLeaveTheListsUnchanged()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                using (SPSite spSite = new SPSite(site.Url))
                {
                    // Changing the TPID of the first Targeted Platform item makes OnAir fail on
                    // its platform lookup. The edit must come before ContentFile is read, or the
                    // comparison would see it as a change.
                    SPListItem platform = spSite.OpenWeb("project1").Lists["Targeted Platform"].GetItemById(1);
                    platform["TPID"] = "none";
                    platform.Update();
                }

                byte[] before = site.ContentFile;

                Assert.False(site.Client("/project1").OnAir(new Asset { ProjectUri = site.Url + "/project1", AssetId = "key-1", AssetPublishingPoint = LiveUrl }));
                // OffAir of file-2 must fail as well; the test name puts this down to the asset
                // having no content.
                Assert.False(site.Client("/project1").OffAir(new Asset { ProjectUri = site.Url + "/project1", AssetId = "file-2", AssetPublishingPoint = VodUrl }));
                // Neither failing call may leave a partial write behind.
                Assert.Equal(before, site.ContentFile);
            }
        }

        // project1: a file asset and an unapproved live asset stay out, a mobile content URL is no publishing point, 90 minutes;
        // project2: an item without content type is of the default one (LiveAsset), 60 minutes by default.
        [Theory]
        [InlineData("/project1", "Keynote", "KEY", "2026-12-10T19:30:00", "")]
        [InlineData("/project2", "Final", "", "2026-12-11T21:00:00", "http://127.0.0.1/live/final.isml/Manifest")]
        public void ExportFromSiteSchedulesTheApprovedLiveAssetsOfOneProject(string web, string name, string shortTitle, string end, string publishingPoint)
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // The request goes to the root web, while the project web to export is named by
                // its full URL.
                site.Client(string.Empty).ExportFromSite(site.Url + web);

                // Single fails the test unless exactly one Asset comes out, which is how the
                // assets that must stay out are checked.
                XElement asset = site.Schedule().Elements("Asset").Single();
                // A missing element casts to null and so fails against an expected empty string;
                // the short title and publishing point must be present even when empty.
                Assert.Equal(
                    new[] { site.Url + web, name, shortTitle, end, publishingPoint },
                    new[] { "ProjectUri", "AssetName", "AssetShortTitle", "AssetEndTime", "AssetPublishingPoint" }.Select(e => (string)asset.Element(e)));
            }
        }

        [Fact]
        public void ExportSchedulesEveryProjectOfTheSiteCollection()
        {
            using (ScheduleSite site = new ScheduleSite())
            {
                // Although the client is sent to project2, Export covers both project webs, in the
                // order project1 then project2.
                site.Client("/project2").Export();

                XElement[] assets = site.Schedule().Elements("Asset").ToArray();
                Assert.Equal(new[] { "Keynote", "Final" }, assets.Select(a => (string)a.Element("AssetName")));
                Assert.Equal(new[] { site.Url + "/project1", site.Url + "/project2" }, assets.Select(a => (string)a.Element("ProjectUri")));
            }
        }

        [Fact]
        public void ExportFailsWithTheFtpErrorWhenNoFtpServerListens()
        {
            // The site is built with an FTP address where no server listens, so the upload at the
            // end of the export fails.
            using (ScheduleSite site = new ScheduleSite("127.0.0.1:8732"))
            {
                // The failure reaches the client as a fault whose Detail.Type names the
                // server-side exception type, here the WebException from the FTP request.
                FaultException<ExceptionDetail> fault = Assert.Throws<FaultException<ExceptionDetail>>(() => site.Client(string.Empty).Export());
                Assert.Equal(typeof(System.Net.WebException).FullName, fault.Detail.Type);
            }
        }
    }
}
