namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Specifies available PDF text markup annotation types.
    /// </summary>
    public enum PdfTextMarkupAnnotationType
    {
        /// <summary>
        /// Highlight annotation type.
        /// </summary>
        Highlight,

        /// <summary>
        /// Underline annotation type.
        /// </summary>
        Underline,

        /// <summary>
        /// Squiggly line annotation type.
        /// </summary>
        Squiggly,

        /// <summary>
        /// Strikeout annotation type.
        /// </summary>
        StrikeOut
    }
}
