namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF string vertical alignment. 
    /// </summary>
    public enum PdfStringVerticalAlign
    {
        /// <summary>
        /// Top align.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Middle align.
        /// </summary>
        Middle = 1,

        /// <summary>
        /// Bottom align.
        /// </summary>
        Bottom = 2
    }
}
