using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class Type1MetricsTests
    {
        private const string Afm =
            "StartFontMetrics 4.1\n" +
            "FontName Test-Italic\n" +
            "ItalicAngle -12\n" +
            "IsFixedPitch false\n" +
            "FontBBox -170 -225 1116 931\n" +
            "CapHeight 718\nXHeight 523\nAscender 718\nDescender -207\nStdVW 88\n" +
            "StartCharMetrics 4\n" +
            "C 32 ; WX 278 ; N space ; B 0 0 0 0 ;\n" +
            "C 39 ; WX 222 ; N quoteright ; B 65 463 218 718 ;\n" +
            "C 169 ; WX 191 ; N quotesingle ; B 59 463 132 718 ;\n" +
            "C -1 ; WX 556 ; N Euro ; B 0 0 0 0 ;\n" +
            "C 200 ; WX 400 ; N unknownglyph ; B 0 0 0 0 ;\n" +
            "EndCharMetrics\nEndFontMetrics\n";

        [Fact]
        public void AfmReaderReadsHeader()
        {
            Type1FontMetrics metrics = AfmMetricsReader.Read(new MemoryStream(Encoding.ASCII.GetBytes(Afm)));
            Assert.Equal("Test-Italic", metrics.FontName);
            Assert.Equal(-207, metrics.Descent);
            Assert.Equal(718, metrics.CapHeight);
            Assert.Equal(88, metrics.StemV);
            Assert.Equal(new double[] { -170, -225, 1116, 931 }, metrics.FontBoundingRectange);
            Assert.Equal(278, metrics.DefaultWidth);
            // Nonsymbolic 32 with italic 64.
            Assert.Equal(96, metrics.PdfFlags);
        }

        // Widths go to the WinAnsi code of the glyph name: quoteright 0x92, quotesingle 0x27,
        // Euro 0x80; an unknown name keeps the AFM code.
        [Theory]
        [InlineData(0x92, 222)]
        [InlineData(0x27, 191)]
        [InlineData(0x80, 556)]
        [InlineData(200, 400)]
        public void AfmWidthsFollowWinAnsiCodes(int code, double width)
        {
            Type1FontMetrics metrics = AfmMetricsReader.Read(new MemoryStream(Encoding.ASCII.GetBytes(Afm)));
            Assert.Equal(width, metrics.CharMetricsDictionary[code]);
        }

        [Fact]
        public void DataReadersReadByteOrder()
        {
            byte[] data = { 0x12, 0x34, 0x56, 0x78, 0xFF, 0xFE };
            BinaryDataReader big = new BinaryDataReader(new MemoryStream(data));
            Assert.Equal(0x12345678u, big.ReadUInt32());
            Assert.Equal(-2, big.ReadInt16());
            LittleEndianDataReader little = new LittleEndianDataReader(new MemoryStream(data));
            Assert.Equal(0x78563412u, little.ReadUInt32());
            Assert.Equal(0xFEFF, little.ReadUInt16());
        }

        [Fact]
        public void PfmReaderReadsMetricsAndWidths()
        {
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
            PutWord(pfm, 222, unchecked((ushort)-120)); // slant in tenths of a degree
            PutWord(pfm, 300, 250);
            PutWord(pfm, 302, 333);
            PutWord(pfm, 304, 408);
            Encoding.ASCII.GetBytes("Test-Roman").CopyTo(pfm, 400);

            Type1FontMetrics metrics = new PfmFileReader("").Read(new MemoryStream(pfm));
            Assert.Equal("Test-Roman", metrics.FontName);
            Assert.Equal(750, metrics.Ascent);
            Assert.Equal(700, metrics.CapHeight);
            Assert.Equal(-12, metrics.ItalicAngle, 5);
            Assert.Equal(32, metrics.FirstChar);
            Assert.Equal(333, metrics.CharMetricsDictionary[33]);
            Assert.Equal(250, metrics.DefaultWidth);
        }

        [Fact]
        public void PfbReaderJoinsTheThreeSegments()
        {
            byte[] pfb = { 0x80, 1, 2, 0, 0, 0, (byte)'a', (byte)'b', 0x80, 2, 3, 0, 0, 0, 1, 2, 3, 0x80, 1, 1, 0, 0, 0, (byte)'z' };
            int[] lengths;
            Stream joined = PfbFileReader.Read(new MemoryStream(pfb), out lengths);
            Assert.Equal(new[] { 2, 3, 1 }, lengths);
            byte[] data = new byte[6];
            joined.Position = 0;
            joined.Read(data, 0, 6);
            Assert.Equal(new byte[] { (byte)'a', (byte)'b', 1, 2, 3, (byte)'z' }, data);
        }

        [Fact]
        public void PfbReaderRefusesAWrongSegmentType()
        {
            byte[] pfb = { 0x80, 2, 0, 0, 0, 0 };
            int[] lengths;
            Assert.ThrowsAny<System.Exception>(() => PfbFileReader.Read(new MemoryStream(pfb), out lengths));
        }

        private static void PutWord(byte[] data, int offset, int value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }

        private static void PutDWord(byte[] data, int offset, int value)
        {
            PutWord(data, offset, value);
            PutWord(data, offset + 2, value >> 16);
        }
    }
}
