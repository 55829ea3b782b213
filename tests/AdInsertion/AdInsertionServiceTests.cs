using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using IisMediaServices;
using LiveStreaming.Infrastructure;
using Microsoft.MediaPlatform.ContentManager.AdInsertionLib;
using Microsoft.MediaPlatform.ContentManager.AdInsertionService;
using Xunit;

namespace ContentManager.Tests.AdInsertion
{
    /// <summary>
    /// The ad insertion service hosted on 127.0.0.1:8703 pushing to the publishing point stand-in on 127.0.0.1:8704.
    /// </summary>
    public class AdInsertionServiceTests
    {
        [Fact]
        public void InsertAdPushesAdFragmentsAndEndStreamEndsTheStream()
        {
            string isml;
            // Every test gets its own site folder, so state ingested by one test cannot show up in
            // another.
            string site = NewSite(out isml);
            const string PushUrl = "http://127.0.0.1:8704/live/event.isml/Streams(ad)";

            // The ingest server serves the site folder, so a push to /live/event.isml lands in the
            // isml file NewSite wrote.
            using (var server = new IngestServer(site, "http://127.0.0.1:8704/", TextWriter.Null))
            {
                server.Start();
                var host = new ServiceHost(typeof(AdInsertionService), new Uri("http://127.0.0.1:8703/AdInsertionService.svc"));
                // The empty relative address puts the endpoint at the host's base address, which
                // is the same address the client factory uses below.
                host.AddServiceEndpoint(typeof(IAdInsertionService), new BasicHttpBinding(), string.Empty)
                    .Behaviors.Add(new SilverlightFaultBehaviorExtensionElement());
                host.Open();
                var factory = new ChannelFactory<IAdInsertionService>(new BasicHttpBinding(), host.BaseAddresses[0].ToString());
                try
                {
                    IAdInsertionService client = factory.CreateChannel();
                    ulong[] times = { 600000000, 900000000, 1200000000 };
                    foreach (ulong time in times)
                    {
                        // Each call carries its own timestamp and an AdPod payload that embeds
                        // that timestamp, so the order of the fragments and their payloads can
                        // both be checked afterwards.
                        Assert.True(client.InsertAd(new Uri(PushUrl), time, "ad", "<AdPod>" + time + "</AdPod>"));
                    }

                    // The state is loaded from disk again rather than kept in memory, so this
                    // confirms that the server persisted the stream named by Streams(ad) with
                    // exactly one track.
                    IngestTrack track = IngestState.Load(isml).InputStreams.Single(s => s.Id == "ad").Tracks.Single();
                    Assert.Equal("ad", track.Name);
                    Assert.Equal(times, track.Fragments.Select(f => f.Timestamp));
                    Assert.Equal(times.Select(t => "<AdPod>" + t + "</AdPod>"), track.Fragments.Select(f => Encoding.ASCII.GetString(f.Payload)));
                    // Inserting ads alone must leave the stream open; only EndStream sets
                    // EndOfStream.
                    Assert.False(IngestState.Load(isml).InputStreams[0].EndOfStream);

                    Assert.True(client.EndStream(PushUrl, true));
                    Assert.True(IngestState.Load(isml).InputStreams[0].EndOfStream);
                }
                finally
                {
                    // Abort tears down the channel factory and the host without a graceful close,
                    // and the site folder is removed even when an assertion fails.
                    factory.Abort();
                    host.Abort();
                    Directory.Delete(site, true);
                }
            }
        }

        // Each sparse fragment is a POST of its own, headed by the stream headers; the API object's fragment times ascend; a rejected POST fails.
        [Fact]
        public void SparsePostsCarryStreamHeadersAndAscendingTimesAndARejectedPostFails()
        {
            string isml;
            string site = NewSite(out isml);
            using (var server = new IngestServer(site, "http://127.0.0.1:8704/", TextWriter.Null))
            {
                server.Start();
                try
                {
                    var api = new AdInsertionApi();
                    Assert.True(api.InsertAd("http://127.0.0.1:8704/live/event.isml/Streams(ad)", "<AdPod>1</AdPod>"));
                    // The API object chooses the fragment times itself. After the 200 ms pause,
                    // the second time must exceed the first by between 2,000,000 and 100,000,000,
                    // which also shows that the times ascend.
                    System.Threading.Thread.Sleep(200);
                    Assert.True(api.InsertAd("http://127.0.0.1:8704/live/event.isml/Streams(ad)", "<AdPod>2</AdPod>"));
                    ulong[] times = IngestState.Load(isml).InputStreams.Single().Tracks.Single().Fragments.Select(f => f.Timestamp).ToArray();
                    Assert.InRange(times[1] - times[0], 2000000UL, 100000000UL);

                    var trace = new MemoryStream();
                    // The third argument is true here, as in the sparse encoder test, and pushing
                    // two fragments must then write the stream headers twice.
                    var encoder = new PushEncoder("http://127.0.0.1:8704/live/event.isml/Streams(trace)", new Manifest("ad"), true);
                    encoder.AddTraceStream(trace);
                    for (ulong time = 1; time <= 2; time++)
                    {
                        var fragment = new Fragment(time);
                        fragment.AddSample("<AdPod />", 10000000, true);
                        encoder.Write(fragment);
                    }
                    // Two "ftyp" occurrences split the trace into three pieces, one more than the
                    // number of POSTs.
                    Assert.Equal(3, Encoding.ASCII.GetString(trace.ToArray()).Split(new[] { "ftyp" }, StringSplitOptions.None).Length);

                    // The server has no none.isml, so it rejects the POST and the static InsertAd
                    // returns false.
                    Assert.False(AdInsertionApi.InsertAd("http://127.0.0.1:8704/live/none.isml/Streams(ad)", 1, "<AdPod />", "ad"));
                }
                finally
                {
                    Directory.Delete(site, true);
                }
            }
        }

        [Fact]
        public void InsertAdReturnsFalseWhenThePublishingPointIsUnreachable()
        {
            // Nothing listens on port 8705, so the connection fails and the call returns false
            // instead of throwing.
            Assert.False(AdInsertionApi.InsertAd("http://127.0.0.1:8705/live/event.isml/Streams(ad)", 1, "<AdPod />", "ad"));
        }

        // Silverlight reads a fault only from an HTTP 200 response.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SilverlightFaultInspectorAnswersFaultsWithStatus200(bool fault)
        {
            Message reply = fault
                ? Message.CreateMessage(MessageVersion.Soap11, MessageFault.CreateFault(new FaultCode("Receiver"), "failed"), "action")
                : Message.CreateMessage(MessageVersion.Soap11, "action");

            // The inspector is called directly with null correlation state. For a fault it must
            // add an HTTP response property, and for a normal reply it must add none.
            new SilverlightFaultMessageInspector().BeforeSendReply(ref reply, null);

            object property;
            Assert.Equal(fault, reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property));
            if (fault)
            {
                Assert.Equal(HttpStatusCode.OK, ((HttpResponseMessageProperty)property).StatusCode);
            }
        }

        /// <summary>A temporary site folder holding live/event.isml, a publishing point with no streams yet.</summary>
        private static string NewSite(out string isml)
        {
            // A GUID in "N" format keeps concurrent or leftover runs from sharing a folder.
            string site = Path.Combine(Path.GetTempPath(), "cm-ad-" + Guid.NewGuid().ToString("N"));
            isml = Path.Combine(site, "live", "event.isml");
            Directory.CreateDirectory(Path.GetDirectoryName(isml));
            // The SMIL file has an empty head and body, so the publishing point starts with no
            // input streams.
            File.WriteAllText(isml, "<smil xmlns=\"http://www.w3.org/2001/SMIL20/Language\"><head /><body /></smil>");
            return site;
        }
    }
}
