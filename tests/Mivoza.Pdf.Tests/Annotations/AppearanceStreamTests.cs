using System.IO;
using System.Text;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Annotations
{
    public class AppearanceStreamTests
    {
        // Colour operators of the PDF content stream: G/g gray, RG/rg RGB, K/k CMYK, upper case
        // to stroke and lower case to fill.
        [Theory]
        [InlineData(new double[] { 0.5 }, true, "0.5 G\n")]
        [InlineData(new double[] { 0.5 }, false, "0.5 g\n")]
        [InlineData(new double[] { 1, 0, 0.25 }, true, "1 0 0.25 RG\n")]
        [InlineData(new double[] { 1, 0, 0.25 }, false, "1 0 0.25 rg\n")]
        [InlineData(new double[] { 0, 1, 0, 0.5 }, true, "0 1 0 0.5 K\n")]
        [InlineData(new double[] { 0, 1, 0, 0.5 }, false, "0 1 0 0.5 k\n")]
        public void ColourComponentsEndWithTheColourOperatorOfTheirCount(double[] components, bool stroke, string expected)
        {
            MemoryStream stream = new MemoryStream();

            TreeNodeSerializer.WriteColor(stream, components, 0, components.Length, stroke);

            Assert.Equal(expected, Encoding.ASCII.GetString(stream.ToArray()));
        }

        // The form matrix turns a box of width w and height h, drawn unrotated at the origin,
        // onto the rotated annotation rectangle: 90 maps (x, y) to (h - y, x), 180 to (w - x, h - y)
        // and 270 to (y, w - x).
        [Theory]
        [InlineData(0, new double[] { 1, 0, 0, 1, 0, 0 })]
        [InlineData(90, new double[] { 0, 1, -1, 0, 50, 0 })]
        [InlineData(180, new double[] { -1, 0, 0, -1, 100, 50 })]
        [InlineData(270, new double[] { 0, -1, 1, 0, 0, 100 })]
        public void AppearanceMatrixTurnsTheBoxByTheRotation(int rotation, double[] expected)
        {
            double[] matrix = PaneAttribute.CreateRotationMatrix(new double[] { 0, 0, 100, 50 }, rotation);

            Assert.Equal(expected, matrix);
        }

        // Annotation points are given in visual space: origin at the top left of the page box
        // as displayed, y growing downward. On a 612 x 792 box the page point (100, 700) is seen
        // at (100, 92) upright; turned 90 clockwise the left edge becomes the top, giving
        // (700, 100); at 180 the bottom right becomes the top left, giving (512, 700); at 270
        // the right edge becomes the top, giving (92, 512).
        [Theory]
        [InlineData(0, 100, 92)]
        [InlineData(90, 700, 100)]
        [InlineData(180, 512, 700)]
        [InlineData(270, 92, 512)]
        public void PagePointsMapToVisualSpaceByTheRotation(int rotation, double x, double y)
        {
            PdfPoint point = new PdfPoint(100, 700);

            AssemblyStack.ConvertStandardPointToVisualPoint(point, 0, 0, 612, 792, rotation);

            Assert.Equal(x, point.X);
            Assert.Equal(y, point.Y);
        }

        // The free text DA string: the Tf part and the colour operator are separated by a blank,
        // so the colour operands split off as tokens of their own; a missing part leaves no blank.
        [Theory]
        [InlineData("/F1", 12, new double[] { 1, 0, 0.5 }, "/F1 12 Tf 1 0 0.5 rg")]
        [InlineData(null, 0, new double[] { 0.5 }, "0.5 g")]
        public void FreeTextDefaultAppearanceSeparatesFontAndColour(string fontName, double fontSize, double[] components, string expected)
        {
            Assert.Equal(expected, PdfFreeTextAnnotation.BuildDefaultAppearance(fontName, fontSize, components));
        }

        // A name's delimiters, blanks, '#' and bytes above 127 are escaped as #XX
        // (PDF 32000-1, 7.3.5).
        [Theory]
        [InlineData("Approved", "Approved")]
        [InlineData("For Comment", "For#20Comment")]
        [InlineData("A#B(1)", "A#23B#281#29")]
        public void NamesAreWrittenWithEscapes(string name, string expected)
        {
            Assert.Equal(expected, DirectoryDictionary.EscapeName(name));
        }
    }
}
