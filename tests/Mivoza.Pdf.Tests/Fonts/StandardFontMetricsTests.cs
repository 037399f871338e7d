using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class StandardFontMetricsTests
    {
        // A standard font made without its constructor, which reads the string table; the face
        // alone picks the widths.
        private static PdfStandardFont Font(int face, double size)
        {
            PdfStandardFont font = (PdfStandardFont)RuntimeHelpers.GetUninitializedObject(typeof(PdfStandardFont));
            typeof(PdfStandardFont).GetField("fontFace", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(font, (PdfStandardFontFace)face);
            font.Size = size;
            return font;
        }

        // Widths from the AFM files: Helvetica H 722, e 556, l 222, o 556;
        // Times-Bold W 1000, A 722; Courier is 600 throughout.
        [Theory]
        [InlineData(0, "Hello", 12, 27.336)]
        [InlineData(5, "WA", 10, 17.22)]
        [InlineData(8, "a b!", 10, 24)]
        public void StringWidthsFollowTheAfmWidths(int face, string text, double size, double expected)
        {
            Assert.Equal(expected, Font(face, size).DisconnectPackage(text), 6);
        }

        // Courier 10: every character is 6 wide.
        [Theory]
        [InlineData("aaaa bbbb cccc", PdfStringHorizontalAlign.Left, 30, 5)] // "aaaa " is 30, "bbbb" overflows
        [InlineData("aaaa bbbb", PdfStringHorizontalAlign.Left, 20, -4)] // the first word alone overflows
        [InlineData("ab\ncd", PdfStringHorizontalAlign.Left, 100, 3)] // the line ends after its break
        [InlineData(" aaaa bbbb", PdfStringHorizontalAlign.Justified, 30, 6)] // the leading space is not measured
        public void LinesEndBeforeTheWordThatOverflows(string text, PdfStringHorizontalAlign align, double width, int expected)
        {
            PdfStringLayoutOptions layout = new PdfStringLayoutOptions();
            layout.HorizontalAlign = align;

            Assert.Equal(expected, Font(8, 10).GetFittedTextLength(text, width, layout));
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
