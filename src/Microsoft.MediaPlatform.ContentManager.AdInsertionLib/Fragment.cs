using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    /// <summary>
    /// A fragment may contain one or more continuous media samples, of the same given media.
    /// </summary>
    public class Fragment
    {
        /// <summary>
        /// The samples which this fragment contains, in sample number order.
        /// </summary>
        protected IList<Sample> m_Samples;

        /// <summary>
        /// The absolute start time of the fragment
        /// </summary>
        protected ulong m_Timestamp;

        /// <summary>
        /// the sum of the duration of the samples which this fragment contains.
        /// </summary>
        protected ulong m_Duration;

        /// <summary>
        /// the timestamp of the next sample written to the fragment
        /// </summary>
        protected ulong m_NextTimestamp;

        /// <summary>
        /// Constructor
        /// </summary>
        public Fragment(ulong timestamp)
        {
            // A new fragment is empty: duration 0, and the first sample starts at the fragment's
            // own timestamp.
            m_Samples = new List<Sample>();
            m_Timestamp = timestamp;
            m_NextTimestamp = timestamp;
            m_Duration = 0;
        }

        /// <summary>
        /// Adds a string sample to the fragment with the given duration.
        /// </summary>
        /// <param name="str">the string to add as a sample</param>
        /// <param name="duration">the sample duration</param>
        /// <param name="collapseEachCharToByte">a flag that indicates whether or not to collapse the string to one byte per character, or use 2-bytes (the default) per character.</param>
        public void AddSample(string str, ulong duration,bool collapseEachCharToByte)
        {
            byte[] bytes = null;

            if (collapseEachCharToByte)
            {
                // ASCIIEncoding.Default is the inherited Encoding.Default, the process's default
                // encoding, so the bytes per character follow that encoding.
                bytes = ASCIIEncoding.Default.GetBytes(str);
            }
            else
            {
                // UTF-16 little-endian, two bytes per character, no byte-order mark.
                bytes = UnicodeEncoding.Unicode.GetBytes(str);
            }

            AddSample(bytes, duration);
        }

        /// <summary>
        /// Add a media sample with the given payload, with its starting time corresponding to the present fragment duration.
        /// </summary>
        /// <param name="data">the sample payload</param>
        /// <param name="duration">the sample duration</param>
        public void AddSample(byte[] data, ulong duration)
        {
            // Samples follow back to back: a fragment at 100 with two samples of 10 places them at
            // 100 and 110, and the next at 120.
            Sample sample = new Sample(m_NextTimestamp, duration, data);

            m_NextTimestamp += duration;

            // ulong addition wraps silently, so a sum below the sample's start means overflow; the
            // sample is then not added.
            if (sample.Timestamp > m_NextTimestamp)
                throw new System.OverflowException();

            m_Duration += duration;

            m_Samples.Add(sample);
        }

        /// <summary>
        /// Gets the start time of the current fragment from. It's actually the timestamp of the first sample in the fragment.
        /// </summary>
        public ulong Timestamp
        {
            get
            {
                return m_Timestamp;
            }
        }

        /// <summary>
        /// Gets the sum of the duration of all of the samples in the fragment
        /// </summary>
        public ulong Duration
        {
            get
            {
                return m_Duration;
            }
        }

        /// <summary>
        /// Generates an MP4 MOOF box, complete with all of the necessary metadata including sample timestamps and durations, based on the samples this fragment currently contains.
        /// </summary>
        public MP4Box GeneratePopulatedMoofBox(uint trackID, uint sequenceNumber)
        {
            int i = 0;

            MP4Box moof = MP4BoxGenerator.GenerateMoofBox();
            MP4Box mfhd = MP4BoxGenerator.GenerateMfhdBox(sequenceNumber);
            moof.AppendChild(mfhd);
            MP4Box traf = MP4BoxGenerator.GenerateTrafBox();
            moof.AppendChild(traf);
            // The generator reports through i where in tfhd's data the sample data offset goes; it
            // is filled in below, once the moof size is known.
            MP4Box tfhd = MP4BoxGenerator.GenerateTfhdBox(trackID, out i);
            traf.AppendChild(tfhd);
            // other track fragment extended headers go in this traf box (not needed for text)
            MP4Box tfxh = MP4BoxGenerator.GenerateTfxhBox(1, m_Timestamp, m_Duration);
            traf.AppendChild(tfxh);
            MP4Box trun = MP4BoxGenerator.GenerateTrunBox(m_Samples);
            traf.AppendChild(trun);

            // The size fields are written before GetSize is read for the data offset.
            moof.UpdateContainerSizes();

            // The offset counts from the start of moof, so the mdat must follow the moof directly.
            ulong relativeSampleOffset = moof.GetSize() + MP4BoxGenerator.MDATDATAFIELD_OFFSET;  // assume no other mdat boxes before for now

            // Overwrites existing bytes in tfhd, so no box size changes.
            MP4BoxGenerator.WriteToBox(tfhd.Data, i, relativeSampleOffset);

            return moof;
        }

        /// <summary>
        /// Generates an MP4 MDAT box, with all of the sample data managed by the fragment as its payload.
        /// </summary>
        public MP4Box GeneratePopulatedMdatBox()
        {
            // The samples keep the order they were added in, the same order the trun box lists
            // them.
            return MP4BoxGenerator.GenerateMdatBox(m_Samples);
        }

        /// <summary>
        /// Gets the current samples in the fragment.
        /// </summary>
        public IList<Sample> Samples
        {
            get
            {
                // This is the fragment's own list, not a copy.
                return this.m_Samples;
            }
        }

    }
}
