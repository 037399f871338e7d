namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Specifies various options for PDF text search.
    /// </summary>
    [System.Flags]
    public enum PdfTextSearchOptions
    {
        /// <summary>
        /// Case insensitive search.
        /// </summary>
        CaseInsensitiveSearch = 0,

        /// <summary>
        /// Case sensitive search.
        /// </summary>
        CaseSensitiveSearch = 1,

        /// <summary>
        /// Whole word search.
        /// </summary>
        WholeWordSearch = 2,

        /// <summary>
        /// Regular expression search.
        /// </summary>
        RegExSearch = 4,
    }
}
