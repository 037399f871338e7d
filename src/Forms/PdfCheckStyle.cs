namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies check form field (for example checkbox or radio button) check style.
    /// </summary>
    public enum PdfCheckStyle
    {
        /// <summary>
        /// Unknown check style.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Check mark (✓).
        /// </summary>
        Check,

        /// <summary>
        /// Circle.
        /// </summary>
        Circle,

        /// <summary>
        /// Cross.
        /// </summary>
        Cross,

        /// <summary>
        /// Diamond.
        /// </summary>
        Diamond,

        /// <summary>
        /// Square.
        /// </summary>
        Square,

        /// <summary>
        /// Star.
        /// </summary>
        Star,
    }
}
