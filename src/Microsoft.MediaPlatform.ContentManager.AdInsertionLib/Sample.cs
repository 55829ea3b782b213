using System;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib

{
    /// <summary>
    /// Represents a single sample with a data payload, timestamp and duration
    /// </summary>
    public class Sample
    {

        /// <summary>
        /// the timestamp of the sample
        /// </summary>
        protected ulong m_Timestamp;

        /// <summary>
        /// the duration of the sample
        /// </summary>
        protected ulong m_Duration;

        /// <summary>
        /// the sample data
        /// </summary>
        protected byte[] m_Data;


        /// <summary>
        /// Constructor
        /// </summary>
        public Sample(ulong timestamp, ulong duration, byte[] data)
        {
            // A null array is rejected, but an empty one is accepted as a sample with no payload.
            if (data == null)
                throw new ArgumentNullException("data");

            m_Timestamp = timestamp;
            // Any value is accepted, including zero; at the 100ns unit, 2 seconds is 20,000,000.
            m_Duration = duration;
            // The array is kept by reference, not copied, so later changes by the caller show
            // through Data.
            m_Data = data;
        }

        /// <summary>
        /// Gets the timestamp of the current sample, which is a uint64 integer in 100ns unit.
        /// </summary>
        public ulong Timestamp
        {
            get
            {
                return m_Timestamp;
            }
        }

        /// <summary>
        /// Gets the duration of the current sample in 100ns unit.
        /// </summary>
        public ulong Duration
        {
            get
            {
                return m_Duration;
            }
        }


        /// <summary>
        /// Gets a value which indicates the sample data for the current Sample.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return m_Data;
            }
        }
    }
}
