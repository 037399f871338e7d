using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// A symbol given by its character, its value and its bar and space widths.
    /// </summary>
    internal class PdfWidthInfo : OptionsEditor
    {
        /// <summary>
        /// Initializes a new instance of the PdfWidthInfo class.
        /// </summary>
        /// <param name="symbol">The symbol character.</param>
        /// <param name="value">The symbol value.</param>
        /// <param name="widths">The alternating bar and space widths in modules.</param>
        internal PdfWidthInfo(char symbol, int value, byte[] widths)
            : base(symbol, value, widths)
        {
        }

        /// <summary>
        /// Gets the alternating bar and space widths in modules.
        /// </summary>
        internal byte[] Widths
        {
            get { return this.ModuleWidths; }
        }
    }
}
