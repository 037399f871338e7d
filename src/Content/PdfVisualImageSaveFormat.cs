namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Specifies PDF image save format.
    /// </summary>
    public enum PdfVisualImageSaveFormat
    {
        /// <summary>
        /// Image will be saved in an embedded image format.
        /// </summary>
        Native,

        /// <summary>
        /// RGB raw image format, each component takes 8 bits.
        /// </summary>
        Raw,

        /// <summary>
        /// TIFF image format.
        /// </summary>
        Tiff,

        /// <summary>
        /// PNG image format.
        /// </summary>
        Png
    }
}
