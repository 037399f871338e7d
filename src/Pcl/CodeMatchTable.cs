using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A Code 128 symbol of the EAN-128 table.
    /// </summary>
    internal class CodeMatchTable : Pdf1DBarcodeSymbol
    {
        /// <summary>
        /// Initializes a new instance of the CodeMatchTable class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal CodeMatchTable(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }
    }
}
