namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Optional content group print state.
    /// </summary>
    public enum PdfOptionalContentGroupPrintState
    {
        /// <summary>
        /// Optional content group is only printed when visible.
        /// </summary>
        PrintWhenVisible = 0,

        /// <summary>
        /// Optional content group is always printed.
        /// </summary>
        AlwaysPrint,

        /// <summary>
        /// Optional content group is never printed.
        /// </summary>
        NeverPrint,
    }
}
