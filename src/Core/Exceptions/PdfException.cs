using System;

namespace Mivoza.Pdf.Core.Exceptions
{
    /// <summary>
    /// Represents an error raised by the PDF library.
    /// </summary>
    public class PdfException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the PdfException class with a message.
        /// </summary>
        /// <param name="message">Message describing the error.</param>
        public PdfException(string message)
            : base(message)
        {
        }
    }
}
