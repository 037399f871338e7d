using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a collection of a PdfTextSearchResult.
    /// </summary>
    public sealed class PdfTextSearchResultCollection : ReadOnlyCollection<PdfTextSearchResult>
    {
        /// <summary>
        /// Wraps the given list without copying; only the public surface is read-only.
        /// </summary>
        internal PdfTextSearchResultCollection(IList<PdfTextSearchResult> list)
            : base(list)
        { }
    }
}
