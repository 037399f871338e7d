namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// The kind of data a PdfImage holds. A JPEG stores here the EXIF orientation that its header
    /// gives, from 1 (upright) to 8, which PdfImage.Orientation reads as an ImageOrientation; an
    /// image of unknown kind shares 1 with the upright orientation, so it is drawn as it is.
    /// </summary>
    internal enum ImageFormatNumber
    {
        /// <summary>
        /// Uncompressed samples.
        /// </summary>
        UnCompressed = 0,

        /// <summary>
        /// Any other data, drawn as it is.
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// JPEG data without an orientation of its own.
        /// </summary>
        Jpeg = 9,

        /// <summary>
        /// JPEG 2000 data.
        /// </summary>
        Jpeg2000 = 10
    }
}
