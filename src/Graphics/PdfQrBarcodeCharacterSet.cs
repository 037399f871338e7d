namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF QR barcode data encoding type.
    /// </summary>
    public enum PdfQrBarcodeCharacterSet
    {
        /// <summary>
        /// Original MS-DOS code page 437.
        /// </summary>
        Cp437,

        /// <summary>
        /// ShiftJIS.
        /// </summary>
        ShiftJIS,

        /// <summary>
        /// ISO 8859-1.
        /// </summary>
        ISO88591,

        /// <summary>
        /// UTF-8.
        /// </summary>
        UTF8,
    }
}
