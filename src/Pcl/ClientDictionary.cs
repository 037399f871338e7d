using Mivoza.Pdf.Core.Exceptions;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Thrown when an encrypted document is opened with a password that is neither its user nor
    /// its owner password.
    /// </summary>
    internal class ClientDictionary : PdfException
    {
        /// <summary>
        /// Initializes a new instance with the given message.
        /// </summary>
        /// <param name="message">The message.</param>
        internal ClientDictionary(string message)
            : base(message)
        {
        }
    }
}
