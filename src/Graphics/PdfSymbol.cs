using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A Code 93 symbol: its character, its check value and its bar and space widths.
    /// </summary>
    internal class PdfSymbol : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the PdfSymbol class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal PdfSymbol(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }

        /// <summary>
        /// Gets the value the symbol adds to the check characters.
        /// </summary>
        internal int Value
        {
            get { return this.SymbolValue; }
        }
    }
}
