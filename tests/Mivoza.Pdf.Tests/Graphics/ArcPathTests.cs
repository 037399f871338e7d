/*
 * Checks the arc-to-Bézier conversion against exact control points for a quarter arc in each
 * direction, and checks how a long sweep is split and joined. Doubles are compared through a
 * tolerance comparer.
 */
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class ArcPathTests
    {
        // 4/3 * (1 - cos 45) / sin 45, the control arm of a quarter circle.
        private const double Kappa = 0.5522847498307936;

        [Fact]
        public void QuarterArcIsOneBezierFromThreeOClockToTwelveOClock()
        {
            // Box 0,0,100,100: centre (50, 50), radius 50, y grows downward.
            double[] p = PaneAttribute.ComputeArcBezierPoints(0, 0, 100, 100, 0, 90);

            // Start, two control points and end. From (100,50) at three o'clock, the arms of
            // length 50 * Kappa point up and then right toward (50,0). With y down, a positive
            // sweep goes up the page.
            Assert.Equal(new[] { 100, 50, 100, 50 - 50 * Kappa, 50 + 50 * Kappa, 0, 50, 0 }, p, new Tolerance());
        }

        [Fact]
        public void NegativeSweepRunsClockwiseOnThePage()
        {
            double[] p = PaneAttribute.ComputeArcBezierPoints(0, 0, 100, 100, 0, -90);

            Assert.Equal(new[] { 100, 50, 100, 50 + 50 * Kappa, 50 + 50 * Kappa, 100, 50, 100 }, p, new Tolerance());
        }

        [Fact]
        public void SweepsOverNinetyDegreesAreSplitIntoEqualJoinedSegments()
        {
            // 200 degrees: three segments of 66.67 degrees on an ellipse of radii 100 and 50.
            double[] p = PaneAttribute.ComputeArcBezierPoints(0, 0, 200, 100, 0, 200);

            // Three cubic segments of four points each, eight values per segment, give 24.
            Assert.Equal(24, p.Length);
            // The first segment's end (p[6], p[7]) is repeated as the second's start (p[8], p[9]).
            Assert.Equal(p[6], p[8], 9);
            Assert.Equal(p[7], p[9], 9);
            double end = 200 * System.Math.PI / 180;
            // With y down, the end is at centre x + rx cos 200 and centre y - ry sin 200.
            Assert.Equal(100 + 100 * System.Math.Cos(end), p[22], 9);
            Assert.Equal(50 - 50 * System.Math.Sin(end), p[23], 9);
        }

        private class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b)
            {
                return System.Math.Abs(a - b) < 1e-9;
            }

            public int GetHashCode(double value)
            {
                // Assert.Equal compares element pairs through Equals, so one shared hash is
                // enough.
                return 0;
            }
        }
    }
}
