namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies alignment of the drawn graphics in the rectangle.
    /// </summary>
    public enum PdfGraphicAlign
    {
        /// <summary>
        /// Near alignment.
        /// </summary>
        Near = 0,

        /// <summary>
        /// Center alignment.
        /// </summary>
        Center = 1,

        /// <summary>
        /// Far alignment.
        /// </summary>
        Far = 2
    }
}
