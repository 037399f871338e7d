namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF string horizontal alignment. 
    /// </summary>
    public enum PdfStringHorizontalAlign
    {
        /// <summary>
        /// Left align.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Center align.
        /// </summary>
        Center = 1,

        /// <summary>
        /// Right align.
        /// </summary>
        Right = 2,

        /// <summary>
        /// Justified align.
        /// </summary>
        Justified = 3,
    }
}
