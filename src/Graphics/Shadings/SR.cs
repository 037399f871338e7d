using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Shadings
{
    /// <summary>
    /// The messages and keys that PdfGraphics uses when it checks its arguments and reads font
    /// metrics.
    /// </summary>
    internal static class SR
    {
        /// <summary>
        /// The font dictionary key under which a subset font keeps the object that collects the
        /// characters it uses.
        /// </summary>
        internal static readonly string SubsetCharacters = XmlFileSite.SaveToolbox(270704);

        /// <summary>
        /// The text whose width gives the underline position: the underscore, so the line scales
        /// with the font's own underscore.
        /// </summary>
        internal const string UnderlinePosition = "_";

        /// <summary>
        /// The text whose width gives the underline thickness: the same underscore, so the line is
        /// a tenth of its width, near the 50 thousandths that the standard fonts' metrics give.
        /// </summary>
        internal const string UnderlineThickness = "_";

        /// <summary>
        /// Carriage return, which ends a line of a string.
        /// </summary>
        internal const string LineBreak = "\r";

        /// <summary>
        /// Line feed, which ends a line of a string.
        /// </summary>
        internal const string NewLine = "\n";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string PathIsNull = "The path cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string ImageIsNull = "The image cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string ImageWidthAndHeightEqual0 = "The width and the height cannot both be 0.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string StencilMaskIsNull = "The stencil mask cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string IgnorableMissingArgumentPdfBrush = "The brush cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string VisualRectangleIsNull = "The rectangle cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string ShadingIsNull = "The shading cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string UnableToRestoreState = "There is no saved graphics state to restore.";

        /// <summary>
        /// Name of the form XObject parameter.
        /// </summary>
        internal const string IgnorableIsNull = "formXObject";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string FormXObjectIsNull = "The form XObject cannot be null.";

        /// <summary>
        /// Message of the exception thrown when the check fails.
        /// </summary>
        internal const string InvalidZeroValue = "The value cannot be 0.";
    }
}
