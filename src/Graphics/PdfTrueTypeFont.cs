/*
 * Represents a TrueType font, either read from an existing PDF font dictionary or built from a
 * font stream through Pcl.NodeStack, which then creates the dictionary. Every constructor path
 * that builds a dictionary also runs LoadFontMetrics, which fills widthRanges and fontMetrics from
 * that dictionary or its first descendant font. Text is turned into content-stream bytes in one of
 * two ways, chosen by IsSingleByteEncoding: escaped single-byte strings, or two bytes per glyph id
 * taken from the font file. The subset methods record used glyphs in the shared font file and
 * append any missing widths to the descendant font's W array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfTrueTypeFont : PdfFont
    {
        /// <summary>
        /// Parsed font program. It can be null for fonts read from a dictionary without loading,
        /// and it is shared by reference between copies and clones.
        /// </summary>
        private ProcessStream fontFile;
        /// <summary>
        /// Flat triples of first code, last code and width, as built by LoadWidths and searched by
        /// GetCharacterWidth.
        /// </summary>
        private ushort[] widthRanges;
        /// <summary>
        /// When true, UpdateTextSubset also passes the characters themselves to the font file, not
        /// only their glyph ids.
        /// </summary>
        protected bool enableTextCopy;
        private bool isEmbedded;
        private string fontName;
        /// <summary>
        /// Reads an existing font dictionary. The font file is wrapped only when the descriptor has
        /// a FontFile2 stream and loadFontFile is true; Load is not called here. Otherwise the name
        /// comes from the dictionary string with its first character dropped, and anything up to
        /// the first separator is removed.
        /// </summary>
        internal PdfTrueTypeFont(PdfCosDictionary fontDictionary, bool loadFontFile)
            : base()
        {
            FontDictionary = fontDictionary;
            PdfCosDictionary descriptor = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
            if (descriptor != null)
            {
                PdfCosStream fontFileStream = descriptor[PdfNames.FontFile2] as PdfCosStream;
                if (fontFileStream != null && loadFontFile != false)
                {
                    fontFile = new Pcl.NodeStack(fontFileStream.DecodedStream);
                    fontName = fontFile.FamilyName;
                }
                else
                {
                    fontName = fontDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), XmlFileSite.SaveToolbox(330)).Substring(1);
                    int separatorIndex = fontName.IndexOf(XmlFileSite.SaveToolbox(164103));
                    if (separatorIndex != -1)
                    {
                        fontName = fontName.Substring(separatorIndex + 1);
                    }
                }
            }
            // The encoding name falls back to a default string when the key is absent. Metrics are
            // loaded last, after FontDictionary has been set.
            string encodingName = fontDictionary.GetKeyValueAsString(PdfNames.Encoding, XmlFileSite.SaveToolbox(34272));
            encoding = Core.Encodings.PdfEncoding.FromName(encodingName);
            enableTextCopy = true;
            LoadFontMetrics();
        }
        internal PdfTrueTypeFont(Stream stream, double size, bool embed)
            : this(stream, size, embed, false)
        {
        }
        /// <summary>
        /// Builds a new font from a raw stream. Size is set first, and InitializeFromFontFile then
        /// loads the file and creates the dictionary.
        /// </summary>
        internal PdfTrueTypeFont(Stream stream, double size, bool embed, bool composite)
            : base()
        {
            Size = size;
            fontFile = new Pcl.NodeStack(stream);
            InitializeFromFontFile(embed, composite);
        }
        /// <summary>
        /// Shares Size, the font file, the dictionary and the metrics by reference. fontName,
        /// widthRanges, isEmbedded and enableTextCopy are left at their defaults, so Name is null
        /// on the copy.
        /// </summary>
        internal PdfTrueTypeFont(PdfTrueTypeFont font)
        {
            Size = font.Size;
            fontFile = font.FontFile;
            FontDictionary = font.FontDictionary;
            fontMetrics = font.fontMetrics;
        }
        /// <summary>
        /// FaceIndex is set before InitializeFromFontFile calls Load, so the chosen face is the one
        /// that gets loaded.
        /// </summary>
        internal PdfTrueTypeFont(Stream stream, int fontIndex, double size, bool embed, bool composite)
        {
            Size = size;
            fontFile = new Pcl.NodeStack(stream);
            (fontFile as Pcl.NodeStack).FaceIndex = fontIndex;
            InitializeFromFontFile(embed, composite);
        }
        internal ProcessStream FontFile
        {
            get { return fontFile; }
            set { fontFile = value; }
        }
        /// <summary>
        /// The setter acts only while isEmbedded is true. Once it is false, assigning true has no
        /// effect.
        /// </summary>
        internal bool Embedded
        {
            get { return isEmbedded; }
            set
            {
                if (isEmbedded)
                {
                    isEmbedded = value;
                    // Subset follows the new flag, so the font file stops subsetting when
                    // embedding is turned off.
                    fontFile.Subset = isEmbedded;
                    if (!isEmbedded)
                    {
                        // Removes the part up to the separator and prepends a fixed prefix, then
                        // writes the result as both BaseFont and Name.
                        string baseFontName = FontDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), string.Empty);
                        int separatorIndex = baseFontName.IndexOf(XmlFileSite.SaveToolbox(164103));
                        if (separatorIndex >= 0)
                        {
                            baseFontName = XmlFileSite.SaveToolbox(330) + baseFontName.Substring(separatorIndex + 1);
                        }
                        FontDictionary[PdfNames.BaseFont] = new PdfCosName(baseFontName);
                        FontDictionary[PdfNames.Name] = new PdfCosName(baseFontName);
                    }
                }
            }
        }
        internal override double CapHeight
        {
            get
            {
                double height = 750;
                PdfCosDictionary descriptor = null;
                // A simple font keeps its descriptor directly in the dictionary, while a composite
                // font keeps it in the first descendant font. The two keys are tried in the
                // opposite order from ToolboxInfo.CapHeight.
                if (IsSingleByteEncoding)
                {
                    descriptor = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
                }
                else
                {
                    PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
                    PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                    descriptor = descendantFont[PdfNames.FontDescriptor] as PdfCosDictionary;
                }
                // A missing or negative first key falls back to a second key, and then to 750. A
                // value of 0 is accepted. For example, size 12 with 700 gives 12*700/1000 = 8.4.
                height = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), -1);
                if (height < 0)
                {
                    height = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), -1);
                    if (height < 0)
                    {
                        height = 750;
                    }
                }
                return Size * height / 1000;
            }
        }
        /// <summary>
        /// Returns Size unless ascent plus the absolute descent exceeds 1000 units. For example,
        /// ascent 905 and descent -212 give 1117, so size 12 yields 13.404.
        /// </summary>
        internal override double LineHeight
        {
            get
            {
                double height = Size;
                double fontHeight = fontMetrics.Ascent + Math.Abs(fontMetrics.Descent);
                if (fontHeight > 1000)
                {
                    height = fontHeight / 1000 * Size;
                }
                return height;
            }
        }
        public string Name
        {
            get { return fontName; }
        }
        /// <summary>
        /// The font is treated as single-byte when a dictionary string equals one fixed value. Any
        /// other value, or a missing key, selects the two-byte glyph path.
        /// </summary>
        internal override bool IsSingleByteEncoding
        {
            get
            {
                return FontDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(471), string.Empty) == XmlFileSite.SaveToolbox(183946);
            }
        }
        private void InitializeFromFontFile(bool embed, bool composite)
        {
            // isEmbedded starts true whatever embed is. Load runs before the name and
            // dictionary are read from the file, and the dictionary must exist before
            // LoadFontMetrics reads it.
            isEmbedded = true;
            enableTextCopy = true;
            fontFile.Load();
            fontName = fontFile.FamilyName;
            FontDictionary = fontFile.CreateFontDictionary(embed, composite);
            LoadFontMetrics();
        }
        /// <summary>
        /// Widths are loaded first and do not depend on the descriptor. If neither the dictionary
        /// nor the first descendant font has a descriptor, fontMetrics keeps its previous value.
        /// </summary>
        private void LoadFontMetrics()
        {
            LoadWidths();
            PdfCosDictionary descriptor = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
            if (descriptor == null)
            {
                PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
                if (descendantFonts != null)
                {
                    PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                    if (descendantFont != null)
                    {
                        descriptor = descendantFont[PdfNames.FontDescriptor] as PdfCosDictionary;
                    }
                }
            }
            if (descriptor != null)
            {
                // The name value has its first character dropped before it is unescaped.
                string descriptorFontName = DirectoryDictionary.UnescapeName(descriptor.GetStringOrDefault(XmlFileSite.SaveToolbox(179334), XmlFileSite.SaveToolbox(330)).Substring(1));
                PdfCosArray boundingBox = descriptor[PdfNames.FontBBox] as PdfCosArray;
                if (boundingBox == null)
                {
                    // A missing bounding box becomes four zeros.
                    boundingBox = new PdfCosArray(new double[4]);
                }
                // The nine descriptor numbers default to 0 and are passed to PdfFontMetrics in
                // this fixed order. Changing the order would change which metric each value
                // becomes.
                double metric1 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), 0);
                double metric2 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(178324), 0);
                double metric3 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180382), 0);
                double metric4 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), 0);
                double metric5 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(184714), 0);
                double metric6 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183263), 0);
                double metric7 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183250), 0);
                double metric8 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176698), 0);
                double metric9 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180675), 0);
                fontMetrics = new PdfFontMetrics(descriptorFontName, metric1, metric2, metric3, metric4, metric5, metric6, metric7, metric8, metric9, boundingBox.ListCommand());
            }
        }
        /// <summary>
        /// Flattens widths into triples. A simple font's Widths array starts at a first-code key
        /// that defaults to 0. For example, first code 32 with widths [250 333] gives
        /// 32,32,250,33,33,333.
        /// </summary>
        private void LoadWidths()
        {
            List<ushort> ranges = new List<ushort>();
            PdfCosArray descendantWidths = null;
            PdfCosArray widths = FontDictionary[PdfNames.Widths] as PdfCosArray;
            if (widths == null)
            {
                PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
                if (descendantFonts != null)
                {
                    PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                    if (descendantFont != null)
                    {
                        descendantWidths = descendantFont[PdfNames.W] as PdfCosArray;
                    }
                }
            }
            if (widths != null)
            {
                int code = FontDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(179048), 0);
                for (int index = 0; index < widths.Length; index++)
                {
                    double width = widths.GetElementAsNumber(index);
                    ranges.Add((ushort)code);
                    ranges.Add((ushort)code);
                    // The cast to ushort drops any fractional part of the width.
                    ranges.Add((ushort)width);
                    code++;
                }
            }
            else
            {
                // Reads the descendant W array, which has two entry forms. For example, [1 [500
                // 600] 10 20 700] gives 1,1,500,2,2,600,10,20,700.
                ushort firstCode, lastCode, glyphWidth;
                int count, subCount, offset;
                PdfCosObject entry;
                PdfCosArray widthList = null;
                count = descendantWidths.Length;
                int position = 0;
                while (position < count)
                {
                    firstCode = (ushort)descendantWidths.GetElementAsNumber(position);
                    entry = descendantWidths[position + 1];
                    widthList = entry as PdfCosArray;
                    // The array form gives consecutive codes from firstCode and uses two elements.
                    // The other form is a first code, last code and single width, and uses three.
                    if (widthList != null)
                    {
                        subCount = widthList.Length;
                        for (offset = 0; offset < subCount; offset++)
                        {
                            glyphWidth = (ushort)widthList.GetElementAsNumber(offset);
                            ranges.Add((ushort)(firstCode + offset));
                            ranges.Add((ushort)(firstCode + offset));
                            ranges.Add(glyphWidth);
                        }
                        position += 2;
                    }
                    else
                    {
                        lastCode = (ushort)descendantWidths.GetElementAsNumber(position + 1);
                        glyphWidth = (ushort)descendantWidths.GetElementAsNumber(position + 2);
                        ranges.Add(firstCode);
                        ranges.Add(lastCode);
                        ranges.Add(glyphWidth);
                        position += 3;
                    }
                }
            }
            widthRanges = ranges.ToArray();
        }
        /// <summary>
        /// Creates a clone from the same dictionary without a font file, then gives it a composite
        /// dictionary built from the font file.
        /// </summary>
        internal PdfTrueTypeFont CloneAsComposite()
        {
            PdfTrueTypeFont clone = new PdfTrueTypeFont(FontDictionary, false);
            // Any font file loaded here is also stored on this instance, so the original and the
            // clone share it afterwards.
            if (fontFile == null)
            {
                PdfCosDictionary descriptor = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
                if (descriptor != null)
                {
                    PdfCosStream fontFileStream = descriptor[PdfNames.FontFile2] as PdfCosStream;
                    if (fontFileStream != null)
                    {
                        fontFile = new Pcl.NodeStack(fontFileStream.DecodedStream);
                        fontFile.Load();
                    }
                    else
                    {
                        // When the descriptor has no FontFile2 stream, the font data is opened
                        // through ProcessStream.OpenFontFile with ProcessDomain and index 0.
                        Stream fontData = ProcessStream.OpenFontFile(ProcessDomain, 0);
                        fontFile = new Pcl.NodeStack(fontData);
                        fontFile.Load();
                        fontData = null;
                    }
                }
            }
            // Without a descriptor and without a font file, the clone keeps the original's
            // dictionary and the metrics from its constructor.
            if (fontFile != null)
            {
                clone.FontFile = fontFile;
                clone.FontDictionary = fontFile.CreateFontDictionary(true, true);
                clone.Size = Size;
                clone.LoadFontMetrics();
            }
            return clone;
        }
        /// <summary>
        /// A null argument throws. The composite path writes two big-endian bytes per character.
        /// For example, glyph 300 becomes 0x01 0x2C, and characters with no glyph keep the zero
        /// bytes of the new array.
        /// </summary>
        public override byte[] EncodeString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(146746));
            }
            byte[] result = null;
            if (IsSingleByteEncoding)
            {
                // Escaping is done before byte conversion, so that escape characters become part
                // of the bytes.
                text = EscapeString(text);
                result = PageService.Instance.Encode(text);
            }
            else if (fontFile != null)
            {
                result = new byte[text.Length * 2];
                for (int i = 0; i < text.Length; i++)
                {
                    int glyph = fontFile.GetGlyphIndex(text[i]);
                    if (glyph >= 0)
                    {
                        result[2 * i] = (byte)((glyph >> 8) & 0xFF);
                        result[2 * i + 1] = (byte)(glyph & 0xFF);
                    }
                }
            }
            else
            {
                result = encoding.Encode(text);
            }
            return result;
        }
        /// <summary>
        /// Produces a complete string operand. The single-byte path wraps the escaped text in two
        /// fixed delimiters. The two-byte path formats the high and low byte of each glyph between
        /// an opening and a closing string.
        /// </summary>
        internal override byte[] EncodeStringOperand(string text)
        {
            byte[] result = null;
            if (IsSingleByteEncoding)
            {
                text = XmlFileSite.SaveToolbox(146731) + EscapeString(text) + XmlFileSite.SaveToolbox(146734);
                result = PageService.Instance.Encode(text);
            }
            else
            {
                StringBuilder builder = new StringBuilder(XmlFileSite.SaveToolbox(35826));
                int i, glyph, j;
                if (fontFile != null)
                {
                    for (i = 0; i < text.Length; i++)
                    {
                        glyph = fontFile.GetGlyphIndex(text[i]);
                        // Characters with no glyph are skipped, so the operand can be shorter than
                        // the text.
                        if (glyph >= 0)
                        {
                            builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267784), ((glyph >> 8) & 255), (glyph & 255));
                        }
                    }
                }
                else
                {
                    // Without a font file, each encoded byte is formatted on its own instead of as
                    // a glyph pair.
                    result = encoding.Encode(text);
                    for (j = 0; j < result.Length; j++)
                    {
                        builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(35811), result[j]);
                    }
                }
                builder.Append(XmlFileSite.SaveToolbox(35829));
                result = PageService.Instance.Encode(builder.ToString());
            }
            return result;
        }
        internal byte[] EncodeGlyphs(int[] glyphs)
        {
            byte[] result = null;
            StringBuilder builder = new StringBuilder(XmlFileSite.SaveToolbox(35826));
            // Same output as EncodeStringOperand, taking glyph ids directly. Negative ids are skipped.
            for (int i = 0; i < glyphs.Length; i++)
            {
                int glyph = glyphs[i];
                if (glyph >= 0)
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267784), ((glyph >> 8) & 255), (glyph & 255));
                }
            }
            builder.Append(XmlFileSite.SaveToolbox(35829));
            result = PageService.Instance.Encode(builder.ToString());
            return result;
        }
        /// <summary>
        /// The composite path calls fontFile directly, so it expects a loaded font file. The
        /// single-byte path is left to the base class.
        /// </summary>
        internal override byte[] EncodeJustifiedText(string text, double width)
        {
            byte[] result = null;
            if (IsSingleByteEncoding)
            {
                result = base.EncodeJustifiedText(text, width);
            }
            else
            {
                int spaceCount = 0;
                int i;
                for (i = 0; i < text.Length; i++)
                {
                    if (text[i] == ' ')
                    {
                        spaceCount++;
                    }
                }
                string spacing = string.Empty;
                double wordSpacing;
                StringBuilder builder;
                int j, glyph;
                if (spaceCount > 0)
                {
                    // Spare width is shared across the spaces in 1000ths of the size. Width 100, a
                    // GetTextWidth result of 88, 3 spaces and size 10 give 1000*12/3/10 =
                    // 400. If the text is wider, the value is negative.
                    wordSpacing = 1000 * (width - GetTextWidth(text)) / spaceCount / Size;
                    // The formatted spacing value is inserted before every space glyph, and
                    // nothing is inserted when the text has no spaces.
                    spacing = string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267813), wordSpacing);
                }
                builder = new StringBuilder(XmlFileSite.SaveToolbox(35826));
                for (j = 0; j < text.Length; j++)
                {
                    if (text[j] == ' ')
                    {
                        builder.Append(spacing);
                    }
                    glyph = fontFile.GetGlyphIndex(text[j]);
                    // Unlike EncodeStringOperand, a missing glyph is written as glyph 0, so every
                    // character produces two bytes.
                    if (glyph == -1)
                    {
                        glyph = 0;
                    }
                    builder.AppendFormat(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267784), ((glyph >> 8) & 255), (glyph & 255));
                }
                builder.Append(XmlFileSite.SaveToolbox(35829));
                result = PageService.Instance.Encode(builder.ToString());
            }
            return result;
        }
        /// <summary>
        /// Records the glyphs in the font file. For composite fonts it then makes sure each glyph
        /// has an entry in the first descendant's W array.
        /// </summary>
        internal void AddGlyphsToSubset(int[] glyphs)
        {
            fontFile.AddUsedGlyphs(glyphs);
            if (!IsSingleByteEncoding)
            {
                PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
                PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                PdfCosArray widths = descendantFont[PdfNames.W] as PdfCosArray;
                for (int i = 0; i < glyphs.Length; i++)
                {
                    bool found = false;
                    int glyph = glyphs[i];
                    if (glyph >= 0)
                    {
                        for (int j = 0; j < widths.Length; j++)
                        {
                            double firstGlyph = widths.GetElementAsNumber(j);
                            PdfCosNumber lastGlyphNumber = widths.PublishPane(j + 1) as PdfCosNumber;
                            if (lastGlyphNumber != null)
                            {
                                double lastGlyph = lastGlyphNumber.Value;
                                if (firstGlyph <= glyph && glyph <= lastGlyph)
                                {
                                    found = true;
                                    break;
                                }
                                // In the range form the loop also skips the last code and the
                                // width, so j advances by three in total.
                                j += 2;
                            }
                            else
                            {
                                PdfCosArray widthList = widths[j + 1] as PdfCosArray;
                                if (widthList != null)
                                {
                                    // In the array form, a glyph is covered when it lies in the
                                    // range firstGlyph to firstGlyph plus the array length. For
                                    // example, 5 [600 650] covers glyphs 5 and 6.
                                    if (firstGlyph <= glyph && glyph < firstGlyph + widthList.Length)
                                    {
                                        found = true;
                                        break;
                                    }
                                    j++;
                                }
                            }
                        }
                        if (!found)
                        {
                            // An uncovered glyph is appended as glyph [width], so W grows by two
                            // elements. Later calls find it through the array form.
                            double glyphWidth = fontFile.GetGlyphWidth(glyph);
                            PdfCosArray widthEntry = new PdfCosArray(new double[] { glyphWidth });
                            widths.Add(new PdfCosNumber(glyph));
                            widths.Add(widthEntry);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects glyph ids for the characters that map to a glyph and passes them to
        /// AddGlyphsToSubset, which also records them in the font file.
        /// </summary>
        internal override void UpdateTextSubset(string text)
        {
            List<int> glyphs = new List<int>();
            for (int i = 0; i < text.Length; i++)
            {
                int glyph = fontFile.GetGlyphIndex(text[i]);
                if (glyph >= 0)
                {
                    glyphs.Add(glyph);
                }
            }
            AddGlyphsToSubset(glyphs.ToArray());
            if (enableTextCopy)
            {
                fontFile.AddUsedGlyphs(text);
            }
        }
        /// <summary>
        /// Converts the advance width from 2048 units per em to 1000 units, rounded. For example,
        /// 1229 gives 600.09 + 0.5, truncated to 600. Returns 0 when there is no font file.
        /// </summary>
        internal ushort GetGlyphWidth(int glyph)
        {
            ushort width = 0;
            if (fontFile != null)
            {
                width = fontFile.GetAdvanceWidth(glyph);
                width = (ushort)(width * 1000d / 2048d + 0.5);
            }
            return width;
        }
        /// <summary>
        /// Sums GetGlyphWidth over the ids, so each glyph is rounded on its own before adding.
        /// </summary>
        internal int GetGlyphsWidth(int[] glyphs)
        {
            int total = 0;
            for (int i = 0; i < glyphs.Length; i++)
            {
                total += GetGlyphWidth(glyphs[i]);
            }
            return total;
        }
        /// <summary>
        /// Returns the raw advance width from the font file, without scaling, or 0 when there is no
        /// font file.
        /// </summary>
        public int GetGlyphEmWidth(int glyph)
        {
            int width = 0;
            if (fontFile != null)
            {
                width = fontFile.GetAdvanceWidth(glyph);
            }
            return width;
        }
        public void UpdateCharsSubset(char[] chars)
        {
            string text = new string(chars);
            UpdateTextSubset(text);
        }
        /// <summary>
        /// Unlike UpdateCharsSubset, it never passes text to the font file, whatever enableTextCopy
        /// is.
        /// </summary>
        public void UpdateGlyphsSubset(int[] glyphs)
        {
            AddGlyphsToSubset(glyphs);
        }
        /// <summary>
        /// With a font file, the width comes from the glyph for the character. Otherwise the first
        /// widthRanges triple that covers the code is used.
        /// </summary>
        internal override double GetCharacterWidth(char charCode)
        {
            double width = 0;
            if (fontFile != null)
            {
                int glyph = fontFile.GetGlyphIndex(charCode);
                width = fontFile.GetGlyphWidth(glyph);
            }
            else
            {
                if (widthRanges != null)
                {
                    for (int i = 0; i < widthRanges.Length; i += 3)
                    {
                        if (charCode >= widthRanges[i] && charCode <= widthRanges[i + 1])
                        {
                            width = widthRanges[i + 2];
                            break;
                        }
                    }
                }
                // A code outside every range, or a listed width of 0, is reported as 1000.
                if (width == 0)
                {
                    width = 1000;
                }
            }
            return width;
        }
    }

}
