using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class TextFitTests
    {
        // A font whose lines are a given number of sizes high. It and the appearance are made
        // without their constructors, which read the string table.
        private class LineHeightFont : PdfFont
        {
            public double Factor;

            internal override double GetCharacterWidth(char ch)
            {
                return 500;
            }

            internal override double LineHeight
            {
                get { return Size * Factor; }
            }

            internal override double CapHeight
            {
                get { return Size; }
            }
        }

        [Theory]
        [InlineData(8, 1.2)]
        [InlineData(9, 1.15)]
        [InlineData(10, 1.117)]
        public void AMultilineCellsHeightKeepsEveryLineInTheFit(double size, double factor)
        {
            LineHeightFont font = (LineHeightFont)RuntimeHelpers.GetUninitializedObject(typeof(LineHeightFont));
            font.Size = size;
            font.Factor = factor;
            List<string> lines = new List<string> { "a", "b", "c", "d", "e" };

            // The cell reserves margins 1 and 1 and the lines' height; drawing gives the fit the
            // cell's height less the same margins.
            double cellHeight = 1 + 1 + PdfTextEngine.GetLinesHeight(lines.Count, font);
            PdfStringAppearanceOptions appearance = (PdfStringAppearanceOptions)RuntimeHelpers.GetUninitializedObject(typeof(PdfStringAppearanceOptions));
            appearance.Font = font;
            PdfStringLayoutOptions layout = new PdfStringLayoutOptions();
            layout.Height = cellHeight - 1 - 1;

            Assert.Equal(5, ComponentTree.FitLinesToHeight(lines, appearance, layout, out double firstLineY).Count);
        }
    }
}
