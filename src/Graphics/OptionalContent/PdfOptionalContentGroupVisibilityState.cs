namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Optional content group visibility state.
    /// </summary>
    public enum PdfOptionalContentGroupVisibilityState
    {
        /// <summary>
        /// Optional content group is visible when ON.
        /// </summary>
        VisibleWhenOn = 0,

        /// <summary>
        /// Optional content group is always visible.
        /// </summary>
        AlwaysVisible,

        /// <summary>
        /// Optional content group is never visible.
        /// </summary>
        NeverVisible,
    }
}
