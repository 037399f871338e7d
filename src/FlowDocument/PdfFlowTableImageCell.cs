using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
  /// <summary>
  /// Represents a Mivoza.Pdf.FlowDocument.PdfFlowTable image cell.
  /// </summary>
  public class PdfFlowTableImageCell : PdfFlowTableCell
  {
    /// <summary>
    /// Null content leaves the cell empty: Draw then paints only background and borders.
    /// </summary>
    private PdfImage m_content;
    private double m_imageWidth;
    private double m_imageHeight;
    /// <summary>
    /// Drawn size of the image, worked out by CalculateImageSize and kept until a different cell
    /// width arrives.
    /// </summary>
    private PdfSize m_imageSize;
    private double m_width;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableImageCell"/> class.
    /// </summary>
    public PdfFlowTableImageCell() : this((PdfImage)null)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableImageCell"/> class.
    /// </summary>
    /// <param name="content">The image to use as a cell content.</param>
    public PdfFlowTableImageCell(PdfImage content)
    {
      m_content = content;
      m_imageSize = new PdfSize();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFlowTableImageCell"/> class using the specified source.
    /// </summary>
    /// <param name="source">The source image cell.</param>
    public PdfFlowTableImageCell(PdfFlowTableImageCell source)
    {
      m_content = source.m_content;
      m_imageWidth = source.ImageWidth;
      m_imageHeight = source.m_imageHeight;
      Background = source.Background;
      InnerMargins = new PdfFlowContentMargins(source.InnerMargins);
      HorizontalAlign = source.HorizontalAlign;
      HorizontalAlignSpecified = false;
      VerticalAlign = source.VerticalAlign;
      VerticalAlignSpecified = false;
      Borders = source.Borders;
      BordersSpecified = source.BordersSpecified;
      // The computed size is copied, but m_width is not, so the copy recalculates on its first
      // nonzero width.
      m_imageSize = new PdfSize(source.m_imageSize.Width, source.m_imageSize.Height);
    }

    /// <summary>
    /// Gets or sets the image to use as a cell content.
    /// </summary>
    public PdfImage Content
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
    /// Gets or sets the width of the PdfImage to use as a cell content. This is the original [unscaled] width.
    /// </summary>
    /// <value>
    /// The width of the image.
    /// </value>
    /// <remarks>
    /// Specify 0 to use the source width of the image.
    /// </remarks>    
    /// <exception cref="System.ArgumentOutOfRangeException">The specified value is less than 0.</exception>
    public double ImageWidth
    {
      get
      {
        return m_imageWidth;
      }

      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221883));
        }

        m_imageWidth = value;
      }
    }

    /// <summary>
    /// Gets or sets the height of the PdfImage to use as a cell content. This is the original [unscaled] height.
    /// </summary>
    /// <value>
    /// The height of the image.
    /// </value>
    /// <remarks>
    /// Specify 0 to use the source height of the image.
    /// </remarks>   
    /// <exception cref="System.ArgumentOutOfRangeException">The specified value is less than 0.</exception>
    public double ImageHeight
    {
      get
      {
        return m_imageHeight;
      }

      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221904));
        }

        m_imageHeight = value;
      }
    }

    /// <summary>
    /// Works out the drawn image size for a cell width; lineWidth and lineHeight are the half
    /// widths of the left and right border pens. It recomputes only when the width differs from the
    /// last call.
    /// </summary>
    private void CalculateImageSize(double width, double lineWidth, double lineHeight)
    {
      if (width != m_width)
      {
        m_width = width;

        // For example, width 200, margins 5 and 5, and half widths 0.5 and 0.5 leave 189.
        double maxWidth = width - InnerMargins.Left - InnerMargins.Right - lineWidth - lineHeight;

        // With both sizes given, only the width is clamped; the height stays as given and the
        // ratio may change.
        if (m_imageWidth > 0 && m_imageHeight > 0)
        {
          m_imageSize = new PdfSize(m_imageWidth > maxWidth ? maxWidth : m_imageWidth, m_imageHeight);
        }
        else if (m_content != null)
        {
          // Ratio from the image's own dimensions; for example, 400 by 200 gives 2.
          double scale = (double)m_content.Width / (double)m_content.Height;

          if (m_imageWidth > 0)
          {
            // With only the width given, it is clamped and the height follows: width 100 at ratio
            // 2 gives height 50.
            m_imageSize = new PdfSize(m_imageWidth > maxWidth ? maxWidth : m_imageWidth, 0);
            m_imageSize.Height = m_imageSize.Width / scale;
          }
          else if (m_imageHeight > 0)
          {
            // With only the height given: height 80 at ratio 2 gives width 160, and with room 120
            // the size shrinks to 120 by 60, keeping the ratio.
            m_imageSize = new PdfSize(m_imageHeight * scale, m_imageHeight);

            if (m_imageSize.Width > maxWidth)
            {
              m_imageSize.Width = maxWidth;
              m_imageSize.Height = m_imageSize.Width / scale;
            }
          }
          else
          {
            // With no size given, the image fills the room: 189 at ratio 2 gives 189 by 94.5.
            m_imageSize = new PdfSize(maxWidth, maxWidth / scale);
          }
        }
      }
    }

    internal override PdfFlowTableCell CloneCell()
    {
      return new PdfFlowTableImageCell(this);
    }

    /// <summary>
    /// Same styling as this cell but with no image, so only background and borders are drawn.
    /// </summary>
    internal override PdfFlowTableCell CloneWithoutContent()
    {
      PdfFlowTableImageCell cell = CloneCell() as PdfFlowTableImageCell;

      cell.m_content = null;

      return cell;
    }

    /// <summary>
    /// Calculates the cell's height using specified width.
    /// </summary>
    /// <param name="width">The cell's width.</param>
    /// <returns>
    /// The cell's height.
    /// </returns>
    internal override double MeasureHeight(double width)
    {
      // Cached by width; the same width returns the stored height.
      if (widthForCellHeight != width)
      {
        widthForCellHeight = width;
        cellHeight = 0;

        PdfPen topPen = GetTopBorder();
        double topLineWidth = topPen == null ? 0 : topPen.Width / 2;

        PdfPen rightPen = GetRightBorder();
        double rightLineWidth = rightPen == null ? 0 : rightPen.Width / 2;

        PdfPen bottomPen = GetBottomBorder();
        double bottomLineWidth = bottomPen == null ? 0 : bottomPen.Width / 2;

        PdfPen leftPen = GetLeftBorder();
        double leftLineWidth = leftPen == null ? 0 : leftPen.Width / 2;

        // Only the left and right half widths reduce the image width.
        CalculateImageSize(width, leftLineWidth, rightLineWidth);

        // For example, image height 60, margins 4 and 4, and half widths 0.5 and 0.5 give 69.
        cellHeight =
            m_imageSize.Height +
            InnerMargins.Top + InnerMargins.Bottom +
            topLineWidth + bottomLineWidth;
      }

      return cellHeight;
    }

    /// <summary>
    /// An image is never cut. If the whole cell is strictly shorter than height, the image stays in
    /// the first piece; otherwise, including an exact fit, the first piece is empty and the image
    /// moves to the second.
    /// </summary>
    internal override PdfFlowTableCell[] SplitCell(double width, double height)
    {
      PdfFlowTableImageCell cell0 = null;
      PdfFlowTableImageCell cell1 = this;

      double cellHeight = MeasureHeight(width);

      if (cellHeight < height)
      {
        cell0 = new PdfFlowTableImageCell(this);
        // Margins on the edge where the pieces meet are dropped so the join adds no extra gap.
        cell0.InnerMargins.Bottom = 0;
        cell0.ColSpan = ColSpan;
        cell0.RowSpan = RowSpan;

        cell1 = new PdfFlowTableImageCell(this);
        cell1.m_content = null;
        cell1.InnerMargins.Top = 0;
        cell1.ColSpan = ColSpan;
        cell1.RowSpan = RowSpan;
        cell1.IsEmptySplitPart = true;
      }
      else
      {
        cell0 = new PdfFlowTableImageCell(this);
        cell0.m_content = null;
        cell0.InnerMargins.Bottom = 0;
        cell0.ColSpan = ColSpan;
        cell0.RowSpan = RowSpan;
        cell0.IsEmptySplitPart = true;

        cell1 = new PdfFlowTableImageCell(this);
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
      // Background and borders first, so the image is drawn on top.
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

      double imageX = x + InnerMargins.Left + leftLineWidth;
      double imageY = y + InnerMargins.Top + topLineWidth;

      if (m_content != null)
      {
        PdfGraphicAlign horizontalAlign = GetHorizontalAlign(rowIndex);

        switch (horizontalAlign)
        {
          case PdfGraphicAlign.Center:
            // Centering uses the full cell width, ignoring margins and borders.
            imageX = x + width / 2 - m_imageSize.Width / 2;
            break;

          case PdfGraphicAlign.Far:
            imageX = x + width - InnerMargins.Right - rightLineWidth - m_imageSize.Width;
            break;
        }

        PdfGraphicAlign verticalAlign = GetVerticalAlign(rowIndex);

        switch (verticalAlign)
        {
          case PdfGraphicAlign.Center:
            // Centering uses the full cell height, ignoring margins and borders.
            imageY = y + height / 2 - m_imageSize.Height / 2;
            break;

          case PdfGraphicAlign.Far:
            imageY = y + height - InnerMargins.Bottom - bottomLineWidth - m_imageSize.Height;
            break;
        }

        graphics.DrawImage(m_content,
                           imageX,
                           imageY,
                           m_imageSize.Width,
                           m_imageSize.Height);
      }
    }
  }
}
