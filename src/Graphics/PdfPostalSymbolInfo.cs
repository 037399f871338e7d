using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A postal barcode symbol: its character, its check value and the kind of each of its bars.
    /// </summary>
    internal class PdfPostalSymbolInfo : SolutionStack
    {
        /// <summary>
        /// Initializes a new instance of the PdfPostalSymbolInfo class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal PdfPostalSymbolInfo(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }

        /// <summary>
        /// Gets the value the symbol adds to the check symbol.
        /// </summary>
        internal int CheckValue
        {
            get { return this.SymbolValue; }
        }
    }
}
