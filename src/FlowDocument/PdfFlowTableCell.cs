using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents the base class for table cells.
	/// </summary>
	public abstract class PdfFlowTableCell
	{
		#region Protected Fields
		/// <summary>
		/// Stores the calculated width for calculated height value.
		/// </summary>
		protected double widthForCellHeight;

		/// <summary>
		/// stores calculated cell height.
		/// </summary>
		protected double cellHeight;
		#endregion

		#region Private Fields
		/// <summary>
		/// Specifies the table row that holds the reference to instance.
		/// </summary>
		private PdfFlowTableRow row;

		/// <summary>
		/// The background color.
		/// </summary>
		private PdfBrush cellBackground;

		/// <summary>
		/// The inner cell margins.
		/// </summary>
		private PdfFlowContentMargins innerMargins;

		/// <summary>
		/// Stores the rowspan value.
		/// </summary>
		private uint rowSpan;

		/// <summary>
		/// Stores the colspan value.
		/// </summary>
		private uint colSpan;
		
		/// <summary>
		/// The horizontal align used for cell contents.
		/// </summary>
		private PdfGraphicAlign cellHorizontalAlign;

		/// <summary>
		/// The vertical align used for cell contents.
		/// </summary>
		private PdfGraphicAlign cellVerticalAlign;

		/// <summary>
		/// Determines if cell's horizontal align value is specified.
		/// </summary>
		private bool horizontalAlignSpecified;

		/// <summary>
		/// Determines if cell's vertical align value is specified.
		/// </summary>
		private bool verticalAlignSpecified;

		/// <summary>
		/// The cell borders. If null, borders from column object or row object, or table object is used.
		/// </summary>
		private PdfFlowContentBorders cellBorders;

		/// <summary>
		/// Determines if cell borders are specified.
		/// </summary>
		private bool bordersSpecified;

		/// <summary>
		/// Determines if for cell the max height is calculated. This method may slow performance.
		/// </summary>
		private bool calculateMaxHeight;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes new instance of the PdfFlowTableCell class.
		/// </summary>
		public PdfFlowTableCell()
		{
			cellBackground = null;
            innerMargins = new PdfFlowContentMargins();
			cellHorizontalAlign = PdfGraphicAlign.Near;
			cellVerticalAlign = PdfGraphicAlign.Near;

			// A width of -1 never equals a real width, so the first height request always
			// recalculates.
			widthForCellHeight = -1;
			cellHeight = 0;
			rowSpan = 1;
			colSpan = 1;
			calculateMaxHeight = false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the reference to row instance. Read Only.
		/// </summary>
		public PdfFlowTableRow Row
		{
			get 
			{
				return row;
			}
			internal set
			{
				row = value;
			}
		}


		/// <summary>
		/// Gets or sets the background color. If cell's background color is null, it is searched in row, column, and table objects.
		/// </summary>
		public PdfBrush Background
		{
			get 
			{ 
				return cellBackground;
			}
			set 
			{
				cellBackground = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the cell inner margins. The cell inner margins cannot be null. If cell inner margins are set to null then exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">The cell inner margins property cannot be null.</exception>
		public PdfFlowContentMargins InnerMargins
		{
			get 
			{
				return innerMargins;
			}
			set 
			{
				if (value == null)
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(221047));
				}

				innerMargins = value;
			}
		}

		/// <summary>
		/// Gets or sets the cell's rowspan. The rowspan value cannot be smaller then 1. If rowspan is less than 1 then exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The rowspan value cannot be smaller then 1.</exception>
		public uint RowSpan
		{
			get 
			{
				return rowSpan;
			}
			set 
			{

				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221299));
				}

				rowSpan = value;
			}
		}

		/// <summary>
		/// Gets or sets the cell's colspan. The colspan value cannot be smaller then 1. If colspan is less than 1 then exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The colspan value cannot be smaller then 1.</exception>
		public uint ColSpan
		{
			get 
			{ 
				return colSpan;
			}
			set 
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221360));
				}

				colSpan = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal align used for impact text alignment. By default near horizontal alignment is used.
		/// </summary>
		public PdfGraphicAlign HorizontalAlign
		{
			get 
			{ 
				return cellHorizontalAlign;
			}
			set 
			{
				cellHorizontalAlign = value;
				// Setting an alignment marks it as specified, so the cell value then overrides the
				// column value, even when it is Near.
				horizontalAlignSpecified = true;
			}
		}

		/// <summary>
		/// Gets or sets the vertical align used for impact text alignment. By default near vertical alignment is used.
		/// </summary>
		public PdfGraphicAlign VerticalAlign
		{
			get 
			{ 
				return cellVerticalAlign;
			}
			set 
			{
				cellVerticalAlign = value;
				verticalAlignSpecified = true;
			}
		}

		/// <summary>
		/// Determines whether cell horizontal align is specified.
		/// </summary>
		internal bool HorizontalAlignSpecified
		{
			get
			{
				return horizontalAlignSpecified;
			}
			set
			{
				horizontalAlignSpecified = value;
			}
		}

		/// <summary>
		/// Determines whether cell vertical align is specified.
		/// </summary>
		internal bool VerticalAlignSpecified
		{
			get
			{
				return verticalAlignSpecified;
			}
			set
			{
				verticalAlignSpecified = value;
			}
		}

		/// <summary>
		/// Gets or sets cell borders. Borders are used if specific border is null. If borders property is null then No border property of row, or column, or table is used.
		/// </summary>
		public PdfFlowContentBorders Borders
		{
			get 
			{
				return cellBorders;
			}
			set 
			{
				cellBorders = value;
				// Setting the borders, even to null, marks them as specified; a specified null
				// turns off the fallback to the table border.
				bordersSpecified = true;
			}
		}

		/// <summary>
		/// Determines whether cell borders are specified.
		/// </summary>
		internal bool BordersSpecified
		{
			get
			{
				return bordersSpecified;
			}
			set
			{
				bordersSpecified = value;
			}
		}		

		/// <summary>
		/// Determines whether cell max height is calculated. False by default. This calculation may slow performance.
		/// </summary>
		internal bool IsEmptySplitPart
		{
			get
			{
				return calculateMaxHeight;
			}
			set
			{
				calculateMaxHeight = value;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Inserts the outline object in place of cell.
		/// </summary>
		internal abstract PdfFlowTableCell CloneCell();

		/// <summary>
		/// Processes the outline object, if exists and optionally inserts the text at outline position.
		/// </summary>
		/// <returns>Outline created table cell.</returns>
		internal abstract PdfFlowTableCell CloneWithoutContent();

		/// <summary>
		/// Publishes maximal element height.
		/// </summary>
		/// <param name="contentWidth">Content width.</param>
		internal virtual double MeasureHeight(double contentWidth)
		{
			return cellHeight;
		}

		/// <summary>
		/// Detaches the content by width and height.
		/// </summary>
		/// <param name="contentWidth">The width for content loading.</param>
		/// <param name="contentHeight">The height for content loading.</param>
		internal abstract PdfFlowTableCell[] SplitCell(double contentWidth, double contentHeight);

		/// <summary>
		/// Draws the cell content excluding borders and backgrounds.
		/// </summary>
		internal virtual void Draw(PdfGraphics graphics, int columnIndex, double x, double y, double width, double height)
		{
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Draws the common background.
		/// </summary>
		internal void DrawBackground(PdfGraphics graphics, int columnIndex, double x, double y, double width, double height)
		{
			PdfBrush background = GetBackground(columnIndex);
			if (background != null)
			{
				graphics.DrawRectangle(background, x, y, width, height);
			}
		}

		/// <summary>
		/// Draws the cell borders.
		/// </summary>
		internal void DrawBorders(PdfGraphics graphics, PdfPen topPen, PdfPen rightPen, PdfPen bottomPen, PdfPen leftPen, double x, double y, double width, double height)
		{
			// When all four pens are the same object, one rectangle is drawn instead of four
			// lines.
			if (topPen != null && topPen == rightPen && rightPen == bottomPen && bottomPen == leftPen && leftPen == topPen)
			{
				graphics.DrawRectangle(topPen, x, y, width, height);
			}
			else
			{
				double topCorrection = 0;
				if (topPen != null)
				{
					graphics.DrawLine(topPen, x, y, x + width, y);
					// The side lines are lengthened by half of the top and bottom pen widths so
					// that the corners close.
					topCorrection = topPen.Width / 2.0;
				}
				
				double bottomCorrection = 0;
				if (bottomPen != null)
				{
					graphics.DrawLine(bottomPen, x + width, y + height, x, y + height); 
					bottomCorrection = bottomPen.Width / 2.0;
				}

				if (rightPen != null)
				{
					double twc = topCorrection;
					double bwc = bottomCorrection;

					// With a non-zero line cap the cap already extends the line end, so no extra
					// length is added.
					if (rightPen.LineCap != 0)
					{
						twc = 0;
						bwc = 0;
					}

					graphics.DrawLine(rightPen, x + width, y - twc, x + width, y + height + bwc);
				}

				if (leftPen != null)
				{
					double twc = topCorrection;
					double bwc = bottomCorrection;

					if (leftPen.LineCap != 0)
					{
						twc = 0;
						bwc = 0;
					}

					graphics.DrawLine(leftPen, x, y + height + bwc, x, y - twc);
				}
			}
		}

		/// <summary>
		/// Returns cell writer index.
		/// </summary>
		internal int GetColumnIndex()
		{
			return row.Table.GetCellColumnIndex(this);
		}

		/// <summary>
		/// Gets the top cell border.
		/// </summary>
		/// <returns>The top border.</returns>
		internal PdfPen GetTopBorder()
		{
			PdfPen topBorder = null;

			if (cellBorders != null && cellBorders.Top != null)
			{
				topBorder = cellBorders.Top;
			}
			else if ((cellBorders == null && bordersSpecified == false) || (cellBorders != null && cellBorders.Top == null && cellBorders.TopSpecified == false))
			{
				if (row != null && row.Table != null)
				{
					topBorder = row.Table.Border;
				}
			}

			return topBorder;
		}

		/// <summary>
		/// Gets the right cell border.
		/// </summary>
		/// <returns>The right border.</returns>
		internal PdfPen GetRightBorder()
		{
			PdfPen rightBorder = null;

			if (cellBorders != null && cellBorders.Right != null)
			{
				rightBorder = cellBorders.Right;
			}
			else if ((cellBorders == null && bordersSpecified == false) || (cellBorders != null && cellBorders.Right == null && cellBorders.RightSpecified == false))
			{
				if (row != null && row.Table != null)
				{
					rightBorder = row.Table.Border;
				}
			}

			return rightBorder;
		}

		/// <summary>
		/// Gets the bottom cell border.
		/// </summary>
		/// <returns>The bottom border.</returns>
		internal PdfPen GetBottomBorder()
		{
			PdfPen bottomBorder = null;

			if (cellBorders != null && cellBorders.Bottom != null)
			{
				bottomBorder = cellBorders.Bottom;
			}
			else if ((cellBorders == null && bordersSpecified == false) || (cellBorders != null && cellBorders.Bottom == null && cellBorders.BottomSpecified == false))
			{
				if (row != null && row.Table != null)
				{
					bottomBorder = row.Table.Border;
				}
			}

			return bottomBorder;
		}

		/// <summary>
		/// Gets the left cell border.
		/// </summary>
		/// <returns>The left border.</returns>
		internal PdfPen GetLeftBorder()
		{
			PdfPen leftBorder = null;

			if (cellBorders != null && cellBorders.Left != null)
			{
				leftBorder = cellBorders.Left;
			}
			else if ((cellBorders == null && bordersSpecified == false) || (cellBorders != null && cellBorders.Left == null && cellBorders.LeftSpecified == false))
			{
				if (row != null && row.Table != null)
				{
					leftBorder = row.Table.Border;
				}
			}

			return leftBorder;
		}

		/// <summary>
		/// Gets the background for given column index.
		/// </summary>
		internal PdfBrush GetBackground(int columnIndex)
		{
			PdfBrush background = cellBackground;

			// The fallback order is cell, then row, then column; the column lookup assumes the row
			// belongs to a table.
			if (background == null && row != null)
			{
				background = row.Background;

				if (background == null)
				{
					background = row.Table.Columns[columnIndex].Background;
				}
			}
			return background;
		}

		/// <summary>
		/// Gets the cell horizontal align.
		/// </summary>
		/// <param name="columnIndex">The cell column index.</param>
		/// <returns>The horizontal align.</returns>
		internal PdfGraphicAlign GetHorizontalAlign(int columnIndex)
		{
			PdfGraphicAlign horizontalAlign = PdfGraphicAlign.Near;

			// An unspecified alignment falls back to the column value, and to Near when there is
			// no row or table.
			if (horizontalAlignSpecified)
			{
				horizontalAlign = cellHorizontalAlign;
			}
			else if (row != null && row.Table != null)
			{
				horizontalAlign = row.Table.Columns[columnIndex].HorizontalAlign;
			}

			return horizontalAlign;
		}

		/// <summary>
		/// Gets the cell vertical align.
		/// </summary>
		/// <param name="columnIndex">The cell column index.</param>
		/// <returns>The vertical align.</returns>
		internal PdfGraphicAlign GetVerticalAlign(int columnIndex)
		{
			PdfGraphicAlign verticalAlign = PdfGraphicAlign.Near;

			if (verticalAlignSpecified)
			{
				verticalAlign = cellVerticalAlign;
			}
			else if (row != null && row.Table != null)
			{
				verticalAlign = row.Table.Columns[columnIndex].VerticalAlign;
			}

			return verticalAlign;
		}
		#endregion
	}
}
