using System;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Royal Mail 4-state Customer Code (RM4SCC) barcode used in the Netherlands or KIX code.
    /// </summary>
    public class PdfKixBarcode : PdfRm4sccBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfKixBarcode"/> class.
        /// </summary>
        public PdfKixBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfKixBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfKixBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Setting the start and stop symbols to '\0' makes the bars drawn without start or
            // stop marks; this must come after base.Initialize, which sets '(' and ')'.
            startSymbol = '\0'; //disable start symbol
            stopSymbol = '\0'; //disable stop symbol
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            // Returning null disables the check character even though the inherited enableCheckSum
            // stays true.
            return null; //disable check symbols
        }
    }
}
