using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A symbol of a linear barcode whose value is weighted into the check sum.
    /// </summary>
    internal class Pdf1DBarcodeSymbol : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the Pdf1DBarcodeSymbol class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal Pdf1DBarcodeSymbol(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }

        /// <summary>
        /// Gets the value the symbol adds to the check sum.
        /// </summary>
        internal int CheckSumValue
        {
            get { return this.SymbolValue; }
        }
    }
}
