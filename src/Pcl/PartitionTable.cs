using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// A SHA-2 digest used by the AES-256 password algorithms.
    /// </summary>
    internal abstract class PartitionTable
    {
        private HashAlgorithm digest;

        /// <summary>
        /// Initializes the digest.
        /// </summary>
        /// <param name="digest">The hash algorithm.</param>
        protected PartitionTable(HashAlgorithm digest)
        {
            this.digest = digest;
        }

        /// <summary>
        /// Computes the digest of a part of an array.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="offset">The first byte to hash.</param>
        /// <param name="count">The number of bytes to hash.</param>
        /// <returns>The digest.</returns>
        internal byte[] ComputeHash(byte[] data, int offset, int count)
        {
            return this.digest.ComputeHash(data, offset, count);
        }
    }
}
