using System.Collections.Generic;

namespace Mivoza.Pdf.Graphics.Colors
{
    /// <summary>
    /// The library's messages and texts looked up by their key: the exception messages of the
    /// pens, brushes, pattern colours, shadings, form fields, annotations and portfolios, and the
    /// texts of a flow document's table of contents.
    /// </summary>
    internal static class PdfResources
    {
        /// <summary>
        /// The messages keyed by name.
        /// </summary>
        private static readonly Dictionary<string, string> messages = new Dictionary<string, string>
        {
            { "Exception_ArgumentNull", "Value cannot be null." },
            { "Exception_AxialShadingInvalidDomainValue", "The domain must hold exactly two values." },
            { "Exception_ColorMustBeUncoloredPattern", "The color must be a pattern color." },
            { "Exception_InvalidOperationAxialShadingStartColorNoteSupportedWithNotExponentialFunction", "The start color can be set only when the shading function is an exponential function." },
            { "Exception_InvalidOperationAxialShadingEndColorNoteSupportedWithNotExponentialFunction", "The end color can be set only when the shading function is an exponential function." },
            { "Exception_InvalidOperationCannotCreatePdfPenFromPatternPen", "A pen cannot be created from a pattern pen." },
            { "Exception_InvalidOperationPaintPatternOnyIsAllowedForUncoloredHighLevelPatternObject", "The paint color cannot be a pattern color; it paints an uncolored pattern." },
            { "Exception_PatternColorIsInvalidForBrush", "A pattern color cannot be used here; use a pattern pen or brush." },
            { "CheckControlWidget", "The export value of a check widget cannot be changed while it is empty." },
            { "FieldNameEmpty", "The field name cannot be null or empty." },
            { "View3DExternalNameCannotBeNullOrEmpty", "The external name cannot be null or empty." },
            { "View3DInternalNameCannotBeNullOrEmpty", "The internal name cannot be null or empty." },
            { "View3DC2WMValuesCount", "The camera to world matrix must hold 12 values." },
            { "CannotSetArgumentMethod", "value" },
            { "CmykRgbGrayAllowed", "Only Gray, RGB or CMYK colors are allowed." },
            { "BorderWidthCannotBeNegative", "Border width cannot be negative." },
            { "PropertyNotSet", "value" },
            { "RichMediaFlashPayloadNull", "Flash payload cannot be null." },
            { "FlashFileNameNotSet", "Flash file name must be set." },
            { "Common.Exception.9", "value" },
            { "PdfPortfoloFile.Exception.0", "value" },
            { "PdfPortfolioItemCollection.Exception.0", "newItem" },
            { "PdfPortfolioAttributeDefinitions.Exception.0", "key" },
            { "PdfPortfolioAttributeDefinitions.Exception.1", "The attribute key cannot be null or empty." },
            { "PdfPortfolioAttributeDefinitions.Exception.2", "The attribute key @ is reserved." },
            { "TocPageNumber", "{0}" },
            { "TocHeainingEntryDestination", "TocHeadingEntry" }
        };

        /// <summary>
        /// Gets the message stored under the key, or the key itself when no message has that key.
        /// </summary>
        /// <param name="key">The message key.</param>
        /// <returns>The message text.</returns>
        internal static string GetString(string key)
        {
            string message;
            return messages.TryGetValue(key, out message) ? message : key;
        }
    }
}
