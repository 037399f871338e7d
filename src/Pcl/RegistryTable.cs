using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The security handler of a document that is not encrypted: strings and streams pass
    /// unchanged.
    /// </summary>
    internal class RegistryTable : PdfSecurityHandler
    {
        /// <summary>
        /// Nothing to prepare: there are no keys.
        /// </summary>
        internal override void PrepareForWriting()
        {
        }

        /// <summary>
        /// Returns the bytes unchanged.
        /// </summary>
        internal override byte[] Encrypt(byte[] data, int objectNumber, int generation)
        {
            return data;
        }

        /// <summary>
        /// Returns the bytes unchanged.
        /// </summary>
        internal override byte[] Decrypt(byte[] data, int objectNumber, int generation)
        {
            return data;
        }

        /// <summary>
        /// Returns the stream unchanged.
        /// </summary>
        internal override PdfStream Encrypt(PdfStream data, int objectNumber, int generation)
        {
            return data;
        }

        /// <summary>
        /// Returns the stream unchanged.
        /// </summary>
        internal override PdfStream Decrypt(PdfStream data, int objectNumber, int generation)
        {
            return data;
        }

        /// <summary>
        /// A document that is not encrypted has no encryption dictionary.
        /// </summary>
        internal override PdfCosDictionaryContainer BuildEncryptionDictionary()
        {
            return null;
        }
    }
}
