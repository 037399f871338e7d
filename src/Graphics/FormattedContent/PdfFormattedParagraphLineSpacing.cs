using System;

namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// Specifies formatted paragraph line spacing mode.
    /// </summary>
    public enum PdfFormattedParagraphLineSpacing
    {
        /// <summary>
        /// Single line spacing.
        /// </summary>
        Single = 0,

        /// <summary>
        /// Exact line spacing in points.
        /// </summary>
        Exact = 1,

        /// <summary>
        /// Line spacing in multiples of single line spacing.
        /// </summary>
        Multiple = 2,
    }
}
