using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a collection of PdfTextWords.
    /// </summary>
    public sealed class PdfTextWordCollection : ReadOnlyCollection<PdfTextWord>
    {
        /// <summary>
        /// Wraps the given list without copying; only the public surface is read-only.
        /// </summary>
        internal PdfTextWordCollection(IList<PdfTextWord> list)
            : base(list)
        { }
    }
}
