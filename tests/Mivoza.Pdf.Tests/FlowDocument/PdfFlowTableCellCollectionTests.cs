using System;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.FlowDocument;
using Mivoza.Pdf.Graphics;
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

        // Both pieces of a split cell draw the cell's own top border, not the table's. The pen is
        // made without its constructor, whose colour space reads the string table.
        [Theory]
        [InlineData(typeof(PdfFlowTableFormXObjectCell))]
        [InlineData(typeof(PdfFlowTableImageCell))]
        [InlineData(typeof(PdfFlowTableCompositeCell))]
        public void SplitCellPiecesKeepTheCellBorders(Type cellType)
        {
            PdfPen pen = (PdfPen)RuntimeHelpers.GetUninitializedObject(typeof(PdfPen));
            PdfFlowTableCell cell = (PdfFlowTableCell)Activator.CreateInstance(cellType);
            cell.Borders = new PdfFlowContentBorders();
            cell.Borders.Top = pen;

            PdfFlowTableCell[] pieces = cell.SplitCell(100, 50);

            Assert.Same(pen, pieces[0].GetTopBorder());
            Assert.Same(pen, pieces[1].GetTopBorder());
        }
    }
}
