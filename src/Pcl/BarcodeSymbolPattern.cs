namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// An interleaved 2 of 5 digit pair: its value and its interleaved bar and space widths.
    /// </summary>
    internal class BarcodeSymbolPattern : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the BarcodeSymbolPattern class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal BarcodeSymbolPattern(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }
    }
}
