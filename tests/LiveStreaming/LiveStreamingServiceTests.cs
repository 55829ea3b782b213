/*
 * Drives the live streaming service through its generated client against one shared
 * LiveStreamingFixture. The tests add, read, edit, start, stop and delete publishing points, and
 * check the .isml files in the site folder. Pushed ad data is checked through the input-stream and
 * timestamp operations. One theory runs a sequence of commands and compares either the resulting
 * state or the first line of the service's fault.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.AdInsertionLib;
using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
using Xunit;

namespace ContentManager.Tests.LiveStreaming
{
    /// <summary>
    /// The live streaming service's operations through its client (the encoder manager's service reference).
    /// </summary>
    public class LiveStreamingServiceTests : IClassFixture<LiveStreamingFixture>
    {
        private const string Site = LiveStreamingFixture.Site;
        private readonly LiveStreamingFixture fixture;

        /// <summary>
        /// xUnit passes the single fixture shared by every test of this class, so each test uses
        /// its own point name.
        /// </summary>
        public LiveStreamingServiceTests(LiveStreamingFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The file read back carries site, virtual path and file name, so changing its title and
        /// sending it to EditPublishingPoint updates the same point.
        /// </summary>
        [Fact]
        public void AddListGetEditAndDeleteAPublishingPoint()
        {
            using (var client = fixture.CreateClient())
            {
                Assert.True(client.AddPublishingPoint(NewPoint("crud")));
                Assert.True(File.Exists(Path.Combine(fixture.LiveFolder, "crud.isml")));

                PublishingPoint point = client.GetPublishingPoints(Site, "live").Single(p => p.Name == "crud.isml");
                Assert.Equal(TimeSpan.FromMinutes(2), point.EstimatedDuration);
                // A newly added point stays Idle until it is started.
                Assert.Equal(PublishingPointState.Idle, client.GetPublishingPointStatus(Site, "live", "crud.isml").SourceState);
                Assert.Equal(new Uri("http://127.0.0.1:8713/live/crud.isml"), client.GetPublishingPoint(Site, "live", "crud.isml").Url);

                PublishingPointFile read = client.GetPublishingPointFile(Site, "live", "crud.isml");
                Assert.Equal(new[] { Site, "live", "crud.isml" }, new[] { read.SiteName, read.VirtualPath, read.FileName });
                read.Title = "edited";
                Assert.True(client.EditPublishingPoint(read));
                Assert.Equal("edited", client.GetPublishingPointFile(Site, "live", "crud.isml").Title);

                Assert.True(client.DeletePublishingPoint(Site, "live", "crud.isml"));
                Assert.False(File.Exists(Path.Combine(fixture.LiveFolder, "crud.isml")));
            }
        }

        /// <summary>
        /// With virtual path app the file goes to www/app rather than to the live folder.
        /// </summary>
        [Fact]
        public void APublishingPointOfANonRootApplicationIsWrittenInItsFolder()
        {
            using (var client = fixture.CreateClient())
            {
                PublishingPointFile point = NewPoint("inapp");
                point.VirtualPath = "app";
                Assert.True(client.AddPublishingPoint(point));
                Assert.True(File.Exists(Path.Combine(fixture.Root, "www", "app", "inapp.isml")));
            }
        }

        /// <summary>
        /// The point must be started before ads can be pushed. Both inserts go to the ads stream
        /// with track ad, so a single stream is listed, and the last known timestamp equals that of
        /// the second insert.
        /// </summary>
        [Fact]
        public void PushedAdsShowAsInputStreamTrackWithLastTimestampAndDuration()
        {
            using (var client = fixture.CreateClient())
            {
                client.AddPublishingPoint(NewPoint("push"));
                Assert.Equal(PublishingPointState.Started, client.StartPublishingPoint(Site, "live", "push.isml").SourceState);
                Assert.True(AdInsertionApi.InsertAd("http://127.0.0.1:8713/live/push.isml/Streams(ads)", 50000000, "<AdPod>1</AdPod>", "ad"));
                Assert.True(AdInsertionApi.InsertAd("http://127.0.0.1:8713/live/push.isml/Streams(ads)", 90000000, "<AdPod>2</AdPod>", "ad"));

                PublishingPointInputStream stream = client.GetPublishingPointInputStreams(Site, "live", "push.isml").Single();
                Assert.Equal("ads", stream.Id);
                Assert.Equal(new[] { "ad" }, stream.Tracks.Select(t => t.Name));
                Assert.Equal(90000000, client.GetPublishingPointLastKnownTimestamp(Site, "live", "push.isml", "ad"));
                Assert.Equal(10000000, client.GetPublishingPointLastFragmentDuration(Site, "live", "push.isml", "ad"));
                // GetPublishingPointInputStreamsFromUrl is called over the channel on the service
                // contract, using the point's URL with /Manifest appended.
                Assert.Equal("ads", fixture.CreateChannel().GetPublishingPointInputStreamsFromUrl(client.GetPublishingPoint(Site, "live", "push.isml").Url + "/Manifest").Single().Id);
            }
        }

        /// <summary>
        /// Start, Stop, Shutdown, Edit and Delete after the given commands: the state they lead to, or the service's error.
        /// </summary>
        [Theory]
        [InlineData("Start", "Stop", "Stopped")]
        [InlineData("Start", "Shutdown", "Idle")]
        [InlineData("", "Stop", "Invalid command for current status.")]
        [InlineData("Start Stop", "Start", "Invalid command for current status.")]
        [InlineData("Start", "Edit", "Cannot edit running publishing point. Set autostart to false and stop the publishing point before attempting an edit.")]
        [InlineData("Start", "Delete", "Cannot edit running publishing point. Set AutoStart to false and stop the publishing point before attempting an edit.")]
        [InlineData("missing", "Delete", "Specified publishing point does not exists.")]
        [InlineData("missing", "Edit", "Specified publishing point file does not exists.")]
        public void CommandsFollowThePublishingPointStates(string before, string command, string expected)
        {
            // A fresh name per case keeps earlier cases' points from affecting this one on the
            // shared fixture.
            string name = "state" + Guid.NewGuid().ToString("N") + ".isml";
            using (var client = fixture.CreateClient())
            {
                // For missing nothing is added, so the command targets a point that does not
                // exist.
                if (before != "missing")
                {
                    client.AddPublishingPoint(NewPoint(Path.GetFileNameWithoutExtension(name)));
                    // RemoveEmptyEntries makes an empty before run no steps, leaving a point that
                    // was added but never started.
                    foreach (string step in before.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Run(client, step, name);
                    }
                }

                string result;
                try
                {
                    result = Run(client, command, name);
                }
                catch (FaultException ex)
                {
                    // A fault's message may have several lines; only the first is compared with
                    // the expected text.
                    result = ex.Message.Split('\n')[0];
                }

                Assert.Equal(expected, result);
            }
        }

        /// <summary>
        /// Maps a command word to the client call. State commands return the new SourceState name,
        /// Edit and Delete return a word for their boolean result, and any word other than the four
        /// named ones deletes.
        /// </summary>
        private static string Run(LiveStreamingServiceClient client, string command, string name)
        {
            switch (command)
            {
                case "Start":
                    return client.StartPublishingPoint(Site, "live", name).SourceState.ToString();
                case "Stop":
                    return client.StopPublishingPoint(Site, "live", name).SourceState.ToString();
                case "Shutdown":
                    return client.ShutdownPublishingPoint(Site, "live", name).SourceState.ToString();
                case "Edit":
                    // Edit sends a newly built file with the same name instead of reading the
                    // stored one, so it also works when no point exists.
                    PublishingPointFile file = NewPoint(Path.GetFileNameWithoutExtension(name));
                    return client.EditPublishingPoint(file) ? "edited" : "not edited";
                default:
                    return client.DeletePublishingPoint(Site, "live", name) ? "deleted" : "not deleted";
            }
        }

        /// <summary>
        /// A push point under the live virtual path with fragments and archiving on; the CRUD test
        /// checks its two-minute EstimatedDuration back.
        /// </summary>
        private static PublishingPointFile NewPoint(string title)
        {
            return new PublishingPointFile
            {
                SiteName = Site,
                VirtualPath = "live",
                FileName = title + ".isml",
                Title = title,
                SourceType = SourceType.Push,
                PublishFragments = true,
                Archive = true,
                EstimatedDuration = TimeSpan.FromMinutes(2)
            };
        }
    }
}
