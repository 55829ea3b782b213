namespace Microsoft.MediaPlatform.ContentManager.EncoderManager
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using Microsoft.MediaPlatform.ContentManager.EncoderManager.Configuration;
    using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;

    /// <summary>
    /// Encoder Manager Service: starts and stops the encoder of a group for an asset.
    /// Its configuration: the section EncodersConfiguration and the appSettings LiveStreamingServiceEndPoint,
    /// EncoderStatusServiceEndPoint, SiteName, VirtualPath, PublishingPointUrlPattern ({0}: asset),
    /// ArchiveFolder (the IIS archive folder) and VODFolder.
    /// </summary>
    public class EncoderManagerService : IEncoderManagerService
    {
        /// <summary>
        /// EncoderManagerService
        /// </summary>
        public EncoderManagerService()
        {
            // GetSection returns null when the EncodersConfiguration section is absent. GetEncoder
            // then yields null for every group, so Start and Stop always return false.
            this.Configuration = (EncodersConfiguration)ConfigurationManager.GetSection("EncodersConfiguration");
            this.LiveStreamingEndPoint = ConfigurationManager.AppSettings["LiveStreamingServiceEndPoint"];
            this.EncoderStatusEndPoint = ConfigurationManager.AppSettings["EncoderStatusServiceEndPoint"];
            this.SiteName = ConfigurationManager.AppSettings["SiteName"];
            this.VirtualPath = ConfigurationManager.AppSettings["VirtualPath"];
            // Formatted in Start with the asset id as {0}, with the invariant culture.
            this.PublishingPointUrlPattern = ConfigurationManager.AppSettings["PublishingPointUrlPattern"];
            this.ArchiveFolder = ConfigurationManager.AppSettings["ArchiveFolder"];
            this.VODFolder = ConfigurationManager.AppSettings["VODFolder"];
        }

        public EncodersConfiguration Configuration { get; set; }

        public string LiveStreamingEndPoint { get; set; }

        public string EncoderStatusEndPoint { get; set; }

        public string SiteName { get; set; }

        public string VirtualPath { get; set; }

        public string PublishingPointUrlPattern { get; set; }

        public string ArchiveFolder { get; set; }

        public string VODFolder { get; set; }

        /// <summary>
        /// Start: creates and starts the asset's publishing point and has the group's encoder push to it.
        /// </summary>
        /// <param name="groupID">GroupID</param>
        /// <param name="assetID">AssetID</param>
        /// <returns>false for an unknown group or a failure</returns>
        public bool Start(string groupID, string assetID)
        {
            // The lambda delays creating the publishing point until the private Start has found
            // the group's encoder, so an unknown group creates nothing on the server.
            return this.Start(groupID, assetID, helper => helper.CreatePublishingPoint(assetID, this.SiteName, this.VirtualPath));
        }

        /// <summary>
        /// StartMulticast: as Start, with a multicast publishing point.
        /// </summary>
        public bool Start(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP)
        {
            return this.Start(
                groupID,
                assetID,
                helper => helper.CreatePublishingPoint(assetID, this.SiteName, this.VirtualPath, multicastPortFrom, multicastPortTo, multicastSourceIP, multicastDestinationIP));
        }

        /// <summary>
        /// Stop: stops the group's encoder and copies the asset's archive to the VOD folder.
        /// </summary>
        /// <param name="groupID">GroupID</param>
        /// <param name="assetID">AssetID</param>
        /// <returns>false for an unknown group or a failure</returns>
        public bool Stop(string groupID, string assetID)
        {
            // The same group check as Start, so an unknown group never touches the status service
            // or the encoder.
            EncoderElement encoder = this.GetEncoder(groupID);
            if (encoder == null)
            {
                return false;
            }

            EncoderStatusHelper status = new EncoderStatusHelper(this.EncoderStatusEndPoint);
            try
            {
                // The status goes to "Stopping" before the encoder call. If the encoder throws, it
                // stays "Stopping" and the archive is not copied.
                status.UpdateEncoderStatus(groupID, assetID, "Stopping");
                new EncoderHelper(encoder.EndPoint).Stop();
                status.UpdateEncoderStatus(groupID, assetID, "Stopped");

                // The archive is copied only after "Stopped" is recorded. A failure here still
                // returns false, although the encoder is already stopped.
                string archivePath = new LiveStreamingHelper(this.LiveStreamingEndPoint).GetArchivePath(assetID, this.SiteName, this.VirtualPath);
                LiveStreamingHelper.CopyToVOD(assetID, archivePath, this.SiteName, this.ArchiveFolder, this.VODFolder);
                return true;
            }
            catch (Exception e)
            {
                Trace.TraceError("Stop {0} {1}: {2}", groupID, assetID, e);
                return false;
            }
        }

        /// <summary>
        /// Gets the encoder of a group, or null for an unknown group or one whose preset names no stream.
        /// </summary>
        public EncoderElement GetEncoder(string groupID)
        {
            // A null Configuration or groupID gives null without indexing the collection.
            EncoderElement encoder = this.Configuration == null || groupID == null ? null : this.Configuration.Encoders[groupID];
            // A group whose preset sets no stream name counts as unknown, so Start and Stop reject
            // it before any remote call.
            return encoder != null && this.GetStreamNames(encoder).Any() ? encoder : null;
        }

        /// <summary>
        /// Gets the stream names of the encoder's preset (StreamName1 to StreamName8, those set).
        /// </summary>
        public IEnumerable<string> GetStreamNames(EncoderElement encoder)
        {
            // Preset is a key into Configuration.Presets. An encoder with no preset gets an empty
            // sequence rather than null.
            PresetElement preset = encoder == null || encoder.Preset == null ? null : this.Configuration.Presets[encoder.Preset];
            if (preset == null)
            {
                return new string[0];
            }

            // Slots keep their order and empty ones are dropped without renumbering. For example,
            // with StreamName1 and StreamName3 set, the result is those two names. Where is
            // deferred, so each enumeration (Any in GetEncoder, then the encoder call) reads the
            // preset again.
            return new[] { preset.StreamName1, preset.StreamName2, preset.StreamName3, preset.StreamName4, preset.StreamName5, preset.StreamName6, preset.StreamName7, preset.StreamName8 }
                .Where(name => !string.IsNullOrEmpty(name));
        }

        /// <summary>
        /// Start
        /// </summary>
        private bool Start(string groupID, string assetID, Func<LiveStreamingHelper, PublishingPointFile> createPublishingPoint)
        {
            EncoderElement encoder = this.GetEncoder(groupID);
            if (encoder == null)
            {
                return false;
            }

            EncoderStatusHelper status = new EncoderStatusHelper(this.EncoderStatusEndPoint);
            try
            {
                // The publishing point is added and started before any status is written. If that
                // fails, no status is recorded and Start returns false.
                createPublishingPoint(new LiveStreamingHelper(this.LiveStreamingEndPoint));
                status.UpdateEncoderStatus(groupID, assetID, "Starting");
                try
                {
                    new EncoderHelper(encoder.EndPoint).Start(
                        string.Format(CultureInfo.InvariantCulture, this.PublishingPointUrlPattern, assetID),
                        this.GetStreamNames(encoder));
                }
                catch
                {
                    // Reset to "Stopped" so the list does not stay at "Starting", then rethrown to
                    // the outer catch. If this update itself throws, its exception replaces the
                    // encoder's.
                    status.UpdateEncoderStatus(groupID, assetID, "Stopped");
                    throw;
                }

                status.UpdateEncoderStatus(groupID, assetID, "Started");
                return true;
            }
            catch (Exception e)
            {
                // Every failure is reported to the caller only as false. The detail goes to Trace.
                Trace.TraceError("Start {0} {1}: {2}", groupID, assetID, e);
                return false;
            }
        }
    }
}
