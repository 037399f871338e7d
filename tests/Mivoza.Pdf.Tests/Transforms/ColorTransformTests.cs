using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Transforms;
using Xunit;

namespace Mivoza.Pdf.Tests.Transforms
{
    public class ColorTransformTests
    {
        // The transforms' constructors create colour spaces, whose names go through the string
        // table; the device colour operators tried here touch none of the fields they set.
        private sealed class Gray : PdfConvertToGrayTransform
        {
            internal PdfContentStreamOperator Run(PdfContentStreamOperator input)
            {
                var output = new List<PdfContentStreamOperator>();
                this.TransformOperator(input, output);
                return Assert.Single(output);
            }
        }

        private sealed class Cmyk : PdfConvertToCmykTransform
        {
            internal PdfContentStreamOperator Run(PdfContentStreamOperator input)
            {
                var output = new List<PdfContentStreamOperator>();
                this.TransformOperator(input, output);
                return Assert.Single(output);
            }
        }

        private sealed class Rgb : PdfConvertToRgbTransform
        {
            internal PdfContentStreamOperator Run(PdfContentStreamOperator input)
            {
                var output = new List<PdfContentStreamOperator>();
                this.TransformOperator(input, output);
                return Assert.Single(output);
            }
        }

        private static T New<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

        [Fact]
        public void GrayTransformWeighsRgbAndConvertsCmykThroughRgb()
        {
            var gray = New<Gray>();

            var fill = Assert.IsType<PdfSetGrayFillOperator>(gray.Run(new PdfSetRgbFillOperator(1, 0.5, 0)));
            Assert.Equal(0.21 + 0.36, fill.G, 6);

            // Cyan ink prints as RGB 0 0.6784 0.9373 in the colour utility's corner table.
            var stroke = Assert.IsType<PdfSetGrayStrokeOperator>(gray.Run(new PdfSetCmykStrokeOperator(1, 0, 0, 0)));
            Assert.Equal(0.72 * 0.6784 + 0.07 * 0.9373, stroke.G, 6);
        }

        [Fact]
        public void CmykTransformPutsGrayInBlackAndConvertsRgb()
        {
            var cmyk = New<Cmyk>();

            var fill = Assert.IsType<PdfSetCmykFillOperator>(cmyk.Run(new PdfSetGrayFillOperator(0.25)));
            Assert.Equal(new[] { 0, 0, 0, 0.75 }, new[] { fill.C, fill.M, fill.Y, fill.K });

            var stroke = Assert.IsType<PdfSetCmykStrokeOperator>(cmyk.Run(new PdfSetRgbStrokeOperator(1, 0, 0)));
            Assert.Equal(new[] { 0.0, 1, 1, 0 }, new[] { stroke.C, stroke.M, stroke.Y, stroke.K });
        }

        [Fact]
        public void RgbTransformSpreadsGrayOverTheThreeChannels()
        {
            var rgb = Assert.IsType<PdfSetRgbStrokeOperator>(New<Rgb>().Run(new PdfSetGrayStrokeOperator(0.4)));

            Assert.Equal(new[] { 0.4, 0.4, 0.4 }, new[] { rgb.R, rgb.G, rgb.B });
        }
    }
}
