/*
 * Builds in-memory font data for PDF output: a one-byte Type 3 font whose settings live in a COS
 * font dictionary, and a reader that turns the binary metrics in a PFM stream into a
 * Type1FontMetrics object. PdfType3Font's constructor fills the dictionary with a full 0 to 255
 * code range, zero widths, an empty bounding box, an identity matrix and a generated encoding. Its
 * properties read and write dictionary entries directly rather than caching values. Width lookups
 * combine the Widths, FirstChar, LastChar and FontMatrix entries.
 */
namespace Mivoza.Pdf.Graphics
{
    using System;
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents a one byte Type 3 PDF font. All glyphs are drawn by code.
    /// </summary>
    public class PdfType3Font : PdfFont
    {
        /// <summary>
        /// Created last in the constructor, with this font as owner, so it sees a fully populated
        /// dictionary.
        /// </summary>
        private PdfType3GlyphCollection glyphs;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfType3Font"/> class.
        /// </summary>
        public PdfType3Font() : this("Type3Font")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfType3Font"/> class.
        /// </summary>
        /// <param name="name">Font name.</param>
        public PdfType3Font(string name)
        {
            // Blank or whitespace-only names fall back to the same default name the parameterless
            // constructor passes in.
            if (string.IsNullOrEmpty(name.Trim()))
            {
                name = "Type3Font";
            }

            // The dictionary must exist before the FontBBox and FontMatrix setters below run,
            // since both write into it.
            FontDictionary = new PdfCosDictionaryContainer();

            // The stored name is the caller's name prefixed with a string from
            // XmlFileSite.SaveToolbox(330), the same prefix CreateEncoding puts on every glyph
            // name.
            FontDictionary[PdfNames.Name] = new PdfCosName(XmlFileSite.SaveToolbox(330) + name);
            FontDictionary[PdfNames.Type] = PdfNames.Font;
            FontDictionary[PdfNames.Subtype] = PdfNames.Type3;
            FontDictionary[PdfNames.FirstChar] = new PdfCosNumber(0);
            FontDictionary[PdfNames.LastChar] = new PdfCosNumber(255);
            // All 256 widths start at zero, so GetCharacterWidth returns 0 for every code until
            // Widths is replaced.
            FontDictionary[PdfNames.Widths] = new PdfCosArray(new double[256]);
            FontBBox = new PdfStandardRectangle(0, 0, 0, 0);
            // Identity matrix: M11 is 1, so a width of 0.5 later yields 0.5 * 1 * 1000 = 500 in
            // GetCharacterWidth.
            FontMatrix = new PdfMatrix(1, 0, 0, 1, 0, 0);
            FontDictionary[PdfNames.Encoding] = CreateEncoding();
            FontDictionary[PdfNames.CharProcs] = new PdfCosDictionaryContainer();
            glyphs = new PdfType3GlyphCollection(this);
        }

        /// <summary>
        /// Gets a type 3 glyph collection.
        /// </summary>
        public PdfType3GlyphCollection Glyphs
        {
            get
            {
                return glyphs;
            }
        }

        /// <summary>
        /// Gets or sets the first char code in the <see cref="Widths"/> array.
        /// </summary>
        public byte FirstChar
        {
            get
            {
                // Falls back to 0 when the entry is missing; the cast keeps only the low byte of
                // the stored integer.
                return (byte)FontDictionary.GetIntegerOrDefault(PdfNames.FirstChar, 0);
            }
            set
            {
                FontDictionary[PdfNames.FirstChar] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the last char code in the <see cref="Widths"/> array.
        /// </summary>
        public byte LastChar
        {
            get
            {
                // Falls back to 255 when the entry is missing.
                return (byte)FontDictionary.GetIntegerOrDefault(PdfNames.LastChar, 255);
            }
            set
            {
                FontDictionary[PdfNames.LastChar] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the array of character widths. Array must contains 256 values.
        /// </summary>
        public double[] Widths
        {
            get
            {
                // Stays null when the Widths entry is missing or is not an array, so callers must
                // handle a null result.
                double[] widths = null;
                PdfCosArray widthsArray = FontDictionary[PdfNames.Widths] as PdfCosArray;

                if (widthsArray != null)
                {
                    widths = widthsArray.ListCommand();
                }

                return widths;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Replaces the whole array; the length is not checked here, though
                // GetCharacterWidth guards its index against it.
                FontDictionary[PdfNames.Widths] = new PdfCosArray(value);
            }
        }

        /// <summary>
        /// Gets or sets the values specifying the design-independent maximum extent of the glyphs in the font in glyph space units.
        /// </summary>
        public PdfStandardRectangle FontBBox
        {
            get
            {
                PdfStandardRectangle rectangle = null;

                // Returns null unless the entry is an array with at least four values.
                PdfCosArray array = FontDictionary[PdfNames.FontBBox] as PdfCosArray;

                if (array != null && array.Length >= 4)
                {
                    rectangle = new PdfStandardRectangle(array);
                }

                return rectangle;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The rectangle's Coordinates object is stored as the entry itself.
                FontDictionary[PdfNames.FontBBox] = value.Coordinates;
            }
        }

        /// <summary>
        /// Gets or sets the font matrix - font glyphs coordinate system.
        /// </summary>
        public PdfMatrix FontMatrix
        {
            get
            {
                PdfMatrix matrix = null;

                // Returns null unless the entry is an array with at least six numbers.
                PdfCosArray array = FontDictionary[PdfNames.FontMatrix] as PdfCosArray;

                if (array != null && array.Length >= 6)
                {
                    matrix = new PdfMatrix(array.ListCommand());
                }

                return matrix;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                // Stored in the PDF matrix order a b c d e f, taken as M11, M12, M21, M22, TX, TY.
                FontDictionary[PdfNames.FontMatrix] = new PdfCosArray(new double[] { value.M11, value.M12, value.M21, value.M22, value.TX, value.TY });
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds an Encoding dictionary whose Differences array starts at code 0 and then lists
        /// 256 names, one per code. Each name is the shared prefix plus the code in invariant
        /// decimal, so code 65 maps to prefix + "65".
        /// </summary>
        private PdfCosDictionaryContainer CreateEncoding()
        {
            PdfCosDictionaryContainer encodingDictionary = new PdfCosDictionaryContainer();

            encodingDictionary[PdfNames.Type] = PdfNames.Encoding;

            PdfCosArray differences = new PdfCosArray();
            differences.Add(new PdfCosNumber(0));

            for (int i = 0; i < 256; i++)
            {
                string str = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                differences.Add(new PdfCosName(XmlFileSite.SaveToolbox(330) + str));
            }

            encodingDictionary[PdfNames.Differences] = differences;

            return encodingDictionary;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Every code is one byte, which matches the 256-entry Widths and Differences arrays.
        /// </summary>
        internal override bool IsSingleByteEncoding
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Cap height and line height both just return the font Size.
        /// </summary>
        internal override double CapHeight
        {
            get
            {
                return Size;
            }
        }

        internal override double LineHeight
        {
            get { return Size; }
        }

        /// <summary>
        /// Escapes the text, wraps it between two strings from XmlFileSite.SaveToolbox, then turns
        /// the whole operand into bytes with PageService.Instance.Encode.
        /// </summary>
        internal override byte[] EncodeStringOperand(string s)
        {
            s = XmlFileSite.SaveToolbox(146731) + EscapeString(s) + XmlFileSite.SaveToolbox(146734);
            byte[] buffer = PageService.Instance.Encode(s);
            return buffer;
        }

        internal override double GetCharacterWidth(char c)
        {
            double width = 0;
            int index = (byte)c - FirstChar;
            // Example with FirstChar 32, LastChar 255 and 'A' (65): index is 33, so ws[33] is
            // used. A code below FirstChar or above LastChar gives width 0.
            if (index >= 0 && (byte)c <= LastChar)
            {
                double[] ws = Widths;
                if (index < ws.Length)
                {
                    width = ws[index];
                }
            }
            // Glyph-space width is scaled by the matrix's horizontal factor and by 1000. A width
            // of 600 with M11 0.001 gives 600.
            return width * FontMatrix.M11 * 1000;
        }

        #endregion
    }
}
