namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies arrangement of push button caption and icon.
    /// </summary>
    public enum PdfPushButtonIconLayout
    {
        /// <summary>
        /// Indicates that there is no icon.
        /// </summary>
        NoIcon,

        /// <summary>
        /// Show only icon, no caption.
        /// </summary>
        IconOnly,

        /// <summary>
        /// Show icon above the caption.
        /// </summary>
        IconTop,

        /// <summary>
        /// Show icon below the caption.
        /// </summary>
        IconBottom,

        /// <summary>
        /// Show caption to the right of the icon.
        /// </summary>
        IconLeft,

        /// <summary>
        /// Show caption to the left of the icon.
        /// </summary>
        IconRight,

        /// <summary>
        /// Show caption overlaid directly on top of the icon.
        /// </summary>
        IconOverlay,
    }
}
