using System;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    public class FMP4Control
    {
        #region Fields

        private Manifest lsm = null;
        private PushEncoder enc;
        private Fragment frag;
        private string pushUrl;

        protected const uint SampleDuration = 10000000; // 10^7 * (100s)/10 = 1 second
        protected const uint Timescale = 10000000; // 100 ns

        /// <summary>
        /// Static, so shared by every instance: constructing another FMP4Control resets the
        /// baseline for all of them.
        /// </summary>
        protected static DateTime BaseTimeWallClock; // the time to use when computation timestamp of each fragment

        protected static ulong BaseTime_Offset = 0;
        #endregion Fields

        public FMP4Control(string pushUrl, ulong time, string trackName)
        {
            this.pushUrl = pushUrl;
            //Mandatory KeyVariable lsm.TrackName to ad-insert , otherweise not updated to AMS server.
            lsm = new Manifest(trackName);
            //Do not receive response as PD Extension in sparse mode is throwing error.
            enc = new PushEncoder(pushUrl, lsm, true);
            InitializeTimeline(0);
            //Create new Fragment. For every Tag TimeStamp shall be in ascending order since it is associated to 1 Fragment
            frag = new Fragment(time);
        }

        #region Methods

        /// <summary>
        /// This function creates a fragment for a given data and appends it to the timeline. This allows the data to be injected into the timeline.
        /// </summary>
        /// <param name="inletEnvelope"> The ad-insert payload to send.</param>
        /// <param name="time"> The timestamp of the fragment in the timeline.</param>
        /// <returns>false if the payload is empty, otherwise true</returns>
        public bool SendFMP4(string inletEnvelope, ulong time)
        {
            // A null or empty payload writes nothing; exceptions from Write propagate to the
            // caller.
            if (string.IsNullOrEmpty(inletEnvelope))
                return false;

            // The fragment made in the constructor is replaced; each call sends one fragment at
            // the caller's timestamp.
            frag = new Fragment(time); //Create a new Fragment with new Timestamp.
            //When sample duration is less than the actual duration of content,  AMS media service fails at publish point creation.
            frag.AddSample(inletEnvelope, SampleDuration, true);
            enc.Write(frag);

            return true;
        }

        /// <summary>
        /// True only when EndStream returned without throwing; any exception gives false.
        /// </summary>
        public bool EndFMP4Stream()
        {
            try
            {
                if (enc != null)
                {
                    enc.EndStream(true);
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        protected void InitializeTimeline(ulong baseTime)
        {
            BaseTime_Offset = baseTime;
            BaseTimeWallClock = DateTime.Now; // we compute the timestamps based on this time
        }

        // When we are instructed to add a sample, we use the current time minus by some offset, as the actual timestamp of the fragment
        protected ulong ComputeFragmentTimestamp()
        {
            // Starting 30 s before the baseline makes the first timestamps about 300,000,000; 2 s
            // after initialization gives 32 s, 320,000,000.
            DateTime baseTime = BaseTimeWallClock.AddSeconds(-30);
            TimeSpan ts = DateTime.Now.Subtract(baseTime); // compute diff from the constant time 

            return (ulong)Math.Floor(ts.TotalSeconds * Timescale); // convert to fmp4 time scale unit 
        }
     #endregion Methods
    }
}
