/*
 * Converts colors between CMYK and RGB, with every component a double from 0 to 1. CMYK to RGB
 * blends fixed RGB values at the corners of the CMYK unit hypercube, weighted by multilinear
 * interpolation. RGB to CMYK uses the closed-form formula based on the largest RGB channel.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Mivoza.Pdf.Graphics {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PdfColorUtility {
		public PdfColorUtility() { }

		public static void ConvertCmykToRgb(double[] cmyk, int cmykOffset, ref double r, ref double g, ref double b) {
			double c = 1.0 - cmyk[cmykOffset];
			double m = 1.0 - cmyk[cmykOffset + 1];
			double y = 1.0 - cmyk[cmykOffset + 2];
			double k = 1.0 - cmyk[cmykOffset + 3];

			// The all-zero corner has weight c*m*y*k and contributes 1 to all three channels, so
			// an input of (0,0,0,0) gives white.
			double component = (c * m * y * k);
			r = g = b = component;

			component = (c * m * y * cmyk[cmykOffset + 3]);
			r += (0.1373 * component);
			g += (0.1216 * component);
			b += (0.1255 * component);

			component = (c * m * cmyk[cmykOffset + 2] * k);
			r += component;
			g += (0.9490 * component);

			component = (c * m * cmyk[cmykOffset + 2] * cmyk[cmykOffset + 3]);
			r += (0.1098 * component);
			g += (0.1020 * component);

			component = (c * cmyk[cmykOffset + 1] * y * k);
			r += (0.9255 * component);
			b += (0.5490 * component);

			component = (c * cmyk[cmykOffset + 1] * y * cmyk[cmykOffset + 3]);
			r += (0.1412 * component);

			component = (c * cmyk[cmykOffset + 1] * cmyk[cmykOffset + 2] * k);
			r += (0.9294 * component);
			g += (0.1098 * component);
			b += (0.1412 * component);

			component = (c * cmyk[cmykOffset + 1] * cmyk[cmykOffset + 2] * cmyk[cmykOffset + 3]);
			r += (0.1333 * component);

			component = (cmyk[cmykOffset] * m * y * k);
			g += (0.6784 * component);
			b += (0.9373 * component);

			component = (cmyk[cmykOffset] * m * y * cmyk[cmykOffset + 3]);
			g += (0.0588 * component);
			b += (0.1412 * component);

			component = (cmyk[cmykOffset] * m * cmyk[cmykOffset + 2] * k);
			g += (0.6510 * component);
			b += (0.3137 * component);

			component = (cmyk[cmykOffset] * m * cmyk[cmykOffset + 2] * cmyk[cmykOffset + 3]);
			g += (0.0745 * component);

			component = (cmyk[cmykOffset] * cmyk[cmykOffset + 1] * y * k);
			r += (0.1804 * component);
			g += (0.1922 * component);
			b += (0.5725 * component);

			component = (cmyk[cmykOffset] * cmyk[cmykOffset + 1] * y * cmyk[cmykOffset + 3]);
			b += (0.0078 * component);

			component = (cmyk[cmykOffset] * cmyk[cmykOffset + 1] * cmyk[cmykOffset + 2] * k);
			r += (0.2118 * component);
			g += (0.2119 * component);
			b += (0.2235 * component);
		}

		internal static void ConvertRgbToCmyk(double r, double g, double b, out double c, out double m, out double y, out double k) {
			// Pure black returns early because k would be 1 and the divisions below would divide
			// by zero.
			if (r == 0 && g == 0 && b == 0) {
				c = m = y = 0;
				k = 1;
				return;
			}

			// For example, r=1, g=0.5, b=0 gives k=0, c=0, m=0.5 and y=1.
			k = 1 - Math.Max(r, Math.Max(g, b));
			c = (1 - r - k) / (1 - k);
			m = (1 - g - k) / (1 - k);
			y = (1 - b - k) / (1 - k);
		}
	}
}
