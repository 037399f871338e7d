using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.FormattedContent;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents a text content that is presented within the Mivoza.Pdf document.
	/// </summary>
	public class PdfFlowTextContent : PdfFlowContent
	{
		#region Private Properties
		/// <summary>
		/// Gets the output formatted content.
		/// </summary>
		internal PdfFormattedContent FormattedContent
		{
			get
			{
				return formattedContent;
			}
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// The formatted content instance.
		/// </summary>
		private PdfFormattedContent formattedContent;

		/// <summary>
		/// Stores generated output status value.
		/// </summary>
		private int loadStatus;

		/// <summary>
		/// The current line.
		/// </summary>
		private int currentLine;
		#endregion
	
		#region Constructors
		/// <summary>
		/// Intializes new instance of the PdfFlowTextContent class.
		/// </summary>
		/// <param name="formattedContent">The formatted content to present.</param>
		public PdfFlowTextContent(PdfFormattedContent formattedContent)
		{
			this.formattedContent = formattedContent;
			currentLine = 0;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Enables the content width to be calculated enabling further height if required.
		/// </summary>
		/// <param name="contentWidth">The content width.</param>
		/// <returns>The calulated height of content for given width.</returns>
		internal override double MeasureHeight(double contentWidth)
		{
			// The height is recomputed only when the width differs from the last measured width,
			// so repeated calls with the same width return the cached value.
			if (widthForContentHeight != contentWidth)
			{
				widthForContentHeight = contentWidth;
                double usedHeight = 0;
                var rectangles = new PdfVisualRectangle[] {new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };
				ResetLayout();
				// A very large height lets the whole text fit in one pass, so the outer rectangle
				// height becomes the full measured height.
				LayoutContent(0, 0, contentWidth, 999999999, rectangles, ref usedHeight);
				// The line counter is reset so that the next real layout pass is treated as a
				// first pass again.
				currentLine = 0;
				contentHeight = rectangles[2].Height;
			}
			return contentHeight;
		}

		/// <summary>
		/// Detaches two streams that will fit or cannot fit in the available space.
		/// </summary>
		/// <param name="contentWidth">The content width.</param>
		/// <param name="availableHeight">The available height.</param>
		/// <returns>The array of PdfFlowContent instances.</returns>
		internal override PdfFlowContent[] SplitContent(double contentWidth, double availableHeight)
		{
			PdfFlowContent[] dataSource = new PdfFlowContent[2];
			double usedHeight = 0;
            var rectangles = new PdfVisualRectangle[] {new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };
			
			//resets any previous loading.
			ResetLayout();          

			//loads text content into available area.
			int generationResult = LayoutContent(0, 0, contentWidth, availableHeight, rectangles, ref usedHeight);

			//resets loading.
			currentLine = 0;

			// A status of 1 means everything fits, 0 means a part fits and the rest must go on,
			// and -1 means nothing fits here.
			if (generationResult == 1)
			{
				dataSource[0] = this;
				dataSource[1] = null;
			}
			else if (generationResult == 0)
			{
				// The split works on a copy, so the content held by this instance keeps its full
				// text.
				PdfFormattedContent workingContent = new PdfFormattedContent(formattedContent);

                // After the split the copy holds only the remaining text and the returned part
                // holds what fits in the inner box.
                PdfFormattedContent fittingContent = workingContent.SplitByBox(rectangles[0].Width, rectangles[0].Height, true);

				dataSource[0] = new PdfFlowTextContent(fittingContent);
				dataSource[1] = new PdfFlowTextContent(workingContent);
			}
			else
			{
				dataSource[0] = null;
				dataSource[1] = this;
			}

			return dataSource;
		}
		
		/// <summary>
		/// Deploys the function by resetting any counters, flags and variables that are used for content fitting.
		/// </summary>
		internal override void ResetLayout()
		{
			currentLine = 0;
		}

		/// <summary>
		/// Loads the content for given available rectangles.
		/// </summary>
		internal override int LayoutContent(double left, double top, double width, double height, PdfVisualRectangle[] rectangles, ref double usedHeight)
		{
			// The first call after a reset counts as 1, and only that call reserves the top outer
			// and inner margins.
			currentLine = currentLine + 1;
			usedHeight = 0;

			rectangles[2].Left = left;
			rectangles[2].Top = top;
			rectangles[2].Width = width;
			rectangles[2].Height = height;

			rectangles[1].Left = left + OuterMargins.Left;
			rectangles[1].Top = top + OuterMargins.Top;
			rectangles[1].Width = width;
			rectangles[1].Height = height;

			rectangles[0].Left = left + OuterMargins.Left + InnerMargins.Left;
			rectangles[0].Top = top + OuterMargins.Top + InnerMargins.Top;
			rectangles[0].Width = width;
			rectangles[0].Height = height;

			// The inner and middle rectangles start at the full width and are then narrowed by the
			// horizontal margins.
			double availableWidth = width - OuterMargins.Left - OuterMargins.Right;
			rectangles[1].Width = availableWidth;

			double availableHeight = height;

			// The text is wrapped to the inner width so that its height can be compared with the
			// space available.
			formattedContent.Wrap(availableWidth - InnerMargins.Left - InnerMargins.Right);

			rectangles[0].Width = availableWidth - InnerMargins.Left - InnerMargins.Right;
			
			double availableInnerHeight = availableHeight;
			double secondaryBottomMargin = 0;
			double bottomMargin = 0;

			if (currentLine == 1)
			{
				// For example, with a height of 500 and an outer top margin of 10, the middle
				// rectangle may take up to 490.
				availableHeight = height - OuterMargins.Top;
				bottomMargin = OuterMargins.Top;
				rectangles[1].Height = availableHeight;
				availableInnerHeight = availableHeight - InnerMargins.Top;
				rectangles[0].Height = availableInnerHeight;
				secondaryBottomMargin = InnerMargins.Top;
				usedHeight = OuterMargins.Top;
			}

			var fitHeight = formattedContent.Height;

			if (fitHeight <= availableInnerHeight)
			{
				loadStatus = 1;

				rectangles[0].Height = fitHeight;
				rectangles[1].Height = fitHeight + secondaryBottomMargin + InnerMargins.Bottom;

				// Adding the bottom margins must never push the rectangles past the height that
				// was offered.
				if (rectangles[1].Height > availableHeight)
				{
					rectangles[1].Height = availableHeight;
				}

				rectangles[2].Height = rectangles[1].Height + bottomMargin + OuterMargins.Bottom;

				if (rectangles[2].Height > height)
				{
					rectangles[2].Height = height;
				}

				usedHeight = usedHeight + OuterMargins.Bottom;
			}
			else
			{
                double fitContentHeight = 0;
				// This returns how many lines fit in the inner height; zero lines means that
				// nothing can be placed here.
				int fitLines = formattedContent.GetFittingRows(availableInnerHeight, out fitContentHeight);

				if (fitLines > 0)
				{
					rectangles[0].Height = fitContentHeight;
					rectangles[1].Height = availableInnerHeight + secondaryBottomMargin;
					loadStatus = 0;
				}
				else
				{
					loadStatus = -1;
					// Resetting the counter makes the next attempt reserve the top margins again.
					currentLine = 0;
				}
			}

			// Later passes carry no top margins, so all three rectangles start at the given top.
			if (currentLine > 1)
			{
				rectangles[0].Top = top;
				rectangles[1].Top = top;
				rectangles[2].Top = top;
			}

			usedHeight = usedHeight + rectangles[1].Height;

			return loadStatus;
		}

		/// <summary>
		/// This method is called during document formatting.
		/// </summary>
		internal override void DrawContent(PdfGraphics graphics, double x, double y, double width, double height, PdfVisualRectangle[] rectangles)
		{
			PdfFormattedContent workingContent = null;

			// The text is drawn only after a load that produced status 1 or 0; after status -1
			// nothing is drawn.
			if (loadStatus == 1)
			{
				workingContent = formattedContent;
			}
			else if (loadStatus == 0)
			{
				// For a partial fit, only the lines that fit in the inner box are split off and
				// drawn.
				workingContent = formattedContent.SplitByBox(rectangles[0].Width, rectangles[0].Height, true);
			}


			if (workingContent != null)
			{
				if (BackgroundColor != null)
				{
					PdfBrush background = null;

					PdfPatternColor pcolor = BackgroundColor as PdfPatternColor;

					if (pcolor != null)
					{
						background = new PdfPatternBrush(pcolor);
					}
					else
					{
						background = new PdfBrush(BackgroundColor);
					}

					// The background covers the middle rectangle, which lies inside the outer
					// margins.
					graphics.DrawRectangle(background, rectangles[1].Left, rectangles[1].Top, rectangles[1].Width, rectangles[1].Height);
				}
				graphics.DrawFormattedContent(workingContent, rectangles[0].Left, rectangles[0].Top);
			}

		}

		/// <summary>
		/// Returns a System.String that represents the current Mivoza.Pdf.FlowDocument.PdfFlowTextContent. 
		/// </summary>
		public override string ToString()
		{
			return formattedContent.ToString();
		}
		#endregion
	}
}
