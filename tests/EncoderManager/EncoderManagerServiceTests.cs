/*
 * Drives the encoder manager and encoder status services end to end through WCF basic HTTP
 * clients. It then checks what they leave behind: files under the fixture's root, items in the
 * content file's "Encoder Status" list, and the publishing point state reported by the live
 * streaming service. The shared fixture owns the running services and the files, and each test
 * reads status items back through its StatusItems and Value helpers. The collection runs one test
 * at a time against a single fixture, so each test uses its own asset ids to keep its list items
 * apart from the others'.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Microsoft.MediaPlatform.ContentManager.EncoderManager;
using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
using Xunit;

namespace ContentManager.Tests.EncoderManager
{
    /// <summary>
    /// The encoder manager and encoder status services through their clients.
    /// </summary>
    [Collection("Encoder services")]
    public class EncoderManagerServiceTests
    {
        private readonly EncoderServicesFixture fixture;

        public EncoderManagerServiceTests(EncoderServicesFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartPushesTheGroupsStreamsAndStopCopiesTheArchiveToVod()
        {
            // A default BasicHttpBinding matches the basicHttpBinding endpoint in the fixture's
            // services configuration; another binding would not reach it.
            var factory = new ChannelFactory<IEncoderManagerService>(new BasicHttpBinding(), EncoderServicesFixture.ManagerUrl);
            IEncoderManagerService manager = factory.CreateChannel();
            try
            {
                // Group 1 has an encoder in the services configuration. Start is expected to
                // create asset1.isml under www/live and one status item whose LiveUrl and VodUrl
                // come from the configured URL patterns, with asset1 filling {0}.
                Assert.True(manager.Start("1", "asset1"));
                Assert.True(File.Exists(Path.Combine(fixture.Root, "www", "live", "asset1.isml")));
                // Single() also proves that Start added exactly one item for the asset.
                XElement item = fixture.StatusItems("asset1").Single();
                Assert.Equal("Started", EncoderServicesFixture.Value(item, "Status"));
                Assert.Equal("http://127.0.0.1:8728/live/asset1.isml/Manifest", EncoderServicesFixture.Value(item, "LiveUrl"));
                Assert.Equal("http://127.0.0.1:8728/vod/asset1/", EncoderServicesFixture.Value(item, "VodUrl"));

                using (LiveStreamingServiceClient live = new LiveStreamingHelper(EncoderServicesFixture.LiveStreamingUrl).GetLiveStreamingServiceClient())
                {
                    Assert.Equal(PublishingPointState.Started, live.GetPublishingPointStatus("Default Web Site", "live", "asset1.isml").SourceState);
                    PublishingPointInputStream[] streams = null;
                    // Input streams are listed only after the group's encoder pushes to the point.
                    // The loop polls every 100 ms for up to 50 tries, about five seconds, until
                    // both streams of the Smooth preset show up.
                    for (int i = 0; i < 50 && (streams == null || streams.Length < 2); i++)
                    {
                        Thread.Sleep(100);
                        streams = live.GetPublishingPointInputStreams("Default Web Site", "live", "asset1.isml");
                    }
                    // Ids are sorted so the assertion does not depend on the order the service
                    // lists them in.
                    Assert.Equal(new[] { "audio.isma", "video.ismv" }, streams.Select(s => s.Id).OrderBy(s => s));
                }

                // Stop is expected to mark the item Stopped and copy the files of the archive's
                // Segment001 into the vod folder named after the asset.
                Assert.True(manager.Stop("1", "asset1"));
                Assert.Equal("Stopped", EncoderServicesFixture.Value(fixture.StatusItems("asset1").Single(), "Status"));
                string archive = Path.Combine(fixture.Root, "archives", "Default Web Site", "live", "asset1.isml", "Segment001");
                string vod = Path.Combine(fixture.Root, "www", "vod", "asset1");
                Assert.Equal(new[] { "audio.isma", "video.ismv" }, Directory.GetFiles(vod).Select(Path.GetFileName).OrderBy(f => f));
                // Byte equality with the archived video, together with the length check below,
                // shows that the copy holds data the encoder really pushed.
                Assert.Equal(File.ReadAllBytes(Path.Combine(archive, "video.ismv")), File.ReadAllBytes(Path.Combine(vod, "video.ismv")));
                Assert.True(File.ReadAllBytes(Path.Combine(vod, "video.ismv")).Length > 100);

                // Group 9 is not configured, so Start and Stop both return false and leave no
                // publishing point and no status item. Stop with asset1 shows that the unknown
                // group alone decides the outcome.
                Assert.False(manager.Start("9", "asset9"));
                Assert.False(manager.Stop("9", "asset1"));
                Assert.False(File.Exists(Path.Combine(fixture.Root, "www", "live", "asset9.isml")));
                Assert.Empty(fixture.StatusItems("asset9"));
            }
            finally
            {
                // Abort tears the factory down without the blocking or exceptions that Close can
                // raise on a faulted channel.
                factory.Abort();
            }
        }

        [Fact]
        public void UpdateStatusAddsTheAssetsItemOnceThenUpdatesIt()
        {
            // Goes straight to the status service through its helper, with no encoder or
            // publishing point involved.
            var status = new EncoderStatusHelper(EncoderServicesFixture.StatusUrl);

            status.UpdateEncoderStatus("2", "asset2", "Starting");
            XElement added = fixture.StatusItems("asset2").Single();
            Assert.Equal(new[] { "2", "Starting" }, new[] { EncoderServicesFixture.Value(added, "GroupId"), EncoderServicesFixture.Value(added, "Status") });

            status.UpdateEncoderStatus("2", "asset2", "Started");
            XElement updated = fixture.StatusItems("asset2").Single();
            // The same ID attribute shows that the second call updated the existing item instead
            // of adding a new one. VodUrl is filled from VodUrlPattern with asset2.
            Assert.Equal((string)added.Attribute("ID"), (string)updated.Attribute("ID"));
            Assert.Equal("Started", EncoderServicesFixture.Value(updated, "Status"));
            Assert.Equal("http://127.0.0.1:8728/vod/asset2/", EncoderServicesFixture.Value(updated, "VodUrl"));
        }
    }
}
