using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Core.Security
{
    /// <summary>
    /// The standard security handler that encrypts strings and streams with RC4, with a 40-bit
    /// or a 128-bit key.
    /// </summary>
    public class PdfRc4SecurityHandler : PdfStandardSecurityHandler
    {
        /// <summary>
        /// Initializes a new RC4 security handler with a 128-bit key.
        /// </summary>
        public PdfRc4SecurityHandler()
        {
        }

        /// <summary>
        /// Encrypts the bytes of a string with the key of its object.
        /// </summary>
        internal override byte[] Encrypt(byte[] data, int objectNumber, int generation)
        {
            return this.Crypt(data, objectNumber, generation);
        }

        /// <summary>
        /// Decrypts the bytes of a string with the key of its object.
        /// </summary>
        internal override byte[] Decrypt(byte[] data, int objectNumber, int generation)
        {
            return this.Crypt(data, objectNumber, generation);
        }

        /// <summary>
        /// Builds the encryption dictionary: version 1 revision 2 for a 40-bit key, version 2
        /// revision 3 for a longer one, and version 4 revision 4 with an RC4 crypt filter when the
        /// metadata stays unencrypted.
        /// </summary>
        internal override PdfCosDictionaryContainer BuildEncryptionDictionary()
        {
            PdfCosDictionaryContainer dictionary = base.BuildEncryptionDictionary();
            if (!this.EncryptMetadata)
            {
                this.AddVersion(dictionary, 4, 4, PdfNames.V2);
            }
            else if (this.KeySize == 40)
            {
                this.AddVersion(dictionary, 1, 2, null);
            }
            else
            {
                this.AddVersion(dictionary, 2, 3, null);
            }
            return dictionary;
        }

        /// <summary>
        /// Runs RC4 over the data with the object key (algorithm 1); RC4 both encrypts and
        /// decrypts.
        /// </summary>
        /// <param name="data">The input bytes; null gives null.</param>
        /// <param name="objectNumber">The object number.</param>
        /// <param name="generation">The generation number.</param>
        /// <returns>The output bytes.</returns>
        private byte[] Crypt(byte[] data, int objectNumber, int generation)
        {
            if (data == null)
            {
                return null;
            }
            byte[] key = this.GetObjectEncryptionKey(objectNumber, generation, null);
            byte[] result = new byte[data.Length];
            this.SetupRC4(key, 0, key.Length);
            this.EncryptRC4(data, 0, data.Length, result);
            return result;
        }
    }
}
