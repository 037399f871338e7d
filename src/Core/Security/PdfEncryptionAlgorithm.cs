namespace Mivoza.Pdf.Core.Security
{
    /// <summary>
    /// Specifies PDF encryption algorithm. 
    /// </summary>
    public enum PdfEncryptionAlgorithm
    {
        /// <summary>
        /// None encryption.
        /// </summary>
        None = 0,

        /// <summary>
        /// RC4 (computer code).
        /// </summary>
        RC4 = 1,

        /// <summary>
        /// AES (Rijndael).
        /// </summary>
        AES = 2,

        /// <summary>
        /// Unknown encryption (other than listed in the PDF specification).
        /// </summary>
        Unknown = 3
    }
}
