using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// AES in CBC mode without padding, one 16-byte block at a time; the chaining value carries
    /// over from block to block.
    /// </summary>
    internal class TreeNodeProvider
    {
        private ICryptoTransform transform;

        /// <summary>
        /// Sets the direction, the initialization vector and the key.
        /// </summary>
        /// <param name="encrypt">True to encrypt, false to decrypt.</param>
        /// <param name="iv">The 16-byte initialization vector.</param>
        /// <param name="key">The 16, 24 or 32-byte key.</param>
        internal void Initialize(bool encrypt, byte[] iv, byte[] key)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.None;
            this.transform = encrypt ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv);
        }

        /// <summary>
        /// Encrypts or decrypts one block.
        /// </summary>
        /// <param name="input">The input array.</param>
        /// <param name="inputOffset">The offset of the block in the input.</param>
        /// <param name="output">The output array.</param>
        /// <param name="outputOffset">The offset of the block in the output.</param>
        internal void TransformBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
        {
            this.transform.TransformBlock(input, inputOffset, 16, output, outputOffset);
        }
    }
}
