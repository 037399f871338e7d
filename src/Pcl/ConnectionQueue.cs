using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The MD5 digest of the standard security handler (revisions 2 to 4).
    /// </summary>
    internal class ConnectionQueue
    {
        private MD5 digest = MD5.Create();

        /// <summary>
        /// Computes the MD5 digest of the data.
        /// </summary>
        /// <param name="data">The data to hash.</param>
        /// <returns>The 16-byte digest.</returns>
        internal byte[] ComputeHash(byte[] data)
        {
            return this.digest.ComputeHash(data);
        }

        /// <summary>
        /// Resets the digest to its initial state.
        /// </summary>
        internal void Reset()
        {
            this.digest.Initialize();
        }
    }
}
