/*
 * Checks the matrix type's rotation, the order in which Translate, Rotate and Multiply compose,
 * and inversion. Also checks rotation of a point about a centre on a page whose y axis grows
 * downward.
 */
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class MatrixTests
    {
        [Fact]
        public void RotateByNinetyDegreesTurnsTheXAxisOntoTheYAxis()
        {
            PdfMatrix m = new PdfMatrix();
            m.Rotate(90);

            // (1, 0) goes to (cos 90, sin 90) = (0, 1).
            PdfPoint p = m.TransformPoint(1, 0);

            Assert.Equal(0, p.X, 9);
            Assert.Equal(1, p.Y, 9);
        }

        [Fact]
        public void PrependedStepsApplyBeforeTheEarlierOnes()
        {
            // Translate(10, 20) then Rotate(90): the rotation is applied to the point first,
            // (1, 0) -> (0, 1), then the translation gives (10, 21).
            PdfMatrix m = new PdfMatrix();
            m.Translate(10, 20);
            m.Rotate(90);

            PdfPoint p = m.TransformPoint(1, 0);

            Assert.Equal(10, p.X, 9);
            Assert.Equal(21, p.Y, 9);
        }

        [Fact]
        public void AppendedMultiplicationAppliesThisMatrixFirst()
        {
            // Scale by 2, then translate by (5, 3): (1, 1) -> (2, 2) -> (7, 5).
            PdfMatrix m = new PdfMatrix(2, 0, 0, 2, 0, 0);
            // With true, the argument applies after this matrix, so the translation (5, 3) is not
            // scaled and the scale stays in M11 and M22.
            m.Multiply(new PdfMatrix(1, 0, 0, 1, 5, 3), true);

            Assert.Equal(new[] { 2.0, 0, 0, 2, 5, 3 }, new[] { m.M11, m.M12, m.M21, m.M22, m.TX, m.TY });
        }

        [Fact]
        public void InvertUndoesScaleAndTranslation()
        {
            // x' = 2x + 5, y' = 2y + 3, so the inverse is x = 0.5x' - 2.5, y = 0.5y' - 1.5.
            PdfMatrix m = new PdfMatrix(2, 0, 0, 2, 5, 3);
            m.Invert();

            Assert.Equal(new[] { 0.5, 0, 0, 0.5, -2.5, -1.5 }, new[] { m.M11, m.M12, m.M21, m.M22, m.TX, m.TY });
        }

        [Theory]
        [InlineData(90, 0, -10)]
        [InlineData(180, -10, 0)]
        [InlineData(-90, 0, 10)]
        public void PointRotationAboutACentreTurnsCounterClockwiseOnAYDownPage(double rotation, double x, double y)
        {
            double rx, ry;

            // Rotates (10, 0) about (0, 0). With y down, 90 gives (0, -10), up the page; 180 gives
            // (-10, 0); and -90 gives (0, 10).
            PaneAttribute.RotatePoint(0, 0, 10, 0, rotation, out rx, out ry);

            Assert.Equal(x, rx, 9);
            Assert.Equal(y, ry, 9);
        }
    }
}
