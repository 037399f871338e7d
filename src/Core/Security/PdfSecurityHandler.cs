using System.IO;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Core.Security
{
    /// <summary>
    /// Base class of the security handlers that encrypt a document when it is saved and decrypt
    /// it when it is loaded.
    /// </summary>
    public abstract class PdfSecurityHandler
    {
        /// <summary>
        /// Prepares the handler for writing: derives the keys from the passwords and permissions.
        /// </summary>
        internal abstract void PrepareForWriting();

        /// <summary>
        /// Encrypts the bytes of a string that belongs to the given object.
        /// </summary>
        /// <param name="data">The plain bytes.</param>
        /// <param name="objectNumber">The number of the object that holds the string.</param>
        /// <param name="generation">The generation number of that object.</param>
        /// <returns>The encrypted bytes.</returns>
        internal abstract byte[] Encrypt(byte[] data, int objectNumber, int generation);

        /// <summary>
        /// Decrypts the bytes of a string that belongs to the given object.
        /// </summary>
        /// <param name="data">The encrypted bytes.</param>
        /// <param name="objectNumber">The number of the object that holds the string.</param>
        /// <param name="generation">The generation number of that object.</param>
        /// <returns>The plain bytes.</returns>
        internal abstract byte[] Decrypt(byte[] data, int objectNumber, int generation);

        /// <summary>
        /// Encrypts the data of a stream object, read from its current position.
        /// </summary>
        /// <param name="data">The plain stream data.</param>
        /// <param name="objectNumber">The number of the stream object.</param>
        /// <param name="generation">The generation number of the stream object.</param>
        /// <returns>The encrypted stream data.</returns>
        internal abstract PdfStream Encrypt(PdfStream data, int objectNumber, int generation);

        /// <summary>
        /// Decrypts the data of a stream object, read from its current position.
        /// </summary>
        /// <param name="data">The encrypted stream data.</param>
        /// <param name="objectNumber">The number of the stream object.</param>
        /// <param name="generation">The generation number of the stream object.</param>
        /// <returns>The plain stream data.</returns>
        internal abstract PdfStream Decrypt(PdfStream data, int objectNumber, int generation);

        /// <summary>
        /// Gives the handler that encrypts or decrypts the data of a stream.
        /// </summary>
        /// <param name="stream">The stream dictionary.</param>
        /// <returns>This handler, or a pass-through handler for a stream that stays unencrypted.</returns>
        internal virtual PdfSecurityHandler StreamHandler(PdfCosDictionary stream)
        {
            return this;
        }

        /// <summary>
        /// Builds the encryption dictionary that is written to the trailer.
        /// </summary>
        /// <returns>The encryption dictionary, or null when the document is not encrypted.</returns>
        internal abstract PdfCosDictionaryContainer BuildEncryptionDictionary();

        /// <summary>
        /// Reads the rest of a stream into an array.
        /// </summary>
        /// <param name="data">The stream to read from its current position.</param>
        /// <returns>The bytes read.</returns>
        internal static byte[] ReadAll(Stream data)
        {
            MemoryStream memoryStream = new MemoryStream();
            data.CopyTo(memoryStream);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Wraps bytes in a stream positioned at its start.
        /// </summary>
        /// <param name="data">The bytes of the stream.</param>
        /// <returns>The new stream.</returns>
        internal static PdfBlockStream ToStream(byte[] data)
        {
            PdfBlockStream stream = new PdfBlockStream();
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
            return stream;
        }
    }
}
