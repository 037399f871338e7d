/*
 * Runs the grey, CMYK and RGB page transforms on single colour operators and checks the converted
 * operator each one emits. The transforms are made without constructors, and only the private
 * fields an operator reads are set by reflection. Run calls the private TransformOperator, which
 * appends its output to a list, and requires exactly one operator back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Transforms;
using Xunit;

namespace Mivoza.Pdf.Tests.Transforms
{
    public class ColorTransformTests
    {
        // The transforms' constructors create colour spaces, whose names go through the string
        // table; the device colour operators tried here touch none of the fields they set.
        private static PdfContentStreamOperator Run<T>(PdfContentStreamOperator input) where T : PdfPageTransform
        {
            // GetUninitializedObject skips the constructor, so every field is left at its default
            // value.
            return Run(RuntimeHelpers.GetUninitializedObject(typeof(T)), input);
        }

        private static PdfContentStreamOperator Run(object transform, PdfContentStreamOperator input)
        {
            var output = new List<PdfContentStreamOperator>();
            transform.GetType().GetMethod("TransformOperator", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(transform, new object[] { input, output });
            // Assert.Single fails unless exactly one operator was emitted, and returns it.
            return Assert.Single(output);
        }

        [Fact]
        public void GrayTransformWeighsRgbAndConvertsCmykThroughRgb()
        {
            // RGB 1, 0.5, 0 weighs 0.21 for red, 0.72 for green and 0.07 for blue, giving 0.21 * 1
            // + 0.72 * 0.5 = 0.57.
            var fill = Assert.IsType<PdfSetGrayFillOperator>(Run<PdfConvertToGrayTransform>(new PdfSetRgbFillOperator(1, 0.5, 0)));
            Assert.Equal(0.21 + 0.36, fill.G, 6);

            // Cyan ink prints as RGB 0 0.6784 0.9373 in the colour utility's corner table.
            var stroke = Assert.IsType<PdfSetGrayStrokeOperator>(Run<PdfConvertToGrayTransform>(new PdfSetCmykStrokeOperator(1, 0, 0, 0)));
            // Cyan becomes RGB through the table, and the same weights then apply. The red term is
            // 0, so only green and blue count.
            Assert.Equal(0.72 * 0.6784 + 0.07 * 0.9373, stroke.G, 6);
        }

        [Fact]
        public void CmykTransformPutsGrayInBlackAndConvertsRgb()
        {
            var fill = Assert.IsType<PdfSetCmykFillOperator>(Run<PdfConvertToCmykTransform>(new PdfSetGrayFillOperator(0.25)));
            // Grey 0.25 goes into black alone, as 1 - 0.25 = 0.75, with no cyan, magenta or
            // yellow.
            Assert.Equal(new[] { 0, 0, 0, 0.75 }, new[] { fill.C, fill.M, fill.Y, fill.K });

            var stroke = Assert.IsType<PdfSetCmykStrokeOperator>(Run<PdfConvertToCmykTransform>(new PdfSetRgbStrokeOperator(1, 0, 0)));
            // Pure red becomes no cyan, full magenta and yellow, and no black.
            Assert.Equal(new[] { 0.0, 1, 1, 0 }, new[] { stroke.C, stroke.M, stroke.Y, stroke.K });
        }

        [Fact]
        public void CmykTransformConvertsAnIccColourThroughItsDeviceSpace()
        {
            // An ICC space over three components converts as RGB through its alternate.
            var icc = (PdfIccColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfIccColorSpace));
            // The alternate space is an uninitialized RGB space, so the three components are
            // treated as RGB.
            typeof(PdfIccColorSpace).GetField("alternateColorSpace", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(icc, RuntimeHelpers.GetUninitializedObject(typeof(PdfRgbColorSpace)));
            var transform = RuntimeHelpers.GetUninitializedObject(typeof(PdfConvertToCmykTransform));
            // The ICC space is the only entry in the list the transform consults for the current
            // fill space.
            typeof(PdfConvertToCmykTransform).GetField("_inputGraphicsState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transform, new List<PdfColorSpace> { icc });
            // The scratch array for converted components is set here because no constructor runs
            // to create it.
            typeof(PdfConvertToCmykTransform).GetField("_tmpColorComponents", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transform, new double[8]);

            // scn with components 1, 0, 0 comes out as a fill colour operator with the same CMYK
            // as RGB red: 0, 1, 1, 0.
            var fill = Assert.IsType<PdfSetFillColorOperator>(Run(transform, new PdfSetFillColorNOperator(new double[] { 1, 0, 0 }, null)));
            Assert.Equal(new[] { 0.0, 1, 1, 0 }, fill.ColorComponents);
        }

        // A name-only scn fills with a pattern: it has no components to convert and is kept.
        [Theory]
        [InlineData(typeof(PdfConvertToCmykTransform), "_inputGraphicsState")]
        [InlineData(typeof(PdfConvertToGrayTransform), "m_fillColorSpaceStack")]
        [InlineData(typeof(PdfConvertToRgbTransform), "fillColorSpaces")]
        public void PatternFillIsKept(Type type, string fillSpaces)
        {
            var transform = RuntimeHelpers.GetUninitializedObject(type);
            // The current fill space is device grey, so only the missing components decide whether
            // a conversion takes place.
            type.GetField(fillSpaces, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transform, new List<PdfColorSpace> { (PdfColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfGrayColorSpace)) });
            // A name built by its constructor goes through the string table; the name is only tested
            // for presence.
            var pattern = new PdfSetFillColorNOperator(null, (PdfCosName)RuntimeHelpers.GetUninitializedObject(typeof(PdfCosName)));

            // Assert.Same requires the very same operator object to be passed through, not a copy.
            Assert.Same(pattern, Run(transform, pattern));
        }

        [Fact]
        public void RgbTransformKeepsItsBaseColourSpaceOnARestoreWithoutSave()
        {
            var transform = RuntimeHelpers.GetUninitializedObject(typeof(PdfConvertToRgbTransform));
            var gray = (PdfColorSpace)RuntimeHelpers.GetUninitializedObject(typeof(PdfGrayColorSpace));
            var fillSpaces = new List<PdfColorSpace> { gray };
            // Both stacks start with the single base entry that a transform has before any save.
            typeof(PdfConvertToRgbTransform).GetField("strokeColorSpaces", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transform, new List<PdfColorSpace> { gray });
            typeof(PdfConvertToRgbTransform).GetField("fillColorSpaces", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transform, fillSpaces);

            // Two restores with no matching save would remove the base entry if it were popped.
            Run(transform, new PdfContentStreamOperator(PdfContentStreamOperatorType.RestoreGraphicsState));
            Run(transform, new PdfContentStreamOperator(PdfContentStreamOperatorType.RestoreGraphicsState));

            // The fill stack still holds exactly the original grey space.
            Assert.Same(gray, Assert.Single(fillSpaces));
        }

        [Fact]
        public void RgbTransformSpreadsGrayOverTheThreeChannels()
        {
            var rgb = Assert.IsType<PdfSetRgbStrokeOperator>(Run<PdfConvertToRgbTransform>(new PdfSetGrayStrokeOperator(0.4)));

            // A grey level becomes RGB with that level on each channel: 0.4 gives 0.4, 0.4, 0.4.
            Assert.Equal(new[] { 0.4, 0.4, 0.4 }, new[] { rgb.R, rgb.G, rgb.B });
        }
    }
}
