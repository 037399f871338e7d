using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The SHA-256 digest.
    /// </summary>
    internal class EmulatorType : PartitionTable
    {
        /// <summary>
        /// Initializes a new SHA-256 digest.
        /// </summary>
        internal EmulatorType()
            : base(SHA256.Create())
        {
        }

        /// <summary>
        /// Computes the SHA-256 digest of the data.
        /// </summary>
        /// <param name="data">The data to hash.</param>
        /// <returns>The 32-byte digest.</returns>
        internal byte[] ComputeHash(byte[] data)
        {
            return ComputeHash(data, 0, data.Length);
        }
    }
}
