namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies path fill mode.
    /// </summary>
    public enum PdfFillMode
    {
        /// <summary>
        /// Use non-zero winding fill rule.
        /// </summary>
        NonZeroWinding = 2,

        /// <summary>
        /// Use even-odd rule.
        /// </summary>
        EvenOdd = 1,
    }
}
