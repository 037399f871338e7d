using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Content
{  
    /// <summary>
    /// Represents a collection of visual objects.
    /// </summary>
    public class PdfVisualObjectCollection : ReadOnlyCollection<PdfVisualObject>
    {
        /// <summary>
        /// Keeps a live read-only view of the given list; the list itself is not copied.
        /// </summary>
        internal PdfVisualObjectCollection(IList<PdfVisualObject> list) 
            : base(list)
        {

        }
    }
}
