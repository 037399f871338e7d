namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Specifies PDF visual image format.
    /// </summary>
    public enum PdfVisualImageFormat
    {
        /// <summary>
        /// RGB raw image format, each component takes 8 bits.
        /// </summary>
        Raw,

        /// <summary>
        /// JPEG image format.
        /// </summary>
        Jpeg,

        /// <summary>
        /// JPEG2000 image format.
        /// </summary>
        Jpeg2000,
    }
}
