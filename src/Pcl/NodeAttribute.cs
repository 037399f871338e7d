using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The error raised when the structure of a PDF file (trailer, catalog, page tree or an
    /// object) cannot be read.
    /// </summary>
    internal class NodeAttribute : PdfException
    {
        /// <summary>
        /// Initializes a new instance with a message.
        /// </summary>
        /// <param name="message">Message describing the error.</param>
        internal NodeAttribute(string message)
            : base(message)
        {
        }
    }
}
