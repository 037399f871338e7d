using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Thrown when the encryption dictionary of a document names a security handler, a revision
    /// or an entry that the standard security handler cannot read.
    /// </summary>
    internal class TextFileTree : PdfException
    {
        /// <summary>
        /// Initializes a new instance with the given message.
        /// </summary>
        /// <param name="message">The message.</param>
        internal TextFileTree(string message)
            : base(message)
        {
        }
    }
}
