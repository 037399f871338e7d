namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF QR barcode error correction level.
    /// </summary>
    public enum PdfQrBarcodeErrorCorrectionLevel
    {
        /// <summary>
        /// 7% error correction level.
        /// </summary>
        L = 0,
        /// <summary>
        /// 15% error correction level.
        /// </summary>
        M,

        /// <summary>
        /// 25% error correction level.
        /// </summary>
        Q,

        /// <summary>
        /// 35% error correction level.
        /// </summary>
        H,
    }
}
