using System.ComponentModel;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents an RGB color space.
    /// </summary>
    public class PdfRgbColorSpace : PdfColorSpace
    {
        /// <summary>
        /// Initializes a new instance of the PdfRgbColorSpace class.
        /// </summary>
        public PdfRgbColorSpace() : base(PdfNames.DeviceRGB)
        {
            type = PdfColorSpaceType.Rgb;
        }

        /// <summary>
        /// Indicates whether the specified color space is equal to the current one.
        /// </summary>
        /// <param name="obj">An object to compare.</param>
        /// <returns>True if the color spaces are equal; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Any two instances are equal, because this color space holds no per-instance
            // settings.
            return (obj as PdfRgbColorSpace) != null;
        }

        /// <summary>
        /// Gets hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return typeof(PdfRgbColorSpace).GetHashCode();
        }

        internal string ColorSpaceOperators
        {
            get
            {
                // Selects DeviceRGB for both stroking (CS) and filling (cs). The trailing space
                // separates these from any operator that follows.
                return "/DeviceRGB CS /DeviceRGB cs ";
            }
        }

        /// <summary>
        /// This value is calculated for each color space and represents the 
        /// length of color array that is expected by each color space.
        /// </summary>
        public override int ColorComponentCount
        {
            get 
            {
                return 3;
            }
        }

        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                return PdfColorSpaceType.Rgb;
            }
        }

        /// <summary>
        /// Converts the color to Rgb format.
        /// </summary>
        /// <param name="color">The color array to convert.</param>
        /// <param name="colorOffset">The offset in the color array.</param>
        /// <param name="rgb">Resulting Rgb values.</param>
        /// <param name="rgbOffset">The offset in the result Rgb array.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            // Rounds to the nearest byte, e.g. 0.5 * 255 + 0.5 = 128 gives 128.
            rgb[rgbOffset] = (byte)(color[colorOffset] * 255 + 0.5);
            rgb[rgbOffset + 1] = (byte)(color[colorOffset + 1] * 255 + 0.5);
            rgb[rgbOffset + 2] = (byte)(color[colorOffset + 2] * 255 + 0.5);
        }

        internal override void ConvertToDeviceColor(double[] color, int colorOffset, double[] result, int resultOffset)
        {
            // DeviceRGB is already a device space, so the three values pass through unchanged.
            result[resultOffset] = color[colorOffset];
            result[resultOffset + 1] = color[colorOffset + 1];
            result[resultOffset + 2] = color[colorOffset + 2];
        }

        internal override PdfColor CreateColor(double[] color)
        {
            // A null array or one whose length is not 3 yields black. For a byte b, b / 255
            // converted back here returns b.
            PdfRgbColor result = color != null && color.Length == 3 ? new PdfRgbColor((byte)(255 * color[0] + 0.5), (byte)(255 * color[1] + 0.5), (byte)(255 * color[2] + 0.5)) : new PdfRgbColor();

            return result;
        }
    }
}
