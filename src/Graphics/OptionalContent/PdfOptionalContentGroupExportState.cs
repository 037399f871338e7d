namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Optional content group export state.
    /// </summary>
    public enum PdfOptionalContentGroupExportState
    {
        /// <summary>
        /// Optional content group is only exported when visible.
        /// </summary>
        ExportWhenVisible = 0,

        /// <summary>
        /// Optional content group is always exported.
        /// </summary>
        AlwaysExport,

        /// <summary>
        /// Optional content group is never exported.
        /// </summary>
        NeverExport,
    }
}
