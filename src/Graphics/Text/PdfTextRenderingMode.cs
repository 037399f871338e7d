namespace Mivoza.Pdf.Graphics.Text
{
    /// <summary>
    /// Defines list of available PDF text rendering modes.
    /// </summary>
    public enum PdfTextRenderingMode
    {
        /// <summary>
        /// Default text rendering mode.
        /// </summary>
        Default = -1,

        /// <summary>
        /// Fill text.
        /// </summary>
        FillText = 0,

        /// <summary>
        /// Stroke text.
        /// </summary>
        StrokeText,

        /// <summary>
        /// Fill and stroke text.
        /// </summary>
        FillStrokeText,

        /// <summary>
        /// No fill and no stroke text (invisible).
        /// </summary>
        NoFillNoStrokeText,

        /// <summary>
        /// Fill and clip text.
        /// Adds text to clipping path.
        /// </summary>
        FillAndClipText,

        /// <summary>
        /// Stroke and clip text.
        /// </summary>
        StrokeAndClipText,

        /// <summary>
        /// Fill, stroke and clip text.
        /// </summary>
        FillStrokeAndClipText,

        /// <summary>
        /// Clip text.
        /// </summary>
        ClipText
    }
}
