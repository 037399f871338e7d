using System;
using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A buffered AES block transform in CBC mode with PKCS#7 padding. Input is fed in pieces;
    /// whole blocks are transformed as they fill, the last block is held back until the final
    /// flush, which pads (encryption) or strips the padding (decryption). When encrypting, the
    /// first block fed in is the initialization vector (FileService feeds it): it goes out as it
    /// is, so the output is the vector followed by the blocks chained from it.
    /// </summary>
    internal class PageDictionary
    {
        private const int BlockSize = 16;

        private TreeNodeProvider cipher;

        private bool forEncryption;

        private byte[] pending = new byte[BlockSize];

        private int pendingCount;

        private bool ivPending;

        /// <summary>
        /// Sets the transform up for one direction with the initialization vector and key.
        /// </summary>
        internal void Initialize(bool forEncryption, byte[] iv, byte[] key)
        {
            this.cipher = new TreeNodeProvider();
            this.cipher.Initialize(forEncryption, iv, key);
            this.forEncryption = forEncryption;
            this.ivPending = forEncryption;
            this.pendingCount = 0;
        }

        /// <summary>
        /// Returns how many bytes the next call with length input bytes writes: every whole block
        /// except the last one, which is held back.
        /// </summary>
        internal int GetUpdateOutputSize(int length)
        {
            int total = length + pendingCount;
            int leftOver = total % BlockSize;
            return leftOver == 0 ? Math.Max(0, total - BlockSize) : total - leftOver;
        }

        /// <summary>
        /// Returns how many bytes the final flush writes after length more input bytes.
        /// </summary>
        internal int GetFinalOutputSize(int length)
        {
            int total = length + pendingCount;
            int leftOver = total % BlockSize;
            if (leftOver == 0)
            {
                return forEncryption ? total + BlockSize : total;
            }
            return total - leftOver + BlockSize;
        }

        /// <summary>
        /// Transforms count bytes of input into output and returns the number of bytes written.
        /// </summary>
        internal int ProcessBytes(byte[] input, int offset, int count, byte[] output, int outputOffset)
        {
            int written = 0;
            for (int i = 0; i < count; i++)
            {
                // A full held block is transformed only when more input follows it.
                if (pendingCount == BlockSize)
                {
                    written += TransformPending(output, outputOffset + written);
                    pendingCount = 0;
                }
                pending[pendingCount++] = input[offset + i];
            }
            return written;
        }

        /// <summary>
        /// Transforms the held block: pads it when encrypting, removes the padding when
        /// decrypting. Returns the number of bytes written.
        /// </summary>
        internal int ProcessFinalBlock(byte[] output, int outputOffset)
        {
            int written = 0;
            if (forEncryption)
            {
                if (pendingCount == BlockSize)
                {
                    written += TransformPending(output, outputOffset);
                    pendingCount = 0;
                }
                byte pad = (byte)(BlockSize - pendingCount);
                for (int i = pendingCount; i < BlockSize; i++)
                {
                    pending[i] = pad;
                }
                cipher.TransformBlock(pending, 0, output, outputOffset + written);
                written += BlockSize;
            }
            else
            {
                if (pendingCount != BlockSize)
                {
                    throw new CryptographicException("last block incomplete in decryption");
                }
                byte[] block = new byte[BlockSize];
                cipher.TransformBlock(pending, 0, block, 0);
                // Every padding byte holds the padding length.
                int pad = block[BlockSize - 1];
                bool valid = pad >= 1 && pad <= BlockSize;
                for (int i = BlockSize - pad; valid && i < BlockSize; i++)
                {
                    valid = block[i] == pad;
                }
                if (!valid)
                {
                    throw new CryptographicException("pad block corrupted");
                }
                written = BlockSize - pad;
                Array.Copy(block, 0, output, outputOffset, written);
            }
            pendingCount = 0;
            return written;
        }

        /// <summary>
        /// Transforms the full held block, or writes it as it is when it is the initialization
        /// vector. Returns the number of bytes written.
        /// </summary>
        private int TransformPending(byte[] output, int outputOffset)
        {
            if (ivPending)
            {
                ivPending = false;
                Array.Copy(pending, 0, output, outputOffset, BlockSize);
                return BlockSize;
            }
            cipher.TransformBlock(pending, 0, output, outputOffset);
            return BlockSize;
        }
    }
}
