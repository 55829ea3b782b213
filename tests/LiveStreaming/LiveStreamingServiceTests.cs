using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
using Xunit;

namespace ContentManager.Tests.LiveStreaming
{
    public class LiveStreamingServiceTests : IClassFixture<LiveStreamingFixture>
    {
        private readonly LiveStreamingFixture fixture;

        public LiveStreamingServiceTests(LiveStreamingFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AddListGetEditAndDeleteAPublishingPoint()
        {
            using (var client = fixture.CreateClient())
            {
                var file = new PublishingPointFile { SiteName = LiveStreamingFixture.Site, VirtualPath = "live", FileName = "crud.isml", Title = "crud", SourceType = SourceType.Push, PublishFragments = true, EstimatedDuration = TimeSpan.FromMinutes(2) };
                Assert.True(client.AddPublishingPoint(file));
                Assert.True(File.Exists(Path.Combine(fixture.LiveFolder, "crud.isml")));

                PublishingPoint point = client.GetPublishingPoints(LiveStreamingFixture.Site, "live").Single(p => p.Name == "crud.isml");
                Assert.Equal(TimeSpan.FromMinutes(2), point.EstimatedDuration);
                Assert.Equal(new Uri("http://127.0.0.1:8711/live/crud.isml"), client.GetPublishingPoint(LiveStreamingFixture.Site, "live", "crud.isml").Url);

                PublishingPointFile read = client.GetPublishingPointFile(LiveStreamingFixture.Site, "live", "crud.isml");
                Assert.Equal("crud.isml", read.FileName);
                read.Title = "edited";
                Assert.True(client.EditPublishingPoint(read));
                Assert.Equal("edited", client.GetPublishingPointFile(LiveStreamingFixture.Site, "live", "crud.isml").Title);

                Assert.True(client.DeletePublishingPoint(LiveStreamingFixture.Site, "live", "crud.isml"));
                Assert.False(File.Exists(Path.Combine(fixture.LiveFolder, "crud.isml")));
            }
        }
    }
}
