/*
 * Lays out a grid of cells as flowing content, fitting whole or partial rows into the height
 * available on each page and splitting the table across passes. ResetLayout copies the user rows
 * into a working row list and builds a per-row byte grid of column slots (0 free, 1 covered by a
 * span, 2 where a span begins) plus a map from each spanning cell to its extent. Each
 * LayoutContent pass computes column widths and row heights, places rows from the row after the
 * last placed one, and may split the row that overflows along with any spans crossing the break.
 * DrawContent paints only the rows of the latest pass, so it must follow that pass and precede the
 * next. MeasureHeight and SplitContent both reset and run one pass to get their results.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;


namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents a paragraph that consists of rows of cells in a rectangular region.
	/// </summary>
	public class PdfFlowTableContent : PdfFlowContent
	{
		/// <summary>
		/// Column descriptions; every split part created by SplitContent receives this same array.
		/// </summary>
		private PdfFlowTableColumn[] _columns;

		/// <summary>
		/// Absolute width of each column, rewritten by ComputeColumnWidths on every layout pass.
		/// </summary>
		private double[] _columnWidth;

		/// <summary>
		/// Height of each working row; ResetLayout sizes it to Rows.Count and InsertRowHeight grows
		/// it by one whenever a row is split.
		/// </summary>
		private double[] _rowHeight;
		private PdfFlowTableRowCollection _rows;

		/// <summary>
		/// One byte array per working row with one entry per column: 0 is a slot holding an
		/// ordinary cell, 1 a slot covered by a span, 2 the slot where a span (or its continuation)
		/// begins.
		/// </summary>
		private List<byte[]> _spanCollection;

		/// <summary>
		/// Maps each spanning cell to its origin, extent and measured size; GetCell consults it
		/// before the byte grid.
		/// </summary>
		private Dictionary<PdfFlowTableCell, SpanInfo> _spanCollectionBeg;

		/// <summary>
		/// Working copy of the rows that layout edits by replacing rows with split parts and
		/// inserting continuation rows.
		/// </summary>
		private PdfFlowTableRowCollection _virtualRows;

	    private double _minRowHeight;

		/// <summary>
		/// Index of the last working row placed by the latest pass; -1 after a reset so the first
		/// pass starts at row 0.
		/// </summary>
		private int _firstValidRowIndex;

	    private PdfFlowTableCell _defaultCell;

		private PdfPen _border;

		/// <summary>
		/// Number of passes done since the last reset; a non-zero value marks a continuation page,
		/// where top margins are not applied again.
		/// </summary>
		private int _splittedCount;

		/// <summary>
		/// First working row of the current pass, so DrawContent knows where the latest pass began.
		/// </summary>
		private int _startRowIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableContent" /> class with undefinded number of columns.
		/// </summary>
		protected PdfFlowTableContent()
		{
			_rows = new PdfFlowTableRowCollection(this);
			_spanCollectionBeg = new Dictionary<PdfFlowTableCell, SpanInfo>();
			// A string cell with a margin of 1 serves as the template CreateCell copies from.
			_defaultCell = new PdfFlowTableStringCell();
			_defaultCell.InnerMargins = new PdfFlowContentMargins(1);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableContent" /> class.
		/// </summary>
		/// <param name="columnCount">The number of columns.</param>
		/// <exception cref="System.ArgumentException">For columnCount <= 0;</exception>
		public PdfFlowTableContent(int columnCount)
			: this()
		{
			if (columnCount <= 0) throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221731));
			_columns = new PdfFlowTableColumn[columnCount];
			for (int r = 0; r < columnCount; r++)
			{
				_columns[r] = new PdfFlowTableColumn();
				// Every column gets an equal percentage of the table width, for example 25 each
				// for 4 columns.
				_columns[r].Width = 100 / (double) columnCount;
				_columns[r].WidthIsRelativeToTable = true;
			}
			// Actual widths are only known once layout knows the available width.
			_columnWidth = new double[columnCount];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfFlowTableContent" /> class.
		/// </summary>
		/// <param name="columns">The descriptions of the table columns.</param>
		/// <exception cref="System.ArgumentNullException">
		/// For columns is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// For columns.Length <= 0.
		/// </exception>
		public PdfFlowTableContent(PdfFlowTableColumn[] columns)
			: this()
		{
			if (columns == null) throw new ArgumentNullException(XmlFileSite.SaveToolbox(221754));
			if (columns.Length <= 0) throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221769));
			for (int r = 0; r < columns.Length; r++)
			{
				// Each column is checked so layout never dereferences a null column.
				if (columns[r] == null) throw new ArgumentNullException(XmlFileSite.SaveToolbox(221798) + r + XmlFileSite.SaveToolbox(35741));
			}
			// The caller's array is kept by reference, so later changes to its elements affect
			// this table.
			_columns = columns;
			_columnWidth = new double[columns.Length];
		}

		/// <summary>
		/// Gets the descriptions of the table columns.
		/// </summary>
		public PdfFlowTableColumn[] Columns
		{
			get { return _columns; }
		}

		/// <summary>
		/// Returns the live array, so its values reflect the most recent layout pass.
		/// </summary>
		internal double[] ColumnWidth
		{
			get { return _columnWidth; }
		}

		/// <summary>
		/// Gets the collection of rows in the PdfFlowTable.
		/// </summary>	
		public PdfFlowTableRowCollection Rows
		{
			get { return _rows; }
		}

		/// <summary>
		/// Gets or sets the minimum height of the rows.
		/// </summary>	
		public double MinRowHeight
		{
			get { return _minRowHeight; }

			set
			{
				// Zero is accepted; only negative heights are rejected.
				if (value < 0)
				{
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221421));
				}
				_minRowHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the default cell properties.
		/// </summary>	
		public PdfFlowTableCell DefaultCell
		{
			get { return _defaultCell; }

			// Null is accepted here, but CreateCell then throws.
			set { _defaultCell = value; }
		}

		/// <summary>
		/// Gets or sets the border <see cref="PdfPen"/>.
		/// </summary>
		public PdfPen Border
		{
			get { return _border; }

			set { _border = value; }
		}

		/// <summary>
		/// Initializes a new <see cref="PdfFlowTableCell"/> with background, color, font, content, horizontal and vertical align  and margins from the <see cref="DefaultCell"/> property.
		/// </summary>
		/// <param name="cellContent">Content of the cell.</param>
		/// <returns>New <see cref="PdfFlowTableCell"/>.</returns>
		/// <exception cref="NullReferenceException">When <see cref="DefaultCell"/> is not set.</exception>
		public PdfFlowTableCell CreateCell(object cellContent)
		{
			// Without a template no cell type can be chosen.
			if (_defaultCell == null)
			{
                throw new NullReferenceException(XmlFileSite.SaveToolbox(221446));
			}

			PdfFlowTableCell result = null;

			// The template's runtime type picks the kind of cell created; any other cell type
			// falls through all branches and null is returned.
			PdfFlowTableStringCell stringCell = _defaultCell as PdfFlowTableStringCell;
			if (stringCell != null)
			{
				PdfFlowTableStringCell cell = new PdfFlowTableStringCell();
				cell.Background = stringCell.Background;
				cell.Color = stringCell.Color;
				cell.Content = stringCell.Content;
				cell.Font = stringCell.Font;
				cell.HorizontalAlign = stringCell.HorizontalAlign;
				cell.HorizontalAlignSpecified = stringCell.HorizontalAlignSpecified;
				cell.VerticalAlign = stringCell.VerticalAlign;
                cell.VerticalAlignSpecified = stringCell.VerticalAlignSpecified;
				// The margins are built as a new object from the template's, so changing them on
				// the new cell leaves DefaultCell untouched.
				cell.InnerMargins = new PdfFlowContentMargins(stringCell.InnerMargins);
				cell.Multiline = stringCell.Multiline;
				if (cellContent != null)
				{
					// Any non-null content is turned into text with ToString; null keeps the
					// template's text.
					cell.Content = cellContent.ToString();
				}

				result = cell;
			}
			else
			{
				PdfFlowTableImageCell imageCell = _defaultCell as PdfFlowTableImageCell;
				if (imageCell != null)
				{
					PdfFlowTableImageCell cell = new PdfFlowTableImageCell(imageCell);

					// Content that is not a PdfImage is ignored and the template's image is kept.
					PdfImage image = cellContent as PdfImage;
					if (image != null)
					{
						cell.Content = image;
					}

					result = cell;
				}
				else
				{
					PdfFlowTableFormXObjectCell formXObjectCell = _defaultCell as PdfFlowTableFormXObjectCell;
					if (formXObjectCell != null)
					{
						PdfFlowTableFormXObjectCell cell = new PdfFlowTableFormXObjectCell(formXObjectCell);

						// As with images, only a PdfFormXObject replaces the template's content.
						PdfFormXObject formXObject = cellContent as PdfFormXObject;
						if (formXObject != null)
						{
							cell.Content = formXObject;
						}

						result = cell;
					}
				}
			}
			return result;
		}

		internal override double MeasureHeight(double width)
		{
			// The result is cached per width; the same width returns the stored height without
			// another layout.
			if (widthForContentHeight != width)
			{
				widthForContentHeight = width;

				double usedHeight = 0;

				PdfVisualRectangle[] rectangles = new PdfVisualRectangle[] {new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle()};
				ResetLayout();
				// The very large height lets every row fit, so the pass returns 1 and the outer
				// rectangle includes all margins.
				LayoutContent(0, 0, width, 999999999, rectangles, ref usedHeight);

				contentHeight = rectangles[2].Height;
			}
			return contentHeight;
		}

		internal override PdfFlowContent[] SplitContent(double width, double height)
		{
			PdfFlowContent[] result = new PdfFlowContent[2];

			double usedHeight = 0;
			PdfVisualRectangle[] rectangles = new PdfVisualRectangle[] {new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle()};
			ResetLayout();
			// -1 means not even one row fitted, 0 means some rows fitted and more remain, 1 means
			// the whole table fitted.
			int loadResult = LayoutContent(0, 0, width, height, rectangles, ref usedHeight);

			if (loadResult == -1)
			{
				result[0] = null;
				result[1] = this;
			}
			else if (loadResult == 0)
			{
				// The first part takes working rows 0 through the last placed one, including the
				// first half of a split row; it shares the columns, default cell, background color
				// and border.
				PdfFlowTableContent firstPart = new PdfFlowTableContent(_columns);
				firstPart.DefaultCell = _defaultCell;
				firstPart.BackgroundColor = BackgroundColor;
			    firstPart.Border = _border;
				for (int r = 0; r <= _firstValidRowIndex; r++)
				{
					firstPart.Rows.Add(_virtualRows[r].CloneCells());
				}

				PdfFlowTableContent secondPart = new PdfFlowTableContent(_columns);
				secondPart.DefaultCell = _defaultCell;
				secondPart.BackgroundColor = BackgroundColor;
			    secondPart.Border = _border;
				// The second part starts with the row after the last placed one, which after a row
				// split is the second half of that row.
				for (int t = _firstValidRowIndex + 1; t < _virtualRows.Count; t++)
				{
					secondPart.Rows.Add(_virtualRows[t].CloneCells());
				}

				result[0] = firstPart;
				result[1] = secondPart;
			}
			else
			{
				result[0] = this;
				result[1] = null;
			}

			return result;
		}

		/// <summary>
		/// Resets all paging state and rebuilds the span grid from the rows the user set. This must
		/// run before each LayoutContent pass that starts from the top.
		/// </summary>
		internal override void ResetLayout()
		{
			_splittedCount = 0;
			_startRowIndex = 0;
			_firstValidRowIndex = -1;

			// Heights start at each row's MinHeight and only grow during ComputeRowHeights.
			_rowHeight = new double[_rows.Count];
			for (int r = 0; r < _rowHeight.Length; r++)
			{
				_rowHeight[r] = _rows[r].MinHeight;
			}

			_virtualRows = new PdfFlowTableRowCollection(this);
			for (int t = 0; t < _rows.Count; t++)
			{
				_virtualRows.Add(_rows[t]);
			}

			BuildSpanMap();
		}

		internal override int LayoutContent(double x, double y, double availableWidth, double availableHeight, PdfVisualRectangle[] bounds, ref double consumedHeight)
		{
			// Continues with the row after the last one placed; after a reset this is row 0.
			_startRowIndex = _firstValidRowIndex + 1;
			double realWidth = availableWidth - (OuterMargins.Left + OuterMargins.Right);
			double left = realWidth - (InnerMargins.Left + InnerMargins.Right);
			// Width left after outer and inner horizontal margins, split among the columns.
			double tableWidth = ComputeColumnWidths(left);
			ComputeRowHeights(availableHeight);
			double top = OuterMargins.Top + InnerMargins.Top;
			if (_splittedCount > 0)
			{
				// A continuation page begins directly at the top, without the table's top margins.
				top = 0;
			}

			int e = 0;
			double height = 0;
			e = _startRowIndex;
			for (; e < _virtualRows.Count; e++)
			{
				height = _rowHeight[e];
				// Example: with a top margin of 5, available height 100 and rows of 40, the
				// running top goes 5, 45, 85, and the third row (85 + 40 > 100) overflows with 15
				// left.
				if (top + height > availableHeight)
				{
					bool splitted = false;
					double rem = availableHeight - top;
					// A split is tried only when the space left exceeds the row's minimum height.
					if (rem > _virtualRows[e].MinHeight)
					{
						PdfFlowTableRow[] splittedParts = SplitRow(_virtualRows[e], rem);
						if (splittedParts[0] != null)
						{
							// The first half takes exactly the remaining space; the grid row is
							// duplicated and a zero height is inserted for the second half, which
							// the next pass measures again.
							_rowHeight[e] = rem;
							DuplicateSpanRow(e);
							InsertRowHeight(e + 1, 0);

							_virtualRows[e] = splittedParts[0];
							_virtualRows.Insert(e + 1, splittedParts[1]);
							top = availableHeight;
							splitted = true;
							// Advancing e makes e - 1 point to the first half, which is the last
							// row placed on this page.
							e++;
						}
					}

					// Spans crossing the break are cut at row e - 1 so that both pages hold a part
					// of them.
					SplitSpannedCells(e - 1, splitted);
					break;
				}

				top += height;
			}

			// e equals _startRowIndex only when even the first remaining row did not fit.
			if (e == _startRowIndex)
			{
				// This also happens when no rows remain, including an empty table.
				return -1;
			}

			bounds[0].Left = x + OuterMargins.Left + InnerMargins.Left;
			bounds[0].Top = y;
			bounds[0].Width = tableWidth;
			// bounds[0] is the area inside the inner margins, bounds[1] adds the inner horizontal
			// margins, bounds[2] adds the outer ones; all start with the full used height.
			bounds[0].Height = top;
			if (_splittedCount == 0)
			{
				// On the first page the running top includes the top margins, so the top edges
				// move down and the heights shrink by the same amount.
				bounds[0].Top += OuterMargins.Top + InnerMargins.Top;
				bounds[0].Height -= OuterMargins.Top + InnerMargins.Top;
			}

			bounds[1].Left = x + OuterMargins.Left;
			bounds[1].Top = y;
			bounds[1].Width = tableWidth + InnerMargins.Left + InnerMargins.Right;
			bounds[1].Height = top;
			if (_splittedCount == 0)
			{
				bounds[1].Top += OuterMargins.Top;
				bounds[1].Height -= OuterMargins.Top;
			}

			bounds[2].Left = x;
			bounds[2].Top = y;
			bounds[2].Width = tableWidth + InnerMargins.Left + InnerMargins.Right + OuterMargins.Left + OuterMargins.Right;
			bounds[2].Height = top;
			// A partial pass reports only the height used by rows and top margins; bottom margins
			// are added only on the final pass.
			consumedHeight = top;

			_splittedCount++;
			_firstValidRowIndex = e - 1;
			if (e < _virtualRows.Count)
			{
				// Rows remain for a later pass.
				return 0;
			}

			// The last pass adds the bottom margins, clamped so the rectangles never exceed the
			// available height.
			bounds[1].Height += InnerMargins.Bottom;
			if (bounds[1].Height > availableHeight)
			{
				bounds[1].Height = availableHeight;
			}

			bounds[2].Height += InnerMargins.Bottom + OuterMargins.Bottom;
			if (bounds[2].Height > availableHeight)
			{
				bounds[2].Height = availableHeight;
			}

			consumedHeight = bounds[2].Height;
			return 1;
		}

		/// <summary>
		/// Must be called after the LayoutContent pass it draws and before the next one, since that
		/// pass's row range and heights are overwritten.
		/// </summary>
		internal override void DrawContent(PdfGraphics graphics, double x, double y, double width, double height, PdfVisualRectangle[] bounds)
		{
			PdfFlowTableCell cell = null;

			int r, t;

			double xpos;
			double yPos = bounds[0].Top;
			double rh = 0;
            double ww;
			// Draws only the rows placed by the most recent LayoutContent pass.
			for (r = _startRowIndex; r <= _firstValidRowIndex; r++)
			{
				xpos = bounds[0].Left;
                rh = _rowHeight[r];
				for (t = 0; t < _columns.Length; t++)
				{
                    // GetCell returns null for slots covered by a span, so those are skipped,
                    // while the span's origin cell is drawn once with the span's full width and
                    // height.
                    cell = GetCell(r, t);
					if (cell != null)
					{
					    ww = _columnWidth[t];
					    double crh = rh;
						if (_spanCollectionBeg.ContainsKey(cell))
						{
							SpanInfo spanInfo = _spanCollectionBeg[cell];
							ww = spanInfo._width;
							crh = spanInfo._height;
						}

						cell.Draw(graphics, t, xpos, yPos, ww, crh);
					}

					// The x position always advances by one column, so a span's width is crossed
					// one column at a time.
					xpos += _columnWidth[t];
				}
				yPos += rh;
			}
		}

		/// <summary>
		/// Builds the span grid and map from the user rows. Ordinary cells mark nothing, so each of
		/// them takes the next slot still at 0 or 2.
		/// </summary>
		private void BuildSpanMap()
		{
			_spanCollectionBeg.Clear();
			_spanCollection = new List<byte[]>();
			int r = 0;
			for (; r < _rows.Count; r++)
			{
				_spanCollection.Add(new byte[_columns.Length]);
			}

	        int t, i, o, p, n, rowEnd, colEnd;
		    PdfFlowTableRow row;
		    PdfFlowTableCell cell;
		    
		    bool failed = false;

			r = 0;
			for (; r < _rows.Count; r++)
			{
				row = _rows[r];
				for (t = 0; t < row.Cells.Count; t++)
				{
					cell = row.Cells[t];

					if (cell.ColSpan > 1 || cell.RowSpan > 1)
					{
						colEnd = -1;
						n = -1;
						// The cell's position t in its row is turned into a grid column by
						// counting slots not covered from above; colEnd receives the column of the
						// t-th such slot. Example: with columns 0 and 1 covered by a span from the
						// previous row, the first cell of this row goes to column 2.
						for (i = 0; i < _columns.Length; i++)
						{
							if (_spanCollection[r][i] != 1)
							{
								n++;
								if (n == t)
								{
									colEnd = i;
									break;
								}
							}
						}

						// A cell with no slot left in its row keeps colEnd at -1 and gets no span.
						if (colEnd >= 0)
						{
						    // Spans are clipped at the last row and column, so a RowSpan of 5 on
						    // the second-to-last row covers 2 rows.
						    rowEnd = Math.Min(_rows.Count, r + (int) cell.RowSpan);
						    int subEnd = Math.Min(_columns.Length, colEnd + (int) cell.ColSpan);

						    p = r;
	                        for (; p < rowEnd && !failed; p++)
	                        {
	                            o = colEnd;
	                            for (; o < subEnd && !failed; o++)
							    {
							        // Any slot already covered or starting another span makes the
							        // whole span be dropped; the cell is then handled as an
							        // ordinary cell.
							        failed = _spanCollection[p][o] != 0;
							    }
						    }

						    if (!failed)
						    {
						        p = r;
						        for (; p < rowEnd; p++)
						        {
						            o = colEnd;
						            for (; o < subEnd; o++)
						            {
						                _spanCollection[p][o] = 1;
						            }
						        }

						        // The origin slot is marked 2 after the covering loop so it counts
						        // as a cell slot in GetCell and GetCellColumnIndex.
						        _spanCollection[r][colEnd] = 2;
							    SpanInfo spanInfo = new SpanInfo();
							    spanInfo._cell = cell;
							    spanInfo._row = r;
							    spanInfo._column = colEnd;
							    spanInfo._rowCount = rowEnd - r;
							    spanInfo._columnCount = subEnd - colEnd;
							    _spanCollectionBeg[cell] = spanInfo;
						    }
						    else
						    {
						        // The flag is cleared so the next spanning cell gets its own
						        // check.
						        failed = false;
						    }
						}
					}
				}
			}
		}

		private double ComputeColumnWidths(double availableWidth)
		{
			double componentWidth = 0;
			int k;
			// Fixed-width columns are summed first, since relative columns share only what they
			// leave over.
			for (k = 0; k < _columns.Length; k++)
			{
				if (!_columns[k].WidthIsRelativeToTable)
				{
					_columnWidth[k] = _columns[k].Width;
					componentWidth += _columnWidth[k];
				}
			}
			if (componentWidth > availableWidth) throw new ConfigStack(XmlFileSite.SaveToolbox(221555));

			double tableWidth = componentWidth;
			for (int r = 0; r < _columns.Length; r++)
			{
				if (_columns[r].WidthIsRelativeToTable)
				{
					// Relative widths are percentages of the remaining width. Example: available
					// 500 and one fixed column of 100 give two 50% columns of 200 each.
					_columnWidth[r] = (availableWidth - componentWidth) * _columns[r].Width / 100.0;
					tableWidth += _columnWidth[r];
				}
			}
			// The 0.1 tolerance absorbs rounding; percentages adding up to more than 100 overflow
			// the width and throw.
			if (tableWidth - availableWidth > 0.1) throw new ConfigStack(XmlFileSite.SaveToolbox(221555));
			return tableWidth;
		}

		private void ComputeRowHeights(double availableHeight)
		{
			int r, t, o, i;
			double height, cheight, width;
			SpanInfo spanInfo = null;
			r = _startRowIndex;
			// Heights of rows from earlier passes are kept, so rows already drawn do not change.
			for (; r < _virtualRows.Count; r++)
			{
				_rowHeight[r] = _virtualRows[r].MinHeight;
			}

			r = _startRowIndex;
            PdfFlowTableCell cell;
			for (; r < _virtualRows.Count; r++)
			{
				height = _rowHeight[r];
				cheight = 0;
				for (t = 0; t < _columns.Length; t++)
				{
					cell = GetCell(r, t);
					if (cell != null)
					{
						width = 0;
						// An ordinary cell is measured at the width of the columns its ColSpan
						// covers, clipped at the last column.
						o = Math.Min(t + (int) cell.ColSpan, _columns.Length);
						i = t;
						for (; i < o; i++)
						{
							width += _columnWidth[i];
						}

						cheight = cell.MeasureHeight(width);
						if (_spanCollectionBeg.ContainsKey(cell))
						{
							spanInfo = _spanCollectionBeg[cell];
							spanInfo._width = width;
							spanInfo._height = 0;
							// The span's height starts as the current heights of the rows it
							// covers; later rows still hold their minimum height at this point.
							o = Math.Min(r + (int) cell.RowSpan, _virtualRows.Count);
							i = r;
							for (; i < o; i++)
							{
								spanInfo._height += _rowHeight[i];
							}

							if (spanInfo._height < cheight)
							{
								spanInfo._height = cheight;
							}
							// A spanning cell does not raise its first row; its extra height is
							// handed out in the second loop.
							cheight = 0;
						}
					}

					if (cheight > height)
					{
						height = cheight;
					}
				}

				if (height > _rowHeight[r])
				{
					_rowHeight[r] = height;
				}
			}

		    double theight = 0;
			// Each span gets the larger of its own needed height and its rows' total; when the
			// span is taller, the difference goes to its last row. Example: rows of 20 and 20 with
			// a span needing 60 make the last row 40.
			foreach (KeyValuePair<PdfFlowTableCell, SpanInfo> spanInfoPair in _spanCollectionBeg)
			{
				spanInfo = spanInfoPair.Value;
				theight = 0;
				r = spanInfo._row;
				for (; r < spanInfo._row + spanInfo._rowCount; r++)
				{
					theight += _rowHeight[r];
				}

				if (spanInfo._height < theight)
				{
					spanInfo._height = theight;
				}
				else
				{
					_rowHeight[spanInfo._row + spanInfo._rowCount - 1] += spanInfo._height - theight;
				}
			}
		}

		private void InsertRowHeight(int index, double height)
		{
			// Example: heights [10, 20, 30] with index 1 and height 0 become [10, 0, 20, 30].
			double[] destinationHeight = new double[_rowHeight.Length + 1];
			Array.Copy(_rowHeight, 0, destinationHeight, 0, index);
			Array.Copy(_rowHeight, index, destinationHeight, index + 1, _rowHeight.Length - index);
			destinationHeight[index] = height;
			_rowHeight = destinationHeight;
		}

		/// <summary>
		/// The second half of a split row gets the same slot pattern as the first, so cells covered
		/// from above stay covered.
		/// </summary>
		private void DuplicateSpanRow(int rowIndex)
		{
			byte[] rowCopy = new byte[_columns.Length];
			Array.Copy(_spanCollection[rowIndex], rowCopy, rowCopy.Length);
			_spanCollection.Insert(rowIndex + 1, rowCopy);
		}

        private void MarkSpanStarts(int rowIndex)
        {
            // In the row after rowIndex, turns the first 1 of each run of covered slots into 2
            // unless the run already starts with 2, so each span's continuation gets an origin
            // slot. Example: [0, 1, 1, 0, 1] becomes [0, 2, 1, 0, 2].
            byte[] controler = _spanCollection[rowIndex + 1];
            bool include = true;
            for (int r = 0; r < controler.Length; r++)
            {
                if (controler[r] == 2)
                {
                    include = false;
                }
                if (controler[r] == 1)
                {
                    if (include)
                    {
                        controler[r] = 2;
                        include = false;
                    }
                }
                if (controler[r] == 0)
                {
                    include = true;
                }
            }
        }

		private void SplitSpannedCells(int rowIndex, bool rowSplitted)
		{
            int r, t, i;

			// Spans covering rowIndex and reaching beyond it, or ending on it when that row was
			// split, are cut in two; the others are kept.
			Dictionary<PdfFlowTableCell, SpanInfo> remainingSpans = new Dictionary<PdfFlowTableCell, SpanInfo>();
			List<SpanInfo> splitSpans = new List<SpanInfo>();
			SpanInfo spanInfo;
			foreach (KeyValuePair<PdfFlowTableCell, SpanInfo> spanInfoPair in _spanCollectionBeg)
			{
				spanInfo = spanInfoPair.Value;
				if (spanInfo._row <= rowIndex && rowIndex < spanInfo._row + spanInfo._rowCount)
				{
					if (rowIndex == spanInfo._row + spanInfo._rowCount - 1 && !rowSplitted)
					{
						remainingSpans[spanInfoPair.Key] = spanInfoPair.Value;
					}
					else
					{
						splitSpans.Add(spanInfo);
					}
				}
				else
				{
					if (spanInfo._row > rowIndex)
					{
						if (rowSplitted)
						{
							// A split row inserted a working row, so spans starting below the
							// break move down by one.
							spanInfo._row++;
						}
					}

					remainingSpans[spanInfoPair.Key] = spanInfoPair.Value;
				}
			}
			_spanCollectionBeg = remainingSpans;

			// Split spans are handled left to right, so that the r-th of them matches the r-th
			// slot marked 2 in the next row.
			splitSpans.Sort(new SpanInfoComparer());
			for (r = 0; r < splitSpans.Count; r++)
			{
				spanInfo = splitSpans[r];
				if (spanInfo._row <= rowIndex && rowIndex < spanInfo._row + spanInfo._rowCount)
				{
					double subHeight = 0;
					// Height of the span's part on this page: the heights of its rows up to and
					// including rowIndex.
					for (t = spanInfo._row; t <= rowIndex; t++)
					{
						subHeight += _rowHeight[t];
					}

					PdfFlowTableCell[] newSpanInfoCells = spanInfo._cell.SplitCell(spanInfo._width, subHeight);
					if (newSpanInfoCells[0] == null)
					{
						// When the content does not fit at all, an empty copy keeps the first part
						// of the span on this page.
						newSpanInfoCells[0] = spanInfo._cell.CloneWithoutContent();
					}

					SpanInfo newSpanInfo1 = new SpanInfo();
					newSpanInfo1._cell = newSpanInfoCells[0];
					newSpanInfo1._row = spanInfo._row;
					newSpanInfo1._column = spanInfo._column;
					// The first part covers the span's rows up to rowIndex; the second covers the
					// rest, one row more when the break row was split in two.
					newSpanInfo1._rowCount = rowIndex - spanInfo._row + 1;
					newSpanInfo1._columnCount = spanInfo._columnCount;
					newSpanInfo1._width = spanInfo._width;
					newSpanInfo1._height = subHeight;
					// RowSpan and ColSpan are set to match the new extents, so a later rebuild of
					// the grid from these cells finds the same spans.
					newSpanInfo1._cell.ColSpan = (uint) newSpanInfo1._columnCount;
					newSpanInfo1._cell.RowSpan = (uint) newSpanInfo1._rowCount;

					SpanInfo newSpanInfo2 = new SpanInfo();
					newSpanInfo2._cell = newSpanInfoCells[1];
					newSpanInfo2._row = rowIndex + 1;
					newSpanInfo2._column = spanInfo._column;
					newSpanInfo2._rowCount = spanInfo._rowCount - newSpanInfo1._rowCount;
					if (rowSplitted)
					{
						newSpanInfo2._rowCount++;
					}
					newSpanInfo2._columnCount = spanInfo._columnCount;
					newSpanInfo2._width = spanInfo._width;
					newSpanInfo2._height = spanInfo._height - subHeight;
					newSpanInfo2._cell.ColSpan = (uint) newSpanInfo2._columnCount;
					newSpanInfo2._cell.RowSpan = (uint) newSpanInfo2._rowCount;

					_spanCollectionBeg[newSpanInfoCells[0]] = newSpanInfo1;
					_spanCollectionBeg[newSpanInfoCells[1]] = newSpanInfo2;

                    MarkSpanStarts(rowIndex);

                    byte[] controler = _spanCollection[rowIndex + 1];

					int i1 = -1;
					int i2 = 0;
					// i1 counts cell slots (0 or 2) to find the position in the next row's cells;
					// i2 counts only slots marked 2. The continuation is inserted at the position
					// of the r-th such slot, padding with nulls when the row has fewer cells.
					for (t = 0; t < controler.Length; t++)
					{
						if (controler[t] == 2)
						{
							i1++;
							i2++;
							if (r == i2 - 1)
							{
								while (i1 > _virtualRows[rowIndex + 1].Cells.Count)
								{
									_virtualRows[rowIndex + 1].Cells.Add(null);
								}

								_virtualRows[rowIndex + 1].Cells.Insert(i1, newSpanInfo2._cell);
							}
						}
						if (controler[t] == 0)
						{
							i1++;
						}
					}

					// The origin row holds the original span cell; on rowIndex it is replaced in
					// place, otherwise the origin row is replaced by a copy holding the first
					// part, leaving the row object that was there unchanged.
					if (spanInfo._row == rowIndex)
					{
						i = _virtualRows[rowIndex].Cells.IndexOf(spanInfo._cell);
						_virtualRows[rowIndex].Cells[i] = newSpanInfoCells[0];
					}
					else
					{
						PdfFlowTableRow subRow = _virtualRows[spanInfo._row].CloneCells();
						int _2i = _virtualRows[spanInfo._row].Cells.IndexOf(spanInfo._cell);
						_virtualRows[spanInfo._row] = subRow;
						subRow.Cells[_2i] = newSpanInfoCells[0];
					}
				}
			}
		}

		private PdfFlowTableCell GetCell(int row, int column)
		{
			PdfFlowTableCell result = null;
			int a;
            int t;
			// A slot inside a span yields the span cell only at its origin and null elsewhere;
			// each lookup scans all spans.
			foreach (KeyValuePair<PdfFlowTableCell, SpanInfo> pair in _spanCollectionBeg)
			{
				SpanInfo spanInfo = pair.Value;
				if (row >= spanInfo._row && row < spanInfo._row + spanInfo._rowCount && column >= spanInfo._column && column < spanInfo._column + spanInfo._columnCount)
				{
					if (row == spanInfo._row && column == spanInfo._column)
					{
						return pair.Key;
					}
					return null;
				}
			}

			if (row < _virtualRows.Count && column < _columns.Length)
			{
				a = -1;
				// Otherwise the column is turned into a cell position by counting uncovered slots
				// up to it. Example: slots [2, 1, 0] put column 2 at position 1.
				for (t = 0; t <= column; t++)
				{
					if (_spanCollection[row][t] != 1)
					{
						a++;
					}
				}
				// Positions past the row's cells return null.
				if (a >= 0 && a < _virtualRows[row].Cells.Count)
				{
					result = _virtualRows[row].Cells[a];
				}
			}

			return result;
		}

		internal int GetCellColumnIndex(PdfFlowTableCell cell)
		{
			int ni = -1;
			// cell.Row must be one of the working rows, since its index selects the grid row.
			int i = _virtualRows.IndexOf(cell.Row);
			int j = cell.Row.Cells.IndexOf(cell);
			// Counts cell slots (0 or 2) until the count reaches the cell's position j in its row;
			// the result is j when enough slots exist and -1 otherwise.
			for (int r = 0; r < _columns.Length; r++)
			{
				if (_spanCollection[i][r] == 2 || _spanCollection[i][r] == 0)
				{
					ni++;
				}
			    if (ni != j)
			    {
			        continue;
			    }
			    break;
			}

			if (ni != j)
			{
                ni = -1;
			}

			return ni;
		}

		internal PdfFlowTableRow[] SplitRow(PdfFlowTableRow row, double height)
		{
			PdfFlowTableRow newFirstRow = new PdfFlowTableRow();
			PdfFlowTableRow newSecondRow = new PdfFlowTableRow();
			newFirstRow.Background = newSecondRow.Background = row.Background;

			// The row must be one of the working rows, since its index drives GetCell.
			int i = row.Table._virtualRows.IndexOf(row);
			bool splitted = false;
			PdfFlowTableCell[] cells = null;
			int r;
		    PdfFlowTableCell cell;
			for (r = 0; r < _columns.Length; r++)
			{
                cell = GetCell(i, r);
				if (cell != null)
				{
					SpanInfo spanInfo = null;
					double width = _columnWidth[r];
					if (_spanCollectionBeg.ContainsKey(cell))
					{
						spanInfo = _spanCollectionBeg[cell];
						width = spanInfo._width;
					}

					int cindex = _virtualRows[i].Cells.IndexOf(cell);
					// Only ordinary cells are split here; a spanning cell's origin stays whole in
					// the first half and gets no entry in the second, since SplitSpannedCells
					// handles spans.
					if (row.Cells[cindex] != null && spanInfo == null)
					{
						cells = row.Cells[cindex].SplitCell(width, height);
					}
					else
					{
                        cells = new PdfFlowTableCell[2];
					}

					if (cells[0] != null)
					{
						// The row counts as split only if some ordinary cell left real content in
						// its first part.
						splitted = splitted || !cells[0].IsEmptySplitPart;
					}

					if (spanInfo != null)
					{
						cells[0] = spanInfo._cell;
					}

					newFirstRow.Cells.Add(cells[0]);
					if (spanInfo == null)
					{
						newSecondRow.Cells.Add(cells[1]);
					}
				}
			}

			PdfFlowTableRow[] result = new PdfFlowTableRow[2];
			if (splitted)
			{
				result[0] = newFirstRow;
				result[1] = newSecondRow;
			}
			else
			{
				result[0] = null;
				result[1] = row;
                // Nothing moved, so the whole row goes to the next page and each cell's Row is
                // pointed back to it.
                for (r = 0; r < row.Cells.Count; r++)
				{
                    if (row.Cells[r] != null)
					{
                        row.Cells[r].Row = row;
					}
				}
			}
			return result;
		}

		#region Nested type: SpanInfo

		/// <summary>
		/// Position and size of one span: origin row and column, rows and columns covered, and the
		/// width and height ComputeRowHeights measured for it.
		/// </summary>
		private class SpanInfo
		{
            internal PdfFlowTableCell _cell;
            internal int _column;
            internal int _columnCount;
            internal double _height;
            internal int _row;
            internal int _rowCount;
            internal double _width;
        }

		#endregion

		#region Nested type: SpanInfoComparer

		/// <summary>
		/// Orders spans by origin column only; spans in the same column compare equal.
		/// </summary>
		private class SpanInfoComparer : IComparer<SpanInfo>
		{
            public int Compare(SpanInfo x, SpanInfo y)
			{
				if (x._column < y._column)
				{
					return -1;
				}
				if (x._column > y._column)
				{
					return 1;
				}
                return 0;
			}
		}

		#endregion
	}
}
