/*
 * Holds the names used to reach IIS live streaming configuration. These are the section path and
 * GetPublishingPoints method that IisHelper runs, the attribute and child element names of
 * publishing points and of their input and output streams, and the event log source under which
 * IisHelper writes errors. Several attribute names repeat across element kinds, such as "name",
 * "state" and "id", because each constant is read from a different element.
 */
namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    internal sealed class LiveStreamingConstants
    {
        /// <summary>
        /// Section path under system.webServer; IisHelper reads it from the applicationHost
        /// configuration, not from a site's own configuration.
        /// </summary>
        public const string LiveStreamingSectionPath = "system.webServer/media/liveStreaming";
        public const string GetPublishingPointsMethod = "GetPublishingPoints";
        public const string NameAttribute = "name";
        public const string SourceTypeAttribute = "sourceType";
        public const string ArchivesAttribute = "archives";
        public const string FragmentsAttribute = "fragments";
        public const string StreamsAttribute = "streams";
        public const string StateAttribute = "state";
        public const string ArchivePathAttribute = "archivePath";
        public const string EstimatedDurationAttribute = "estimatedDuration";
        public const string LastErrorAttribute = "lastError";
        /// <summary>
        /// Source name passed to EventLog.WriteEntry when GetApplication cannot find a site or
        /// application.
        /// </summary>
        public const string EventSource = "Live Smooth Streaming";

        // PublishingPointOutputStream attributes
        public const string OutputStreamNameAttribute = "name";
        public const string OutputStreamLastFragmentTimestamp = "lastOutputFragmentTimestamp";

        // PublishingPointInputStream attributes
        public const string InputStreamIdAttribute = "id";
        public const string InputStreamStateAttribute = "state";
        public const string InputStreamArchiveFileNameAttribute = "archiveFileName";

        // InputStreamSource attributes
        public const string InputStreamSourceChildElement = "sources";
        public const string InputStreamSourceNameAttribute = "name";
        public const string InputStreamSourceStatusStringAttribute = "statusString";

        // InputStreamSink attributes
        public const string InputStreamSinkChildElement = "sinks";
        public const string InputStreamSinkNameAttribute = "name";
        public const string InputStreamSinkStatusStringAttribute = "statusString";

        // InputStreamTrack attributes
        public const string InputStreamTrackChildElement = "tracks";
        public const string InputStreamTrackIdAttribute = "id";
        public const string InputStreamTrackNameAttribute = "name";
        public const string InputStreamTrackEncodedBitrate = "encodedBitrate";
        public const string InputStreamTrackIncomingBitrate = "incomingBitrate";
        public const string InputStreamTrackIncomingFragmentTimestamp = "incomingFragmentTimestamp";
        public const string InputStreamTrackIncomingFragmentDuration = "incomingFragmentDuration";
        public const string InputStreamTrackIncomingFragmentWaitTime = "incomingFragmentWaitTimeMs";
        public const string InputStreamTrackRequestRate = "requestRate";

        /// <summary>
        /// Private so that this holder of constants cannot be instantiated.
        /// </summary>
        private LiveStreamingConstants()
        {
        }
    }
}
