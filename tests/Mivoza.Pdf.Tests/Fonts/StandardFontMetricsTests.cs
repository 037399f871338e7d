using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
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
            Assert.Equal(expected, Font(face, size).GetTextWidth(text), 6);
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
    }
}
