namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Defines type of the path item.
    /// </summary>
    public enum PdfPathItemType
    {
        /// <summary>
        /// Move to point.
        /// </summary>
        MoveTo = 0,
        /// <summary>
        /// Line specified by the start and end points.
        /// </summary>
        LineTo,
        /// <summary>
        /// Rectangle.
        /// </summary>
        Rectangle,
        /// <summary>
        /// Cubic Bézier curve.
        /// </summary>
        CCurveTo,
        /// <summary>
        /// Cubic Bézier curve with first control point equal to start point.
        /// </summary>
        VCurveTo,
        /// <summary>
        /// Cubic Bézier curve with second control point equal to end point.
        /// </summary>
        YCurveTo,
        /// <summary>
        /// Close current subpath.
        /// </summary>
        CloseSubpath,
    }
}
