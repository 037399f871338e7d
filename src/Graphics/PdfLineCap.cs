namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF line cap style.
    /// </summary>
    public enum PdfLineCap
    {
        /// <summary>
        /// Flat line cap style.
        /// </summary>
        Flat = 0,

        /// <summary>
        /// Round line cap style.
        /// </summary>
        Round = 1,

        /// <summary>
        /// Square line cap style.
        /// </summary>
        Square = 2
    }
}
