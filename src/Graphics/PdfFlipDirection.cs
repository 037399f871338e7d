using System;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies image or image brush fill flip direction.
    /// </summary>
    [Flags]
    public enum PdfFlipDirection
    {
        /// <summary>
        /// No flip.
        /// </summary>
        NoFlip = 0,

        /// <summary>
        /// Flip vertically.
        /// </summary>
        VerticalFlip = 1,

        /// <summary>
        /// Flip horizontally.
        /// </summary>
        HorizontalFlip = 2
    }
}
