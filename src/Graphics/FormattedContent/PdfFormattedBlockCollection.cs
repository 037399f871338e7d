using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// Paragraph content block collection
    /// </summary>
    public class PdfFormattedBlockCollection : Collection<PdfFormattedBlock>
    {
        /// <summary>
        /// Instantiate new instance of PdfFormattedBlockCollection.
        /// </summary>
        internal PdfFormattedBlockCollection() { }
    }
}
