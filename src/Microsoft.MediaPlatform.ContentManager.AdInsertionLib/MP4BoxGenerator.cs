using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    /// <summary>
    /// Generates MP4 files
    /// </summary>
    public class MP4BoxGenerator
    {
        /// <summary>
        /// The size, in byte length, of boxes which have no additional header data
        /// </summary>
        protected const uint BASEBOXSIZE = 8;

        /// <summary>
        /// The amount to add to the basic box size for uuid boxes.
        /// </summary>
        protected const uint UUIDSIZEADD = BASEBOXSIZE + 8;

        /// <summary>
        /// The amount to add to the basic box size for large boxes (i.e. boxes larger than 4GB)
        /// </summary>
        protected const uint LARGESIZEADD = 8;

        /// <summary>
        /// The amount to add to the basic box size for full boxes
        /// </summary>
        protected const uint FULLBOXADD = 4;

        /// <summary>
        /// The amount to add to the basic (full) box size for ftyp boxes
        /// </summary>
        protected const uint FTYPBOXADD = 12;

        /// <summary>
        /// The amount to add to the basic (full) box size for mfhd boxes
        /// </summary>
        protected const uint MFHDBOXADD = 4;

        /// <summary>
        /// The amount to add to the basic (full) box size for mvhd boxes
        /// </summary>
        protected const uint MVHDBOXADD = 64 + 12 + 24; // there are 12 reserved bytes in the MVHD that we do not alter between serializations, so we add them here for convenience of use

        /// <summary>
        /// The amount to add to the basic (full) box size for tkhd boxes
        /// </summary>
        protected const uint TKHDBOXADD = 4 + 80; // version and flags, then the version 0 fields

        /// <summary>
        /// The amount to add to the basic (full) box size for version 1 tfxh boxes (i.e. boxes where absolute_time and duration are both uint64 values)
        /// </summary>
        protected const uint TFXHBOXADD_V1 = 20; // version and flags plus two 8-byte fields

        /// <summary>
        /// The amount to add to the basic (full) box size for version 0 tfxh boxes (i.e. boxes where absolute_time and duration are both uint32 values)
        /// </summary>
        protected const uint TFXHBOXADD_V0 = 12;

        /// <summary>
        /// The amount to add to the basic (full) box size for tfhd boxes
        /// </summary>
        protected const uint TFHDBOXADD = 12;

        /// <summary>
        /// The amount to add to the basic (full) box size for trun boxes
        /// </summary>
        protected const uint TRUNBOXADD = 4;

        /// <summary>
        /// The amount to add to the trun box size for each sample that is contained therein
        /// </summary>
        protected const uint TRUNBOXADD_SAMPLEENTRYSIZE = 8;

        /// <summary>
        /// The amount to add to the basic (full) box size for mfro boxes.
        /// </summary>
        protected const uint MFROBOXADD = 4;

        /// <summary>
        /// The size of an mfra box written into the mfro box
        /// </summary>
        protected const uint EMPTYMFRA_SIZE = 24;

        /// <summary>
        /// indicates whether or not the MP4 mdat boxes are large boxes (i.e. box size always 8 bytes at the beginning, rather than sometimes)
        /// </summary>
        protected const bool MDAT_ISLARGESIZE = false;



        /// <summary>
        /// the offset to the data field of a generated mdat box (probably uninitialized) relative to the beginning of the mdat box
        /// </summary>
        public static uint MDATDATAFIELD_OFFSET
        {
            // Always 8 while MDAT_ISLARGESIZE is false. A large-size header would add a 64-bit
            // size field and make this 16.
            get
            {
                return BASEBOXSIZE + (MDAT_ISLARGESIZE ? LARGESIZEADD : 0);
            }
        }

        /// <summary>
        /// Write the given string data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, ulong offset, string data)
        {
            // Offsets are narrowed to int before writing, so anything above int.MaxValue is
            // rejected here rather than wrapping to a negative index. The other ulong overloads
            // follow the same rule.
            if (offset > int.MaxValue)
                throw new NotSupportedException("large offsets not currently supported");

            return WriteToBox(box, (int)offset, data);
        }

        /// <summary>
        /// Write the Big-Endian data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, ulong offset, UInt64 data)
        {
            if (offset > int.MaxValue)
                throw new NotSupportedException("large offsets not currently supported");

            return WriteToBox(box, (int)offset, data);
        }

        /// <summary>
        /// Write the Big-Endian data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, ulong offset, UInt32 data)
        {
            if (offset > int.MaxValue)
                throw new NotSupportedException("large offsets not currently supported");

            return WriteToBox(box, (int)offset, data);
        }

        /// <summary>
        /// Write the byte array data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, ulong offset, byte[] data)
        {
            if (offset > int.MaxValue)
                throw new NotSupportedException("large offsets not currently supported");

            return WriteToBox(box, (int)offset, data);
        }

        /// <summary>
        /// Write the given string data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, int offset, string data)
        {
            int dataLength = data.Length;

            int i = 0;

            // The bounds check runs before any byte is written, so on failure box is left
            // untouched. Data is never written partially; it throws instead.
            if (offset + dataLength > box.Length)
            {
                throw new ArgumentOutOfRangeException("Length of data exceeds available bytes");
            }

            for (i = 0; i < dataLength; i++)
            {


                // Each char is narrowed to one byte, so the count written equals data.Length. A
                // box type must be four single-byte characters to fill the 4-byte type field.
                box[offset + i] = (byte)data[i];


            }
            return i;
        }


        /// <summary>
        /// Write the given string data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, int offset, byte[] data)
        {
            int dataLength = data.Length;

            if (offset + dataLength > box.Length)
            {
                throw new ArgumentOutOfRangeException("Length of data exceeds available bytes");
            }

            data.CopyTo(box, offset);

            return dataLength;
        }

        /// <summary>
        /// Write the Big-Endian data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, int offset, UInt64 data)
        {
            // GetBytes returns the 8 bytes in host order. They are reversed on little-endian hosts
            // so the field is big-endian, as MP4 requires; 1 is written as 00 00 00 00 00 00 00
            // 01.
            byte[] bytes = System.BitConverter.GetBytes(data);

            if (offset + bytes.Length > box.Length)
            {
                throw new ArgumentOutOfRangeException("Length of data exceeds available bytes");
            }
            if (System.BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            bytes.CopyTo(box, offset);

            return bytes.Length;
        }

        /// <summary>
        /// Write the Big-Endian data into the byte buffer starting at the given location (stops writing the string if it reaches the end of the data array).
        /// </summary>
        /// <returns>number of bytes written into the data stream</returns>
        public static int WriteToBox(byte[] box, int offset, UInt32 data)
        {
            // This works like the 64-bit overload with 4 bytes, so 0x00010000 becomes 00 01 00 00.
            byte[] bytes = System.BitConverter.GetBytes(data);

            if (offset + bytes.Length > box.Length)
            {
                throw new ArgumentOutOfRangeException("Length of data exceeds available bytes");
            }

            if (System.BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            bytes.CopyTo(box, offset);

            return bytes.Length;
        }



        /// <summary>
        /// Creates and returns an empty MOOV MP4 Box
        /// </summary>
        public static MP4Box GenerateMoovBox()
        {
            // The box is sized for its own 8-byte header only. Callers append children and then
            // update the container sizes.
            uint size = BASEBOXSIZE;

            int i;

            MP4Box moov;

            string moovType = "moov";

            moov = GenerateBox(size, moovType, false, "", out i);


            return moov;
        }

        /// <summary>
        /// Creates and returns an MVHD MP4 Box with the correct metadata.
        /// </summary>
        public static MP4Box GenerateMvhdBox(uint timescale, uint nextTrackID)
        {
            int i = 0;

            // MVHDBOXADD already includes the 4 version/flags bytes, so FULLBOXADD is not added.
            // The box is 8 + 100 = 108 bytes, filled exactly by 12 header bytes, 20 for the times,
            // timescale, duration and rate, 4 volume, 8 reserved, 36 matrix, 24 predefined and 4
            // next track ID.
            uint size = BASEBOXSIZE + MVHDBOXADD;
            string mvhdType = "mvhd";
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x00 }; // no version or flags needed

            MP4Box mvhd;

            mvhd = GenerateFullBox(size, mvhdType, false, "", versionAndFlags, out i);

            // Times count whole seconds from this epoch. The value is floored and narrowed to 32
            // bits, the width of the version 0 time fields.
            DateTime epoch = new DateTime(1904, 1, 1, 0, 0, 0);
            TimeSpan diff = DateTime.Now - epoch;
            uint seconds = (uint)Math.Floor(diff.TotalSeconds);

            i += WriteToBox(mvhd.Data, i, seconds);      // create time
            i += WriteToBox(mvhd.Data, i, seconds);      // modification time
            i += WriteToBox(mvhd.Data, i, timescale);    // timescale

            i += WriteToBox(mvhd.Data, i, (uint)0);      // duration

            uint rate = 0x00010000;                      //rate magic (1.0)
            i += WriteToBox(mvhd.Data, i, rate);

            // The mvhd volume is a 16-bit 8.8 value followed by 16 reserved bits, and all 4 bytes
            // are written as zero.
            uint volume = 0x00;                          //volume
            i += WriteToBox(mvhd.Data, i, volume);

            i += WriteToBox(mvhd.Data, i, (uint)0);      // reserved

            i += WriteToBox(mvhd.Data, i, (uint)0);      // reserved

            // Fixed-point values: 0x00010000 is 1.0 in 16.16 and 0x40000000 is 1.0 in 2.30.
            uint[] matrix = UNITYMATRIX;                 // unity transformation matrix

            for (int j = 0; j < matrix.Length; j++)
            {
                uint matrixEntry = matrix[j];
                i += WriteToBox(mvhd.Data, i, matrixEntry);

            }

            for (int j = 0; j < 6; j++)
            {
                i += WriteToBox(mvhd.Data, i, (uint)0);   // predefined;
            }

            // Manifest passes TrackID + 1, so the default track ID 1 gives 2.
            i += WriteToBox(mvhd.Data, i, nextTrackID);        // the next track ID after this one


            return mvhd;
        }

        /// <summary>
        /// Create and return an empty TRAK MP4 box.
        /// </summary>
        public static MP4Box GenerateTrakBox()
        {
            int i = 0;

            uint size = BASEBOXSIZE;
            string trakType = "trak";

            MP4Box trak;

            // MDAT_ISLARGESIZE is false, so this yields a plain 8-byte header. The traf, moof and
            // mfra containers reuse the same flag.
            trak = GenerateBox(size, trakType, MDAT_ISLARGESIZE, "", out i);


            return trak;
        }

        /// <summary>
        /// Create and return a TKHD MP4 box with the correct metadata.
        /// </summary>
        public static MP4Box GenerateTkhdBox(uint trackID)
        {
            int i = 0;

            // TKHDBOXADD includes version/flags, giving 8 + 84 = 92 bytes. They are filled exactly
            // by 12 header bytes, 20 for the times, ID, reserved and duration, 8 reserved, 4
            // layer/group, 4 volume, 36 matrix and 8 width/height.
            uint size = BASEBOXSIZE + TKHDBOXADD;
            string tkhdType = "tkhd";
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x07 }; // version 0 / track enabled, in movie, in preview

            MP4Box tkhd;

            tkhd = GenerateFullBox(size, tkhdType, false, "", versionAndFlags, out i);

            DateTime epoch = new DateTime(1904, 1, 1, 0, 0, 0);
            TimeSpan diff = DateTime.Now - epoch;
            uint seconds = (uint)Math.Floor(diff.TotalSeconds);

            i += WriteToBox(tkhd.Data, i, seconds);      // create time
            i += WriteToBox(tkhd.Data, i, seconds);      // modification time
            i += WriteToBox(tkhd.Data, i, trackID);      // track ID
            i += WriteToBox(tkhd.Data, i, (uint)0);      // reserved

            i += WriteToBox(tkhd.Data, i, (uint)0);      // duration

            i += WriteToBox(tkhd.Data, i, (uint)0);      // reserved
            i += WriteToBox(tkhd.Data, i, (uint)0);      // reserved

            i += WriteToBox(tkhd.Data, i, (uint)0);      // layer and alternate group

            uint volume = 0x00;                          //volume (none for a text track) and reserved
            i += WriteToBox(tkhd.Data, i, volume);

            uint[] matrix = UNITYMATRIX;                 // unity transformation matrix

            for (int j = 0; j < matrix.Length; j++)
            {
                uint matrixEntry = matrix[j];
                i += WriteToBox(tkhd.Data, i, matrixEntry);

            }

            for (int j = 0; j < 2; j++)
            {
                i += WriteToBox(tkhd.Data, i, (uint)0);   // width and height
            }


            return tkhd;
        }


        /// <summary>
        /// Create and return an FTYP MP4 box.
        /// </summary>
        public static MP4Box GenerateFtypBox()
        {
            int i = 0;

            // ftyp is a plain box, not a full box. It is 8 + 12 = 20 bytes, filled by three
            // 4-character fields.
            uint size = BASEBOXSIZE + FTYPBOXADD;
            string ftypType = "ftyp";

            MP4Box ftyp;

            ftyp = GenerateBox(size, ftypType, false, "", out i);

            i += WriteToBox(ftyp.Data, i, "isml");                                          // "isml" brand int
            i += WriteToBox(ftyp.Data, i, "msas");
            i += WriteToBox(ftyp.Data, i, "iso2");


            return ftyp;
        }

        /// <summary>
        /// Create and return an empty TRAF MP4 box.
        /// </summary>
        public static MP4Box GenerateTrafBox()
        {
            int i = 0;
            uint size = BASEBOXSIZE;
            string trafType = "traf";

            MP4Box traf;

            traf = GenerateBox(size, trafType, MDAT_ISLARGESIZE, "", out i);

            return traf;
        }

        /// <summary>
        /// Create and return an empty MOOF MP4 box.
        /// </summary>
        public static MP4Box GenerateMoofBox()
        {
            int i = 0;
            uint size = BASEBOXSIZE;
            string moofType = "moof";

            MP4Box moof;

            moof = GenerateBox(size, moofType, MDAT_ISLARGESIZE, "", out i);

            return moof;
        }

        /// <summary>
        /// Create and return an empty MFRA MP4 box.
        /// </summary>
        public static MP4Box GenerateMfraBox()
        {
            int i = 0;
            uint size = BASEBOXSIZE;
            string mfraType = "mfra";

            MP4Box mfra;

            mfra = GenerateBox(size, mfraType, MDAT_ISLARGESIZE, "", out i);


            return mfra;
        }

        /// <summary>
        /// Create and return an MFRO MP4 box.
        /// </summary>
        public static MP4Box GenerateMfroBox()
        {
            int i = 0;
            // The box is 8 header + 4 version/flags + 4 size field = 16 bytes.
            uint size = BASEBOXSIZE + FULLBOXADD + MFROBOXADD;
            string mfroType = "mfro";
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x00 }; // no version or flags needed

            MP4Box mfro;

            mfro = GenerateFullBox(size, mfroType, MDAT_ISLARGESIZE, "", versionAndFlags, out i);

            // 24 is the 8-byte mfra header plus this 16-byte mfro, i.e. the whole mfra when mfro
            // is its only child, as EndStream builds it.
            i += WriteToBox(mfro.Data, i, EMPTYMFRA_SIZE);

            return mfro;
        }

        /// <summary>
        /// Create and return an MDAT MP4 box with the given media samples.
        /// </summary>
        public static MP4Box GenerateMdatBox(IList<Sample> samples)
        {
            int i = 0;
            uint size = BASEBOXSIZE; // generated mdat boxes will never use Largesize mode
            string mdatType = "mdat";

            MP4Box mdat;

            // Sizes are summed first because GenerateBox allocates the whole box at once. Samples
            // of 100 and 50 bytes give 158, with data starting at offset 8. The list is walked
            // twice, so it must not change in between.
            foreach (Sample s in samples)
            {
                size += (uint)s.Data.Length;
            }

            mdat = GenerateBox(size, mdatType, MDAT_ISLARGESIZE, "", out i);

            foreach (Sample s in samples)
            {
                // Samples are copied back to back in list order. GenerateTrunBox lists their sizes
                // in the same order.
                s.Data.CopyTo(mdat.Data, i);
                i += s.Data.Length;
            }

            return mdat;
        }

        /// <summary>
        /// Create and return an MFHD MP4 box.
        /// </summary>
        public static MP4Box GenerateMfhdBox(uint sequenceNumber)
        {
            int i = 0;
            uint size = BASEBOXSIZE + FULLBOXADD + MFHDBOXADD; // full box header plus a 4-byte sequence number
            string mfhdType = "mfhd";
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x00 }; // no version or flags needed
            MP4Box mfhd;

            mfhd = GenerateFullBox(size, mfhdType, false, "", versionAndFlags, out i);

            i += WriteToBox(mfhd.Data, i, sequenceNumber);

            return mfhd;
        }

        /// <summary>
        /// Create and return an MP4 box containing the manifest data
        /// </summary>
        public static MP4Box GenerateManifestBox(Stream manifest)
        {
            int i = 0;
            // Stream.Length requires a seekable stream. The int limit keeps the length usable as a
            // Read count.
            if (manifest.Length > int.MaxValue)
                throw new ArgumentOutOfRangeException("Manifest size is too big");

            int manifestLength = (int)manifest.Length;

            // The box is 8 header + 16 extended type + 4 version/flags + the manifest bytes, so a
            // 1000-byte manifest gives 1028.
            uint size = (uint)(BASEBOXSIZE + UUIDSIZEADD + FULLBOXADD + manifestLength);
            string manifestType = "uuid";

            MP4Box manifestBox;
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x00 }; // no version or flags needed

            manifestBox = GenerateFullBox(size, manifestType, false, "A5D40B30E81411DDBA2F0800200C9A66", versionAndFlags, out i);

            // This is a single Read from the stream's current position. The stream from
            // Manifest.GenerateManifest starts at 0.
            i += manifest.Read(manifestBox.Data, i, manifestLength);

            return manifestBox;
        }

        /// <summary>
        /// Create and return an empty MP4 full box 
        /// </summary>
        protected static MP4Box GenerateFullBox(ulong size, string boxType, bool isLargeSize, string extendedType, byte[] versionAndFlags, out int bytesWritten)
        {
            // A null array is also reported as out of range rather than as a null argument.
            if (versionAndFlags == null || versionAndFlags.Length != 4)
                throw new ArgumentOutOfRangeException("versionAndFlags", "must be a 4-byte array");

            MP4Box box = GenerateBox(size, boxType, isLargeSize, extendedType, out bytesWritten);

            bytesWritten += WriteToBox(box.Data, bytesWritten, versionAndFlags);

            return box;
        }

        /// <summary>
        /// Create and return an empty MP4 box.
        /// </summary>
        protected static MP4Box GenerateBox(ulong size, string boxType, bool isLargeSize, string extendedType, out int bytesWritten)
        {

            // The whole box is allocated here, zero-filled, and only the header is written.
            // bytesWritten tells callers where the payload starts.
            byte[] header = new byte[size];
            int i = 0;
            if (isLargeSize)
            {
                // In the large form, a size field of 1 marks that the real size follows the type
                // as a 64-bit value, giving a 16-byte header.
                i += WriteToBox(header, i, (uint)1);
                i += WriteToBox(header, i, boxType);
                i += WriteToBox(header, i, size);
            }
            else
            {
                // Only the low 32 bits of size are written in this form.
                i += WriteToBox(header, i, (uint)size);
                i += WriteToBox(header, i, boxType);
            }

            // For uuid boxes, extendedType must hold 32 hex digits, parsed in pairs into 16 bytes.
            // A shorter string makes Substring throw, and non-hex digits throw FormatException.
            if (boxType == "uuid")
            {
                for (int j = 0; j < 16; j++)
                {
                    header[i] = Convert.ToByte(extendedType.Substring(2 * j, 2), 16);
                    i++;
                }

            }

            bytesWritten = i;

            return new MP4Box(header, boxType, isLargeSize, extendedType);
        }

        /// <summary>
        /// Create and return an MP4 box containing the track fragment header.
        /// </summary>
        public static MP4Box GenerateTfhdBox(uint trackID, out int offsetToBaseDataOffset)
        {
            int i = 0;
            uint size = BASEBOXSIZE + FULLBOXADD + TFHDBOXADD; // full box flags, 8 bytes for base data offset and track ID size of 4 bytes
            string tfhdType = "tfhd";
            byte[] versionAndFlags = { 0x00, 0x00, 0x00, 0x01 }; // base data offset present
            MP4Box tfhd;

            tfhd = GenerateFullBox(size, tfhdType, false, "", versionAndFlags, out i);

            i += WriteToBox(tfhd.Data, i, trackID);

            // This is offset 16 (8 header, 4 version/flags, 4 track ID). The base data offset is
            // written as zero, and its position is returned so the caller can patch it in place.
            offsetToBaseDataOffset = i;
            i += WriteToBox(tfhd.Data, i, (ulong)0);     // base data offset
            return tfhd;
        }

        /// <summary>
        /// Create and return a TFXH MP4 box.
        /// </summary>
        public static MP4Box GenerateTfxhBox(byte version, ulong absTime,  ulong duration) // build a version 1 TFXH box with the given parameters (can make version 0 box if version == 0)
        {
            int i = 0;

            if (version != 0 && version != 1)
                throw new ArgumentOutOfRangeException("version", "must be 0 or 1");

            // The TFXH constants include version/flags. Version 1 gives 8 + 16 + 20 = 44 bytes and
            // version 0 gives 8 + 16 + 12 = 36.
            uint size = (uint)(BASEBOXSIZE + UUIDSIZEADD + (version == 1 ? TFXHBOXADD_V1 : TFXHBOXADD_V0));
            byte[] versionAndFlags = { version, 0x00, 0x00, 0x00 };
            string tfxhType = "uuid";
            MP4Box tfxh;

            tfxh = GenerateFullBox(size, tfxhType, false, "6D1D9B0542D544E680E2141DAFF757B2", versionAndFlags, out i);

            if (version == 1)
            {
                i += WriteToBox(tfxh.Data, i, absTime);
                i += WriteToBox(tfxh.Data, i, duration);
            }
            else
            {
                // Version 0 keeps only the low 32 bits of each value.
                i += WriteToBox(tfxh.Data, i, (uint)absTime);
                i += WriteToBox(tfxh.Data, i, (uint)duration);
            }

            return tfxh;
        }

        /// <summary>
        /// Create and return an MP4 box with samples information.
        /// </summary>
        public static MP4Box GenerateTrunBox(IList<Sample> samples) // build a TRUN box populated with samples type data that uses the needed metadata
        {
            int i = 0;
            uint sampleCount = (uint)samples.Count;
            // The box is 8 header + 4 version/flags + 4 sample count + 8 per sample, so 3 samples
            // give 40 bytes. No data offset or first-sample flags fields are written.
            uint size = BASEBOXSIZE + FULLBOXADD + TRUNBOXADD + TRUNBOXADD_SAMPLEENTRYSIZE * sampleCount;
            string trunType = "trun";
            byte[] versionAndFlags = { 0x00, 0x00, 0x03, 0x00 }; // version 0 / duration & size of sample fields present in trun entries
            MP4Box trun;

            trun = GenerateFullBox(size, trunType, false, "", versionAndFlags, out i);

            i += WriteToBox(trun.Data, i, sampleCount);

            foreach (Sample sample in samples)
            {
                // Durations are narrowed to 32 bits, the width of a version 0 trun entry.
                i += WriteToBox(trun.Data, i, (uint)sample.Duration);

                i += WriteToBox(trun.Data, i, (uint)sample.Data.Length);
            }

            return trun;
        }

        /// <summary>
        /// the unity matrix as represented in an MP4 file
        /// </summary>
        protected static uint[] UNITYMATRIX = {0x00010000, 0x00000000, 0x00000000,
                                                0x00000000, 0x00010000, 0x00000000,
                                                0x00000000, 0x00000000, 0x40000000};


    }
}
