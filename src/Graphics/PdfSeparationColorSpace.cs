using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Mivoza.Pdf;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the Separation color space.
    /// </summary>
    public class PdfSeparationColorSpace : PdfColorSpace
    {
        private PdfFunction tintTransform;

        private PdfColorSpace alternateColorSpace;

        /// <summary>
        /// Keyed by the exact tint value, so tints that differ only slightly get separate entries.
        /// </summary>
        private Dictionary<double, byte[]> cachedRgb;

        internal PdfSeparationColorSpace(PdfCosArray array) : base(array)
        {
            // The array is laid out as [/Separation name alternate tintTransform]; index 2 is the
            // alternate space and index 3 is the function.
            PdfCosObject alternateObj = Array[2];
            alternateColorSpace = CreateFromCosColorSpace(alternateObj);

            PdfCosDictionary tintDictionary = Array[3] as PdfCosDictionary;

            // When element 3 is not a dictionary, tintTransform stays null.
            if (tintDictionary != null)
            {
                tintTransform = PdfFunction.CreateFromCosFunction(tintDictionary);
            }

            type = PdfColorSpaceType.Separation;
            strokeOperator = "SCN";
            fillOperator = "scn";

            cachedRgb = new Dictionary<double, byte[]>();
        }

        /// <summary>
        /// Initializes a new instance of the PdfSeparationColorSpace class.
        /// </summary>
        public PdfSeparationColorSpace() : base(new PdfCosArray())
        {
            // The order of these Add calls fixes indexes 0 to 3, which Colorant,
            // AlternateColorSpace and TintTransform read and overwrite.
            Array.Add(PdfNames.Separation);
            Array.Add(PdfNames.All);
            alternateColorSpace = new PdfCmykColorSpace();
            Array.Add(alternateColorSpace.CosObject);
            tintTransform = new PdfPostScriptFunction();
            tintTransform.Domain = new double[] { 0, 1 };
            // The domain is one 0..1 input; the range lists four 0..1 pairs, one for each CMYK
            // output of the default alternate space.
            tintTransform.Range = new double[] { 0, 1, 0, 1, 0, 1, 0, 1 };
            (tintTransform as PdfPostScriptFunction).PostScript = new byte[] { (byte)'{', (byte)'}' };
            Array.Add(tintTransform.CosDictionary);

            type = PdfColorSpaceType.Separation;
            strokeOperator = "SCN";
            fillOperator = "scn";

            cachedRgb = new Dictionary<double, byte[]>();
        }

        internal PdfCosArray Array
        {
            get
            {
                return CosObject as PdfCosArray;
            }
        }

        /// <summary>
        /// Gets or sets the tint transformation function.
        /// </summary>
        public PdfFunction TintTransform
        {
            get
            {
                return tintTransform;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("TintTransform", "Unable to set the tint transformation function to a null value.");
                }

                tintTransform = value;
                // Writes into the underlying array as well, so the written color space matches the
                // object.
                Array[3] = tintTransform.CosDictionary;
            }
        }

        /// <summary>
        /// Gets or sets the name of the color component.
        /// </summary>
        public string Colorant
        {
            get
            {
                // Substring(1) strips the leading '/' of the name object.
                string name = Array.GetElementAsString(1).Substring(1);

                return Pcl.DirectoryDictionary.UnescapeName(name);
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    throw new ArgumentNullException("Colorant", "Unable to set the name of the color component to a null value or empty string.");
                }

                // The '/' prefix makes the stored value a PDF name, matching what the getter
                // strips.
                Array[1] = new PdfCosName("/" + Pcl.DirectoryDictionary.EscapeName(value));
            }
        }

        /// <summary>
        /// Gets or sets the alternate color space.
        /// </summary>
        public PdfColorSpace AlternateColorSpace
        {
            get
            {
                return alternateColorSpace;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("AlternateColorSpace", "Unable to set the alternate colorspace to a null value.");
                }

                alternateColorSpace = value;
                // Updates the array entry at index 2 together with the field, so the two do not
                // drift apart.
                Array[2] = alternateColorSpace.CosObject;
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
                // A separation color has a single component, its tint.
                return 1;
            }
        }

        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                // Reports the alternate space's base type, since colors are rendered through it.
                return alternateColorSpace.DeviceColorSpaceType;
            }
        }

        /// <summary>
        /// Converts the color to RGB format.
        /// </summary>
        /// <param name="color">The color array to convert.</param>
        /// <param name="colorOffset">The offset in the color array.</param>
        /// <param name="rgb">Resulting RGB values.</param>
        /// <param name="rgbOffset">The offset in the result RGB array.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            byte[] cachedArray;

            double tint = color[colorOffset];

            // Only the element at colorOffset is used as the key; a cache hit skips the tint
            // function entirely.
            if (cachedRgb.ContainsKey(tint))
            {
                cachedArray = cachedRgb[tint];

                rgb[rgbOffset] = cachedArray[0];
                rgb[rgbOffset + 1] = cachedArray[1];
                rgb[rgbOffset + 2] = cachedArray[2];
            }
            else
            {
                // A separate copy is cached, so later writes to the caller's rgb buffer cannot
                // alter the cache.
                byte[] cc = new byte[3];

                double[] result = tintTransform.Calculate(new double[] { tint });
                // The alternate space writes straight into the caller's buffer; the cached copy is
                // then taken from there.
                alternateColorSpace.ConvertToRgb(result, 0, rgb, rgbOffset);

                cc[0] = rgb[rgbOffset];
                cc[1] = rgb[rgbOffset + 1];
                cc[2] = rgb[rgbOffset + 2];

                cachedRgb[tint] = cc;
            }
        }

        internal override void ConvertToDeviceColor(double[] color, int colorOffset, double[] result, int resultOffset)
        {
            // The name suggests CMYK, but the output goes through whichever alternate space is
            // set.
            double[] cmykColors = tintTransform.Calculate(color);
            alternateColorSpace.ConvertToDeviceColor(cmykColors, 0, result, resultOffset);
        }

        internal override PdfColor CreateColor(double[] color)
        {
            PdfSeparationColor copy = new PdfSeparationColor(this);
            // Only the first element of the array is used, as the tint.
            copy.Tint = color[0];

            return copy;
        }
    }
}
