using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// The exception thrown when barcode data cannot be encoded or does not fit the symbol.
    /// </summary>
    public class PdfBarcodeException : PdfException
    {
        /// <summary>
        /// Initializes a new instance of the PdfBarcodeException class with the specified message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public PdfBarcodeException(string message)
            : base(message)
        {
        }
    }
}
