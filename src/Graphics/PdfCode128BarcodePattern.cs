namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A Code 128 symbol: its character, its value and its six bar and space widths (seven for the stop symbol).
    /// </summary>
    internal class PdfCode128BarcodePattern : Pdf1DBarcodeSymbol
    {
        /// <summary>
        /// Initializes a new instance of the PdfCode128BarcodePattern class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal PdfCode128BarcodePattern(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }
    }
}
