namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Specifies PDF color space type.
    /// </summary>
    public enum PdfColorSpaceType
    {
        /// <summary>
        /// Unknown color space.
        /// </summary>
        Unknown,

        /// <summary>
        /// RGB color space.
        /// </summary>
        Rgb,

        /// <summary>
        /// CMYK color space.
        /// </summary>
        Cmyk,

        /// <summary>
        /// Gray color space.
        /// </summary>
        Gray,

        /// <summary>
        /// CalGray color space.
        /// </summary>
        CalGray,

        /// <summary>
        /// CalRgb color space.
        /// </summary>
        CalRgb,

        /// <summary>
        /// Lab color space.
        /// </summary>
        Lab,

        /// <summary>
        /// IccBased color space.
        /// </summary>
        IccBased,

        /// <summary>
        /// Indexed color space.
        /// </summary>
        Indexed,

        /// <summary>
        /// Separation color space.
        /// </summary>
        Separation,

        /// <summary>
        /// DeviceN color space.
        /// </summary>
        DeviceN,

        /// <summary>
        /// Pattern color space.
        /// </summary>
        Pattern,
    }
}
