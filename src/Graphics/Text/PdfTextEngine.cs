/*
 * Static helpers that measure, wrap and fit text in one PdfFont, keeping no state between calls.
 * WrapString turns the pieces from ComponentTree.BreakIntoLines into trimmed, measured lines.
 * GetStringHeight and GetStringInBox count lines with the same per-line heights, so the height
 * they report and the text they keep agree. Each entry point that takes text checks the string,
 * font and width before any work.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Text
{
    public class PdfTextEngine
    {
        /// <summary>
        /// Internal, so no instance can be made outside the assembly; every other member is static.
        /// </summary>
        internal PdfTextEngine()
        {
        }

        public static PdfSize MeasureString(string s, PdfFont font)
        {
            if (s == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283362));
            }

            if (font == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283397));
            }

            // Width is the font's measure of the whole string and height is one font size,
            // whatever line breaks the string holds, since nothing is wrapped here.
            PdfSize size = new PdfSize();

            size.Width = font.GetTextWidth(s);
            size.Height = font.Size;

            return size;
        }

        public static PdfTextLineCollection WrapString(string s, PdfFont font, double width)
        {
            if (s == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283362));
            }

            if (font == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283397));
            }

            if (width <= 0)
            {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(283438));
            }

            List<PdfTextLine> lines = new List<PdfTextLine>();
            PdfStringLayoutOptions options = new PdfStringLayoutOptions();
            options.Width = width;
            List<string> stringLines = ComponentTree.BreakIntoLines(s, font, options);

            for (int i = 0; i < stringLines.Count; i++)
            {
                string raw = stringLines[i];
                // Trailing spaces, tabs, CR and LF are cut before measuring, so the width is that
                // of the visible text; every rectangle sits at 0,0 and is one font size high.
                string line = raw.TrimEnd(' ', '\r', '\n', '\t');
                PdfTextLine l = new PdfTextLine(line, new PdfVisualRectangle(0, 0, font.GetTextWidth(line), font.Size));
                lines.Add(l);
            }

            return new PdfTextLineCollection(lines);
        }

        public static double GetStringHeight(string s, PdfFont font, double width)
        {
            return GetLinesHeight(WrapString(s, font, width).Count, font);
        }

        // Lines are added up as DrawString's fit adds them, so the sum holds every line it keeps:
        // the first two one font size each, every later line the font's line height.
        internal static double GetLinesHeight(int lineCount, PdfFont font)
        {
            double height = 0;
            for (int i = 0; i < lineCount; i++)
            {
                // For 3 lines with size 10 and line height 12 the sum is 10 + 10 + 12 = 32; a
                // count of zero gives 0.
                height += i < 2 ? font.Size : font.LineHeight;
            }

            return height;
        }

        public static string GetStringInBox(string s, PdfFont font, double width, double height)
        {
            if (s == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283362));
            }

            if (font == null)
            {
                throw new ArgumentNullException(XmlFileSite.SaveToolbox(283397));
            }

            if (width <= 0)
            {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(283438));
            }

            PdfStringLayoutOptions options = new PdfStringLayoutOptions();
            options.Width = width;
            List<string> lines = ComponentTree.BreakIntoLines(s, font, options);
            // The lines taken are those that DrawString's fit keeps in the height, by the same steps.
            int lineCount = 0;
            for (double used = font.Size; lineCount < lines.Count && used <= height; lineCount++)
            {
                used += lineCount < 1 ? font.Size : font.LineHeight;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lineCount; i++)
            {
                // Lines are joined as BreakIntoLines returned them, without WrapString's trimming
                // and with no separator added.
                sb.Append(lines[i]);
            }

            return sb.ToString();
        }
    }
}
