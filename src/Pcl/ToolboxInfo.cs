/*
 * Describes a font whose dictionary has a DescendantFonts array and takes its data from the first
 * descendant. The constructor sets FontDictionary and then runs LoadFontInfo, which reads the
 * default width and the W array into a code-to-width table and builds fontMetrics from the
 * FontDescriptor. GetCharacterWidth answers from that table, while CapHeight reads the descriptor
 * again on each call and scales the result by Size. Text operands are escaped, wrapped and
 * encoded, and the encoding is reported as not single-byte.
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

namespace Mivoza.Pdf.Pcl{
    internal class ToolboxInfo : PdfFont
    {
        /// <summary>
        /// Widths from the W array keyed by character code; a code that is set twice keeps the last
        /// width read, because entries are written with the indexer.
        /// </summary>
        private Dictionary<int, int> glyphWidths;
        /// <summary>
        /// Width for codes that are absent from glyphWidths; it stays 1000 until LoadFontInfo reads
        /// DW.
        /// </summary>
        private int defaultWidth;
        internal ToolboxInfo(PdfCosDictionary fontDictionary)
            : base()
        {
            // FontDictionary has to be set before LoadFontInfo runs, because that method reads
            // DescendantFonts from it.
            FontDictionary = fontDictionary;
            glyphWidths = new Dictionary<int, int>();
            defaultWidth = 1000;
            LoadFontInfo();
        }
        /// <summary>
        /// Unlike LoadFontInfo, this getter checks none of the steps that lead to the descriptor,
        /// so it expects the first descendant font and its FontDescriptor to exist.
        /// </summary>
        internal override double CapHeight
        {
            get
            {
                double height = 750;
                PdfCosDictionary descriptor = null;
                PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
                PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                descriptor = descendantFont[PdfNames.FontDescriptor] as PdfCosDictionary;
                height = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), -1);
                // The default of -1 marks a missing key, and a stored negative value is treated
                // the same way, so the second key is tried next and then 750. Example: Size 12 and
                // a first value of 700 give 12 * 700 / 1000 = 8.4.
                if (height < 0)
                {
                    height = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), -1);
                    if (height < 0)
                    {
                        height = 750;
                    }
                }
                return Size * height / 1000;
            }
        }
        internal override double LineHeight
        {
            get
            {
                return Size;
            }
        }
        internal override bool IsSingleByteEncoding
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Each step from DescendantFonts to the descriptor is null-checked; a missing piece leaves
        /// defaultWidth at 1000, the width table empty or fontMetrics unset.
        /// </summary>
        private void LoadFontInfo()
        {
            PdfCosDictionary descriptor = null;
            PdfCosArray descendantFonts = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
            if (descendantFonts != null)
            {
                PdfCosDictionary descendantFont = descendantFonts[0] as PdfCosDictionary;
                if (descendantFont != null)
                {
                    defaultWidth = descendantFont.GetIntegerOrDefault(PdfNames.DW, 1000);
                    PdfCosArray widthsArray = descendantFont[PdfNames.W] as PdfCosArray;
                    if (widthsArray != null)
                    {
                        int firstCode, lastCode, width, code, count, subCount;
                        PdfCosObject entry;
                        PdfCosArray widthList = null;
                        count = widthsArray.Length;
                        int position = 0;
                        // W holds two kinds of entry: a first code followed by an array of widths
                        // for consecutive codes, or a first code, a last code and one width for
                        // the whole range. Example: [10 [500 600] 20 22 400] maps 10 to 500, 11 to
                        // 600 and 20, 21 and 22 to 400, with position advancing by 2 and then by
                        // 3.
                        while (position < count)
                        {
                            firstCode = (int)widthsArray.GetElementAsNumber(position);
                            entry = widthsArray[position + 1];
                            widthList = entry as PdfCosArray;
                            if (widthList != null)
                            {
                                subCount = widthList.Length;
                                code = 0;
                                for (; code < subCount; code++)
                                {
                                    width = (int)widthList.GetElementAsNumber(code);
                                    // Adding in long keeps firstCode plus offset from overflowing
                                    // int. Codes outside the char range are dropped because
                                    // GetCharWidth looks widths up by char.
                                    long mappedCode = (long)firstCode + code;
                                    if (mappedCode >= char.MinValue && mappedCode <= char.MaxValue)
                                    {
                                        glyphWidths[(int)mappedCode] = width;
                                    }
                                }
                                position += 2;
                            }
                            else
                            {
                                lastCode = (int)widthsArray.GetElementAsNumber(position + 1);
                                width = (int)widthsArray.GetElementAsNumber(position + 2);
                                // The range is clamped to the char range. A last code below the
                                // first leaves the loop empty, so such an entry sets no width.
                                code = Math.Max(firstCode, (int)char.MinValue);
                                lastCode = Math.Min(lastCode, (int)char.MaxValue);
                                for (; code <= lastCode; code++)
                                {
                                    glyphWidths[code] = width;
                                }
                                position += 3;
                            }
                        }
                    }
                    // The descriptor comes only from the first descendant font, never from the
                    // top-level dictionary.
                    descriptor = descendantFont[PdfNames.FontDescriptor] as PdfCosDictionary;
                }
            }
            if (descriptor != null)
            {
                // The name string, or a fixed default when it is absent, loses its first character
                // before it is unescaped.
                string fontName = DirectoryDictionary.UnescapeName(descriptor.GetStringOrDefault(XmlFileSite.SaveToolbox(179334), XmlFileSite.SaveToolbox(330)).Substring(1));
                PdfCosArray boundingBox = descriptor[PdfNames.FontBBox] as PdfCosArray;
                if (boundingBox == null)
                {
                    // A missing FontBBox is replaced by four zeros.
                    boundingBox = new PdfCosArray(new double[4]);
                }
                // Each of the nine entries defaults to 0 when absent. metric1 and metric4 use the
                // same keys as the second and first ones CapHeight tries, but here a missing value
                // stays 0 instead of becoming 750.
                double metric1 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), 0);
                double metric2 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(178324), 0);
                double metric3 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180382), 0);
                double metric4 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), 0);
                double metric5 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(184714), 0);
                double metric6 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183263), 0);
                double metric7 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183250), 0);
                double metric8 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176698), 0);
                double metric9 = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180675), 0);
                fontMetrics = new PdfFontMetrics(fontName, metric1, metric2, metric3, metric4, metric5, metric6, metric7, metric8, metric9, boundingBox.ListCommand());
            }
        }
        internal override byte[] EncodeStringOperand(string text)
        {
            byte[] result = null;
            // The text goes through EscapeString and is wrapped between two fixed strings before being
            // encoded to bytes.
            text = XmlFileSite.SaveToolbox(146731) + EscapeString(text) + XmlFileSite.SaveToolbox(146734);
            result = DockingPaneTree.Instance.Encode(text);
            return result;
        }
        internal override double GetCharacterWidth(char charCode)
        {
            int width = defaultWidth;
            // The char converts to the int key. TryGetValue sets width to 0 on a miss, so the
            // default is assigned again; the result is the raw table value, not scaled by Size as
            // CapHeight is.
            if (!glyphWidths.TryGetValue(charCode, out width))
            {
                width = defaultWidth;
            }
            return width;
        }
    }
}
