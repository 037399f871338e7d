/*
 * Models PDF colour spaces and turns colour components in them into 8-bit RGB bytes or into values
 * in a simpler device space. The static factory reads a parsed colour-space object, either a bare
 * name or an array whose first element names the family, and builds the matching subclass. The
 * calibrated gray and calibrated RGB spaces keep their parameters in the dictionary at index 1 of
 * their array and read them again on every conversion. Colour objects hold components in 0..1 and
 * point back to the space that created them, which CreateColor uses to build them from raw
 * component arrays.
 */
using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Base for every colour space, and also the fallback when an array names an unknown family.
    /// Its defaults describe a one-component gray device space that converts nothing, so subclasses
    /// override the component count, device type, conversions and CreateColor together.
    /// </summary>
    public class PdfColorSpace
    {
        /// <summary>
        /// Scratch bytes for ToRgbColor. ConvertToRgb writes three bytes here, so calls on one
        /// instance must not overlap.
        /// </summary>
        protected byte[] workBuffer;

        /// <summary>
        /// Content-stream operator strings for stroking and filling with this space. Subclasses can
        /// replace the values set in the constructor.
        /// </summary>
        protected string strokeOperator;
        protected string fillOperator;

        /// <summary>
        /// Parsed object behind this space: a name for the device CMYK space, an array for the
        /// calibrated spaces, and null for a pattern space made by the factory.
        /// </summary>
        private PdfCosObject cosObject;
        /// <summary>
        /// Resource name. It starts out unique for each instance because it ends in a fresh
        /// upper-cased GUID.
        /// </summary>
        protected string name;
        protected PdfColorSpaceType type;

        /// <summary>
        /// Leaves the type as Unknown. Subclass constructors set their own type after this base
        /// constructor runs.
        /// </summary>
        internal PdfColorSpace(PdfCosObject cosObject)
        {
            this.cosObject = cosObject;
            type = PdfColorSpaceType.Unknown;
            // A fixed prefix followed by a new GUID makes the name unique, so two spaces built
            // from equal objects still get different names.
            name = XmlFileSite.SaveToolbox(233149) + Guid.NewGuid().ToString(XmlFileSite.SaveToolbox(33495)).ToUpper();
            strokeOperator = XmlFileSite.SaveToolbox(233158);
            fillOperator = XmlFileSite.SaveToolbox(11262);
            // Eight bytes, although only the first three are used by ToRgbColor.
            workBuffer = new byte[8];
        }

        internal string StrokeOperator
        {
            get { return strokeOperator; }
        }

        internal string FillOperator
        {
            get { return fillOperator; }
        }
        
		/// <summary>
		/// Writable view of the same field that CosObject exposes read-only, so internal code can
		/// swap the backing object while public callers only read it.
		/// </summary>
		internal PdfCosObject ColorSpaceObject
        {
            get
            {
                return cosObject;
            }
            set
            {
                cosObject = value;
            }
        }

        public PdfCosObject CosObject
        {
            get
            {
                return cosObject;
            }
        }

        /// <summary>
        /// Virtual so that a subclass can return a fixed name. A subclass that overrides only the
        /// getter still stores assigned values through this setter, but reads no longer return
        /// them.
        /// </summary>
        internal virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public PdfColorSpaceType Type
        {
            get
            {
                return type;
            }
        }      

        /// <summary>
        /// Number of doubles one colour takes in the component arrays that ConvertToRgb,
        /// ConvertToDeviceColor and CreateColor read.
        /// </summary>
        public virtual int ColorComponentCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The device family that ConvertToDeviceColor writes into. It tells callers how many
        /// target slots to reserve, for example one for gray and three for RGB.
        /// </summary>
        internal virtual PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                return PdfColorSpaceType.Gray; 
            }
        }

        /// <summary>
        /// Converts the components starting at index 0 through the virtual ConvertToRgb into
        /// workBuffer, then copies bytes 0 to 2 into a new colour. For the base class, whose
        /// ConvertToRgb writes nothing, the result holds whatever bytes the buffer already has,
        /// which are zeros on the first call.
        /// </summary>
        internal virtual PdfRgbColor ToRgbColor(double[] color)
        {
            ConvertToRgb(color, 0, workBuffer, 0);
            PdfRgbColor rgbColor = new PdfRgbColor(workBuffer[0], workBuffer[1], workBuffer[2]);
            return rgbColor;
        }
        
        /// <summary>
        /// Contract for subclasses: read ColorComponentCount values from color at colorOffset and
        /// write three bytes, red then green then blue, into rgb at rgbOffset. The base version
        /// leaves rgb untouched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
        }

        /// <summary>
        /// Contract for subclasses: write the colour as DeviceColorSpaceType components into target
        /// at targetOffset. The base version writes nothing.
        /// </summary>
        internal virtual void ConvertToDeviceColor(double[] color, int colorOffset, double[] target, int targetOffset)
        {
        }

        /// <summary>
        /// Hook that subclasses may override. The base does nothing, and nothing in this file calls
        /// it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Init()
        {
        }
        
        /// <summary>
        /// Builds a colour object from raw components. The base returns null, and so does the
        /// factory's fallback space for unknown families.
        /// </summary>
        internal virtual PdfColor CreateColor(double[] components)
        {
            return null;
        }        

        /// <summary>
        /// Returns null for null input, for objects that are neither a name nor an array, for an
        /// empty array and for an unrecognised name. An array with an unrecognised first element
        /// still yields a plain PdfColorSpace of type Unknown that wraps the array.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static PdfColorSpace CreateFromCosColorSpace(PdfCosObject cosColorSpace)
        {
            PdfColorSpace colorSpace = null;

            var cosName = cosColorSpace as PdfCosName;

            // A bare name can select only the three device families, and each one is matched under
            // either of two accepted spellings. Every other bare name falls through to null.
            if (cosName != null)
            {
                if (cosName.Value == XmlFileSite.SaveToolbox(1434) || cosName.Value == XmlFileSite.SaveToolbox(33301))
                {
                    colorSpace = new PdfRgbColorSpace();
                }
                else if (cosName.Value == XmlFileSite.SaveToolbox(32624) || cosName.Value == XmlFileSite.SaveToolbox(33310))
                {
                    colorSpace = new PdfCmykColorSpace();
                }
                else if (cosName.Value == XmlFileSite.SaveToolbox(32647) || cosName.Value == XmlFileSite.SaveToolbox(175707))
                {
                    colorSpace = new PdfGrayColorSpace();
                }
            }
            else
            {
                // A cast that fails gives null, which the check below handles together with an
                // empty array.
                var cosArray = cosColorSpace as PdfCosArray;

                if (cosArray != null && cosArray.Length > 0)
                {
                    // The family is chosen only from element 0. The device families build a new
                    // default space and ignore the rest of the array, while the parameterised
                    // families receive the whole array to read their own operands.
                    var family = cosArray.GetElementAsString(0);

                    if (family == XmlFileSite.SaveToolbox(1434))
                    {
                        colorSpace = new PdfRgbColorSpace();
                    }
                    else if (family == XmlFileSite.SaveToolbox(32624))
                    {
                        colorSpace = new PdfCmykColorSpace();
                    }
                    else if (family == XmlFileSite.SaveToolbox(32647))
                    {
                        colorSpace = new PdfGrayColorSpace();
                    }
                    else if (family == XmlFileSite.SaveToolbox(179951))
                    {
                        colorSpace = new PdfIccColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(180053) || family == XmlFileSite.SaveToolbox(417))
                    {
                        // Two spellings select the indexed space, just as the device names accept
                        // two spellings each.
                        colorSpace = new PdfIndexedColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(182969))
                    {
                        colorSpace = new PdfSeparationColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(180313))
                    {
                        colorSpace = new PdfLabColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(177203))
                    {
                        colorSpace = new PdfCalGrayColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(177220))
                    {
                        colorSpace = new PdfCalRgbColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(176021))
                    {
                        colorSpace = new PdfDeviceNColorSpace(cosArray);
                    }
                    else if (family == XmlFileSite.SaveToolbox(32670))
                    {
                        // A pattern space is built without any backing object, so its CosObject is
                        // null even though the input was an array.
                        colorSpace = new PdfPatternColorSpace(null);
                    }
                    else
                    {
                        // Keeps the unknown array so it can still be written back. The type stays
                        // Unknown and CreateColor returns null.
                        colorSpace = new PdfColorSpace(cosArray);
                    }
                }
            }

            // Each branch builds a new instance. Even the device spaces are not shared between
            // calls.
            return colorSpace;
        }
    }
	/// <summary>
	/// Calibrated single-component gray space. Its parameters live in the dictionary at index 1 of
	/// the backing array, and every accessor indexes that slot, so the array needs at least two
	/// elements with a dictionary second.
	/// </summary>
	public class PdfCalGrayColorSpace : PdfColorSpace
    { 
        /// <summary>
        /// Wraps a parsed array as it is, without adding defaults, so a missing WhitePoint makes
        /// the getter return null.
        /// </summary>
        internal PdfCalGrayColorSpace(PdfCosArray cosArray) : base(cosArray)
        {
            type = PdfColorSpaceType.CalGray;
        }

        /// <summary>
        /// Builds a new two-element array, the family name followed by an empty dictionary, then
        /// fills in defaults through the setters. The order matters because the setters write into
        /// element 1, which must exist first.
        /// </summary>
        public PdfCalGrayColorSpace() : base(new PdfCosArray())
        {
            ColorSpaceArray.Add(PdfNames.CalGray);           
            ColorSpaceArray.Add(new PdfCosDictionary());             
            // The default white point puts Y at 1.0, so a gray of 1.0 converts to about full white
            // below.
            WhitePoint = new double[] { 0.9505, 1.0, 1.0890 };
            Gamma = 1.0f;
            type = PdfColorSpaceType.CalGray;
        }

        /// <summary>
        /// The same object as ColorSpaceObject, cast to an array. It is null when the backing
        /// object is not an array.
        /// </summary>
        internal PdfCosArray ColorSpaceArray
        {
            get
            {
                return ColorSpaceObject as PdfCosArray;
            }
        }

        /// <summary>
        /// Returns a new double array built from the stored array, or null when the entry is absent
        /// or is not an array.
        /// </summary>
        public double[] WhitePoint
        {
            get
            {
                double[] result = null;
                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.WhitePoint] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                // A white point is required, so null is rejected here, while BlackPoint and Gamma
                // accept null to clear their entry.
                if (value == null || value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233163), XmlFileSite.SaveToolbox(233184));
                }

                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;
                dictionary[PdfNames.WhitePoint] = new PdfCosArray(value);
            }
        }

        /// <summary>
        /// Optional entry: the getter returns null when it is absent, and the conversions in this
        /// class never read it.
        /// </summary>
        public double[] BlackPoint
        {
            get
            {
                double[] result = null;
                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.BlackPoint] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                // Null passes this check and clears the entry below. Only a non-null array of the
                // wrong length throws.
                if (value != null && value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233261), XmlFileSite.SaveToolbox(233282));
                }

                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;

                if (value != null)
                {
                    dictionary[PdfNames.BlackPoint] = new PdfCosArray(value);
                }
                else
                {
                    dictionary[PdfNames.BlackPoint] = null;
                }
            }
        }        

        /// <summary>
        /// A single number, unlike the three-element Gamma of the calibrated RGB space. When the
        /// entry is missing the getter returns 1.0.
        /// </summary>
        public double Gamma
        {
            get
            {
                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;
                return dictionary.GetNumberOrDefault(XmlFileSite.SaveToolbox(179508), 1.0f);
            }
            set
            {
                var dictionary = ColorSpaceArray[1] as PdfCosDictionary;
                dictionary[PdfNames.Gamma] = new PdfCosNumber(value);
            }
        }

        public override int ColorComponentCount
        {
            get
            {
                return 1;
            }
        }

        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                return PdfColorSpaceType.Gray;
            }
        }

        /// <summary>
        /// Scales the white point by the gray value to get X, Y and Z, maps them to linear sRGB
        /// with the standard XYZ-to-sRGB matrix, applies the sRGB transfer curve, clamps each
        /// channel to 0..1 and rounds it to a byte. With the default white point, gray 1.0 gives
        /// about (1.0002, 1.0001, 0.9999), which encodes and clamps to 255, 255, 255, and gray 0.0
        /// gives 0, 0, 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {            
            // Read again from the dictionary on every call, so changes to WhitePoint apply at
            // once. If the entry is absent the value is null and the indexing below throws.
            double[] whitePoint = WhitePoint;

            double x = whitePoint[0] * color[colorOffset];
            double y = whitePoint[1] * color[colorOffset];
            double z = whitePoint[2] * color[colorOffset];

            double[] rgbValues = new double[3];

            // Linear sRGB from XYZ. The result can fall outside 0..1, which the clamp after
            // encoding handles.
            rgbValues[0] = x * 3.241 - y * 1.5374 - z * 0.4986;
            rgbValues[1] = -x * 0.9692 + y * 1.8760 + z * 0.0416;
            rgbValues[2] = x * 0.0556 - y * 0.2040 + z * 1.0570;

            for (int i = 0; i < 3; i++)
            {
                // sRGB encoding: a linear segment of slope 12.92 up to 0.0031308, then
                // 1.055·v^(1/2.4) − 0.055. Negative values take the linear branch and stay
                // negative until the clamp.
                rgbValues[i] = (rgbValues[i] <= 0.0031308) ? (12.92 * rgbValues[i]) : (1.055 * Math.Pow(rgbValues[i], 0.41666666666666666666666666666667) - 0.055);
                // Clamps after encoding, so the byte conversion below never sees a value outside
                // 0..1.
                rgbValues[i] = rgbValues[i] > 1.0f ? 1.0f : rgbValues[i] < 0.0f ? 0.0f : rgbValues[i];
            }

            // Adding 0.5 before the cast rounds to the nearest byte, so 0.5 becomes 128 rather
            // than 127.
            rgb[rgbOffset] = (byte)(255.0f * rgbValues[0] + 0.5f);
            rgb[rgbOffset + 1] = (byte)(255.0f * rgbValues[1] + 0.5f);
            rgb[rgbOffset + 2] = (byte)(255.0f * rgbValues[2] + 0.5f);
        }

        /// <summary>
        /// Uses the same path as ConvertToRgb up to the clamped, encoded RGB values, then folds
        /// them into one gray value in 0..1 for the single target slot.
        /// </summary>
        internal override void ConvertToDeviceColor(double[] color, int colorOffset, double[] target, int targetOffset)
        {
            double[] whitePoint = WhitePoint;
            

            double x = whitePoint[0] * color[colorOffset];
            double y = whitePoint[1] * color[colorOffset];
            double z = whitePoint[2] * color[colorOffset];

            double[] rgbValues = new double[3];

            rgbValues[0] = x * 3.241 - y * 1.5374 - z * 0.4986;
            rgbValues[1] = -x * 0.9692 + y * 1.8760 + z * 0.0416;
            rgbValues[2] = x * 0.0556 - y * 0.2040 + z * 1.0570;

            for (int i = 0; i < 3; i++)
            {
                rgbValues[i] = (rgbValues[i] <= 0.0031308) ? (12.92 * rgbValues[i]) : (1.055 * Math.Pow(rgbValues[i], 0.41666666666666666666666666666667) - 0.055);
                rgbValues[i] = rgbValues[i] > 1.0f ? 1.0f : rgbValues[i] < 0.0f ? 0.0f : rgbValues[i];
            }

            // The weights add up to 1.00, so encoded white (1, 1, 1) gives 1.0 and black gives
            // 0.0.
            target[targetOffset] = 0.21 * rgbValues[0] + 0.72 * rgbValues[1] + 0.07 * rgbValues[2];
        }        

        /// <summary>
        /// Reads only components[0]. Any extra elements are ignored.
        /// </summary>
        internal override PdfColor CreateColor(double[] components)
        {
            var color = new PdfCalGrayColor(this);
            color.Gray = components[0];
            return color;
        }
	}
    /// <summary>
    /// Colour in a calibrated RGB space. Each component is kept as a double in 0..1.
    /// </summary>
    public class PdfCalRgbColor : PdfColor
    {
        private double red;
        private double green;
        private double blue;

        public PdfCalRgbColor(PdfCalRgbColorSpace colorSpace) : base(colorSpace) { }

        public double Red
        {
            get
            {
                return red;
            }
            set
            {
                // Components are limited to the range 0..1. Out-of-range values throw, and
                // CreateColor passes the same limit on.
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233359), XmlFileSite.SaveToolbox(233366));
                }
                red = value;
            }
        }

        public double Green
        {
            get
            {
                return green;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233453), XmlFileSite.SaveToolbox(233464));
                }
                green = value;
            }
        }

        public double Blue
        {
            get
            {
                return blue;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233555), XmlFileSite.SaveToolbox(233564));
                }
                blue = value;
            }
        }               

        public override bool Equals(object obj)
        {
            var other = obj as PdfCalRgbColor;

            if (other == null)
            {
                return false;
            }

            // Two colours are equal only when their spaces compare equal and all three components
            // match exactly.
            if (!ColorSpace.Equals(other.ColorSpace))
            {
                return false;
            }

            return other.Red == Red && other.Green == Green && other.Blue == Blue;
        }

        public override int GetHashCode()
        {
            // Weighted sum of the components. Equal colours always hash alike, but different
            // colours can collide, for example (0.1, 0, 0) and (0, 1, 0) both sum to 10.
            return ((red * 100f + green * 10f + blue)).GetHashCode();
        }

        /// <summary>
        /// The copy shares this colour's space instance, and its values go through the setters,
        /// which accept them because they passed the same checks before.
        /// </summary>
        public override PdfColor Copy()
        {
            var color = new PdfCalRgbColor(ColorSpace as PdfCalRgbColorSpace);
            color.Red = Red;
            color.Green = Green;
            color.Blue = Blue;
            return color;
        }

        /// <summary>
        /// Writes red, green and blue at offset and returns 3, the number of slots used, so callers
        /// can advance their offset.
        /// </summary>
        internal override int CopyComponents(double[] components, int offset)
        {
            components[offset] = red;
            components[offset + 1] = green;
            components[offset + 2] = blue;
            return 3;
        }
    }
	/// <summary>
	/// Calibrated three-component RGB space. Like the gray one, it keeps WhitePoint, BlackPoint,
	/// Gamma and Matrix in the dictionary at index 1 of the backing array.
	/// </summary>
	public class PdfCalRgbColorSpace : PdfColorSpace
    {
        /// <summary>
        /// Scratch space for the converted components. Only the first three of its 32 slots are
        /// used, and both conversion methods overwrite them, so calls on one instance must not
        /// overlap.
        /// </summary>
        private double[] workComponents;
        
        /// <summary>
        /// Wraps a parsed array as it is, so Gamma and Matrix can be null, and the conversions then
        /// fall back to the identity.
        /// </summary>
        internal PdfCalRgbColorSpace(PdfCosArray cosArray) : base(cosArray)
        {
            type = PdfColorSpaceType.CalRgb;
                        
            workComponents = new double [32];
        }

        /// <summary>
        /// Builds the array with its family name and an empty dictionary before any setter runs,
        /// because the setters write into element 1. Only WhitePoint gets a default.
        /// </summary>
        public PdfCalRgbColorSpace() : base(new PdfCosArray())
        {
            EnableContext.Add(PdfNames.CalRGB);            
            EnableContext.Add(new PdfCosDictionary());            
            WhitePoint = new double []{ 0.9505, 1.0, 1.0890 };
            type = PdfColorSpaceType.CalRgb;
            
            workComponents = new double[32];
        }

        /// <summary>
        /// The backing object cast to an array. Every parameter accessor reads element 1 through
        /// it.
        /// </summary>
        internal PdfCosArray EnableContext
        {
            get
            {
                return ColorSpaceObject as PdfCosArray;
            }
        }

        public double[] WhitePoint
        {
            get
            {
                double[] result = null;
                var dictionary = EnableContext[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.WhitePoint] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                if (value == null || value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233163), XmlFileSite.SaveToolbox(233184));
                }

                var dictionary = EnableContext[1] as PdfCosDictionary;
                dictionary[PdfNames.WhitePoint] = new PdfCosArray(value);
            }
        }

        public double[] BlackPoint
        {
            get
            {
                double[] result = null;
                var dictionary = EnableContext[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.BlackPoint] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                if (value != null && value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(233261), XmlFileSite.SaveToolbox(233282));
                }

                var dictionary = EnableContext[1] as PdfCosDictionary;

                if (value != null)
                {
                    dictionary[PdfNames.BlackPoint] = new PdfCosArray(value);
                }
                else
                {
                    dictionary[PdfNames.BlackPoint] = null;
                }
            }
        }

        /// <summary>
        /// One exponent for each of the A, B and C components. A null value clears the entry, and
        /// any length other than 3 throws.
        /// </summary>
        public double[] Gamma
        {
            get
            {
                double[] result = null;
                var dictionary = EnableContext[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.Gamma] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                if (value != null && value.Length != 3)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(40901), XmlFileSite.SaveToolbox(233653));
                }

                var dictionary = EnableContext[1] as PdfCosDictionary;

                if (value != null)
                {
                    dictionary[PdfNames.Gamma] = new PdfCosArray(value);
                }
                else
                {
                    dictionary[PdfNames.Gamma] = null;
                }
            }
        }

        /// <summary>
        /// Nine numbers that map the gamma-adjusted A, B and C components to X, Y and Z. A null
        /// value clears the entry, and any length other than 9 throws.
        /// </summary>
        public double[] Matrix
        {
            get
            {
                double[] result = null;
                var dictionary = EnableContext[1] as PdfCosDictionary;
                var array = dictionary[PdfNames.Matrix] as PdfCosArray;

                if (array != null)
                {
                    result = array.ListCommand();
                }

                return result;
            }
            set
            {
                if (value != null && value.Length != 9)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(1681), XmlFileSite.SaveToolbox(233720));
                }

                var dictionary = EnableContext[1] as PdfCosDictionary;

                if (value != null)
                {
                    dictionary[PdfNames.Matrix] = new PdfCosArray(value);
                }
                else
                {
                    dictionary[PdfNames.Matrix] = null;
                }
            }
        }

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
        /// Applies the gamma to each component, maps A, B and C through Matrix to XYZ, then to
        /// linear sRGB, encodes with the sRGB curve, clamps and rounds to bytes. A missing Gamma or
        /// Matrix falls back to the identity, and WhitePoint and BlackPoint are not read here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            // A missing entry is treated as exponents of 1, which leave the components unchanged
            // apart from the byte quantising below.
            double[] gamma = Gamma;

            if (gamma == null)
            {
                gamma = new double[] { 1, 1, 1 };
            }

            // Copies exactly three components starting at colorOffset, so color must hold at least
            // colorOffset + 3 elements.
            Array.Copy(color, colorOffset, workComponents, 0, 3);

            for (int i = 0; i < 3; i++)
            {
                // Quantises to a whole step out of 255, applies the exponent and quantises again.
                // For example, red 0.5 with gamma 2.2 becomes 128, then (128/255)^2.2 ≈ 0.2195,
                // which rounds to 56 and is stored as 56/255 ≈ 0.2196.
                workComponents[i] = (int)(255.0f * workComponents[i] + 0.5f);
                workComponents[i] = (int)(255.0f * Math.Pow((workComponents[i] / 255.0f), gamma[i]) + 0.5f);
                workComponents[i] = workComponents[i] / 255.0f;
            }

            // Without a Matrix the identity is used, so A, B and C are taken directly as X, Y and
            // Z.
            double[] matrix = Matrix;

            if (matrix == null)
            {
                matrix = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
            }

            // Entries 0, 3 and 6 weight A, B and C into X. Likewise 1, 4 and 7 give Y, and 2, 5
            // and 8 give Z, so the stored array is read one column at a time.
            double x = matrix[0] * workComponents[0] + matrix[3] * workComponents[1] + matrix[6] * workComponents[2];
            double y = matrix[1] * workComponents[0] + matrix[4] * workComponents[1] + matrix[7] * workComponents[2];
            double z = matrix[2] * workComponents[0] + matrix[5] * workComponents[1] + matrix[8] * workComponents[2];

            double[] rgbValues = new double[3];

            // XYZ to linear sRGB, with more precise coefficients than the calibrated gray space
            // uses.
            rgbValues[0] = x * 3.240479 - y * 1.537150 - z * 0.498535;
            rgbValues[1] = -x * 0.969256 + y * 1.875992 + z * 0.041556;
            rgbValues[2] = x * 0.055648 - y * 0.204043 + z * 1.057311;

            // Same sRGB encoding and clamp as in the gray space, so every byte below stays in 0 to
            // 255.
            for (int i = 0; i < 3; i++)
            {
                rgbValues[i] = (rgbValues[i] <= 0.0031308) ? (12.92 * rgbValues[i]) : (1.055 * Math.Pow(rgbValues[i], 0.41666666666666666666666666666667) - 0.055);
                rgbValues[i] = rgbValues[i] > 1.0f ? 1.0f : rgbValues[i] < 0.0f ? 0.0f : rgbValues[i];
            }            

            rgb[rgbOffset] = (byte)(255.0f * rgbValues[0] + 0.5f);
            rgb[rgbOffset + 1] = (byte)(255.0f * rgbValues[1] + 0.5f);
            rgb[rgbOffset + 2] = (byte)(255.0f * rgbValues[2] + 0.5f);
        }

        /// <summary>
        /// Follows ConvertToRgb step by step but stops before the byte scaling, writing encoded,
        /// clamped RGB values in 0..1 into three slots starting at targetOffset.
        /// </summary>
        internal override void ConvertToDeviceColor(double[] color, int colorOffset, double[] target, int targetOffset)
        {
            double[] gamma = Gamma;

            if (gamma == null)
            {
                gamma = new double[] { 1, 1, 1 };
            }

            // Overwrites the shared scratch array that ConvertToRgb also uses.
            Array.Copy(color, colorOffset, this.workComponents, 0, 3);

            for (int i = 0; i < 3; i++)
            {
                this.workComponents[i] = (int)(255.0f * this.workComponents[i] + 0.5f);
                this.workComponents[i] = (int)(255.0f * Math.Pow((this.workComponents[i] / 255.0f), gamma[i]) + 0.5f);
                this.workComponents[i] = this.workComponents[i] / 255.0f;
            }

            double[] matrix = Matrix;

            if (matrix == null)
            {
                matrix = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
            }

            double x = matrix[0] * this.workComponents[0] + matrix[3] * this.workComponents[1] + matrix[6] * this.workComponents[2];
            double y = matrix[1] * this.workComponents[0] + matrix[4] * this.workComponents[1] + matrix[7] * this.workComponents[2];
            double z = matrix[2] * this.workComponents[0] + matrix[5] * this.workComponents[1] + matrix[8] * this.workComponents[2];

            // The linear RGB values are written into target first, and the loop below encodes and
            // clamps them in place.
            target[targetOffset] = x * 3.240479 - y * 1.537150 - z * 0.498535;
            target[targetOffset + 1] = -x * 0.969256 + y * 1.875992 + z * 0.041556;
            target[targetOffset + 2] = x * 0.055648 - y * 0.204043 + z * 1.057311;

            for (int i = 0; i < 3; i++)
            {
                target[targetOffset + i] = (target[targetOffset + i] <= 0.0031308) ? (12.92 * target[targetOffset + i]) : (1.055 * Math.Pow(target[targetOffset + i], 0.41666666666666666666666666666667) - 0.055);
                target[targetOffset + i] = target[targetOffset + i] > 1.0f ? 1.0f : target[targetOffset + i] < 0.0f ? 0.0f : target[targetOffset + i];
            }            
        }        

        /// <summary>
        /// Sets the components through the range-checked setters, so a component outside 0..1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal override PdfColor CreateColor(double[] components)
        {
            var color = new PdfCalRgbColor(this);
            color.Red = components[0];
            color.Green = components[1];
            color.Blue = components[2];
            return color;
        }
	}
    /// <summary>
    /// CMYK colour with four components in 0..1.
    /// </summary>
    public class PdfCmykColor : PdfColor
    {
        private double cyan;
        private double magenta;
        private double yellow;
        private double black;        

        /// <summary>
        /// Every colour gets its own new CMYK space, which causes no trouble because all CMYK
        /// spaces compare equal. With black at 1 and the others at 0, the default is pure black.
        /// </summary>
        public PdfCmykColor() : base(new PdfCmykColorSpace())
        {
            black = 1.0f;
        }

        /// <summary>
        /// Assigns the fields directly, so the setters' 0..1 checks do not run here, and
        /// out-of-range values, including those from CreateColor, are stored as given.
        /// </summary>
        public PdfCmykColor(double c, double m, double y, double k) : this()
        {
            cyan = c;
            magenta = m;
            yellow = y;
            black = k;
        }

        public double C
        {
            get
            {
                return cyan;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(37972), XmlFileSite.SaveToolbox(233789));
                }
                cyan = value;
            }
        }

        public double M
        {
            get
            {
                return magenta;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(43960), XmlFileSite.SaveToolbox(233789));
                }
                magenta = value;
            }
        }

        public double Y
        {
            get
            {
                return yellow;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(50460), XmlFileSite.SaveToolbox(233789));
                }
                yellow = value;
            }
        }

        public double K
        {
            get
            {
                return black;
            }
            set
            {
                if (value < 0.0f || value > 1.0f)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(42988), XmlFileSite.SaveToolbox(233789));
                }
                black = value;
            }
        }
        
        public override bool Equals(object obj)
        {
            var other = obj as PdfCmykColor;

            if (other == null)
            {
                return false;
            }

            // Compares only the four components. The space is left out because any two CMYK spaces
            // compare equal anyway.
            return other.C == cyan && other.M == magenta && other.Y == yellow && other.K == black;
        }

        public override int GetHashCode()
        {
            // Weighted sum of the components. The default black (0, 0, 0, 1) sums to 1.0, and
            // different colours may share a hash.
            return ((cyan * 1000 + magenta * 100f + yellow * 10f + black)).GetHashCode();
        }

        /// <summary>
        /// The copy goes through the four-argument constructor, so it gets a new space of its own.
        /// </summary>
        public override PdfColor Copy()
        {
            return new PdfCmykColor(cyan, magenta, yellow, black);
        }

        /// <summary>
        /// Writes C, M, Y and K at offset and returns 4, the number of slots used.
        /// </summary>
        internal override int CopyComponents(double[] components, int offset)
        {
            components[offset] = cyan;
            components[offset+1] = magenta;
            components[offset+2] = yellow;
            components[offset+3] = black;
            return 4;
        }
    }
    /// <summary>
    /// Device CMYK space. It is backed by a name object, not an array, and has no parameters.
    /// </summary>
    public class PdfCmykColorSpace : PdfColorSpace
    {
        /// <summary>
        /// Passes the shared device CMYK name as the backing object. The operators and unique name
        /// come from the base constructor.
        /// </summary>
        public PdfCmykColorSpace() : base(PdfNames.DeviceCMYK)
        {
            type = PdfColorSpaceType.Cmyk;
        }

        /// <summary>
        /// Every instance of this class equals every other, and nothing else equals one.
        /// </summary>
        public override bool Equals(object obj)
        {
            return !(obj as PdfCmykColorSpace == null);
        }

        /// <summary>
        /// Returns the fixed family name instead of the generated unique name. Writing Name still
        /// reaches the base setter, but reads ignore the stored value.
        /// </summary>
        internal override string Name
        {
            get
            {
                return XmlFileSite.SaveToolbox(32624);
            }
        }

        /// <summary>
        /// The hash is taken from the type, so all instances, which are equal, hash alike.
        /// This matters when they are used as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return (typeof(PdfCmykColorSpace).GetHashCode());
        }

        /// <summary>
        /// Four components per colour, which ConvertToRgb, ConvertToDeviceColor and CreateColor all
        /// read starting at their offsets.
        /// </summary>
        public override int ColorComponentCount
        {
            get
            {
                return 4;
            }
        }

        internal override PdfColorSpaceType DeviceColorSpaceType
        {
            get
            {
                return PdfColorSpaceType.Cmyk;
            }
        }

        /// <summary>
        /// Lets the shared colour utility compute red, green and blue from the four components at
        /// colorOffset, then scales each channel by 255 with rounding.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset)
        {
            double red = 0.0f;
            double green = 0.0f;
            double blue = 0.0f;

            // The three channels start at 0 and are filled through the ref parameters.
            PdfColorUtility.ConvertCmykToRgb(color, colorOffset, ref red, ref green, ref blue);
            rgb[rgbOffset] = (byte)(red * 255.0f + 0.5f);
            rgb[rgbOffset + 1] = (byte)(green * 255.0f + 0.5f);
            rgb[rgbOffset + 2] = (byte)(blue * 255.0f + 0.5f);
        }

        /// <summary>
        /// The device space of CMYK is CMYK itself, so the four components are copied unchanged.
        /// </summary>
        internal override void ConvertToDeviceColor(double[] color, int colorOffset, double[] target, int targetOffset)
        {
            target[targetOffset] = color[colorOffset];
            target[targetOffset + 1] = color[colorOffset + 1];
            target[targetOffset + 2] = color[colorOffset + 2];
            target[targetOffset + 3] = color[colorOffset + 3];
        }

        /// <summary>
        /// Needs at least four components, and any extra ones are ignored.
        /// </summary>
        internal override PdfColor CreateColor(double[] components)
        {
            var color = new PdfCmykColor(components[0], components[1], components[2], components[3]);
            return color;
        }
    }
}
