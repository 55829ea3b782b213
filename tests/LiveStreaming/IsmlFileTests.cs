/*
 * Round-trips a publishing point file through IsmlWriter and IsmlParser for a push and a pull
 * source. Every public property except Encoders is compared by value, and the encoders are
 * compared by their URL and name text. The push case turns the optional settings on, while the
 * pull case leaves them off or zero and adds two encoders instead.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Web.Media.LiveStreaming.ServiceLibrary;
using Xunit;

namespace ContentManager.Tests.LiveStreaming
{
    /// <summary>
    /// IsmlWriter writes every field of a publishing point file into the .isml document and IsmlParser reads it back.
    /// </summary>
    public class IsmlFileTests
    {
        [Theory]
        [InlineData(SourceType.Push)]
        [InlineData(SourceType.Pull)]
        public void EveryFieldSurvivesWriteAndParse(SourceType sourceType)
        {
            // The push flag chooses between the two value sets, so across the two cases each
            // setting is checked both on and off.
            bool push = sourceType == SourceType.Push;
            var file = new PublishingPointFile
            {
                Title = "Event " + sourceType,
                SourceType = sourceType,
                EstimatedDuration = TimeSpan.FromSeconds(5400),
                Archive = push,
                PublishFragments = push,
                PublishStreams = true,
                LookAheadChunks = 3,
                DVRWindowInMinutes = push ? 10 : 0,
                AutoStart = push,
                ArchiveFrequencyInMinutes = push ? 5 : 0,
                EnableMPEG2TSSupport = push,
                MPEG2TSSegmentLengthInSeconds = push ? 8 : 0,
                MPEG2TSMaxBitrateInKbps = push ? 1500 : 0,
                AllowCachingOnDevice = push,
                BackwardCompatibility = push,
                EnableAESEncryption = push,
                AESEncryptionKey = push ? "00112233445566778899AABBCCDDEEFF" : null,
                AESEncryptionKeyUrl = push ? new Uri("https://127.0.0.1/keys/1") : null,
                Filters = push ? "mobile" : string.Empty,
            };
            // Only pull points carry encoders; for a push point both encoder sequences are empty.
            if (!push)
            {
                file.Encoders.Add(new Encoder { Url = new Uri("http://127.0.0.1:8714/encoder1.isml"), CredentialFriendlyName = "encoder one" });
                // The second encoder has no friendly name. Concatenation turns null into an empty
                // string, so a null name and an empty name compare equal below.
                file.Encoders.Add(new Encoder { Url = new Uri("http://127.0.0.1:8714/encoder2.isml") });
            }

            // A unique temp path keeps cases apart; the file is deleted in finally even when an
            // assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".isml");
            try
            {
                IsmlWriter.CreateIsmlFile(file, path);
                PublishingPointFile read = IsmlParser.ParseFile(path);

                // Encoders is left out here and compared by content below.
                foreach (var property in typeof(PublishingPointFile).GetProperties().Where(p => p.Name != "Encoders"))
                {
                    // The static Equals treats two nulls as equal and compares boxed values by
                    // value; the property name identifies the one that failed.
                    Assert.True(Equals(property.GetValue(file), property.GetValue(read)), property.Name);
                }

                Assert.Equal(file.Encoders.Select(e => e.Url + " " + e.CredentialFriendlyName), read.Encoders.Select(e => e.Url + " " + e.CredentialFriendlyName));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
