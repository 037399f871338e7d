/*
 * Checks RGB to CMYK and CMYK to RGB conversion with worked values. Also checks two colour spaces
 * built without constructors, whose private fields SetField lays by reflection: an indexed space
 * over a separation with a CMYK alternate, and a separation with an identity tint transform over
 * gray.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.PdfFunctions;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class ColorConversionTests
    {
        /// <summary>
        /// The rows fit K = 1 - max(r, g, b) and C = (1 - r - K) / (1 - K). For (0.2, 0.4, 0.8): K
        /// = 0.2, C = 0.6 / 0.8 = 0.75, M = 0.5, Y = 0. For black, K = 1 and C, M, Y are expected
        /// as 0 where that division has a zero divisor.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, 0, 0, 1)]
        [InlineData(0.5, 0.5, 0.5, 0, 0, 0, 0.5)]
        [InlineData(1, 0.5, 0, 0, 0.5, 1, 0)]
        [InlineData(0.2, 0.4, 0.8, 0.75, 0.5, 0, 0.2)]
        public void RgbToCmykTakesBlackFromTheBrightestComponent(double r, double g, double b, double c, double m, double y, double k)
        {
            double cc, mm, yy, kk;

            PdfColorUtility.ConvertRgbToCmyk(r, g, b, out cc, out mm, out yy, out kk);

            Assert.Equal(new[] { c, m, y, k }, new[] { cc, mm, yy, kk }, new ToleranceComparer());
        }

        /// <summary>
        /// Each row is a pure corner: no ink gives white, and full cyan or full black gives that
        /// corner's fixed colour.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, 1, 1, 1)]
        [InlineData(1, 0, 0, 0, 0, 0.6784, 0.9373)]
        [InlineData(0, 0, 0, 1, 0.1373, 0.1216, 0.1255)]
        public void CmykToRgbGivesTheColourOfEachInkCorner(double c, double m, double y, double k, double r, double g, double b)
        {
            double rr = 0, gg = 0, bb = 0;

            // The leading 9 sits before offset 1, so it shows the inks are read from the given
            // offset.
            PdfColorUtility.ConvertCmykToRgb(new[] { 9, c, m, y, k }, 1, ref rr, ref gg, ref bb);

            Assert.Equal(new[] { r, g, b }, new[] { rr, gg, bb }, new ToleranceComparer());
        }

        [Fact]
        public void CmykToRgbWeighsTheCornersByInkAmounts()
        {
            // Half cyan: the white corner and the cyan corner each weigh 0.5, so
            // r = 0.5, g = 0.5 + 0.5 * 0.6784, b = 0.5 + 0.5 * 0.9373.
            double rr = 0, gg = 0, bb = 0;

            // Offset 0 here, since the array holds only the four inks.
            PdfColorUtility.ConvertCmykToRgb(new[] { 0.5, 0, 0, 0 }, 0, ref rr, ref gg, ref bb);

            Assert.Equal(new[] { 0.5, 0.8392, 0.96865 }, new[] { rr, gg, bb }, new ToleranceComparer());
        }

        [Fact]
        public void IndexedColourOverASeparationGivesTheWholeAlternateEntry()
        {
            // A separation with a CMYK alternate keeps four values for each index. The spaces are
            // made without their constructors, which read the string table.
            PdfSeparationColorSpace separation = (PdfSeparationColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfSeparationColorSpace));
            SetField(separation, "alternateColorSpace", RuntimeHelpers.GetUninitializedObject(typeof(PdfCmykColorSpace)));
            PdfIndexedColorSpace indexed = (PdfIndexedColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfIndexedColorSpace));
            SetField(indexed, "m_BaseColorSpace", separation);
            // Four values per index. Index 0 is all zeros and index 1 starts at 4 * 1 with 0.1 to
            // 0.4.
            SetField(indexed, "m_ColorValueTableCache", new[] { 0, 0, 0, 0, 0.1, 0.2, 0.3, 0.4 });
            double[] cmyk = new double[4];

            // The whole four-value alternate entry comes back, not the separation's single tint.
            indexed.ConvertToDeviceColor(new double[] { 1 }, 0, cmyk, 0);

            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, cmyk);
        }

        [Fact]
        public void SeparationTintIsReadAtTheColourOffset()
        {
            // Identity tint transform into DeviceGray: tint 1 at offset 1 is white, while the 0
            // ahead of it would be black. The constructors name their spaces through the string
            // table, so the fields are laid here.
            var separation = (PdfSeparationColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfSeparationColorSpace));
            SetField(separation, "tintTransform", new IdentityFunction());
            // A bare gray alternate takes the one output of the identity transform as its gray
            // level.
            SetField(separation, "alternateColorSpace", RuntimeHelpers.GetUninitializedObject(typeof(PdfGrayColorSpace)));
            SetField(separation, "cachedRgb", new Dictionary<double, byte[]>());
            byte[] rgb = new byte[3];

            separation.ConvertToRgb(new double[] { 0, 1 }, 1, rgb, 0);

            Assert.Equal(new byte[] { 255, 255, 255 }, rgb);
        }

        /// <summary>
        /// Looks the field up on the runtime type. A wrong name makes GetField return null, so
        /// SetValue throws.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        private class IdentityFunction : PdfFunction
        {
            public override double[] Calculate(double[] input)
            {
                // The output equals the input, copied into a new array.
                return (double[])input.Clone();
            }
        }

        private class ToleranceComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b)
            {
                return System.Math.Abs(a - b) < 1e-9;
            }

            public int GetHashCode(double value)
            {
                return 0;
            }
        }
    }
}
