namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// How the stored pixels of an image are turned relative to the way it is meant to be seen.
    /// The values are those of the TIFF/Exif Orientation tag (1 to 8), in the order in which
    /// PdfFormXObject undoes them.
    /// </summary>
    public enum ImageOrientation
    {
        /// <summary>
        /// Row 0 at the top, column 0 at the left: drawn as stored.
        /// </summary>
        Landscape = 1,

        /// <summary>
        /// Row 0 at the top, column 0 at the right: mirrored left to right.
        /// </summary>
        Landscape180Rotated = 2,

        /// <summary>
        /// Row 0 at the bottom, column 0 at the right: turned by 180 degrees.
        /// </summary>
        Portrait90Rotated = 3,

        /// <summary>
        /// Row 0 at the bottom, column 0 at the left: mirrored top to bottom.
        /// </summary>
        Portrait90RotatedFlipped = 4,

        /// <summary>
        /// Row 0 at the left, column 0 at the top: mirrored about the main diagonal.
        /// </summary>
        Portrait270RotatedFlipped = 5,

        /// <summary>
        /// Row 0 at the right, column 0 at the top: turned by 90 degrees.
        /// </summary>
        Portrait270Rotated = 6,

        /// <summary>
        /// Row 0 at the right, column 0 at the bottom: mirrored about the other diagonal.
        /// </summary>
        Landscape180 = 7,

        /// <summary>
        /// Row 0 at the left, column 0 at the bottom: turned by 270 degrees.
        /// </summary>
        Portrait90 = 8
    }
}
