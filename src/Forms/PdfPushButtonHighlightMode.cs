namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Specifies push button highlight mode.
    /// </summary>
    public enum PdfPushButtonHighlightMode
    {
        /// <summary>
        /// No highlight indication.
        /// </summary>
        None,

        /// <summary>
        /// Invert push button appearance when pressed.
        /// </summary>
        Invert,

        /// <summary>
        /// Invert push button border appearance when pressed.
        /// </summary>
        Outline,

        /// <summary>
        /// Display push button "down" when pressed.
        /// </summary>
        Push,
    }
}
