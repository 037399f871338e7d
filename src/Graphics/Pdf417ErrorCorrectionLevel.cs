namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF417 barcode error correction level.
    /// </summary>
    public enum Pdf417ErrorCorrectionLevel
    {
        /// <summary>
        /// Error correction level 0.
        /// </summary>
        Level0,

        /// <summary>
        /// Error correction level 1.
        /// </summary>
        Level1,

        /// <summary>
        /// Error correction level 2.
        /// </summary>
        Level2,

        /// <summary>
        /// Error correction level 3.
        /// </summary>
        Level3,

        /// <summary>
        /// Error correction level 4.
        /// </summary>
        Level4,

        /// <summary>
        /// Error correction level 5.
        /// </summary>
        Level5,

        /// <summary>
        /// Error correction level 6.
        /// </summary>
        Level6,

        /// <summary>
        /// Error correction level 7.
        /// </summary>
        Level7,

        /// <summary>
        /// Error correction level 8.
        /// </summary>
        Level8,
    }
}
