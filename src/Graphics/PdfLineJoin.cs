namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF line join style.
    /// </summary>
    public enum PdfLineJoin
    {
        /// <summary>
        /// Miter line join style.
        /// </summary>
        Miter = 0,

        /// <summary>
        /// Round line join style.
        /// </summary>
        Round = 1,

        /// <summary>
        /// Bevel line join style.
        /// </summary>
        Bevel = 2
    }
}
