namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a search result.
    /// </summary>
    public class PdfTextSearchResult
    {
        string _Text;
        PdfTextFragmentCollection _TextFragments;

        /// <summary>
        /// TextFragments stays null until the search code assigns it.
        /// </summary>
        internal PdfTextSearchResult(string text)
        {
            _Text = text;
        }

        /// <summary>
        /// Gets the text of the result.
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
        }

        /// <summary>
        /// Gets the PdfTextFragment collection with corresponding to the result.
        /// </summary>
        public PdfTextFragmentCollection TextFragments
        {
            get
            {
                return _TextFragments;
            }
            internal set
            {
                _TextFragments = value;
            }
        }
    }
}
