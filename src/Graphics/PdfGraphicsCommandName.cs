/*
 * Holds the PDF content stream operators as string constants, so a writer emits an operator by
 * appending one of them after its operands. The pairs k/K, g/G, rg/RG, sc/SC, scn/SCN and cs/CS
 * each use the lowercase form for the fill colour and the uppercase form for the stroke colour.
 */
namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// The content stream operators that PdfContentStream writes after their operands. Each one
    /// starts with a space, which parts it from a resource name written just before it, and ends
    /// with a line break.
    /// </summary>
    internal static class PdfGraphicsCommandName
    {
        /// <summary>
        /// BX and EX bracket a compatibility section, inside which a reader ignores operators it
        /// does not know; the two must be written as a pair.
        /// </summary>
        internal const string BeginCompatibilitySection = " BX\n";

        /// <summary>
        /// An inline image is written as BI, then its key and value pairs, then ID, the raw image
        /// bytes and EI, in that order.
        /// </summary>
        internal const string BeginInlineImage = " BI\n";

        /// <summary>
        /// The trailing line feed is the single white-space byte that must separate ID from the
        /// image data.
        /// </summary>
        internal const string BeginInlineImageData = " ID\n";

        internal const string BeginMarkedContent = " BMC\n";

        internal const string BeginMarkedContentWithPropertyList = " BDC\n";

        internal const string BeginText = " BT\n";

        internal const string CloseAndStrokePath = " s\n";

        internal const string CloseFillEvenOddPathAndStroke = " b*\n";

        internal const string CloseFillNonZeroPathAndStroke = " b\n";

        internal const string CloseSubpath = " h\n";

        internal const string ConcatenateMatrix = " cm\n";

        internal const string CurveTo = " c\n";

        internal const string DefineMarkedContentPoint = " MP\n";

        internal const string DefineMarkedContentPointWithPropertyList = " DP\n";

        internal const string EndCompatibilitySection = " EX\n";

        internal const string EndInlineImage = " EI\n";

        internal const string EndMarkedContent = " EMC\n";

        /// <summary>
        /// Ends the path without painting it; after W or W* it applies the clip without drawing
        /// anything.
        /// </summary>
        internal const string EndPath = " n\n";

        internal const string EndText = " ET\n";

        internal const string FillEvenOddPath = " f*\n";

        internal const string FillEvenOddPathAndStroke = " B*\n";

        internal const string FillNonZeroPath = " f\n";

        internal const string FillNonZeroPathAndStroke = " B\n";

        internal const string LineTo = " l\n";

        internal const string MoveTextPosition = " Td\n";

        /// <summary>
        /// Like Td, but it also sets the leading to minus the vertical offset, which T* then
        /// reuses.
        /// </summary>
        internal const string MoveTextPositionAndSetLeading = " TD\n";

        internal const string MoveTo = " m\n";

        internal const string MoveToStartOfNextTextLine = " T*\n";

        /// <summary>
        /// Takes x, y, width and height, and adds a closed rectangle as a complete subpath.
        /// </summary>
        internal const string Rectangle = " re\n";

        /// <summary>
        /// Every Q must match an earlier q in the same stream.
        /// </summary>
        internal const string RestoreGraphicsState = " Q\n";

        internal const string SaveGraphicsState = " q\n";

        internal const string SetCharacterSpacing = " Tc\n";

        internal const string SetCmykFillColor = " k\n";

        internal const string SetCmykStrokeColor = " K\n";

        /// <summary>
        /// A clip takes effect only at the next path-painting operator, so W or W* must come just
        /// before one, usually n.
        /// </summary>
        internal const string SetEvenOddClipPath = " W*\n";

        internal const string SetExtendedGraphicsState = " gs\n";

        internal const string SetFillColor = " sc\n";

        internal const string SetFillColorSpace = " cs\n";

        internal const string SetFillColorUsingColorSpace = " scn\n";

        internal const string SetFlatnessTolerance = " i\n";

        internal const string SetGrayFillColor = " g\n";

        internal const string SetGrayStrokeColor = " G\n";

        internal const string SetLineCap = " J\n";

        /// <summary>
        /// Written as BeginLineDashPattern, the dash lengths, EndLineDashPattern, the phase and
        /// this operator, for example "[3 2] 0 d".
        /// </summary>
        internal const string SetLineDashPattern = " d\n";

        internal const string SetLineJoin = " j\n";

        internal const string SetLineWidth = " w\n";

        internal const string SetMiterLimit = " M\n";

        internal const string SetNonZeroClipPath = " W\n";

        internal const string SetRgbFillColor = " rg\n";

        internal const string SetRgbStrokeColor = " RG\n";

        internal const string SetStrokeColor = " SC\n";

        internal const string SetStrokeColorSpace = " CS\n";

        internal const string SetStrokeColorUsingColorSpace = " SCN\n";

        internal const string SetTextFontAndSize = " Tf\n";

        internal const string SetTextHorizontalScaling = " Tz\n";

        internal const string SetTextLeading = " TL\n";

        /// <summary>
        /// Replaces the text matrix instead of concatenating with it.
        /// </summary>
        internal const string SetTextMatrix = " Tm\n";

        internal const string SetTextRenderingMode = " Tr\n";

        internal const string SetTextRise = " Ts\n";

        internal const string SetWordSpacing = " Tw\n";

        internal const string ShowImage = " Do\n";

        internal const string ShowShading = " sh\n";

        internal const string ShowText = " Tj\n";

        /// <summary>
        /// The array mixes strings with numbers, and each number moves the next glyph back by that
        /// many thousandths of a text space unit.
        /// </summary>
        internal const string ShowTextArray = " TJ\n";

        internal const string StrokePath = " S\n";

        /// <summary>
        /// Uses the current point as the first control point, so it takes only four operands.
        /// </summary>
        internal const string VCurveTo = " v\n";

        /// <summary>
        /// Uses the end point as the second control point.
        /// </summary>
        internal const string YCurveTo = " y\n";

        /// <summary>
        /// Opens the dash array; its elements follow.
        /// </summary>
        internal const string BeginLineDashPattern = "[";

        /// <summary>
        /// Closes the dash array; the dash phase follows.
        /// </summary>
        internal const string EndLineDashPattern = "] ";
    }
}
