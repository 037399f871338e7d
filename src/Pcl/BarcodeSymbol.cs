namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A Code 39 symbol: its character, its value and its bar and space widths.
    /// </summary>
    internal class BarcodeSymbol : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the BarcodeSymbol class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal BarcodeSymbol(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }
    }
}
