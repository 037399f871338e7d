namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies position of PDF page graphics.
    /// </summary>
    public enum PdfPageGraphicsPosition
    {
        /// <summary>
        /// Graphics will be drawn under the existing page content.
        /// </summary>
        UnderExistingPageContent = 0,

        /// <summary>
        /// Graphics will be drawn over the existing page content.
        /// </summary>
        OverExistingPageContent = 1,
    }
}
