using System.Linq;
using System.Text;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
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
            Assert.False(PaneAttribute.OrderPlugin(area, Points(12, 2, 14, 2, 14, 6, 12, 6)));
        }

        [Fact]
        public void SlantedEdgeIsCutWhereItCrossesTheArea()
        {
            // The edge from 15 5 to 5 15 crosses y 10 at x 10, so the triangle leaves the square
            // from 5 5 to 10 10.
            var clipped = new PdfStandardRectangle(0, 0, 10, 10).MapPoints(Points(5, 5, 15, 5, 5, 15));

            Assert.Equal(new[] { 5.0, 5, 10, 5, 10, 10, 5, 10 }, clipped.SelectMany(p => new[] { p.X, p.Y }));
        }

        private static string Redact(string content, params PdfStandardRectangle[] areas)
        {
            var converter = new PdfContentLegacyConverter(new PdfCosDictionary());
            converter.RedactionAreas.AddRange(areas);
            var parser = new OptionsService(PdfContentParserTests.NewState()) { Context = converter, ListServer = new PdfBlockStream() };
            var input = new PdfBlockStream();
            byte[] bytes = Encoding.Latin1.GetBytes(content);
            input.Write(bytes, 0, bytes.Length);
            input.Position = 0;
            parser.ParseContent(input, true, true);
            return Encoding.Latin1.GetString(parser.ListServer.UncheckDatabase());
        }

        [Fact]
        public void PathsLoseTheirPartsInsideTheAreaAndOthersAreCopied()
        {
            var area = new PdfStandardRectangle(40, 40, 60, 60);

            // A path away from the area, with its clip and a curve, is copied byte for byte.
            Assert.Equal("1 0 0 1 200 0 cm 0 0 m 10 10 20 0 30 30 c 0 0 50 50 re W n", Redact("1 0 0 1 200 0 cm 0 0 m 10 10 20 0 30 30 c 0 0 50 50 re W n", area));

            // A path through the area that the stream never paints stays as written.
            Assert.Equal("0 0 m 100 100 l", Redact("0 0 m 100 100 l", area));

            // A line through the area keeps its two ends; the cm puts the line in page space at
            // y 50.
            Assert.Equal("1 0 0 1 0 10 cm\n0 40 m\n40 40 l\n60 40 m\n100 40 l\nS\n", Redact("1 0 0 1 0 10 cm 0 40 m 100 40 l S", area));

            // A square holding the area is filled around it: the strips left, right, below and
            // above the area, under the same fill rule.
            string filled = Redact("0 0 100 100 re f*", area);
            Assert.Equal(5, filled.Split("h\n").Length);
            Assert.EndsWith("f*\n", filled);
            Assert.Contains("40 0 m\n60 0 l\n60 40 l\n40 40 l\nh\n", filled);
            Assert.DoesNotContain("50 50", filled);

            // A shape wholly inside the area is gone, its painting operator with it.
            Assert.Equal("\n", Redact("45 45 5 5 re B", area));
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
            image.ListPath(5, 3, 1);
            image.ListPath(7, -1, 0);
            image.EnableContext(8, 2, 12, 5);

            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xE3, 0xFF, 0xFF, 0x3F }, data.UncheckDatabase());
        }
    }
}
