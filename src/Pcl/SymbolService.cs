using System.Security.Cryptography;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The SHA-384 or SHA-512 digest.
    /// </summary>
    internal class SymbolService : PartitionTable
    {
        /// <summary>
        /// Initializes a new digest of the given size.
        /// </summary>
        /// <param name="bits">384 for SHA-384, else SHA-512.</param>
        internal SymbolService(int bits)
            : base(bits == 384 ? (HashAlgorithm)SHA384.Create() : SHA512.Create())
        {
        }
    }
}
