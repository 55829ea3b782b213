/*
 * Checks the rules the encoder manager rests on: how the EncodersConfiguration section maps a
 * group to an encoder and a preset's stream names, and how Start and the status service's
 * UpdateStatus behave when something fails. Configuration cases are parsed from separate files
 * that Load writes under the fixture's root, so they never touch the running services'
 * configuration. Failure cases go through the running services and read the content file back.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.EncoderManager;
using Microsoft.MediaPlatform.ContentManager.EncoderManager.Configuration;
using Microsoft.MediaPlatform.ContentManager.EncoderStatusService;
using Xunit;

namespace ContentManager.Tests.EncoderManager
{
    /// <summary>
    /// The rules the encoder jobs rest on: the encoders configuration section, and the failures of Start and UpdateStatus.
    /// </summary>
    [Collection("Encoder services")]
    public class EncoderRulesTests
    {
        private readonly EncoderServicesFixture fixture;

        public EncoderRulesTests(EncoderServicesFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Only group 1 has both an endpoint and a preset that names streams. Group 2's preset
        /// names none, group 3's preset is not defined, and group 4 is dropped by a remove element.
        /// The test expects no encoder and an empty name list for each of those three.
        /// </summary>
        [Theory]
        [InlineData("1", "http://127.0.0.1:8729/e1/", "video.ismv audio.isma")]
        [InlineData("2", null, "")]
        [InlineData("3", null, "")]
        [InlineData("4", null, "")]
        public void AGroupHasAnEncoderWhenItsPresetNamesStreams(string group, string endPoint, string streams)
        {
            EncodersConfiguration section = Load(
                "<Encoders><add GroupID='1' EndPoint='http://127.0.0.1:8729/e1/' Preset='Smooth' /><add GroupID='2' Preset='Empty' />" +
                "<add GroupID='3' Preset='Missing' /><add GroupID='4' Preset='Smooth' /><remove GroupID='4' /></Encoders>" +
                "<Presets><add Preset='Smooth' StreamName1='video.ismv' StreamName3='audio.isma' /><add Preset='Empty' /></Presets>");
            var service = new EncoderManagerService { Configuration = section };

            EncoderElement encoder = service.GetEncoder(group);
            Assert.Equal(endPoint, encoder == null ? null : encoder.EndPoint);
            // StreamName1 and StreamName3 still both appear even though StreamName2 is missing, in
            // attribute-number order: "video.ismv audio.isma".
            Assert.Equal(streams, string.Join(" ", service.GetStreamNames(section.Encoders[group])));
        }

        [Fact]
        public void StartFailsWithoutStatusWhenThePublishingPointExists()
        {
            // The publishing point "taken" exists before Start runs, so Start is expected to
            // return false and add no status item.
            new LiveStreamingHelper(EncoderServicesFixture.LiveStreamingUrl).CreatePublishingPoint("taken", "Default Web Site", "live");
            var factory = new ChannelFactory<IEncoderManagerService>(new BasicHttpBinding(), EncoderServicesFixture.ManagerUrl);
            try
            {
                Assert.False(factory.CreateChannel().Start("1", "taken"));
                Assert.Empty(fixture.StatusItems("taken"));
            }
            finally
            {
                factory.Abort();
            }
        }

        [Fact]
        public void StartFailsWithStatusStoppedWhenTheEncoderFails()
        {
            var factory = new ChannelFactory<IEncoderManagerService>(new BasicHttpBinding(), EncoderServicesFixture.ManagerUrl);
            try
            {
                // Group 3's endpoint in the services configuration points to a path on the encoder
                // listener that has no encoder. Start fails after the status item was written, and
                // the item is left Stopped.
                Assert.False(factory.CreateChannel().Start("3", "asset3"));
                Assert.Equal("Stopped", EncoderServicesFixture.Value(fixture.StatusItems("asset3").Single(), "Status"));
            }
            finally
            {
                factory.Abort();
            }
        }

        [Fact]
        public void UpdateStatusLogsAFailureInsteadOfThrowing()
        {
            string log = Path.Combine(Path.GetTempPath(), "EncoderStatusService.log");
            // Only the text written after the log's current length is checked, so entries from
            // earlier runs cannot satisfy the assertion.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            // this domain's configuration names no ProjectSiteUrl
            new EncoderStatus().UpdateStatus(1, "asset1", "Started");

            Assert.Contains("No site collection content file", File.ReadAllText(log).Substring((int)before));
        }

        /// <summary>
        /// Wraps the content in an EncodersConfiguration element and registers the section by the
        /// type's assembly-qualified name. It opens the file as a mapped exe configuration, so the
        /// section is parsed by the same configuration system the services use. Each call gets a
        /// new Guid-named file, and the files go away with the fixture's root.
        /// </summary>
        private EncodersConfiguration Load(string content)
        {
            string file = Path.Combine(fixture.Root, Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file,
                "<configuration><configSections><section name='EncodersConfiguration' type='" + typeof(EncodersConfiguration).AssemblyQualifiedName + "' /></configSections>" +
                "<EncodersConfiguration>" + content + "</EncodersConfiguration></configuration>");
            System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
            // The cast works because configSections maps this section name to
            // EncodersConfiguration.
            return (EncodersConfiguration)configuration.GetSection("EncodersConfiguration");
        }
    }
}
