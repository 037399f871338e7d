using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents 3D view camera projection.
    /// </summary>
    public class Pdf3DProjection
    {
        private PdfCosDictionary optionsSet;

        /// <summary>
        /// Initializes a new instance of projection class.
        /// </summary>
        public Pdf3DProjection()
        {
            // New projections start as perspective with automatic clipping and a 90 degree field
            // of view.
            optionsSet = new PdfCosDictionaryContainer();
            optionsSet[PdfNames.Subtype] = PdfNames.P;
            optionsSet[PdfNames.CS] = new PdfCosName("/ANF");
            optionsSet[PdfNames.FOV] = new PdfCosNumber(90.0);
        }

        /// <summary>
        /// Wraps an existing dictionary as is, with no defaults added; getters then fall back to
        /// their own defaults for missing keys.
        /// </summary>
        internal Pdf3DProjection(PdfCosDictionary optionsSet)
        {
            this.optionsSet = optionsSet;
        }

        internal PdfCosDictionary CosDictionary
        {
            get
            {
                return optionsSet;
            }
        }

        /// <summary>
        /// Gets or sets type pf projection. 
        /// </summary>
        public Pdf3DProjectionType Type
        {
            get
            {
                // A missing Subtype reads as /O, so a dictionary without it reports Orthographic,
                // not the Perspective the public constructor writes.
                string projectionType = optionsSet.GetStringOrDefault("/Subtype", PdfNames.O);

                // Any value other than /O, including unknown ones, is treated as perspective.
                if (projectionType != PdfNames.O)
                {
                    return Pdf3DProjectionType.Perspective;
                }

                return Pdf3DProjectionType.Orthographic;
            }
            set
            {
                // Every value other than Orthographic is stored as /P.
                PdfCosName projectionType = value == Pdf3DProjectionType.Orthographic ? PdfNames.O : PdfNames.P;

                optionsSet[PdfNames.Subtype] = projectionType;
            }
        }

        /// <summary>
        /// Gets or sets clipping distance calculation method.
        /// </summary>
        public Pdf3DProjectionClippingStyle ClippingStyle
        {
            get
            {
                string method = optionsSet.GetStringOrDefault("/CS", "/ANF"); ;

                // Only an exact /ANF means automatic; anything else, unknown values included, reads
                // as explicit.
                if (method == "/ANF")
                {
                    return Pdf3DProjectionClippingStyle.AutomaticNearFar;
                }

                return Pdf3DProjectionClippingStyle.ExplicitNearFar;
            }
            set
            {
                string method = value == Pdf3DProjectionClippingStyle.AutomaticNearFar ? "/ANF" : "/XNF";

                optionsSet[PdfNames.CS] = new PdfCosName(method);
            }
        }

        /// <summary>
        /// Gets or sets distance to the far clipping plane. Must be used only if Clipping style value is Pdf3DProjectionClippingStyle.ExplicitNearFar.
        /// </summary>
        public double FarClippingDistance
        {
            get
            {
                // Returns 0 when F is absent, which is also what automatic clipping leaves.
                return optionsSet.GetNumberOrDefault("/F", 0.0);
            }
            set
            {
                optionsSet[PdfNames.F] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets distance to the near clipping plane. Must be used only if Clipping style value is Pdf3DProjectionClippingStyle.ExplicitNearFar.
        /// </summary>
        public double NearClippingDistance
        {
            get
            {
                return optionsSet.GetNumberOrDefault("/N", 0.0);
            }
            set
            {
                optionsSet[PdfNames.N] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets field of view.
        /// </summary>
        public double FieldOfView
        {
            get
            {
                // Returns 0 when FOV is absent, not the 90 the public constructor writes.
                return optionsSet.GetNumberOrDefault("/FOV", 0.0);
            }
            set
            {
                //Must be <= 180.
                if (value > 180.0)
                {
                    value = 180.0;
                }

                //Must be >= 0.
                if (value < 0.0)
                {
                    value = 0.0;
                }

                optionsSet[PdfNames.FOV] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// One property over two keys: OS for orthographic, PS for perspective, chosen by the
        /// current Type.
        /// </summary>
        public double Scaling
        {
            get
            {
                // Set Type before Scaling; changing Type afterwards makes this read the other key
                // and leaves the earlier value unseen.
                if (Type == Pdf3DProjectionType.Orthographic)
                {
                    return optionsSet.GetNumberOrDefault("/OS", 0.0);
                }

                return optionsSet.GetNumberOrDefault("/PS", 0.0);
            }
            set
            {
                // Negative values are clamped to 0; there is no upper limit.
                if (value < 0.0)
                {
                    value = 0.0;
                }

                if (Type == Pdf3DProjectionType.Orthographic)
                {
                    optionsSet[PdfNames.OS] = new PdfCosNumber(value);
                }
                else
                {
                    optionsSet[PdfNames.PS] = new PdfCosNumber(value);
                }
            }
        }

        public Pdf3DProjectionOrthoScaleStrategy OrthoScaleStrategy
        {
            get
            {
                Pdf3DProjectionOrthoScaleStrategy mode = Pdf3DProjectionOrthoScaleStrategy.Absolute;
                // A missing OB, or any value not matched below, reads as Absolute.
                string strategy = optionsSet.GetStringOrDefault("/OB", string.Empty);

                switch (strategy)
                {
                    case "/W":
                        mode = Pdf3DProjectionOrthoScaleStrategy.Width;
                        break;
                    case "/H":
                        mode = Pdf3DProjectionOrthoScaleStrategy.Height;
                        break;
                    case "/MIN":
                        mode = Pdf3DProjectionOrthoScaleStrategy.Min;
                        break;
                    case "/MAX":
                        mode = Pdf3DProjectionOrthoScaleStrategy.Max;
                        break;
                }

                return mode;
            }
            set
            {
                // Absolute and any unlisted value are written as "A".
                string strategy = "A";

                switch (value)
                {
                    case Pdf3DProjectionOrthoScaleStrategy.Width:
                        strategy = "W";
                        break;
                    case Pdf3DProjectionOrthoScaleStrategy.Height:
                        strategy = "H";
                        break;
                    case Pdf3DProjectionOrthoScaleStrategy.Min:
                        strategy = "MIN";
                        break;
                    case Pdf3DProjectionOrthoScaleStrategy.Max:
                        strategy = "MAX";
                        break;
                }

                // Written as a name object, like Subtype and CS.
                optionsSet[PdfNames.OB] = PdfNames.GetMatchingName("/" + strategy);
            }
        }
    }
}
