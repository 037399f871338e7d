namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Turns the bytes of a Data Matrix barcode into the data codewords of one encodation.
    /// </summary>
    internal abstract class OutlineService
    {
        /// <summary>
        /// Encodes the specified data bytes.
        /// </summary>
        /// <param name="data">The data bytes.</param>
        /// <returns>The data codewords.</returns>
        internal abstract byte[] EncodeToCodewords(byte[] data);
    }
}
