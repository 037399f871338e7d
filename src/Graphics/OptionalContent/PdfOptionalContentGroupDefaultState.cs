namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Specifies optional content group default state.
    /// </summary>
    public enum PdfOptionalContentGroupDefaultState
    {
        /// <summary>
        /// Optional content group is ON by default.
        /// </summary>
        On = 0,

        /// <summary>
        /// Optional content group is OFF by default.
        /// </summary>
        Off,

        /// <summary>
        /// No default state.
        /// </summary>
        None,
    }
}
