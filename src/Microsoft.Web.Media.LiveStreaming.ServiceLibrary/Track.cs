namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System.Linq;

    /// <summary>
    /// The class contains information about a track
    /// </summary>
    public class Track
    {
        /// <summary>
        /// Gets or sets the identifier of this track.
        /// </summary>
        public long Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of this track.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the encoded bitrate for this track.
        /// </summary>
        public long EncodedBitrate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current incoming bitrate for this track, averaged over the last one minute.
        /// </summary>
        public long IncomingBitrate
        {
            // A one-minute average, so it can trail EncodedBitrate for up to a minute after the
            // incoming rate changes.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the timestamp of the highest quality fragment received by this publishing point on this track, as read from the input quality level chunk header.
        /// </summary>
        public long IncomingFragmentTimestamp
        {
            // Timestamp and duration share the chunk header's time units, so the end of the latest
            // fragment is their sum, e.g. 40000000 + 20000000 = 60000000.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the duration of the highest quality fragment received by this publishing point on this track, as read from the input quality level chunk header.
        /// </summary>
        public long IncomingFragmentDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the average amount of time, in milliseconds, that clients over the last one minute have waited for new fragments on this track, as a result of returning NotFound responses to clients since this fragment was not available.
        /// </summary>
        public long IncomingFragmentWaitTimeInMilliseconds
        {
            // In milliseconds, unlike the fragment timestamp and duration, which use the header's
            // own units.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the average number of requests per second handled by the publishing point on this track over the last one minute.
        /// </summary>
        public long RequestRate
        {
            get;
            set;
        }
    }
}
