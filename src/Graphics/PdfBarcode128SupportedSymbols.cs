namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// The characters the Code 128 barcodes accept as data.
    /// </summary>
    internal static class PdfBarcode128SupportedSymbols
    {
        /// <summary>
        /// Code set A: the ASCII control characters and the characters from space to underscore
        /// (0 to 95).
        /// </summary>
        internal static readonly string CodeAAllowedSymbols = GetRange(0, 95);

        /// <summary>
        /// The mixed code: every ASCII character (0 to 127), encoded in set A, B or C as it fits.
        /// </summary>
        internal static readonly string AllowedSymbols = GetRange(0, 127);

        private static string GetRange(int first, int last)
        {
            char[] symbols = new char[last - first + 1];
            for (int i = 0; i < symbols.Length; i++)
            {
                symbols[i] = (char)(first + i);
            }

            return new string(symbols);
        }
    }
}
