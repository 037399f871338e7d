/*
 * Wraps a Lab color space stored as a two-element COS array: the Lab name followed by an attribute
 * dictionary. WhitePoint, BlackPoint and Range read and write entries of that dictionary in place.
 * ConvertToRgb and ConvertToDeviceColor share one formula that takes Lab through XYZ to RGB. The
 * first returns bytes from 0 to 255, and the second returns doubles from 0 to 1.
 */
using System;
using System.Linq;
using System.ComponentModel;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents PDF lab color space.
    /// </summary>
    public class PdfLabColorSpace : PdfColorSpace
    {
        #region Constructors

        /// <summary>
        /// Takes a parsed array whose element 1 is expected to be the attribute dictionary that the
        /// getters cast to.
        /// </summary>
        internal PdfLabColorSpace(PdfCosArray cosColorSpace)
            : base(cosColorSpace)
        {
            type = PdfColorSpaceType.Lab;
        }

        /// <summary>
        /// Initializes a new instance of the PdfLabColorSpace class.
        /// </summary>
        public PdfLabColorSpace()
            : base(new PdfCosArray())
        {
            // Builds the array as the Lab name followed by an empty attribute dictionary that the
            // property setters fill.
            this.ColorSpaceArray.Add(PdfNames.Lab);
            this.ColorSpaceArray.Add(new PdfCosDictionary());

            // Stores a default white point, so WhitePoint is not null for a newly built space.
            this.WhitePoint = new double[] { 0.9505, 1, 1.0890 };

            type = PdfColorSpaceType.Lab;
        }
        #endregion

        internal PdfCosArray ColorSpaceArray
        {
            get
            {
                return CosObject as PdfCosArray;
            }
        }

        #region Public API
        /// <summary>
        /// Gets or sets white point.
        /// </summary>
        public double[] WhitePoint
        {
            get
            {
                double[] whitePoint = null;

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;
                // A missing or non-array entry makes the getter return null.
                PdfCosArray whitePointArray = attributes[PdfNames.WhitePoint] as PdfCosArray;

                if (whitePointArray != null)
                {
                    whitePoint = whitePointArray.ListCommand();
                }

                return whitePoint;
            }
            set
            {
                // A white point cannot be removed: a null value or any length other than 3 throws.
                if (value == null || value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException("value", "White point is not valid.");
                }

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;
                attributes[PdfNames.WhitePoint] = new PdfCosArray(value);
            }
        }

        /// <summary>
        /// Gets or sets black point.
        /// </summary>
        public double[] BlackPoint
        {
            get
            {
                double[] blackPoint = null;

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;
                PdfCosArray blackPointArray = attributes[PdfNames.BlackPoint] as PdfCosArray;

                if (blackPointArray != null)
                {
                    blackPoint = blackPointArray.ListCommand();
                }

                return blackPoint;
            }
            set
            {
                // Unlike WhitePoint, null is allowed here and clears the entry.
                if (value != null && value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException("value", "Black point is not valid.");
                }

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;

                if (value != null)
                {
                    attributes[PdfNames.BlackPoint] = new PdfCosArray(value);
                }
                else
                {
                    attributes[PdfNames.BlackPoint] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets color range.
        /// </summary>
        public double[] Range
        {
            get
            {
                double[] range = null;

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;
                PdfCosArray rangeArray = attributes[PdfNames.Range] as PdfCosArray;

                if (rangeArray != null)
                {
                    range = rangeArray.ListCommand();
                }

                return range;
            }
            set
            {
                // Four values are expected: minimum and maximum for A, then minimum and maximum
                // for B, as PdfLabColor reads them.
                if (value != null && value.Length != 4)
                {
                    throw new ArgumentOutOfRangeException("value", "Range is not valid.");
                }

                PdfCosDictionary attributes = this.ColorSpaceArray[1] as PdfCosDictionary;

                if (value != null)
                {
                    attributes[PdfNames.Range] = new PdfCosArray(value);
                }
                else
                {
                    attributes[PdfNames.Range] = null;
                }
            }
        }

        /// <summary>
        /// Gets color component count.
        /// </summary>
        public override int ColorComponentCount
        {
            // L, A and B.
            get { return 3; }
        }
        #endregion

        #region Internal stuff

        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                // Lab output is always converted to RGB.
                return PdfColorSpaceType.Rgb;
            }
        }

        /// <summary>
        /// Converts color from Lab color space to RGB.
        /// </summary>
        /// <param name="color">Color value to convert.</param>
        /// <param name="colorOffset">Offset in color array.</param>
        /// <param name="rgb">Destination array value.</param>
        /// <param name="rgbOffset">Offset in destination array.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            double l = color[colorOffset];
            double cb = color[colorOffset + 1];
            double cr = color[colorOffset + 2];

            double y, x, z;
            // Standard CIE Lab-to-XYZ step. Example: L = 100 with a = b = 0 gives y = x = z = 1.
            y = (l + 16) / 116;

            x = y + (cb / 500);

            z = y - (cr / 200);

            // Below 6/29, the linear branch applies the standard inverse Lab function, where
            // 108/841 equals 3 * (6/29)^2. Example: L = 0 with a = b = 0 gives y = 16/116 = 4/29,
            // so every term is 0 and the result is black.
            double xr = (x >= 6.0 / 29) ? x * x * x : (108.0 / 841) * (x - 4.0 / 29);
            double yr = (y >= 6.0 / 29) ? y * y * y : (108.0 / 841) * (y - 4.0 / 29);
            double zr = (z >= 6.0 / 29) ? z * z * z : (108.0 / 841) * (z - 4.0 / 29);

            // XYZ to linear RGB, each row scaled by its own factor. Example: for x = y = z = 1
            // each row comes to about 1.
            double r = (3.240449 * xr - 1.537136 * yr - 0.498531 * zr) * 0.830026;
            double g = (-0.969265 * xr + 1.876011 * yr + 0.0415560f * zr) * 1.05452;
            double b = (0.055643 * xr - 0.204026 * yr + 1.057229 * zr) * 1.1003;

            // Clamps to 0 to 1 and takes the square root. Adding 0.5 rounds when the value is cast
            // to byte, so 1 maps to 255.
            rgb[rgbOffset] = (byte)(Math.Sqrt(r < 0 ? 0 : r > 1 ? 1 : r) * 255 + 0.5);
            rgb[rgbOffset + 1] = (byte)(Math.Sqrt(g < 0 ? 0 : g > 1 ? 1 : g) * 255 + 0.5);
            rgb[rgbOffset + 2] = (byte)(Math.Sqrt(b < 0 ? 0 : b > 1 ? 1 : b) * 255 + 0.5);
        }

        internal override void ConvertToDeviceColor(double[] colorValues, int colorValueIndex, double[] destination, int index)
        {
            double l = colorValues[colorValueIndex];
            double cb = colorValues[colorValueIndex + 1];
            double cr = colorValues[colorValueIndex + 2];

            double y, x, z;
            y = (l + 16) / 116;

            x = y + (cb / 500);

            z = y - (cr / 200);

            double xr = (x >= 6.0 / 29) ? x * x * x : (108.0 / 841) * (x - 4.0 / 29);
            double yr = (y >= 6.0 / 29) ? y * y * y : (108.0 / 841) * (y - 4.0 / 29);
            double zr = (z >= 6.0 / 29) ? z * z * z : (108.0 / 841) * (z - 4.0 / 29);

            double r = (3.240449 * xr - 1.537136 * yr - 0.498531 * zr) * 0.830026;
            double g = (-0.969265 * xr + 1.876011 * yr + 0.0415560f * zr) * 1.05452;
            double b = (0.055643 * xr - 0.204026 * yr + 1.057229 * zr) * 1.1003;

            // Same clamp and square root as ConvertToRgb, but left as 0 to 1 doubles instead of
            // bytes.
            destination[index] = Math.Sqrt(r < 0 ? 0 : r > 1 ? 1 : r);
            destination[index + 1] = Math.Sqrt(g < 0 ? 0 : g > 1 ? 1 : g);
            destination[index + 2] = Math.Sqrt(b < 0 ? 0 : b > 1 ? 1 : b);
        }

        internal override PdfColor CreateColor(double[] dataSource)
        {
            PdfLabColor result = new PdfLabColor(this);

            // Values go through the PdfLabColor setters, so an L outside 0 to 100, or an A or B
            // outside Range, throws.
            result.L = dataSource[0];
            result.A = dataSource[1];
            result.B = dataSource[2];

            return result;
        }

        #endregion
    }
}
