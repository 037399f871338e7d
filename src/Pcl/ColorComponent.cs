namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A COOP 2 of 5 symbol: its character, its value and its bar and space widths.
    /// </summary>
    internal class ColorComponent : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the ColorComponent class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal ColorComponent(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }
    }
}
