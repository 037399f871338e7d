namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies visible or hidden widget appearance and print options.
    /// </summary>
    public enum PdfFieldWidgetVisibility
    {
        /// <summary>
        /// Visible and printable widget.
        /// </summary>
        Visible = 4,

        /// <summary>
        /// Hidden widget.
        /// </summary>
        Hidden = 6,

        /// <summary>
        /// Visible and not printable widget.
        /// </summary>
        VisibleNonPrintable = 0,

        /// <summary>
        /// Hidden but printable widget.
        /// </summary>
        HiddenPrintable = 36
    }
}
