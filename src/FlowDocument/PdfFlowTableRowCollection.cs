/*
 * Keeps an ordered list of table rows and keeps each row's Table back-reference pointing at the
 * owning table. Inserting or replacing a row sets that reference, and removing a row clears it
 * before the base removal. Add creates an empty row. AddRowWithCells builds a row from loose
 * values, choosing each cell's type from the value's runtime type and from whether the table's
 * DefaultCell has that same type.
 */
using System.Collections.ObjectModel;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
  /// <summary>
  /// Represents a PdfFlowTable row collection.
  /// </summary>
  public class PdfFlowTableRowCollection : Collection<PdfFlowTableRow>
  {
    PdfFlowTableContent m_table;

    internal PdfFlowTableRowCollection(PdfFlowTableContent table)
    {
      m_table = table;
    }

    protected override void InsertItem(int index, PdfFlowTableRow newItem)
    {
      // Add(), AddRowWithCells and the Collection<T> Add and Insert methods all pass through here,
      // so a row knows its table before it is stored.
      newItem.Table = m_table;

      base.InsertItem(index, newItem);
    }

    protected override void SetItem(int index, PdfFlowTableRow newItem)
    {
      newItem.Table = m_table;

      base.SetItem(index, newItem);
    }

    protected override void RemoveItem(int index)
    {
      // The row is read before base.RemoveItem, because afterwards this index would refer to the
      // following row.
      this[index].Table = null;
      base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
      base.ClearItems();
    }

    /// <summary>
    /// Adds a new row to a collection.
    /// </summary>
    /// <returns>The Mivoza.Pdf.FlowDocument.PdfFlowTableRow that was added to a collection.</returns>
    public PdfFlowTableRow Add()
    {
      PdfFlowTableRow row = new PdfFlowTableRow();

      row.Table = m_table;

      this.Add(row);

      return row;
    }

    /// <summary>
    /// Creates a new row and adds it to this collection.
    /// </summary>
    /// <param name="cellContents">The cell contents to initialize cells.</param>
    /// <returns>The Mivoza.Pdf.FlowDocument.PdfFlowTableRow that was added to a collection.</returns>
    public PdfFlowTableRow AddRowWithCells(params object[] cellContents)
    {
      PdfFlowTableRow row = this.Add();

      if (cellContents != null)
      {
        // When DefaultCell has the same type as the value, the table's CreateCell builds the cell;
        // otherwise a bare cell of the matching type is created. m_table is read only when
        // cellContents is non-null.
        bool createStringCell = m_table.DefaultCell is PdfFlowTableStringCell;
        bool createImageCell = m_table.DefaultCell is PdfFlowTableImageCell;
        bool createFormXObjectCell = m_table.DefaultCell is PdfFlowTableFormXObjectCell;

        for (int i = 0; i < cellContents.Length; ++i)
        {
          if (cellContents[i] == null)
          {
            // A null entry still yields an empty string cell, so later values keep their column
            // positions; ("a", null, "b") gives three cells.
            row.Cells.Add(new PdfFlowTableStringCell());
          }
          else if (cellContents[i] is PdfImage)
          {
            if (createImageCell)
            {
              row.Cells.Add(m_table.CreateCell(cellContents[i]));
            }
            else
            {
              row.Cells.Add(new PdfFlowTableImageCell((PdfImage)cellContents[i]));
            }
          }
          else if (cellContents[i] is PdfFormXObject)
          {
            if (createFormXObjectCell)
            {
              row.Cells.Add(m_table.CreateCell(cellContents[i]));
            }
            else
            {
              row.Cells.Add(new PdfFlowTableFormXObjectCell((PdfFormXObject)cellContents[i]));
            }
          }
          else if (createStringCell)
          {
            row.Cells.Add(m_table.CreateCell(cellContents[i]));
          }          
          else
          {
            row.Cells.Add(new PdfFlowTableStringCell(cellContents[i].ToString()));
          }          
        }
      }

      return row;
    }
  }
}
