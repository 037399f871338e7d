using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Encodings;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Content
{
    public class RedactionAreaTests
    {
        private static PdfPoint[] Points(params double[] xy)
        {
            return Enumerable.Range(0, xy.Length / 2).Select(i => new PdfPoint(xy[2 * i], xy[2 * i + 1])).ToArray();
        }

        [Fact]
        public void GlyphBoxIsCutAtTheAreaEdgeAndABoxBesideItIsNotHit()
        {
            var area = new PdfStandardRectangle(0, 0, 10, 10);

            // The box from x 8 to 14 keeps its part left of x 10.
            var clipped = area.MapPoints(Points(8, 2, 14, 2, 14, 6, 8, 6));

            Assert.Equal(new[] { 8.0, 2, 10, 2, 10, 6, 8, 6 }, clipped.SelectMany(p => new[] { p.X, p.Y }));
            Assert.False(PaneAttribute.RectangleIntersectsPolygon(area, Points(12, 2, 14, 2, 14, 6, 12, 6)));
        }

        [Fact]
        public void SlantedEdgeIsCutWhereItCrossesTheArea()
        {
            // The edge from 15 5 to 5 15 crosses y 10 at x 10, so the triangle leaves the square
            // from 5 5 to 10 10.
            var clipped = new PdfStandardRectangle(0, 0, 10, 10).MapPoints(Points(5, 5, 15, 5, 5, 15));

            Assert.Equal(new[] { 5.0, 5, 10, 5, 10, 10, 5, 10 }, clipped.SelectMany(p => new[] { p.X, p.Y }));
        }

        /// <summary>
        /// Redaction whose strings all come out cut: each is written as a TJ array in place of
        /// its operator, as OptionsService.HandleShowText writes a string that meets an area.
        /// </summary>
        private sealed class CutText : OptionsService
        {
            internal CutText() : base(PdfContentParserTests.NewState())
            {
                this.Context = new PdfContentLegacyConverter(new PdfCosDictionary());
                this.OutputStream = new PdfBlockStream();
            }

            protected internal override void HandleShowText(PdfGraphicsState state, AssistantManager manager, PdfCosString text)
            {
                TreeNodeSerializer.WriteString(this.OutputStream, "[(A) -500] TJ");
            }
        }

        [Fact]
        public void InlineImageBeforeARewrittenTextOperatorIsKept()
        {
            var parser = new CutText();
            var input = new PdfBlockStream();
            byte[] bytes = Encoding.Latin1.GetBytes("q BI ID \u0001\u0002 EI (AB) Tj Q");
            input.Write(bytes, 0, bytes.Length);
            input.Position = 0;
            parser.ParseContent(input, true, true);

            // The dictionary and data go with BI, and EI stays apart from the array after it.
            Assert.Equal("q BI ID \u0001\u0002 EI\n[(A) -500] TJ Q", Encoding.Latin1.GetString(parser.OutputStream.ToArray()));
        }

        // A cut string is written as a TJ array, which neither moves to the next line nor sets
        // the spacing: what ' and " do besides showing text goes before it, and Tj needs nothing.
        [Theory]
        [InlineData(PdfContentStreamOperatorType.ShowText, "")]
        [InlineData(PdfContentStreamOperatorType.ShowText3, " T* ")]
        [InlineData(PdfContentStreamOperatorType.ShowText4, " 2 Tw 0.5 Tc T* ")]
        public void CutTextOperatorKeepsItsLineMove(PdfContentStreamOperatorType op, string expected)
        {
            var state = PdfContentParserTests.NewState();
            state.WordSpacing = 2;
            state.CharacterSpacing = 0.5;
            var output = new PdfBlockStream();

            OptionsService.WriteLineMove(output, op, state);

            Assert.Equal(expected, Encoding.Latin1.GetString(output.ToArray()));
        }

        [Fact]
        public void CutGlyphsBecomeAGapOfTheirTextSpaceAdvance()
        {
            // "ABC" at 1 Tf drawn 12 times larger by Tm, each glyph 500 units wide: B covers x 6
            // to 12 on the page, and the area over it cuts it alone.
            var state = PdfContentParserTests.NewState();
            state.FontSize = 1;
            state.Tlm = new PdfMatrix(12, 0, 0, 12, 0, 0);
            state.FontDictionary = new PdfCosDictionary();
            var metrics = new ReferenceToken("F", 800, -200, 0, 0, 0, 0, 0, 0, 0, new double[] { 0, 0, 0, 0 });
            metrics.Widths[65] = metrics.Widths[66] = metrics.Widths[67] = 500;
            var encoding = new PdfEncoding("/Custom");
            encoding.Add(0x41, "A");
            encoding.Add(0x42, "B");
            encoding.Add(0x43, "C");
            var decoder = (PdfTextDecoder)RuntimeHelpers.GetUninitializedObject(typeof(PdfTextDecoder));
            typeof(PdfTextDecoder).GetField("_Encoding", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(decoder, encoding);
            var manager = new PdfContentLegacyConverter(new PdfCosDictionary());
            manager.FontEncodings[state.FontDictionary] = decoder;
            manager.FontMetrics[state.FontDictionary] = metrics;
            manager.RedactionAreas.Add(new PdfStandardRectangle(8, 2, 10, 4));
            var text = new PdfCosString();
            text.BinaryValue = Encoding.Latin1.GetBytes("ABC");

            var parts = (PdfCosArray)typeof(OptionsService).GetMethod("SplitTextString", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new CutText(), new object[] { state, manager, text, 0.0 });

            Assert.Equal(3, parts.Length);
            Assert.Equal(new byte[] { 0x41 }, ((PdfCosString)parts[0]).BinaryValue);
            Assert.Equal(-500, ((PdfCosNumber)parts[1]).Value);
            Assert.Equal(new byte[] { 0x43 }, ((PdfCosString)parts[2]).BinaryValue);
        }

        [Fact]
        public void RedactedImagePixelsAreClearedOnTheirRowsOnly()
        {
            // 10 one-bit pixels a row: two bytes, the last 6 bits are padding.
            var data = new PdfBlockStream();
            data.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, 0, 6);
            var image = new PdfVisualImage { Width = 10, Height = 3, BitsPerComponent = 1, ImageStream = data };

            // Pixels 3 to 5 of row 1 given right to left; pixel 7 of row 0 alone; rows 2 and on
            // from pixel 8.
            image.ClearRowSpan(5, 3, 1);
            image.ClearRowSpan(7, -1, 0);
            image.ClearRectangle(8, 2, 12, 5);

            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xE3, 0xFF, 0xFF, 0x3F }, data.ToArray());
        }
    }
}
