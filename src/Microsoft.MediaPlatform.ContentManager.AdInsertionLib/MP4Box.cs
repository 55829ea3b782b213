using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib

{
    /// <summary>
    /// Represents an MP4 Box/Atom
    /// </summary>
    public class MP4Box
    {
        /// <summary>
        /// the payload of the box not including any of its children
        /// </summary>
        protected byte[] m_Data;

        /// <summary>
        /// the type of the box (e.g. moof)
        /// </summary>
        protected string m_Type;

        /// <summary>
        /// indicates whether this box has a 4-byte size field of 1 and box type followed by an 8-byte size field. If not, the layout is as 4-byte size field followed by 4-byte box type
        /// </summary>
        protected bool m_IsLargeSize;

        /// <summary>
        /// if m_Type is "uuid", this field provides the extended uuid type
        /// </summary>
        protected string m_ExtendedType;

        /// <summary>
        /// The child boxes - should only be populated if the child boxes are container types
        /// </summary>
        protected IList<MP4Box> m_Children;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataLength">the length of the payload portion of the box (excluding child boxes)</param>
        public MP4Box(ulong dataLength, string type, bool isLargeSize, string extendedType)
        {
            // m_Data holds the box header as well as the payload: UpdateContainerSizes writes the
            // size into its first bytes. New bytes start as zero.
            m_Data = new byte[dataLength];
            m_Type = type;
            m_IsLargeSize = isLargeSize;
            m_ExtendedType = extendedType;
            m_Children = new List<MP4Box>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">contains the payload of the box</param>
        public MP4Box(byte[] data, string type, bool isLargeSize, string extendedType)
        {
            // The array is kept as given, not copied.
            m_Data = data;
            m_Type = type;
            m_IsLargeSize = isLargeSize;
            m_ExtendedType = extendedType;
            m_Children = new List<MP4Box>();
        }

        /// <summary>
        /// Gets the data portion of the current box, not including any data for its children.
        /// </summary>
        public byte[] Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Gets the specific type of the current box, such as "moov", "trak", "mdat" etc.
        /// </summary>
        public string Type
        {
            get { return m_Type; }

        }

        /// <summary>
        /// Gets a value indicating whether a current box has a 4-byte size field of 1 and box type followed by an 8-byte size field. If not, the layout is as 4-byte size field followed by 4-byte box type.
        /// </summary>
        public bool IsLargeSize
        {
            get { return m_IsLargeSize; }
        }

        /// <summary>
        /// Gets the children of the current box.
        /// </summary>
        public IList<MP4Box> Children
        {
            get { return m_Children; }
        }

        /// <summary>
        /// Appends a given box to the current box as its child box.
        /// </summary>
        /// <param name="child">a child box to be appended to the current box</param>
        public void AppendChild(MP4Box child)
        {

            // Children are sized and serialized in the order they are appended.
            m_Children.Add(child);
        }

        /// <summary>
        /// Gets the size of the current box, including the box header, its payload and all the child boxes.
        /// </summary>
        public ulong GetSize()
        {
            // Own bytes, header included, plus every child's size: an 8-byte box with two 16-byte
            // children gives 40.
            ulong size = (ulong)m_Data.Length;

            foreach (MP4Box child in m_Children)
                size += child.GetSize();

            // Only a box without the large-size layout is held to a 32-bit size.
            if (!m_IsLargeSize && size > System.UInt32.MaxValue)
                throw new System.OverflowException("aggregate box size exceeds size of 4-byte data type");

            return size;
        }

        /// <summary>
        /// Updates the sizes of the container box (including this box and any child boxes).
        /// </summary>
        public void UpdateContainerSizes()
        {

            ulong size = (ulong)m_Data.Length;
            ulong childSize;
            foreach (MP4Box child in m_Children)
            {
                // Children are updated first, so their own size fields are written before this box
                // adds their sizes.
                child.UpdateContainerSizes();
                childSize = child.GetSize();
                size += childSize;

            }

            if (m_IsLargeSize)
            {
                // In the large layout the 8-byte size follows the 4-byte size field and the 4-byte
                // type, at offset 8.
                MP4BoxGenerator.WriteToBox(m_Data, 8, size);
            }
            else
            {
                // keeping size below uint.MaxValue asserted in GetSize
                MP4BoxGenerator.WriteToBox(m_Data, 0, (uint)size);
            }
        }

        /// <summary>
        /// Serializes the box in to the given output streams.
        /// </summary>
        public void Serialize(IEnumerable<Stream> streams)
        {
            // Each box writes its own bytes to every stream before its children, giving every
            // stream the same bytes in file order; the streams sequence is enumerated again for
            // each box, so it must allow that.
            foreach (Stream str in streams)
            {
                str.Write(m_Data, 0, m_Data.Length);
            }

            foreach (MP4Box child in m_Children)
            {
                child.Serialize(streams);
            }

        }
    }
}
