/*
 * Holds the text of one table cell and overrides three operations of the base cell. MeasureHeight
 * sizes the cell for a given column width, SplitCell divides it into two parts for a given
 * available height, and Draw paints background, borders and text. Each of the three keeps
 * InnerMargins and half of each border pen's width inside the cell. MeasureHeight caches its
 * result per width in the base fields widthForCellHeight and cellHeight. Multiline text is wrapped
 * by PdfTextEngine into a box, while single-line text counts as one font-size-high line that is
 * never broken between parts.
 */
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
  /// <summary>
  /// Represents a Mivoza.Pdf.FlowDocument.PdfFlowTable string cell.
  /// </summary>
  public class PdfFlowTableStringCell : PdfFlowTableCell
  {
    private string m_content;
    private bool m_multiline;
    private PdfBrush m_brush;
    private PdfFont m_font;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableStringCell"/> class.
    /// </summary>
    public PdfFlowTableStringCell() : this("") { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableStringCell"/> class.
    /// </summary>
    /// <param name="content">The cell content.</param>
    public PdfFlowTableStringCell(string content) : this(content, false) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableStringCell"/> class.
    /// </summary>
    /// <param name="content">The cell content.</param>
    /// <param name="multiline">if set to <c>true</c> cell content allowed to use new line characters.</param>
    public PdfFlowTableStringCell(string content, bool multiline)
    {
      m_content = content;
      m_multiline = multiline;
      // New cells start with 10-point Helvetica and a black brush, so they can be measured and
      // drawn without further setup.
      m_font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
      m_brush = new PdfBrush(PdfRgbColor.Black);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableStringCell"/> class.
    /// </summary>
    /// <param name="source">The source string cell.</param>
    public PdfFlowTableStringCell(PdfFlowTableStringCell source)
    {
      m_content = source.m_content;
      m_multiline = source.m_multiline;
      Background = source.Background;
      m_brush = source.m_brush;
      m_font = source.m_font;
      // InnerMargins gets its own PdfFlowContentMargins, so a split part can zero its top or
      // bottom margin without changing the source. ColSpan and RowSpan are not copied here.
      InnerMargins = new PdfFlowContentMargins(source.InnerMargins);
      HorizontalAlign = source.HorizontalAlign;
      HorizontalAlignSpecified = false;
      VerticalAlign = source.VerticalAlign;
      VerticalAlignSpecified = false;
      Borders = source.Borders;
      BordersSpecified = source.BordersSpecified;
    }

    /// <summary>
    /// Gets or sets the cell content.
    /// </summary>
    public string Content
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
    /// Gets or sets a value indicating whether the cell content can span multiple lines.
    /// </summary>
    /// <example>
    /// This sample shows how to use multilines feature.
    /// <code>
    /// <![CDATA[
    ///   PdfFlowTableStringCell cell = 
    ///       table.Rows[0].Cells[0] as PdfFlowTableStringCell;
    ///   
    ///   cell.Multiline = true;
    /// 
    ///   // Change table default cell settings.
    ///   if (table.DefaultCell is PdfFlowTableStringCell)
    ///   {
    ///     (table.DefaultCell as PdfFlowTableStringCell).Multiline = true;
    ///   }
    /// ]]>
    /// </code>
    /// </example>
    public bool Multiline
    {
      get
      {
        return m_multiline;
      }

      set
      {
        m_multiline = value;
      }
    }
    
    /// <summary>
    /// Gets or sets the foreground brush.
    /// </summary>
    public PdfBrush Color
    {
      get
      {
        return m_brush;
      }

      set
      {
        m_brush = value;
      }
    }

    /// <summary>
    /// Gets or sets the font.
    /// </summary>
    public PdfFont Font
    {
      get
      {
        return m_font;
      }

      set
      {
        m_font = value;
      }
    }

    internal override PdfFlowTableCell CloneCell()
    {
      return new PdfFlowTableStringCell(this);
    }

    internal override PdfFlowTableCell CloneWithoutContent()
    {
      PdfFlowTableStringCell cell = CloneCell() as PdfFlowTableStringCell;

      // The empty string, unlike null, still passes Draw's null check, while MeasureHeight treats
      // it as empty and uses the base height.
      cell.m_content = "";

      return cell;
    }

    /// <summary>
    /// Calculates the cell's height using specified width.
    /// </summary>
    /// <param name="width">The width of the cell.</param>
    /// <returns>
    /// The cells height.
    /// </returns>
    internal override double MeasureHeight(double width)
    {
      // The height is cached per width. While width equals widthForCellHeight, the stored
      // cellHeight is returned, even if content, font or margins changed since.
      if (widthForCellHeight != width)
      {
        widthForCellHeight = width;
        cellHeight = 0;

        PdfPen topPen = GetTopBorder();
        // Each border reserves half its pen width inside the cell; a missing pen reserves nothing.
        double topLineWidth = topPen == null ? 0 : topPen.Width / 2;

        PdfPen rightPen = GetRightBorder();
        double rightLineWidth = rightPen == null ? 0 : rightPen.Width / 2;

        PdfPen bottomPen = GetBottomBorder();
        double bottomLineWidth = bottomPen == null ? 0 : bottomPen.Width / 2;

        PdfPen leftPen = GetLeftBorder();
        double leftLineWidth = leftPen == null ? 0 : leftPen.Width / 2;

        // Null or empty text, or a null font, falls back to the base class height.
        if (!string.IsNullOrEmpty(m_content) && m_font != null)
        {
          cellHeight = 
              InnerMargins.Top + InnerMargins.Bottom + 
              topLineWidth + bottomLineWidth;
          
          if (m_multiline)
          {
            // Wrapping is measured against the text width left after both margins and both half
            // borders. For width 100, margins 2 and 2, and pens of width 1, that is 100 - 2 - 2 -
            // 0.5 - 0.5 = 95.
            cellHeight += 
                PdfTextEngine.GetStringHeight(m_content, 
                                              m_font,
                                              width - InnerMargins.Left - InnerMargins.Right - rightLineWidth - leftLineWidth);
          }
          else
          {
            // A single line counts as exactly the font size. With margins 2 and 2, pens of width 1
            // and a 10-point font, the cell is 2 + 2 + 0.5 + 0.5 + 10 = 15 high.
            cellHeight += m_font.Size;
          }
        }
        else
        {
          cellHeight = base.MeasureHeight(width);
        }
      }

      return cellHeight;
    }

    internal override PdfFlowTableCell[] SplitCell(double width, double height)
    {
      PdfFlowTableStringCell cell0 = null;
      PdfFlowTableStringCell cell1 = this;

      if (m_multiline)
      {
        PdfPen topPen = GetTopBorder();
        double topLineWidth = topPen == null ? 0 : topPen.Width / 2;

        PdfPen leftPen = GetLeftBorder();
        double leftLineWidth = leftPen == null ? 0 : leftPen.Width / 2;

        PdfPen rightPen = GetRightBorder();
        double rightLineWidth = rightPen == null ? 0 : rightPen.Width / 2;

        // The box height subtracts only the top margin and the top half border, because the first
        // part has its bottom margin zeroed below.
        string content = PdfTextEngine.GetStringInBox(m_content,
                                                      m_font,
                                                      width - InnerMargins.Left - InnerMargins.Right - leftLineWidth - rightLineWidth,
                                                      height - InnerMargins.Top - topLineWidth);

        if (content != "")
        {
          cell0 = new PdfFlowTableStringCell(this);
          cell0.m_content = content;
          cell0.InnerMargins.Bottom = 0;
          // Spans are set on every part because the copy constructor does not carry them over.
          cell0.ColSpan = ColSpan;
          cell0.RowSpan = RowSpan;

          cell1 = new PdfFlowTableStringCell(this);
          // The remainder starts right after the fitted text's length, so the split treats the
          // fitted text as a leading part of m_content.
          cell1.m_content = m_content.Substring(content.Length);
          cell1.InnerMargins.Top = 0;
          cell1.ColSpan = ColSpan;
          cell1.RowSpan = RowSpan;
        }
        else
        {
          // Nothing fits in the remaining height, so the first part is an empty placeholder and
          // the whole text moves to the second part.
          cell0 = new PdfFlowTableStringCell(this);
          cell0.m_content = "";
          cell0.InnerMargins.Bottom = 0;
          cell0.ColSpan = ColSpan;
          cell0.RowSpan = RowSpan;
          cell0.IsEmptySplitPart = true;

          cell1 = new PdfFlowTableStringCell(this);
          cell1.InnerMargins.Top = 0;
          cell1.ColSpan = ColSpan;
          cell1.RowSpan = RowSpan;
        }
      }
      else
      {
        // Single-line text is never broken, so the whole cell goes to one part. It stays in the
        // first part only if its height is strictly less than the space; a 15-high cell in exactly
        // 15 units moves to the second part.
        double cellHeight = MeasureHeight(width);

        if (cellHeight < height)
        {
          cell0 = new PdfFlowTableStringCell(this);
          cell0.InnerMargins.Bottom = 0;
          cell0.ColSpan = ColSpan;
          cell0.RowSpan = RowSpan;

          cell1 = new PdfFlowTableStringCell(this);
          cell1.m_content = "";
          cell1.InnerMargins.Top = 0;
          cell1.ColSpan = ColSpan;
          cell1.RowSpan = RowSpan;
          cell1.IsEmptySplitPart = true;
        }
        else
        {
          cell0 = new PdfFlowTableStringCell(this);
          cell0.m_content = "";
          cell0.InnerMargins.Bottom = 0;
          cell0.ColSpan = ColSpan;
          cell0.RowSpan = RowSpan;
          cell0.IsEmptySplitPart = true;

          cell1 = new PdfFlowTableStringCell(this);
          cell1.InnerMargins.Top = 0;
          cell1.ColSpan = ColSpan;
          cell1.RowSpan = RowSpan;
        }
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

      // Text is drawn only when content, font and brush are all non-null; an empty string still
      // reaches DrawString.
      if ((m_content != null) && m_font != null && m_brush != null)
      {
        PdfStringAppearanceOptions appearanceOptions = new PdfStringAppearanceOptions();

        appearanceOptions.Brush = m_brush;
        appearanceOptions.Font = m_font;

        PdfStringLayoutOptions layoutOptions = new PdfStringLayoutOptions();

        // The start point is the inner top-left corner, inside the left and top margins and half
        // borders; Near alignment keeps it.
        layoutOptions.X = x + InnerMargins.Left + leftLineWidth;
        layoutOptions.Y = y + InnerMargins.Top + topLineWidth;

        // Horizontal align.
        PdfGraphicAlign horizontalAlign = GetHorizontalAlign(rowIndex);

        switch (horizontalAlign)
        {
          case PdfGraphicAlign.Near:
            layoutOptions.HorizontalAlign = PdfStringHorizontalAlign.Left;
            break;

          case PdfGraphicAlign.Center:
            layoutOptions.HorizontalAlign = PdfStringHorizontalAlign.Center;
            if (!m_multiline)
            {
              // With no layout box, X itself is the anchor for centred text: the middle of the
              // full cell width, without regard to margins. Multiline text keeps the left start
              // and is aligned inside the box set below.
              layoutOptions.X = x + width / 2;
            }
            break;

          case PdfGraphicAlign.Far:
            layoutOptions.HorizontalAlign = PdfStringHorizontalAlign.Right;
            if (!m_multiline)
            {
              // A right-aligned single line anchors on the inner right edge, inside the right
              // margin and half border.
              layoutOptions.X = x + width - InnerMargins.Right - rightLineWidth;
            }
            break;
        }

        // Vertical align.
        PdfGraphicAlign verticalAlign = GetVerticalAlign(rowIndex);
        switch (verticalAlign)
        {
          case PdfGraphicAlign.Near:
            layoutOptions.VerticalAlign = PdfStringVerticalAlign.Top;
            break;

          case PdfGraphicAlign.Center:
            layoutOptions.VerticalAlign = PdfStringVerticalAlign.Middle;
            if (!m_multiline)
            {
              // Vertical centring anchors a single line on the cell's middle, y + height / 2.
              layoutOptions.Y = y + height / 2;
            }
            break;

          case PdfGraphicAlign.Far:
            layoutOptions.VerticalAlign = PdfStringVerticalAlign.Bottom;
            if (!m_multiline)
            {
              layoutOptions.Y = y + height - InnerMargins.Bottom - bottomLineWidth;
            }
            break;
        }

        if (m_multiline)
        {
          // Multiline text gets a box equal to the cell minus all margins and half borders. For a
          // 40-high cell with margins 2 and 2 and pens of width 1, Height = 40 - 2 - 2 - 0.5 - 0.5
          // = 35.
          layoutOptions.Width = 
              width - InnerMargins.Left - InnerMargins.Right - rightLineWidth - leftLineWidth;

          layoutOptions.Height = 
              height - InnerMargins.Top - InnerMargins.Bottom - topLineWidth - bottomLineWidth;
        }

        graphics.DrawString(m_content, appearanceOptions, layoutOptions);
      }
    }
  }
}
