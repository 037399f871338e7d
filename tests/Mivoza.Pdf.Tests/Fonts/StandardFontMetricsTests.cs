using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class StandardFontMetricsTests
    {
        // The same sum PdfFont.DisconnectPackage makes: WinAnsi codes index the face's widths,
        // in 1000ths of the size.
        private static double Width(int face, string text, double size)
        {
            double width = 0;
            foreach (byte code in PageService.ChangePciture.SelectClient(text))
            {
                width += MemoryScope.managerInstance[face][code];
            }
            return width * size / 1000.0;
        }

        // Widths from the AFM files: Helvetica H 722, e 556, l 222, o 556;
        // Times-Bold W 1000, A 722; Courier is 600 throughout.
        [Theory]
        [InlineData(0, "Hello", 12, 27.336)]
        [InlineData(5, "WA", 10, 17.22)]
        [InlineData(8, "a b!", 10, 24)]
        public void StringWidthsFollowTheAfmWidths(int face, string text, double size, double expected)
        {
            Assert.Equal(expected, Width(face, text, size), 6);
        }

        [Theory]
        [InlineData(0, 0x80, 556)] // Euro
        [InlineData(0, 0xA0, 278)] // no-break space takes the space
        [InlineData(4, 0x96, 500)] // endash
        [InlineData(0, 0x81, 350)] // unused code takes the bullet
        [InlineData(12, 0x61, 631)] // Symbol alpha
        [InlineData(13, 0x21, 974)] // ZapfDingbats a1
        public void WidthsAreIndexedByTheFacesEncoding(int face, int code, int expected)
        {
            Assert.Equal(expected, MemoryScope.managerInstance[face][code]);
        }

        [Fact]
        public void FaceTablesFollowPdfStandardFontFace()
        {
            Assert.Equal("/Times-BoldItalic", MemoryScope.optionsSet[7]);
            Assert.Equal(662, MemoryScope.namesList[4]);
            Assert.Equal(-157, MemoryScope.handlerSet[11]);
            Assert.Equal(new double[] { -166, -225, 1000, 931 }, MemoryScope.queryID[0]);
        }
    }
}
