using Mivoza.Pdf.FlowDocument;
using Xunit;

namespace Mivoza.Pdf.Tests.FlowDocument
{
    public class PdfFlowTableCellCollectionTests
    {
        // A row may hold an empty (null) slot, as a copied row keeps its empty columns; removing
        // that slot takes it out of the row like any other cell.
        [Fact]
        public void EmptyCellSlotCanBeRemoved()
        {
            PdfFlowTableRow row = new PdfFlowTableRow();
            row.Cells.Add(null);

            row.Cells.RemoveAt(0);

            Assert.Empty(row.Cells);
        }
    }
}
