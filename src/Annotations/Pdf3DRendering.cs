/*
 * Holds the rendering settings of a 3D view in one COS dictionary; each property reads or writes
 * its own key on every access, so nothing is cached apart from the dictionary itself. The public
 * constructor fills in a starting dictionary, and the internal one wraps a dictionary that already
 * exists. CosDictionary hands that dictionary to callers so it can be placed into a larger object.
 * Colors are stored as four-element arrays: a DeviceRGB name, then red, green and blue scaled to 0
 * to 1. Opacity and crease values are clamped before they are stored.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents rendering settings for 3D view.
    /// </summary>
    public class Pdf3DRendering
    {
        /// <summary>
        /// Backing dictionary that every property reads and writes.
        /// </summary>
        private PdfCosDictionary optionsSet;

        /// <summary>
        /// Initializes a new instance of Pdf3DRendering class.
        /// </summary>
        public Pdf3DRendering()
        {
            // Starting values match the getters' fallbacks (/Solid, 0.5, 45), so a new object
            // reads the same before and after any explicit set.
            optionsSet = new PdfCosDictionaryContainer();
            optionsSet[PdfNames.Type] = PdfNames._3DRenderMode;
            optionsSet[PdfNames.Subtype] = PdfNames.GetMatchingName("/Solid");
            optionsSet[PdfNames.O] = new PdfCosNumber(0.5);
            optionsSet[PdfNames.CV] = new PdfCosNumber(45.0);
        }

        /// <summary>
        /// Wraps the given dictionary as it is, without adding keys or defaults.
        /// </summary>
        internal Pdf3DRendering(PdfCosDictionary optionsSet)
        {
            this.optionsSet = optionsSet;
        }

        /// <summary>
        /// The setter swaps the backing dictionary, so later property calls act on the new one.
        /// </summary>
        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return optionsSet;
            }
            set
            {
                optionsSet = value;
            }
        }

        /// <summary>
        /// Gets or sets the auxiliary color used for rendering.
        /// </summary>
        public PdfRgbColor AuxiliaryColor
        {
            get
            {
                PdfRgbColor color = null;
                // A missing entry, or one that is not an array, gives null here and the color
                // reads as null.
                PdfCosArray data = optionsSet[PdfNames.AC] as PdfCosArray;

                // Only a four-element array is used: element 0 is taken as the color space and
                // skipped, and elements 1 to 3 are the components.
                if (data != null && data.Length == 4)
                {
                    // Scales 0 to 1 up to 0 to 255 and rounds by adding 0.5 before truncating,
                    // e.g. 0.5 * 255 + 0.5 = 128.0, which gives 128.
                    byte r = (byte)(data.GetElementAsNumber(1) * 255.0 + 0.5);
                    byte g = (byte)(data.GetElementAsNumber(2) * 255.0 + 0.5);
                    byte b = (byte)(data.GetElementAsNumber(3) * 255.0 + 0.5);

                    color = new PdfRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    // Builds the same layout the getter expects, e.g. R = 255 is stored as 1.0.
                    PdfCosArray data = new PdfCosArray();
                    data.Add(PdfNames.DeviceRGB);
                    data.Add(new PdfCosNumber(value.R / 255.0));
                    data.Add(new PdfCosNumber(value.G / 255.0));
                    data.Add(new PdfCosNumber(value.B / 255.0));

                    optionsSet[PdfNames.AC] = data;
                }
                else
                {
                    // A null color writes null under /AC instead of an array.
                    optionsSet[PdfNames.AC] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default color of the rendered model, in the absence of color information in the model itself.
        /// </summary>
        public PdfRgbColor FaceColor
        {
            get
            {
                PdfRgbColor color = null;
                // Same array layout and rounding as AuxiliaryColor, stored under /FC.
                PdfCosArray data = optionsSet[PdfNames.FC] as PdfCosArray;

                if (data != null && data.Length == 4)
                {
                    byte r = (byte)(data.GetElementAsNumber(1) * 255.0 + 0.5);
                    byte g = (byte)(data.GetElementAsNumber(2) * 255.0 + 0.5);
                    byte b = (byte)(data.GetElementAsNumber(3) * 255.0 + 0.5);

                    color = new PdfRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    // Each 0 to 255 component is divided by 255, so 51 is stored as 0.2.
                    PdfCosArray data = new PdfCosArray();
                    data.Add(PdfNames.DeviceRGB);
                    data.Add(new PdfCosNumber(value.R / 255.0));
                    data.Add(new PdfCosNumber(value.G / 255.0));
                    data.Add(new PdfCosNumber(value.B / 255.0));

                    optionsSet[PdfNames.FC] = data;
                }
                else
                {
                    // A null color writes null under /FC instead of an array.
                    optionsSet[PdfNames.FC] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rendder mode.
        /// </summary>
        public Pdf3DRenderingMode Mode
        {
            get
            {
                // Solid is both the fallback for a missing Subtype and the result for any name not
                // matched below.
                Pdf3DRenderingMode mode = Pdf3DRenderingMode.Solid;
                string renderMode = optionsSet.GetStringOrDefault("/Subtype", "/Solid");

                if (renderMode == "/Solid")
                {
                    mode = Pdf3DRenderingMode.Solid;
                }
                else if (renderMode == "/SolidWireframe")
                {
                    mode = Pdf3DRenderingMode.SolidWireframe;
                }
                else if (renderMode == "/Transparent")
                {
                    mode = Pdf3DRenderingMode.Transparent;
                }
                else if (renderMode == "/TransparentWireframe")
                {
                    mode = Pdf3DRenderingMode.TransparentWireframe;
                }
                else if (renderMode == "/BoundingBox")
                {
                    mode = Pdf3DRenderingMode.BoundingBox;
                }
                else if (renderMode == "/TransparentBoundingBox")
                {
                    mode = Pdf3DRenderingMode.TransparentBoundingBox;
                }
                else if (renderMode == "/TransparentBoundingBoxOutline")
                {
                    mode = Pdf3DRenderingMode.TransparentBoundingBoxOutline;
                }
                else if (renderMode == "/Wireframe")
                {
                    mode = Pdf3DRenderingMode.Wireframe;
                }
                else if (renderMode == "/ShadedWireframe")
                {
                    mode = Pdf3DRenderingMode.ShadedWireframe;
                }
                else if (renderMode == "/HiddenWireframe")
                {
                    mode = Pdf3DRenderingMode.HiddenWireframe;
                }
                else if (renderMode == "/Vertices")
                {
                    mode = Pdf3DRenderingMode.Vertices;
                }
                else if (renderMode == "/ShadedVertices")
                {
                    mode = Pdf3DRenderingMode.ShadedVertices;
                }
                else if (renderMode == "/Illustration")
                {
                    mode = Pdf3DRenderingMode.Illustration;
                }
                else if (renderMode == "/SolidOutline")
                {
                    mode = Pdf3DRenderingMode.SolidOutline;
                }
                else if (renderMode == "/ShadedIllustration")
                {
                    mode = Pdf3DRenderingMode.ShadedIllustration;
                }

                return mode;
            }
            set
            {
                // Writes the enum name, e.g. Wireframe, which the getter reads back.
                optionsSet[PdfNames.Subtype] = PdfNames.GetMatchingName("/" + value.ToString());
            }
        }

        /// <summary>
        /// The stored value is clamped to 0 to 1, e.g. 1.3 is saved as 1.0 and -0.2 as 0.0.
        /// </summary>
        public double Opacity
        {
            get
            {
                // 0.5 is used when /O is absent, the same value the public constructor writes.
                return optionsSet.GetNumberOrDefault("/O", 0.5);
            }
            set
            {
                if (value < 0.0)
                {
                    value = 0.0;
                }

                if (value > 1.0)
                {
                    value = 1.0;
                }

                optionsSet[PdfNames.O] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// The stored value is clamped to 0 to 360, e.g. 400 is saved as 360.
        /// </summary>
        public double CreaseValue
        {
            get
            {
                // 45 is used when /CV is absent, matching the constructor's value.
                return optionsSet.GetNumberOrDefault("/CV", 45.0);
            }
            set
            {
                if (value < 0.0)
                {
                    value = 0.0;
                }

                if (value > 360.0)
                {
                    value = 360.0;
                }

                optionsSet[PdfNames.CV] = new PdfCosNumber(value);
            }
        }
    }
}
