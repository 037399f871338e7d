using System.Collections.Generic;

namespace Mivoza.Pdf.Graphics.Colors
{
    /// <summary>
    /// The exception messages of the pens, brushes, pattern colours and shadings, looked up by
    /// their key.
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
            { "Exception_PatternColorIsInvalidForBrush", "A pattern color cannot be used here; use a pattern pen or brush." }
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
