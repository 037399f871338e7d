using System.IO;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the unicode true type font in the PDF document.
    /// </summary>
    public class PdfUnicodeTrueTypeFont : PdfTrueTypeFont
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfUnicodeTrueTypeFont"/> class.
        /// </summary>
        /// <param name="dictionary">The font dictionary.</param>
        /// <param name="useSubset">if set to <c>true</c>, only the used characters are embedded.</param>
        internal PdfUnicodeTrueTypeFont(PdfCosDictionary dictionary, bool useSubset)
            : base(dictionary, useSubset)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfUnicodeTrueTypeFont"/> class.
        /// </summary>
        /// <param name="stream">The stream that supplies the TrueType font.</param>
        /// <param name="size">Size of the font.</param>
        /// <param name="embed">if set to <c>true</c>, the font is embedded or subset.</param>
        public PdfUnicodeTrueTypeFont(Stream stream, double size, bool embed)
            : base(stream, size, embed, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfUnicodeTrueTypeFont" /> class.
        /// </summary>
        /// <param name="stream">The stream that supplies the TrueType font.</param>
        /// <param name="index">The index.</param>
        /// <param name="size">Size of the font.</param>
        /// <param name="embed">if set to <c>true</c>, the font is embedded or subset.</param>
        public PdfUnicodeTrueTypeFont(Stream stream, int index, double size, bool embed)
            : base(stream, index, size, embed, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfUnicodeTrueTypeFont"/> class.
        /// </summary>
        /// <param name="font">The font.</param>
        public PdfUnicodeTrueTypeFont(PdfUnicodeTrueTypeFont font)
            : base(font)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PdfUnicodeTrueTypeFont"/> is copyable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if copyable; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// <para>By default selectable text is not copyable. This property makes selectable text copyable.</para>
        /// </remarks>
        public bool EnableTextCopy { get { return this.enableTextCopy; } set { this.enableTextCopy = value; } }
    }
}
