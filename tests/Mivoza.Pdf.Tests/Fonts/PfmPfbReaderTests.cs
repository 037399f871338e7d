/*
 * Checks the PFM and PFB readers on hand-built byte arrays. The PFM test lays little-endian words
 * and double words at fixed offsets with the two helpers, then reads the buffer back as Type 1
 * metrics. The PFB tests feed segmented streams and check the joined data, the segment lengths and
 * the refusal of a bad first segment.
 */
using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class PfmPfbReaderTests
    {
        [Fact]
        public void PfmReaderReadsMetricsAndWidths()
        {
            // The buffer must reach past the extent table at 300 and the name at 400. Every byte
            // not set stays zero.
            byte[] pfm = new byte[700];
            PutWord(pfm, 74, 750);      // ascent
            pfm[90] = 1;                // pitch and family
            PutWord(pfm, 91, 500);      // average width
            PutWord(pfm, 93, 900);      // maximum width
            pfm[95] = 32;               // first char
            pfm[96] = 34;               // last char
            PutDWord(pfm, 119, 200);    // extended metrics
            PutDWord(pfm, 123, 300);    // extent table
            PutDWord(pfm, 139, 400);    // driver info: the font name
            PutWord(pfm, 214, 700);     // cap height
            PutWord(pfm, 216, 500);     // x height
            PutWord(pfm, 220, 210);     // lower-case descent
            // -120 tenths is stored as its 16-bit two's complement, so the expected angle of -12
            // needs the reader to take the word as signed and divide it by ten.
            PutWord(pfm, 222, unchecked((ushort)-120)); // slant in tenths of a degree
            // The extent table holds one width per code from first to last char, so codes 32, 33
            // and 34 get 250, 333 and 408. The width of code 32, 250, is also the expected default
            // width.
            PutWord(pfm, 300, 250);
            PutWord(pfm, 302, 333);
            PutWord(pfm, 304, 408);
            Encoding.ASCII.GetBytes("Test-Roman").CopyTo(pfm, 400);

            Type1FontMetrics metrics = new PfmFileReader("").Read(new MemoryStream(pfm));
            Assert.Equal("Test-Roman", metrics.FontName);
            Assert.Equal(750, metrics.Ascent);
            Assert.Equal(700, metrics.CapHeight);
            // The descent is stored as the positive 210 and expected as -210, so the reader
            // negates it.
            Assert.Equal(-210, metrics.Descent);
            Assert.Equal(-12, metrics.ItalicAngle, 5);
            Assert.Equal(32, metrics.FirstChar);
            Assert.Equal(333, metrics.CharMetricsDictionary[33]);
            Assert.Equal(250, metrics.DefaultWidth);

            // Bit 0 of the pitch and family byte set means variable pitch, clear means fixed.
            Assert.False(metrics.IsFixedPitch);
            // Only bit 0 is cleared and the same buffer is read again, so the flip in IsFixedPitch
            // comes from that bit alone.
            pfm[90] = 0;
            Assert.True(new PfmFileReader("").Read(new MemoryStream(pfm)).IsFixedPitch);
        }

        [Fact]
        public void PfbReaderJoinsTheThreeSegments()
        {
            // Each segment is 0x80, a type byte (1 for the text parts, 2 for the binary part) and
            // a four-byte little-endian length. The lengths here are 2, 3 and 1, so the joined
            // data is a b, 1 2 3, z.
            byte[] pfb = { 0x80, 1, 2, 0, 0, 0, (byte)'a', (byte)'b', 0x80, 2, 3, 0, 0, 0, 1, 2, 3, 0x80, 1, 1, 0, 0, 0, (byte)'z' };
            int[] lengths;
            Stream joined = PfbFileReader.Read(new MemoryStream(pfb), out lengths);
            Assert.Equal(new[] { 2, 3, 1 }, lengths);
            byte[] data = new byte[6];
            // The stream is rewound first, so the test does not depend on where the reader leaves
            // the position.
            joined.Position = 0;
            joined.Read(data, 0, 6);
            Assert.Equal(new byte[] { (byte)'a', (byte)'b', 1, 2, 3, (byte)'z' }, data);
        }

        [Fact]
        public void PfbReaderRefusesAWrongSegmentType()
        {
            // The first segment has type 2 where type 1 is expected, and its header alone is
            // given, so any exception passes.
            byte[] pfb = { 0x80, 2, 0, 0, 0, 0 };
            int[] lengths;
            Assert.ThrowsAny<System.Exception>(() => PfbFileReader.Read(new MemoryStream(pfb), out lengths));
        }

        /// <summary>
        /// Stores the low 16 bits of value low byte first: 750 (0x02EE) becomes EE 02. Higher bits
        /// are dropped.
        /// </summary>
        private static void PutWord(byte[] data, int offset, int value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }

        /// <summary>
        /// Writes the low word, then the high word, so 400 becomes 90 01 00 00.
        /// </summary>
        private static void PutDWord(byte[] data, int offset, int value)
        {
            PutWord(data, offset, value);
            PutWord(data, offset + 2, value >> 16);
        }
    }
}
