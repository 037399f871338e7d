/*
 * Models an axial shading whose settings are kept in the shading dictionary inherited from
 * PdfShading. The point, domain and extend properties read and write that dictionary on each call.
 * The start and end colors are cached in fields, but the dictionary sees them only as C0 and C1 of
 * an exponential function, so Function must hold an exponential function before StartColor or
 * EndColor is set. The internal constructor rebuilds the function and both colors from a loaded
 * dictionary, and takes the colors only when both a color space and an exponential function are
 * present.
 */
using Mivoza.Pdf.Graphics.Colors;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

using Mivoza.Pdf.PdfFunctions;

namespace Mivoza.Pdf.Graphics
{
    public class PdfAxialShading : PdfShading
    {
        #region Constructors / Destructor...

        /// <summary>
        /// Initialize a new instance of PdfAxialShading class.
        /// </summary>
        public PdfAxialShading()
        {
            // ShadingType 2 is the value PdfShading.CreateFromDictionary maps back to
            // PdfAxialShading when a dictionary is loaded.
            ShadingDictionary[PdfNames.ShadingType] = new PdfCosNumber(2);

            //initialize type-2 function
            PdfExponentialFunction function = new PdfExponentialFunction();
            // A domain of 0..1 with exponent 1 makes the function interpolate linearly from C0 to
            // C1, so an input of 0.5 gives the midpoint of the two colors.
            function.Domain = new double[] { 0.0, 1.0 };
            function.Exponent = 1.0;

            // This assignment must come before StartColor and EndColor, because their setters cast
            // Function to PdfExponentialFunction and throw when it is not one.
            Function = function;

            //initialize start and end colors
            StartColor = new PdfRgbColor(0, 0, 0);
            // Each color setter also replaces ColorSpace with the color's own space, so the
            // shading ends up in the RGB space of these defaults.
            EndColor = new PdfRgbColor(1, 1, 1);

            // Coords holds x0 y0 x1 y1: the start point is at indices 0 and 1 and the end point at
            // 2 and 3. Four zeros put both points at the origin, and the point setters write into
            // this existing array.
            ShadingDictionary[PdfNames.Coords] = new PdfCosArray(new double[4] { 0.0, 0.0, 0.0, 0.0 });
        }

        /// <summary>
        /// Initialize a new instance of PdfAxialShading class.
        /// </summary>
        internal PdfAxialShading(PdfCosDictionaryContainer shadingDictionary)
            : base(shadingDictionary)
        {
            //create type-2 function
            PdfCosDictionary funcDictionary = shadingDictionary[PdfNames.Function] as PdfCosDictionary;
            // When the Function entry is missing or is not a dictionary, function stays null, and
            // so do both colors.
            if (funcDictionary != null)
            {
                function = PdfFunction.CreateFromCosFunction(funcDictionary);
            }

            // ColorSpace here is the value the base constructor read from the dictionary, and it
            // is null when that entry is absent.
            if (ColorSpace != null)
            {
                if (function != null)
                {
                    // Only an exponential function carries C0 and C1, so with any other function
                    // type StartColor and EndColor stay null.
                    PdfExponentialFunction f = function as PdfExponentialFunction;

                    if (f != null)
                    {
                        // The fields are assigned directly rather than through the setters, so
                        // loading does not rewrite the ColorSpace or C0 and C1 entries.
                        startColor = ColorSpace.CreateColor(f.C0);
                        endColor = ColorSpace.CreateColor(f.C1);
                    }
                }
            }
        }

        #endregion

        #region Private Fields...

        /// <summary>
        /// Set by the Function setter, which also writes its dictionary into the Function entry. It
        /// is null only after loading a dictionary without a usable Function entry.
        /// </summary>
        private PdfFunction function;

        /// <summary>
        /// These cached colors are what StartColor and EndColor return. The dictionary holds only
        /// their component values, through the function's C0 and C1.
        /// </summary>
        private PdfColor startColor;
        private PdfColor endColor;

        #endregion


        #region Public Members...

        /// <summary>
        /// Gets or sets the shading function.
        /// </summary>
        public PdfFunction Function
        {
            get
            {
                return function;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("Function", "Shading function cannot be null.");
                }

                function = value;
                // Replacing the function leaves startColor and endColor unchanged, even when the
                // new function's C0 and C1 differ from them.
                ShadingDictionary[PdfNames.Function] = function.CosDictionary;
            }
        }

        /// <summary>
        /// Gets or sets the shading start point.
        /// </summary>
        public PdfPoint StartPoint
        {
            get
            {
                PdfPoint result = null;

                // Returns null when Coords is missing or is not an array. Each call builds a new
                // point, so changing the returned point does not move the shading; assign it back
                // through the setter.
                PdfCosArray coords = ShadingDictionary[PdfNames.Coords] as PdfCosArray;
                if (coords != null)
                {
                    double[] rect = coords.ListCommand();
                    result = new PdfPoint(rect[0], rect[1]);
                }

                return result;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("StartPoint");
                }

                // Writes only indices 0 and 1, so the end point is left as it was.
                PdfCosArray coords = ShadingDictionary[PdfNames.Coords] as PdfCosArray;
                coords[0] = new PdfCosNumber(value.X);
                coords[1] = new PdfCosNumber(value.Y);
            }
        }

        /// <summary>
        /// Gets or sets the shading end point.
        /// </summary>
        public PdfPoint EndPoint
        {
            get
            {
                PdfPoint result = null;

                PdfCosArray coords = ShadingDictionary[PdfNames.Coords] as PdfCosArray;
                if (coords != null)
                {
                    double[] rect = coords.ListCommand();
                    // For example, Coords [0 0 100 50] gives an end point of (100, 50).
                    result = new PdfPoint(rect[2], rect[3]);
                }

                return result;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("EndPoint");
                }

                PdfCosArray coords = ShadingDictionary[PdfNames.Coords] as PdfCosArray;
                coords[2] = new PdfCosNumber(value.X);
                coords[3] = new PdfCosNumber(value.Y);
            }
        }

        /// <summary>
        /// Gets or sets the function input values.
        /// </summary>
        public double[] Domain
        {
            get
            {
                double[] result = null;

                // Returns null when there is no Domain entry. Otherwise it returns a new array
                // built from the entry.
                PdfCosArray domain = ShadingDictionary[PdfNames.Domain] as PdfCosArray;
                if (domain != null)
                {
                    result = domain.ListCommand();
                }

                return result;
            }

            set
            {
                if (value != null)
                {
                    // Exactly two bounds are required; any other length throws before anything is
                    // stored.
                    if (value.Length != 2)
                    {
                        throw new System.ArgumentOutOfRangeException("Domain", PdfResources.GetString("Exception_AxialShadingInvalidDomainValue"));
                    }

                    // Each bound is clamped into 0..1 in the caller's own array, so {-0.5, 2}
                    // becomes {0, 1}. The bounds are not reordered, so {0.8, 0.2} is stored as
                    // given.
                    if (value[0] < 0)
                    {
                        value[0] = 0;
                    }

                    if (value[0] > 1)
                    {
                        value[0] = 1;
                    }

                    if (value[1] < 0)
                    {
                        value[1] = 0;
                    }

                    if (value[1] > 1)
                    {
                        value[1] = 1;
                    }

                    ShadingDictionary[PdfNames.Domain] = new PdfCosArray(value);
                }
                else
                {
                    // Assigning null through the dictionary indexer clears the Domain entry.
                    ShadingDictionary[PdfNames.Domain] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color at start point.
        /// </summary>
        public PdfColor StartColor
        {
            get
            {
                return startColor;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("StartColor", "Shading start color cannot be null.");
                }

                // The field and ColorSpace are updated before the function type is checked, so
                // when the exception below is thrown both have already changed. Setting StartColor
                // and EndColor in different spaces leaves the space of whichever color was set
                // last.
                startColor = value;
                ColorSpace = startColor.ColorSpace;

                PdfExponentialFunction f = Function as PdfExponentialFunction;
                if (f == null)
                {
                    throw new System.ArgumentException(PdfResources.GetString("Exception_InvalidOperationAxialShadingStartColorNoteSupportedWithNotExponentialFunction"));
                }

                // The start color's SplitCommand values become C0, the function output at the
                // start of the domain.
                f.C0 = startColor.SplitCommand;
            }
        }

        /// <summary>
        /// Gets or sets the color at end point.
        /// </summary>
        public PdfColor EndColor
        {
            get
            {
                return endColor;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("EndColor", "Shading end color cannot be null.");
                }

                // Same order as StartColor: the field and ColorSpace change first, then the
                // function is checked, then C1 is written.
                endColor = value;
                ColorSpace = endColor.ColorSpace;

                PdfExponentialFunction f = Function as PdfExponentialFunction;
                if (f == null)
                {
                    throw new System.ArgumentException(PdfResources.GetString("Exception_InvalidOperationAxialShadingEndColorNoteSupportedWithNotExponentialFunction"));
                }

                f.C1 = endColor.SplitCommand;
            }
        }

        /// <summary>
        /// Gets or sets the flag indication whether to extend shading beyond start point.
        /// </summary>
        public bool ExtendStart
        {
            get
            {
                bool extendStart = false;

                // Gives false unless Extend is an array of at least two elements whose element 0
                // is a boolean.
                PdfCosArray extend = ShadingDictionary[PdfNames.Extend] as PdfCosArray;
                if (extend != null)
                {
                    if (extend.Length >= 2)
                    {
                        PdfCosBoolean val = extend[0] as PdfCosBoolean;
                        if (val != null)
                        {
                            extendStart = val.Value;
                        }
                    }
                }

                return extendStart;
            }

            set
            {
                // When Extend is missing, a [false false] array is created so that both flags
                // always have a slot.
                PdfCosArray extend = ShadingDictionary[PdfNames.Extend] as PdfCosArray;
                if (extend == null)
                {
                    extend = new PdfCosArray();
                    extend.Add(new PdfCosBoolean(false));
                    extend.Add(new PdfCosBoolean(false));

                    ShadingDictionary[PdfNames.Extend] = extend;
                }

                // A one-element array is padded to two, because the getters report false for any
                // array shorter than two.
                if (extend.Length == 1)
                {
                    extend.Add(new PdfCosBoolean(false));
                }

                if (extend != null)
                {
                    // Only element 0 is replaced, so the end flag is kept.
                    extend[0] = new PdfCosBoolean(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag indication whether to extend shading beyond end point.
        /// </summary>
        public bool ExtendEnd
        {
            get
            {
                bool extendEnd = false;

                // Reads element 1 under the same rules as ExtendStart: the array needs at least
                // two elements, and a non-boolean gives false.
                PdfCosArray extend = ShadingDictionary[PdfNames.Extend] as PdfCosArray;
                if (extend != null)
                {
                    if (extend.Length >= 2)
                    {
                        PdfCosBoolean val = extend[1] as PdfCosBoolean;
                        if (val != null)
                        {
                            extendEnd = val.Value;
                        }
                    }
                }

                return extendEnd;
            }

            set
            {
                // Creates or pads the Extend array as ExtendStart does, then replaces only element
                // 1.
                PdfCosArray extend = ShadingDictionary[PdfNames.Extend] as PdfCosArray;
                if (extend == null)
                {
                    extend = new PdfCosArray();
                    extend.Add(new PdfCosBoolean(false));
                    extend.Add(new PdfCosBoolean(false));

                    ShadingDictionary[PdfNames.Extend] = extend;
                }

                if (extend.Length == 1)
                {
                    extend.Add(new PdfCosBoolean(false));
                }

                if (extend != null)
                {
                    extend[1] = new PdfCosBoolean(value);
                }
            }
        }
        #endregion
    }
}
