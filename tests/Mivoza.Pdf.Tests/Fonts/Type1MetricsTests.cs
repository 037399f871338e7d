/*
 * Checks the AFM reader on an inline metrics file: its header values, the PDF flags it derives and
 * how character widths are keyed. Also checks the byte order of the little-endian data reader.
 */
using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class Type1MetricsTests
    {
        /// <summary>
        /// The Euro line has code -1, so its width can be placed only through its glyph name.
        /// </summary>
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
            // Header keys land in differently named properties: Descender in Descent, StdVW in
            // StemV, FontBBox in FontBoundingRectange.
            Type1FontMetrics metrics = AfmMetricsReader.Read(new MemoryStream(Encoding.ASCII.GetBytes(Afm)));
            Assert.Equal("Test-Italic", metrics.FontName);
            Assert.Equal(-207, metrics.Descent);
            Assert.Equal(718, metrics.CapHeight);
            Assert.Equal(88, metrics.StemV);
            Assert.Equal(new double[] { -170, -225, 1116, 931 }, metrics.FontBoundingRectange);
            // 278 is the width of code 32, the space.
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
        public void LittleEndianReaderReadsLowByteFirst()
        {
            byte[] data = { 0x12, 0x34, 0x56, 0x78, 0xFF, 0xFE };
            LittleEndianDataReader little = new LittleEndianDataReader(new MemoryStream(data));
            // 12 34 56 78 read low byte first gives 0x78563412. FF FE then gives 0xFEFF, read as
            // unsigned.
            Assert.Equal(0x78563412u, little.ReadUInt32());
            Assert.Equal(0xFEFF, little.ReadUInt16());
        }
    }
}
