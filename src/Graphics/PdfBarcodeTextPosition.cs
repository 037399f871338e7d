namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies barcode human readable text position.
    /// </summary>
    public enum PdfBarcodeTextPosition
    {
        /// <summary>
        /// Human readable text will not be added to the barcode.
        /// </summary>
        None,

        /// <summary>
        /// Human readable text will be added on top of the barcode.
        /// </summary>
        Top,

        /// <summary>
        /// Human readable text will be added on top of the barcode.
        /// </summary>
        TopEmbedded,

        /// <summary>
        /// Human readable text will be added below the barcode.
        /// </summary>
        Bottom,

        /// <summary>
        /// Human readable text will be added below the barcode.
        /// </summary>
        BottomEmbedded,
    }
}
