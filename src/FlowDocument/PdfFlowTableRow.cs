using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
  /// <summary>
  /// Represents a row of the PdfFlowTable.
  /// </summary>
  public class PdfFlowTableRow
  {
    PdfFlowTableContent m_table;
    PdfFlowTableCellCollection m_cells;
    PdfBrush m_background;
    /// <summary>
    /// 0 means the row takes the table's MinRowHeight.
    /// </summary>
    double m_minHeight;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableRow"/> class.
    /// </summary>
    public PdfFlowTableRow()
    {
      m_cells = new PdfFlowTableCellCollection(this);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableRow"/> class with specified cell contents.
    /// </summary>
    /// <param name="cellContents">The contents to use for table cells.</param>
    public PdfFlowTableRow(params object[] cellContents) : this()
    {
      // Null entries are skipped, so the row can end up with fewer cells than arguments. Every
      // other value becomes a string cell through ToString, whatever its type.
      if (cellContents != null)
      {
        for (int i = 0; i < cellContents.Length; ++i)
        {
          if (cellContents[i] != null)
          {
            m_cells.Add(new PdfFlowTableStringCell(cellContents[i].ToString()));
          }
        }
      }
    }

    /// <summary>
    /// Gets the parent table.
    /// </summary>
    public PdfFlowTableContent Table
    {
      get
      {
        return m_table;
      }

      internal set
      {
        m_table = value;
      }
    }

    /// <summary>
    /// Gets the Mivoza.Pdf.FlowDocument.PdfFlowTableCell collection
    /// holding the cells belonging to this row.
    /// </summary>
    public PdfFlowTableCellCollection Cells
    {
      get
      {
        return m_cells;
      }
    }

    /// <summary>
    /// Gets or sets the background brush for this row.
    /// </summary>
    public PdfBrush Background
    {
      get
      {
        return m_background;
      }

      set
      {
        m_background = value;
      }
    }

    /// <summary>
    /// Gets or sets the minimum height of the row.
    /// </summary>
    /// <exception cref="System.ArgumentOutOfRangeException">The specified value is less than 0.</exception>
    public double MinHeight
    {
      // The row's own value wins only when above 0. Otherwise the table's value is used, and a row
      // with no table returns 0.
      get
      {
        if (m_minHeight > 0)
        {
          return m_minHeight;
        }

        if (m_table != null)
        {
          return m_table.MinRowHeight;
        }

        return m_minHeight;
      }

      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221927));
        }

        m_minHeight = value;
      }
    }
    
    /// <summary>
    /// Only cells are copied, and the copy has no Table. Null slots are kept as null so the cells
    /// stay at the same column positions.
    /// </summary>
    internal virtual PdfFlowTableRow CloneCells()
    {
      PdfFlowTableRow row = new PdfFlowTableRow();

      for (int i = 0; i < m_cells.Count; i++)
      {
        if (m_cells[i] != null)
        {
          row.Cells.Add(m_cells[i].CloneCell());
        }
        else
        {
          // Cast picks the Add overload for a cell.
          row.Cells.Add((PdfFlowTableCell)null);
        }
      }

      return row;
    }
  }
}
