/*
 * Integer alpha scaling and linear interpolation helpers.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal class PaneToken
    {
        /// <summary>
        /// Computes value*alpha/255, rounded, without division; for example, 128 and 255 give 128.
        /// </summary>
        internal static int MultiplyAlpha(int value, int alpha)
        {
            int _i = value * alpha + 128;
            _i += (_i >> 8);
            return _i >> 8;
        }

        internal static double Interpolate(double x, double x0, double x1, double y0, double y1)
        {
            if (x0 == x1)
                return y0;

            if (y0 == y1)
                return y0;

            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }
    }
}
