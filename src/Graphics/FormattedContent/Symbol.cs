namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// The characters at which a paragraph's text may break between words: a word that ends or
    /// starts with one of them is not joined to the word next to it across a block boundary.
    /// </summary>
    internal static class Symbol
    {
        /// <summary>
        /// The space.
        /// </summary>
        internal const string bS = " ";

        /// <summary>
        /// The line feed.
        /// </summary>
        internal const string cU = "\n";

        /// <summary>
        /// The tab.
        /// </summary>
        internal const string cV = "\t";
    }
}
