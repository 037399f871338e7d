using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a read-only collection of images extracted from a page.
    /// </summary>
    public class PdfVisualImageCollection : ReadOnlyCollection<PdfVisualImage>
    {
        /// <summary>
        /// Keeps a live read-only view of the given list; the list itself is not copied.
        /// </summary>
        internal PdfVisualImageCollection(IList<PdfVisualImage> list)
            : base(list)
        {
        }
    }
}
