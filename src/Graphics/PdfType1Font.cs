/*
 * Builds and reads PDF Type 1 font objects for single-byte text, either from AFM or PFM metrics
 * plus an optional font program, or from an existing font dictionary. Both constructors end up
 * with a FontDictionary and then call LoadFontMetrics, which reads the font descriptor back into
 * fontMetrics, so both paths fill metrics the same way. The widths field holds one advance width
 * per byte code 0 to 255, and GetCharacterWidth looks characters up in it after encoding them
 * through PageService. CapHeight and LineHeight scale by Size, while character widths come back
 * unscaled.
 */
namespace Mivoza.Pdf.Graphics
{
    using System;
    using System.IO;
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents a one byte PDF font with non-configurable encoding.
    /// </summary>
    public class PdfType1Font : PdfFont
    {
        /// <summary>
        /// Advance widths indexed by byte code, 256 entries whenever they are set. When a parsed
        /// dictionary has no Widths array, this stays unassigned.
        /// </summary>
        private double[] widths;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfType1Font"/> class.
        /// </summary>
        internal PdfType1Font(Stream metricsStream, bool isAfm, Stream fontStream, double size, bool embed)
        {
            // Size is set first because CapHeight and LineHeight read it.
            Size = size;

            Type1FontMetrics metrics;
            // The AFM and PFM readers both yield the same Type1FontMetrics, so everything after
            // this branch does not depend on the metrics format.
            if (isAfm)
            {
                metrics = AfmMetricsReader.Read(metricsStream);
            }
            else
            {
                PfmFileReader reader = new PfmFileReader("");
                metrics = reader.Read(metricsStream);
            }

            // The font program stream is passed on only when embedding, so a non-embedded font
            // gets a descriptor with no FontFile entry and fontStream is never read.
            FontDictionary = CreateCosDictionary(metrics, embed ? fontStream : null);

            // Metrics are read back from the dictionary just built rather than from the parsed
            // metrics, so both constructors fill them the same way.
            LoadFontMetrics();
        }

        internal PdfType1Font(PdfCosDictionary dictionary)
        {
            FontDictionary = dictionary;

            // Only the codes covered by the Widths array are copied; every other code in the
            // 256-entry table stays 0.
            PdfCosArray widths = dictionary[PdfNames.Widths] as PdfCosArray;
            if (widths != null)
            {
                double[] resultWidths = widths.ListCommand();
                int first = dictionary.GetIntegerOrDefault(PdfNames.FirstChar, 0);
                int last = dictionary.GetIntegerOrDefault(PdfNames.LastChar, 255);
                this.widths = new double[256];
                int start = Math.Max(first, 0);
                // The end code is clamped by LastChar, by the table size and by how many widths
                // exist. For example, FirstChar 32, LastChar 126 and 95 widths give start 32 and
                // end min(126, 255, 126) = 126, so codes 32 to 126 take array entries 0 to 94.
                int end = Math.Min(Math.Min(last, this.widths.Length - 1), first + resultWidths.Length - 1);
                for (int i = start; i <= end; i++)
                {
                    this.widths[i] = resultWidths[i - first];
                }
            }
            LoadFontMetrics();
        }

        /// <summary>
        /// Initializes a PdfType1Font instance.
        /// </summary>
        /// <param name="metricsStream">AFM metrics font stream. Font will be use font metrics from this stream.</param>
        /// <param name="fontStream">Type 1 font stream. Font will be include font program from this stream to the output document.</param>
        /// <param name="size">Font size.</param>
        /// <param name="embed">Specifies whether font program from said <paramref name="fontStream">stream</paramref> must be embedded into document.</param>
        /// <returns>The PdfType1Font instance.</returns>
        public static PdfType1Font CreateWithAfmMetrics(Stream metricsStream, Stream fontStream, double size, bool embed)
        {
            return new PdfType1Font(metricsStream, true, fontStream, size, embed);
        }

        /// <summary>
        /// Initializes a PdfType1Font instance.
        /// </summary>
        /// <param name="metricsStream">PFM metrics font stream. Font will be use font metrics from this stream.</param>
        /// <param name="fontStream">Type 1 font stream. Font will be include font program from this stream to the output document.</param>
        /// <param name="size">Font size.</param>
        /// <param name="embed">Specifies whether font program from said <paramref name="fontStream">stream</paramref> must be embedded into document.</param>
        /// <returns>The PdfType1Font instance.</returns>
        public static PdfType1Font CreateWithPfmMetrics(Stream metricsStream, Stream fontStream, double size, bool embed)
        {
            return new PdfType1Font(metricsStream, false, fontStream, size, embed);
        }

        #region Private Methods

        /// <summary>
        /// Produces a Type 1 font dictionary with WinAnsiEncoding and a full 0 to 255 Widths array,
        /// plus a descriptor that embeds the font program when a stream is given.
        /// </summary>
        private PdfCosDictionaryContainer CreateCosDictionary(Type1FontMetrics metrics, Stream fontStream)
        {
            // char widths
            widths = new double[256];
            // Every code gets a value: the metric width if the code has one, otherwise
            // DefaultWidth. This keeps the array matching FirstChar 0 and LastChar 255.
            for (int i = 0; i < 256; i++)
            {
                if (metrics.CharMetricsDictionary.ContainsKey(i))
                {
                    widths[i] = metrics.CharMetricsDictionary[i];
                }
                else
                {
                    widths[i] = metrics.DefaultWidth;
                }
            }

            //font descriptor dictionary
            PdfCosDictionaryContainer fontDescriptorDictionary = new PdfCosDictionaryContainer();

            fontDescriptorDictionary[PdfNames.Type] = PdfNames.FontDescriptor;
            // The same escaped, prefixed name is used for FontName, BaseFont and Name.
            // LoadFontMetrics drops its first character when reading it back.
            fontDescriptorDictionary[PdfNames.FontName] = new PdfCosName(XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(metrics.FontName));
            fontDescriptorDictionary[PdfNames.CapHeight] = new PdfCosNumber(metrics.CapHeight);
            fontDescriptorDictionary[PdfNames.Ascent] = new PdfCosNumber(metrics.Ascent);
            fontDescriptorDictionary[PdfNames.Descent] = new PdfCosNumber(metrics.Descent);
            fontDescriptorDictionary[PdfNames.ItalicAngle] = new PdfCosNumber(metrics.ItalicAngle);
            fontDescriptorDictionary[PdfNames.StemV] = new PdfCosNumber(metrics.StemV);
            fontDescriptorDictionary[PdfNames.FontBBox] = new PdfCosArray(metrics.FontBoundingRectange);
            fontDescriptorDictionary[PdfNames.Flags] = new PdfCosNumber(metrics.PdfFlags);

            if (fontStream != null)
            {
                int[] lengths;

                // The reader returns the font program together with three segment lengths. These
                // become Length1, Length2 and Length3, so lengths must hold at least three
                // entries.
                PdfBlockStream encryptedStream = PfbFileReader.Read(fontStream, out lengths);
                PdfCosStream type1FontProgramStream = new PdfCosStream();

                // The program is Flate-compressed into the stream body, which is why Filter is
                // FlateDecode. The uncompressed stream is disposed once compression is done.
                type1FontProgramStream.InternalStream = ClientList.CompressFlate(encryptedStream);
                encryptedStream.Dispose();
                encryptedStream = null;
                type1FontProgramStream[PdfNames.Filter] = PdfNames.FlateDecode;
                type1FontProgramStream[PdfNames.Length1] = new PdfCosNumber(lengths[0]);
                type1FontProgramStream[PdfNames.Length2] = new PdfCosNumber(lengths[1]);
                type1FontProgramStream[PdfNames.Length3] = new PdfCosNumber(lengths[2]);
                fontDescriptorDictionary[PdfNames.FontFile] = type1FontProgramStream;
            }

            //font dictionary
            PdfCosDictionaryContainer fontDictionary = new PdfCosDictionaryContainer();

            fontDictionary[PdfNames.Type] = PdfNames.Font;
            fontDictionary[PdfNames.Subtype] = PdfNames.Type1;
            fontDictionary[PdfNames.BaseFont] = new PdfCosName(XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(metrics.FontName));
            fontDictionary[PdfNames.Name] = new PdfCosName(XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(metrics.FontName));
            fontDictionary[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
            fontDictionary[PdfNames.FirstChar] = new PdfCosNumber(0);
            fontDictionary[PdfNames.LastChar] = new PdfCosNumber(255);
            PdfCosArray widthsArray = new PdfCosArray(widths);
            fontDictionary[PdfNames.Widths] = widthsArray;
            fontDictionary[PdfNames.FontDescriptor] = fontDescriptorDictionary;

            return fontDictionary;
        }

        /// <summary>
        /// Fills fontMetrics from the FontDescriptor. Any missing numeric key becomes 0, and a
        /// missing FontBBox becomes four zeros. Fonts built by CreateCosDictionary have no Leading,
        /// XHeight, StemH, AvgWidth or MaxWidth, so these come out as 0. Without a descriptor,
        /// fontMetrics is left as it was.
        /// </summary>
        private void LoadFontMetrics()
        {
            PdfCosDictionary fontDescriptorDictionary = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
            if (fontDescriptorDictionary != null)
            {
                // The first character of the stored name is removed before unescaping. When
                // FontName is absent, the same prefix string is used as the default.
                string fontName = DirectoryDictionary.UnescapeName(fontDescriptorDictionary.GetKeyValueAsString(PdfNames.FontName, XmlFileSite.SaveToolbox(330)).Substring(1));
                PdfCosArray arr = fontDescriptorDictionary[PdfNames.FontBBox] as PdfCosArray;

                if (arr == null)
                {
                    //setup default values
                    arr = new PdfCosArray(new double[4]);
                }

                double ascent = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.Ascent, 0.0);
                double descent = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.Descent, 0.0);
                double leading = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.Leading, 0.0);
                double capHeight = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.CapHeight, 0.0);
                double xheight = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.XHeight, 0.0);
                double stemv = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.StemV, 0.0);
                double stemh = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.StemH, 0.0);
                double avgWidth = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.AvgWidth, 0.0);
                double maxWidth = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.MaxWidth, 0.0);

                fontMetrics = new PdfFontMetrics(fontName,
                    ascent,
                    descent,
                    leading,
                    capHeight,
                    xheight,
                    stemv,
                    stemh,
                    avgWidth,
                    maxWidth,
                    arr.ListCommand());
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Falls back from CapHeight to Ascent to 750, treating a negative value as missing. The
        /// result is scaled by Size per 1000 units. For example, Size 12 and CapHeight 700 give 12
        /// * 700 / 1000 = 8.4.
        /// </summary>
        internal override double CapHeight
        {
            get
            {
                double capHeight = 750;
                PdfCosDictionary fontDescriptorDictionary = FontDictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
                capHeight = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.CapHeight, -1.0);
                if (capHeight < 0)
                {
                    capHeight = fontDescriptorDictionary.GetKeyValueAsNumber(PdfNames.Ascent, -1.0);
                    if (capHeight < 0)
                    {
                        capHeight = 750;
                    }
                }
                return (Size * capHeight) / 1000;
            }
        }

        /// <summary>
        /// Line height equals the font size, with no leading applied.
        /// </summary>
        internal override double LineHeight
        {
            get
            {
                return Size;
            }
        }

        /// <summary>
        /// Each character maps to one byte code, which is what the 256-entry widths table depends
        /// on.
        /// </summary>
        internal override bool IsSingleByteEncoding
        {
            get { return true; }
        }

        internal override byte[] EncodeStringOperand(string s)
        {
            // The escaped text is wrapped between the strings returned for these two identifiers,
            // and the result is then encoded to bytes through PageService.
            s = XmlFileSite.SaveToolbox(146731) + EscapeString(s) + XmlFileSite.SaveToolbox(146734);
            byte[] buffer = PageService.Instance.Encode(s);
            return buffer;
        }

        internal override double GetCharacterWidth(char c)
        {
            // Only the first encoded byte is used as the code. A code outside the table yields
            // width 0. The returned width is not multiplied by Size.
            byte[] codes = PageService.Instance.Encode(c.ToString());
            double width = 0;
            if (codes[0] < widths.Length)
            {
                width = widths[(int)codes[0]];
            }
            return width;
        }

        #endregion
    }
}
