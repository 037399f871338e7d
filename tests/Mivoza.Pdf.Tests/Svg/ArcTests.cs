using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Svg
{
    public class ArcTests
    {
        // Endpoint to centre conversion (SVG 1.1, appendix F.6.5 and F.6.6), worked by hand.
        [Theory]
        // A half circle of radius 50 from (0,0) to (100,0): centre (50,0), from 180 degrees,
        // sweeping +180 with the sweep flag and -180 without it.
        [InlineData(50, false, true, 50, 180, 180)]
        [InlineData(50, false, false, 50, 180, -180)]
        // Radii of 10 cannot span a chord of 100, so they are scaled up by sqrt(25) = 5.
        [InlineData(10, true, true, 50, 180, 180)]
        public void EndpointsAndRadiiGiveTheCentreAndAngles(double radius, bool largeArc, bool sweep, double expectedRadius, double expectedStart, double expectedExtent)
        {
            double[] arc = SelectionService.ComputeArc(new PdfPoint(0, 0), new PdfPoint(100, 0), radius, radius, 0, largeArc, sweep);

            Assert.Equal(expectedRadius, arc[0], 9);
            Assert.Equal(expectedRadius, arc[1], 9);
            Assert.Equal(50, arc[2], 9);
            Assert.Equal(0, arc[3], 9);
            Assert.Equal(expectedStart, arc[4], 9);
            Assert.Equal(expectedExtent, arc[5], 9);
        }

        [Theory]
        // Quarter circles of radius 100 from (100,0) to (0,100): the small arc is centred at the
        // origin and the large one at (100,100).
        [InlineData(false, true, 0, 0, 0, 90)]
        [InlineData(true, true, 100, 100, -90, 270)]
        public void TheFlagsPickOneOfTheTwoCentres(bool largeArc, bool sweep, double cx, double cy, double expectedStart, double expectedExtent)
        {
            double[] arc = SelectionService.ComputeArc(new PdfPoint(100, 0), new PdfPoint(0, 100), 100, 100, 0, largeArc, sweep);

            Assert.Equal(cx, arc[2], 9);
            Assert.Equal(cy, arc[3], 9);
            Assert.Equal(expectedStart, arc[4], 9);
            Assert.Equal(expectedExtent, arc[5], 9);
        }
    }
}
