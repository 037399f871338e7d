/*
 * Tests the content stream parser through small subclasses: Recorder logs each operator with its
 * numeric and object operands and its byte range, StateParser exposes the graphics state stack,
 * and GlyphLayout runs the glyph box computation on its own. Content is built from Latin-1 text,
 * and every parser starts from the bare state that NewState makes. Two further tests write a quote
 * operator through a PartitionDesigner set up by reflection, and read the text and corners of a
 * sub-fragment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Content
{
    public class PdfContentParserTests
    {
        /// <summary>
        /// The default PdfGraphicsState constructor names its colour space through the string
        /// table, so the tests start from a bare state with the members the operators touch.
        /// </summary>
        internal static PdfGraphicsState NewState()
        {
            // Every field starts at its default, so the three matrices are created here, and line
            // width and horizontal scaling are set to 1; a scaling left at 0 would zero every
            // glyph advance in the layout test.
            var state = (PdfGraphicsState)RuntimeHelpers.GetUninitializedObject(typeof(PdfGraphicsState));
            state.CTM = new PdfMatrix();
            state.Tm = new PdfMatrix();
            state.Tlm = new PdfMatrix();
            state.LineWidth = 1;
            state.HorizontalScaling = 1;
            return state;
        }

        private static PdfBlockStream Content(string text)
        {
            var stream = new PdfBlockStream();
            byte[] bytes = Encoding.Latin1.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            // Rewound so that parsing starts at the first byte instead of the end left by Write.
            stream.Position = 0;
            return stream;
        }

        private sealed class Recorder : PdfContentParser
        {
            internal readonly List<PdfContentStreamOperatorType> Operators = new List<PdfContentStreamOperatorType>();
            internal readonly List<double[]> Numbers = new List<double[]>();
            internal readonly List<List<PdfCosObject>> Objects = new List<List<PdfCosObject>>();
            internal readonly List<(long Start, long End)> Ranges = new List<(long, long)>();

            internal Recorder() : base(NewState())
            {
            }

            public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
            {
                this.Operators.Add(op);
                // The first slot of doubleOperands holds the count of numbers that follow, so "2
                // w" arrives as { 1, 2 } and is recorded as { 2 }.
                this.Numbers.Add(doubleOperands.Skip(1).Take((int)doubleOperands[0]).ToArray());
                // Copied into a new list so the recording does not depend on the parser's own list
                // staying unchanged.
                this.Objects.Add(new List<PdfCosObject>(objectOperands));
                // The parser's byte offsets for the operator just read, which the inline image
                // test compares.
                this.Ranges.Add((this.operatorStartIndex, this.operatorEndIndex));
            }
        }

        private sealed class StateParser : XmlFile
        {
            internal StateParser() : base(NewState())
            {
            }

            /// <summary>
            /// Lets a test count the states left on the protected stack after parsing.
            /// </summary>
            internal Stack<PdfGraphicsState> States => this.graphicsState;
        }

        private sealed class GlyphLayout : XmlFile
        {
            internal GlyphLayout() : base(NewState())
            {
            }

            internal void Run(PdfTextFragment fragment, PdfGraphicsState state, PdfFontMetrics metrics) => this.ComputeGlyphBoxes(fragment, state, metrics);
        }

        private static PdfTextGlyph Glyph(string text, int code)
        {
            var glyph = new PdfTextGlyph();
            glyph.Text = text;
            glyph.CharCode = code;
            return glyph;
        }

        [Fact]
        public void NumbersGoWithTheOperatorThatFollowsThem()
        {
            var parser = new Recorder();
            // All six numbers before cm belong to it, while q and Q take none, so their recorded
            // operand arrays are empty.
            parser.ParseContent(Content("1 0 0 1 10.5 -20 cm\n2 w q Q"), false, false);

            Assert.Equal(new[] { PdfContentStreamOperatorType.ConcatenateMatrix, PdfContentStreamOperatorType.SetLineWidth, PdfContentStreamOperatorType.SaveGraphicsState, PdfContentStreamOperatorType.RestoreGraphicsState }, parser.Operators);
            Assert.Equal(new[] { 1, 0, 0, 1, 10.5, -20 }, parser.Numbers[0]);
            Assert.Equal(new[] { 2.0 }, parser.Numbers[1]);
            Assert.Empty(parser.Numbers[2]);
        }

        [Fact]
        public void OperatorsAddedToAContentStreamParseBackOneByOne()
        {
            // The graphics object is made bare, as its constructor reads the string table.
            var graphics = (PdfGraphics)RuntimeHelpers.GetUninitializedObject(typeof(PdfGraphics));
            graphics.ContentStream = new PdfCosStream();
            graphics.ContentStream.InternalStream = new PdfBlockStream();
            var content = new PdfContentStream(graphics);
            content.AddOperator(new PdfMoveToOperator(10, 20));
            content.AddOperator(new PdfLineToOperator(30, 40));
            content.AddOperator(new PdfLineToOperator(50, 60));

            var parser = new Recorder();
            // Rewound before parsing, since AddOperator left the position at the end of what it
            // wrote.
            graphics.ContentStream.InternalStream.Position = 0;
            parser.ParseContent(graphics.ContentStream.InternalStream, false, false);

            Assert.Equal(new[] { PdfContentStreamOperatorType.MoveTo, PdfContentStreamOperatorType.LineTo, PdfContentStreamOperatorType.LineTo }, parser.Operators);
            Assert.Equal(new[] { 50.0, 60 }, parser.Numbers[2]);
        }

        [Fact]
        public void StringsAndArraysBecomeObjectOperands()
        {
            var parser = new Recorder();
            // The hex string is a byte order mark followed by 0x0041, which decodes to "A"; the
            // dash array [3 2] becomes an object operand while the phase 0.5 stays a number.
            parser.ParseContent(Content("<FEFF0041> Tj [3 2] 0.5 d"), false, false);

            var text = Assert.IsType<PdfCosString>(Assert.Single(parser.Objects[0]));
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0x00, 0x41 }, text.BinaryValue);
            Assert.Equal("A", text.Value);

            var dashes = Assert.IsType<PdfCosArray>(Assert.Single(parser.Objects[1]));
            Assert.Equal(2, dashes.Length);
            Assert.Equal(3, ((PdfCosNumber)dashes[0]).Value);
            Assert.Equal(2, ((PdfCosNumber)dashes[1]).Value);
            Assert.Equal(new[] { 0.5 }, parser.Numbers[1]);
        }

        [Fact]
        public void InlineImageDataIsSkippedAndCountsToTheNextOperator()
        {
            // "EI" inside the data is preceded by a byte that is no white space, so it does not end
            // the image, and the "w" in the data is not an operator.
            const string content = "q BI ID \u0001EI\u0002 w EI Q";
            var parser = new Recorder();
            parser.ParseContent(Content(content), false, false);

            Assert.Equal(new[] { PdfContentStreamOperatorType.SaveGraphicsState, PdfContentStreamOperatorType.BeginImage, PdfContentStreamOperatorType.RestoreGraphicsState }, parser.Operators);
            // Each range starts where the previous one ended: q spans 0 to 1, BI spans 1 to 4,
            // ending after its keyword, so the skipped image data and its closing EI fall inside
            // Q's range, which runs to the end of the content.
            Assert.Equal((0L, 1L), parser.Ranges[0]);
            Assert.Equal((1L, 4L), parser.Ranges[1]);
            Assert.Equal((4L, (long)content.Length), parser.Ranges[2]);
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 3)]
        public void UnbalancedSavesAreDroppedOnlyWhenAsked(bool restoreState, int depth)
        {
            var parser = new StateParser();
            // With restoreState true the two unmatched q are dropped and only the initial state
            // remains; with false both saved copies stay on the stack, giving three.
            parser.ParseContent(Content("q q"), restoreState, false);

            Assert.Equal(depth, parser.States.Count);
        }

        [Fact]
        public void GlyphBoxesFollowWidthsSpacingAndScaling()
        {
            var state = NewState();
            state.FontSize = 10;
            state.CharacterSpacing = 1;
            state.HorizontalScaling = 0.5;
            state.CTM = new PdfMatrix(1, 0, 0, 1, 100, 200);

            var metrics = new ReferenceToken("F", 800, -200, 0, 0, 0, 0, 0, 0, 0, new double[] { 0, 0, 0, 0 });
            // Widths are in thousandths of text space, so at size 10 a width of 500 gives 5 before
            // spacing and scaling.
            metrics.Widths[65] = 500;
            metrics.Widths[66] = 600;

            var fragment = new PdfTextFragment();
            fragment.FontSize = 10;
            fragment.Glyphs = new PdfTextGlyphCollection(new List<PdfTextGlyph> { Glyph("A", 65), Glyph("B", 66) });

            new GlyphLayout().Run(fragment, state, metrics);

            // At size 10 one unit is 0.01; A advances 500 + 100 (Tc 1) units and B 600 + 100,
            // both halved by Tz 50. The box is 800 units high.
            var a = fragment.Glyphs[0].GlyphCorners;
            var b = fragment.Glyphs[1].GlyphCorners;
            // A: (500 + 100) * 0.01 = 6, halved to 3, so its box runs from x 100 to 103 after the
            // CTM offset of 100, 200, and its top is 200 + 800 * 0.01 = 208.
            Assert.Equal(new[] { 100.0, 200, 103, 200, 103, 208 }, new[] { a[0].X, a[0].Y, a[1].X, a[1].Y, a[2].X, a[2].Y });
            // B starts where A ended, at 103, and advances (600 + 100) * 0.01 / 2 = 3.5, ending at
            // 106.5.
            Assert.Equal(new[] { 103.0, 106.5 }, new[] { b[0].X, b[1].X });
            Assert.Equal("AB", fragment.Text);
            // The next string starts where B ended: 13 units of text space, halved.
            Assert.Equal(6.5, state.Tlm.TX);
        }

        [Fact]
        public void SectionCopyWritesTheSpacingsOfQuoteBeforeItsString()
        {
            // The constructor fills its resource dictionary under PdfNames keys, so the copy
            // starts from a bare parser that is already inside the wanted section.
            var copy = (PartitionDesigner)RuntimeHelpers.GetUninitializedObject(typeof(PartitionDesigner));
            var output = new PdfBlockStream();
            const BindingFlags Fields = BindingFlags.NonPublic | BindingFlags.Instance;
            // The stack holds one state for HandleOperator to read, parentLock receives the output
            // stream whose bytes the assertion reads, and keywordsID is given a MenuItemConverter
            // that writes to the same stream.
            typeof(PdfContentParser).GetField("graphicsState", Fields).SetValue(copy, new Stack<PdfGraphicsState>(new[] { NewState() }));
            typeof(PartitionDesigner).GetField("parentLock", Fields).SetValue(copy, output);
            typeof(PartitionDesigner).GetField("keywordsID", Fields).SetValue(copy, new MenuItemConverter(0, output, new RegistryTable(), false));
            typeof(PartitionDesigner).GetField("windowCount", Fields).SetValue(copy, 1);

            // The operand count 2 is followed by 2 and 0.5, which are the word spacing and
            // character spacing of the quote operator; both are written ahead of the string.
            copy.HandleOperator(PdfContentStreamOperatorType.ShowText4, new double[] { 2, 2, 0.5 }, new List<PdfCosObject> { new PdfCosString("x") });

            Assert.Equal("2 0.5 (x) \" ", Encoding.Latin1.GetString(output.ToArray()));
        }

        [Fact]
        public void SubFragmentTakesTheTextAndOuterCornersOfItsGlyphs()
        {
            var glyphs = new List<PdfTextGlyph> { Glyph("a", 97), Glyph("b", 98), Glyph("c", 99) };
            for (int i = 0; i < glyphs.Count; i++)
            {
                // Glyph i is the unit square from x = i to x = i + 1, so the outer corners of any
                // run of glyphs are easy to read off.
                glyphs[i].GlyphCorners = new[] { new PdfPoint(i, 0), new PdfPoint(i + 1, 0), new PdfPoint(i + 1, 1), new PdfPoint(i, 1) };
            }

            var fragment = new PdfTextFragment();
            fragment.Glyphs = new PdfTextGlyphCollection(glyphs);

            // Selects b and c, so the fragment's corners run from the left edge of b at x 1 to the
            // right edge of c at x 3.
            var part = fragment.CreateSubFragment(1, 2);

            Assert.Equal("bc", part.Text);
            Assert.Equal(new[] { 1.0, 0, 3, 0, 3, 1, 1, 1 }, part.FragmentCorners.SelectMany(p => new[] { p.X, p.Y }));
        }
    }
}
