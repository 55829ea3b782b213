/*
 * Checks the byte layout of the fragmented MP4 output that PushEncoder, Fragment and
 * MP4BoxGenerator produce, by parsing the serialized bytes again. The Boxes helper walks sibling
 * boxes using their big-endian size and type, and the tests descend into moof and traf the same
 * way, reading fields at fixed offsets with U32 and U64. Serialize writes a single box to a
 * MemoryStream, and LargeBoxGenerator reaches GenerateBox to build a box that uses the 64-bit size
 * form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.MediaPlatform.ContentManager.AdInsertionLib;
using Xunit;

namespace ContentManager.Tests.AdInsertion
{
    /// <summary>
    /// The fragmented MP4 layout the publishing point parses: box sizes, tfxd time and duration, trun entries, mfra.
    /// </summary>
    public class BoxLayoutTests
    {
        [Fact]
        public void EncoderWritesHeaderBoxesOnceThenAMoofAndMdatPerFragment()
        {
            var output = new MemoryStream();
            // An empty push URL together with a trace stream lets the encoder's output be captured
            // in memory.
            var encoder = new PushEncoder(string.Empty, new Manifest("ad"), false);
            encoder.AddTraceStream(output);
            for (ulong time = 1; time <= 2; time++)
            {
                var fragment = new Fragment(time);
                fragment.AddSample("<AdPod />", 10000000, true);
                encoder.Write(fragment);
            }

            byte[] data = output.ToArray();
            var top = Boxes(data, 0, data.Length);
            Assert.Equal(new[] { "ftyp", "uuid", "moov", "moof", "mdat", "moof", "mdat" }, top.Select(b => b.Item1));
            // The 16 bytes after the uuid box's 8-byte header are its extended type.
            Assert.Equal("A5D40B30E81411DDBA2F0800200C9A66", BitConverter.ToString(data, top[1].Item2 + 8, 16).Replace("-", string.Empty));
            // The text starts at offset 28, after the 8-byte header, the 16-byte extended type and
            // 4 more bytes, and must name the manifest's track "ad".
            Assert.Contains("<param name=\"trackName\" value=\"ad\"", Encoding.ASCII.GetString(data, top[1].Item2 + 28, top[1].Item3 - 28));

            var moof = top[3];
            var moofChildren = Boxes(data, moof.Item2 + 8, moof.Item2 + moof.Item3);
            Assert.Equal(new[] { "mfhd", "traf" }, moofChildren.Select(b => b.Item1));
            var traf = Boxes(data, moofChildren[1].Item2 + 8, moofChildren[1].Item2 + moofChildren[1].Item3);
            Assert.Equal(new[] { "tfhd", "uuid", "trun" }, traf.Select(b => b.Item1));
            // The track id sits 12 bytes into tfhd, after its header and 4-byte flags word.
            Assert.Equal(1u, U32(data, traf[0].Item2 + 12));
            // The 64-bit data offset equals the moof size plus mdat's 8-byte header, so, counted
            // from the start of moof, it lands on the first sample byte.
            Assert.Equal((ulong)(moof.Item3 + 8), U64(data, traf[0].Item2 + 16));
            // mfhd starts 8 bytes into each moof and holds the sequence number 12 bytes into
            // itself, which gives 1 for the first fragment and 2 for the second.
            Assert.Equal(new uint[] { 1, 2 }, new[] { top[3], top[5] }.Select(b => U32(data, b.Item2 + 8 + 12)));
        }

        // Fragment writes version 1: 64-bit time and duration.
        [Fact]
        public void TfxdBoxCarriesTimeAndDurationIn64Bits()
        {
            // The time 0x100000001 does not fit in 32 bits, so reading it back intact proves that
            // 64-bit fields are used.
            byte[] box = MP4BoxGenerator.GenerateTfxhBox(1, 0x100000001UL, 10000000UL).Data;

            // The 44 bytes are an 8-byte header, a 16-byte extended type, 4 bytes starting with
            // the version, and two 8-byte fields.
            Assert.Equal(44, box.Length);
            Assert.Equal(44u, U32(box, 0));
            Assert.Equal("uuid6D1D9B0542D544E680E2141DAFF757B2", Encoding.ASCII.GetString(box, 4, 4) + BitConverter.ToString(box, 8, 16).Replace("-", string.Empty));
            Assert.Equal(1, box[24]);
            Assert.Equal(0x100000001UL, U64(box, 28));
            Assert.Equal(10000000UL, U64(box, 36));
        }

        [Fact]
        public void TrunListsEachSamplesDurationAndSizeAndMdatHoldsTheirData()
        {
            // The empty third sample checks that a zero-length sample still gets a trun entry with
            // size 0. The durations are 1000, 2000 and 3000.
            string[] samples = { "a", "bc", "" };
            var fragment = new Fragment(70);
            for (int i = 0; i < samples.Length; i++)
            {
                fragment.AddSample(samples[i], 1000 * (ulong)(i + 1), true);
            }

            byte[] moof = Serialize(fragment.GeneratePopulatedMoofBox(1, 1));
            var trafBox = Boxes(moof, 8, moof.Length)[1];
            var traf = Boxes(moof, trafBox.Item2 + 8, trafBox.Item2 + trafBox.Item3);
            int trun = traf[2].Item2;
            // The trun box is 16 bytes of header, flags and count plus 8 bytes per entry (duration
            // and size), so three samples make 40 bytes.
            Assert.Equal(16 + 8 * samples.Length, traf[2].Item3);
            Assert.Equal(0x000300u, U32(moof, trun + 8));
            Assert.Equal((uint)samples.Length, U32(moof, trun + 12));
            for (int i = 0; i < samples.Length; i++)
            {
                Assert.Equal(1000u * (uint)(i + 1), U32(moof, trun + 16 + 8 * i));
                Assert.Equal((uint)samples[i].Length, U32(moof, trun + 20 + 8 * i));
            }
            // The tfxd box is the second child of traf, and its duration field sits 36 bytes in,
            // as in the tfxd test.
            Assert.Equal(fragment.Duration, U64(moof, traf[1].Item2 + 36));

            byte[] mdat = Serialize(fragment.GeneratePopulatedMdatBox());
            Assert.Equal((uint)mdat.Length, U32(mdat, 0));
            // mdat holds the sample bytes back to back with no separators, here "abc".
            Assert.Equal("mdat" + string.Concat(samples), Encoding.ASCII.GetString(mdat, 4, mdat.Length - 4));
        }

        [Fact]
        public void MfraEndsTheStreamWithAnMfroHoldingTheMfraSize()
        {
            MP4Box mfra = MP4BoxGenerator.GenerateMfraBox();
            mfra.AppendChild(MP4BoxGenerator.GenerateMfroBox());
            // UpdateContainerSizes must run after AppendChild; otherwise mfra's size field would
            // not count the mfro box.
            mfra.UpdateContainerSizes();

            byte[] data = Serialize(mfra);
            var box = Boxes(data, 0, data.Length).Single();
            Assert.Equal("mfra", box.Item1);
            var mfro = Boxes(data, 8, data.Length).Single();
            Assert.Equal("mfro", mfro.Item1);
            Assert.Equal(16, mfro.Item3);
            Assert.Equal(0u, U32(data, mfro.Item2 + 8));
            // mfro is 16 bytes: a header, a zero version and flags word, and the size of the whole
            // mfra, here data.Length.
            Assert.Equal((uint)data.Length, U32(data, mfro.Item2 + 12));
        }

        [Fact]
        public void TkhdBoxIsAnEnabledVersion0TrackHeaderWithTheTrackId()
        {
            byte[] box = MP4BoxGenerator.GenerateTkhdBox(2).Data;

            // A version 0 tkhd is 92 bytes. The flags word is 7, and the track id sits at offset
            // 20, after two 4-byte time fields.
            Assert.Equal(92, box.Length);
            Assert.Equal(92u, U32(box, 0));
            Assert.Equal("tkhd", Encoding.ASCII.GetString(box, 4, 4));
            Assert.Equal(7u, U32(box, 8));
            Assert.Equal(2u, U32(box, 20));
            // The nine words at offset 48 are the unity matrix in the standard's fixed-point form.
            Assert.Equal(new uint[] { 0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000 }, Enumerable.Range(0, 9).Select(j => U32(box, 48 + 4 * j)));
        }

        // A large-size box: size field 1, the type, then the 64-bit size.
        [Fact]
        public void LargeSizeBoxCarriesItsSizeAfterItsType()
        {
            MP4Box box = LargeBoxGenerator.Generate("moof");
            box.AppendChild(MP4BoxGenerator.GenerateMfhdBox(1));
            box.UpdateContainerSizes();

            byte[] data = Serialize(box);
            // A size field of 1 marks a large box, and its real size follows the type as a 64-bit
            // value.
            Assert.Equal(1u, U32(data, 0));
            Assert.Equal("moof", Encoding.ASCII.GetString(data, 4, 4));
            Assert.Equal((ulong)data.Length, U64(data, 8));
        }

        [Fact]
        public void SparseEncoderWithoutPushUrlWritesAndEndsOnItsTraceStream()
        {
            var output = new MemoryStream();
            var encoder = new PushEncoder(string.Empty, new Manifest("ad"), true);
            encoder.AddTraceStream(output);
            var fragment = new Fragment(1);
            fragment.AddSample("<AdPod />", 10000000, true);
            encoder.Write(fragment);

            // Without a push URL, EndStream succeeds by writing mfra to the trace stream only, so
            // it appears after the single moof and mdat pair.
            Assert.True(encoder.EndStream(true));
            byte[] data = output.ToArray();
            Assert.Equal(new[] { "ftyp", "uuid", "moov", "moof", "mdat", "mfra" }, Boxes(data, 0, data.Length).Select(b => b.Item1));
        }

        // The boxes laid one after another in data between offset and end: type, start and size.
        private static List<Tuple<string, int, int>> Boxes(byte[] data, int offset, int end)
        {
            var boxes = new List<Tuple<string, int, int>>();
            while (offset < end)
            {
                int size = (int)U32(data, offset);
                // Requiring at least 8 bytes and no overrun makes a corrupt size fail the test
                // instead of looping or reading past the end.
                Assert.InRange(size, 8, end - offset);
                boxes.Add(Tuple.Create(Encoding.ASCII.GetString(data, offset + 4, 4), offset, size));
                offset += size;
            }
            return boxes;
        }

        /// <summary>
        /// Derives from MP4BoxGenerator so that it can call GenerateBox with the large-size header
        /// length and the flag set to true.
        /// </summary>
        private class LargeBoxGenerator : MP4BoxGenerator
        {
            public static MP4Box Generate(string type)
            {
                int written;
                return GenerateBox(BASEBOXSIZE + LARGESIZEADD, type, true, string.Empty, out written);
            }
        }

        private static byte[] Serialize(MP4Box box)
        {
            var output = new MemoryStream();
            box.Serialize(new[] { output });
            return output.ToArray();
        }

        private static uint U32(byte[] data, int offset)
        {
            // Reads a big-endian unsigned 32-bit value, which is the byte order box fields use.
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        private static ulong U64(byte[] data, int offset)
        {
            // Combines two big-endian 32-bit halves, with the high word first.
            return (ulong)U32(data, offset) << 32 | U32(data, offset + 4);
        }
    }
}
