using System;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    public class AdInsertionApi
    {
        #region Fields

        /// <summary>
        /// 10,000,000 units at a timescale of 10,000,000 per second: each sample lasts one second.
        /// </summary>
        protected const uint SampleDuration = 10000000; // 10^7 * (100s)/10 = 1 second
        protected const uint Timescale = 10000000; // 100 ns

        private DateTime baseTimeWallClock; // the time to use when computation timestamp of each fragment

        #endregion Fields

        public AdInsertionApi()
        {
            // InitializeTimeline does not use its argument; only the wall-clock moment is kept.
            InitializeTimeline(0); // the timestamps of this object's fragments ascend from its creation
        }

        /// <summary>
        /// Static: the caller gives the fragment's timestamp. Any exception gives false instead of
        /// propagating.
        /// </summary>
        public static bool InsertAd(string pushUrl, ulong time, string inputText, string trackName)
        {
            try
            {
                Manifest lsm = null;
                PushEncoder enc;
                Fragment frag;

                lsm = new Manifest() { TrackName = trackName }; //Mandatory KeyVariable lsm.TrackName to ad-insert , otherweise not updated to AMS server.
                enc = new PushEncoder(pushUrl, lsm, true); //Do not receive response as PD Extension in sparse mode is throwing error.
                frag = new Fragment(time); //Create new Fragment. For every Tag TimeStamp shall be in ascending order since it is associated to 1 Fragment

                frag.AddSample(inputText, SampleDuration, true); //Pass tags as collapseEachCharToByte = true
                enc.Write(frag);          
               
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool InsertAd(string pushUrl, string inputText)
        {
            try
            {
                var lsm = new Manifest();
                var enc = new PushEncoder(pushUrl, lsm, true);
                // The timestamp counts 100 ns units since construction or the last EndStream.
                var frag = new Fragment(ComputeFragmentTimestamp());
                frag.AddSample(inputText, SampleDuration, true);
                enc.Write(frag);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool EndStream(string pushUrl, bool parameter)
        {
            try
            {
                var lsm = new Manifest();
                var enc = new PushEncoder(pushUrl, lsm, true);
                // Resets the baseline, so the next InsertAd timestamps start again near zero.
                InitializeTimeline(0);
                enc.EndStream(true);
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }

        protected void InitializeTimeline(ulong baseTime)
        {
            baseTimeWallClock = DateTime.Now; // we compute the timestamps based on this time
        }
        protected ulong ComputeFragmentTimestamp()
        {
            TimeSpan ts = DateTime.Now.Subtract(baseTimeWallClock); // compute diff from the constant time 
            // Example: 2.5 s after the baseline gives 25,000,000; fractions of a unit are dropped.
            return (ulong)Math.Floor(ts.TotalSeconds * Timescale); // convert to fmp4 time scale unit
        }

    }

}
