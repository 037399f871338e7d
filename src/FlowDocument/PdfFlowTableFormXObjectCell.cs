using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
  /// <summary>
  /// Represents a Mivoza.Pdf.FlowDocument.PdfFlowTable form cell.
  /// </summary>
  public class PdfFlowTableFormXObjectCell : PdfFlowTableCell
  {
    /// <summary>
    /// Null content leaves the cell empty: Draw then paints only background and borders.
    /// </summary>
    private PdfFormXObject m_content;
    private double m_formXObjectWidth;
    private double m_formXObjectHeight;
    /// <summary>
    /// Drawn size of the content, worked out by CalculateFormXObjectSize and kept until a different
    /// cell width arrives (tracked in m_width).
    /// </summary>
    private PdfSize m_formXObjectSize;
    private double m_width;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableFormXObjectCell"/> class.
    /// </summary>
    public PdfFlowTableFormXObjectCell() : this((PdfFormXObject)null)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableFormXObjectCell"/> class.
    /// </summary>
    /// <param name="content">The form XObject to use as a cell content.</param>
    public PdfFlowTableFormXObjectCell(PdfFormXObject content)
    {
      m_content = content;
      m_formXObjectSize = new PdfSize();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableFormXObjectCell"/> class using the specified source.
    /// </summary>
    /// <param name="source">The source form cell.</param>
    public PdfFlowTableFormXObjectCell(PdfFlowTableFormXObjectCell source)
    {
      m_content = source.m_content;
      m_formXObjectWidth = source.m_formXObjectWidth;
      m_formXObjectHeight = source.m_formXObjectHeight;
      Background = source.Background;
      InnerMargins = new PdfFlowContentMargins(source.InnerMargins);
      HorizontalAlign = source.HorizontalAlign;
      HorizontalAlignSpecified = false;
      VerticalAlign = source.VerticalAlign;
      VerticalAlignSpecified = false;
      Borders = source.Borders;
      BordersSpecified = source.BordersSpecified;
      m_formXObjectSize = new PdfSize();
    }

    /// <summary>
    /// Gets or sets the form XObject to use as a cell content.
    /// </summary>
    public PdfFormXObject Content
    {
      get
      {
        return m_content;
      }

      set
      {
        m_content = value;
      }
    }

    /// <summary>
    /// Gets or sets the width of the PdfFormXObject to use as a cell content. This is the original [unscaled] width.
    /// </summary>
    /// <value>
    /// The width of the form XObject.
    /// </value>
    /// <remarks>
    /// Specify 0 to use the source width of the form.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">The specified value is less than 0.</exception>
    public double FormXObjectWidth
    {
      get
      {
        return m_formXObjectWidth;
      }

      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221815));
        }

        m_formXObjectWidth = value;
      }
    }

    /// <summary>
    /// Gets or sets the height of the PdfFormXObject to use as a cell content. This is the original [unscaled] height.
    /// </summary>
    /// <value>
    /// The height of the form XObject.
    /// </value>
    /// <remarks>
    /// Specify 0 to use the source height of the form.
    /// </remarks>
    /// <exception cref="System.ArgumentOutOfRangeException">The specified value is less than 0.</exception>
    public double FormXObjectHeight
    {
      get
      {
        return m_formXObjectHeight;
      }

      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221848));
        }

        m_formXObjectHeight = value;
      }
    }

    /// <summary>
    /// Works out the drawn size of the content for a given cell width; lineWidth and lineHeight are
    /// the half widths of the left and right border pens. The result is reused while the width
    /// stays the same, so it is recomputed only when the width changes.
    /// </summary>
    private void CalculateFormXObjectSize(double width, double lineWidth, double lineHeight)
    {
      if (width != m_width)
      {
        m_width = width;

        // Room left for the content. For example, width 200, margins 5 and 5, and two 1-point pens
        // (0.5 each) give 200 - 5 - 5 - 0.5 - 0.5 = 189.
        double maxWidth = width - InnerMargins.Left - InnerMargins.Right - lineWidth - lineHeight;

        // With both sizes given, only the width is clamped to the room; the height stays as given,
        // so the aspect ratio may change.
        if (m_formXObjectWidth > 0 && m_formXObjectHeight > 0)
        {
          m_formXObjectSize = new PdfSize(m_formXObjectWidth > maxWidth ? maxWidth : m_formXObjectWidth, m_formXObjectHeight);
        }
        else if (m_content != null)
        {
          // Aspect ratio of the content, width over height; for example, a 300 by 150 form gives
          // 2.
          double scale = m_content.Width / m_content.Height;
          if (m_formXObjectWidth > 0)
          {
            // With only the width given, the width is clamped and the height follows the ratio;
            // for example, width 100 at ratio 2 gives height 50.
            m_formXObjectSize = new PdfSize(m_formXObjectWidth > maxWidth ? maxWidth : m_formXObjectWidth, 0);
            m_formXObjectSize.Height = m_formXObjectSize.Width / scale;
          }
          else if (m_formXObjectHeight > 0)
          {
            // With only the height given, the width follows the ratio. If that is too wide, both
            // are shrunk, keeping the ratio: height 80 at ratio 2 gives width 160, and with room
            // 120 the size becomes 120 by 60.
            m_formXObjectSize = new PdfSize(m_formXObjectHeight * scale, m_formXObjectHeight);
            if (m_formXObjectSize.Width > maxWidth)
            {
              m_formXObjectSize.Width = maxWidth;
              m_formXObjectSize.Height = m_formXObjectSize.Width / scale;
            }
          }
          else
          {
            // With neither size given, the content fills the room; for example, room 189 at ratio
            // 2 gives 189 by 94.5.
            m_formXObjectSize = new PdfSize(maxWidth, maxWidth / scale);
          }
        }
      }
    }

    /// <summary>
    /// The copy constructor keeps the source's borders but leaves ColSpan and RowSpan unset, which
    /// is why Split sets the spans itself.
    /// </summary>
    internal override PdfFlowTableCell CloneCell()
    {
      return new PdfFlowTableFormXObjectCell(this);
    }

    /// <summary>
    /// Keeps the styling of this cell but holds no content, so it draws only background and
    /// borders.
    /// </summary>
    internal override PdfFlowTableCell CloneWithoutContent()
    {
      PdfFlowTableFormXObjectCell cell = CloneCell() as PdfFlowTableFormXObjectCell;

      cell.m_content = null;

      return cell;
    }

    /// <summary>
    /// Calculates the cell's height using specified width.
    /// </summary>
    /// <param name="width">The cell width.</param>
    /// <returns>
    /// The cell's height.
    /// </returns>
    internal override double MeasureHeight(double width)
    {
      // Cached by width: a call with the same width returns the stored height without recomputing.
      if (widthForCellHeight != width)
      {
        widthForCellHeight = width;
        cellHeight = 0;

        PdfPen topPen = GetTopBorder();
        // Only half of each pen width is counted toward the cell's inner space.
        double topLineWidth = topPen == null ? 0 : topPen.Width / 2;

        PdfPen rightPen = GetRightBorder();
        double rightLineWidth = rightPen == null ? 0 : rightPen.Width / 2;

        PdfPen bottomPen = GetBottomBorder();
        double bottomLineWidth = bottomPen == null ? 0 : bottomPen.Width / 2;

        PdfPen leftPen = GetLeftBorder();
        double leftLineWidth = leftPen == null ? 0 : leftPen.Width / 2;

        // Only the left and right half widths limit the content width.
        CalculateFormXObjectSize(width, leftLineWidth, rightLineWidth);

        // For example, content height 60, margins 4 and 4, and half widths 0.5 and 0.5 give 60 + 8
        // + 1 = 69.
        cellHeight =
            m_formXObjectSize.Height +
            InnerMargins.Top + InnerMargins.Bottom +
            topLineWidth + bottomLineWidth;
      }

      return cellHeight;
    }

    /// <summary>
    /// Returns two pieces, the first for the space left and the second to continue. The content
    /// cannot be divided: if the whole cell is strictly shorter than height, it stays in the first
    /// piece and the second is empty. Otherwise, including the case of an exact fit, the first
    /// piece is empty and the content moves to the second.
    /// </summary>
    internal override PdfFlowTableCell[] SplitCell(double width, double height)
    {
      PdfFlowTableFormXObjectCell cell0 = null;
      PdfFlowTableFormXObjectCell cell1 = this;

      double cellHeight = MeasureHeight(width);

      if (cellHeight < height)
      {
        cell0 = new PdfFlowTableFormXObjectCell(this);
        // Margins on the edge where the pieces meet are dropped, so the join adds no extra gap.
        cell0.InnerMargins.Bottom = 0;
        cell0.ColSpan = ColSpan;
        cell0.RowSpan = RowSpan;

        cell1 = new PdfFlowTableFormXObjectCell(this);
        cell1.m_content = null;
        cell1.InnerMargins.Top = 0;
        cell1.ColSpan = ColSpan;
        cell1.RowSpan = RowSpan;
        // The empty piece is the one marked with AllowBreak.
        cell1.IsEmptySplitPart = true;
      }
      else
      {
        cell0 = new PdfFlowTableFormXObjectCell(this);
        cell0.m_content = null;
        cell0.InnerMargins.Bottom = 0;
        cell0.ColSpan = ColSpan;
        cell0.RowSpan = RowSpan;
        cell0.IsEmptySplitPart = true;

        cell1 = new PdfFlowTableFormXObjectCell(this);
        cell1.InnerMargins.Top = 0;
        cell1.ColSpan = ColSpan;
        cell1.RowSpan = RowSpan;
      }

      PdfFlowTableCell[] cells = new PdfFlowTableCell[2];

      cells[0] = cell0;
      cells[1] = cell1;

      return cells;
    }

    internal override void Draw(PdfGraphics graphics,
                            int rowIndex,
                            double x,
                            double y,
                            double width,
                            double height)
    {
      // Background and borders go first so the content is painted over them.
      DrawBackground(graphics, rowIndex, x, y, width, height);

      PdfPen topPen = GetTopBorder();
      double topLineWidth = topPen == null ? 0 : topPen.Width / 2;

      PdfPen rightPen = GetRightBorder();
      double rightLineWidth = rightPen == null ? 0 : rightPen.Width / 2;

      PdfPen bottomPen = GetBottomBorder();
      double bottomLineWidth = bottomPen == null ? 0 : bottomPen.Width / 2;

      PdfPen leftPen = GetLeftBorder();
      double leftLineWidth = leftPen == null ? 0 : leftPen.Width / 2;

      DrawBorders(graphics, topPen, rightPen, bottomPen, leftPen, x, y, width, height);

      // Near alignment keeps these start positions; only Center and Far replace them.
      double formXObjectX = x + InnerMargins.Left + leftLineWidth;
      double formXObjectY = y + InnerMargins.Top + topLineWidth;

      if (m_content != null)
      {
        PdfGraphicAlign horizontalAlign = GetHorizontalAlign(rowIndex);

        switch (horizontalAlign)
        {
          case PdfGraphicAlign.Center:
            // Centering uses the full cell width and ignores margins and borders.
            formXObjectX = x + width / 2 - m_formXObjectSize.Width / 2;
            break;

          case PdfGraphicAlign.Far:
            formXObjectX = x + width - InnerMargins.Right - rightLineWidth - m_formXObjectSize.Width;
            break;
        }

        PdfGraphicAlign verticalAlign = GetVerticalAlign(rowIndex);

        switch (verticalAlign)
        {
          case PdfGraphicAlign.Center:
            // Centering uses the full cell height and ignores margins and borders.
            formXObjectY = y + height / 2 - m_formXObjectSize.Height / 2;
            break;

          case PdfGraphicAlign.Far:
            formXObjectY = y + height - InnerMargins.Bottom - bottomLineWidth - m_formXObjectSize.Height;
            break;
        }

        // The content is scaled to the computed size, not drawn at its own size.
        graphics.DrawFormXObject(m_content,
                                 formXObjectX,
                                 formXObjectY,
                                 m_formXObjectSize.Width,
                                 m_formXObjectSize.Height);
      }
    }
  }
}
