/*
 * Every constructor only forwards its arguments to PdfTrueTypeFont and adds nothing of its own.
 * The two stream constructors also pass false as the base's last argument.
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
    public class PdfAnsiTrueTypeFont : PdfTrueTypeFont
    {
        /// <summary>
        /// Builds the font from an existing font dictionary; loadFontFile goes to the base
        /// unchanged.
        /// </summary>
        internal PdfAnsiTrueTypeFont(PdfCosDictionary fontDictionary, bool loadFontFile)
            : base(fontDictionary, loadFontFile)
        {
        }
        public PdfAnsiTrueTypeFont(Stream stream, double size, bool embed)
            : base(stream, size, embed, false)
        {
        }
        /// <summary>
        /// Same as the stream constructor above, but also hands index to the base.
        /// </summary>
        public PdfAnsiTrueTypeFont(Stream stream, int index, double size, bool embed)
            : base(stream, index, size, embed, false)
        {
        }
        public PdfAnsiTrueTypeFont(PdfAnsiTrueTypeFont font)
            : base(font)
        {
        }
    }

}
