using System;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents an image content that is presented within the Mivoza.Pdf file.
	/// </summary>
	public class PdfFlowImageContent : PdfFlowContent
	{
		#region Private Fields
		/// <summary>
		/// Stores the image.
		/// </summary>
		private PdfImage image;

		/// <summary>
		/// Stores generated output status value.
		/// </summary>
		private int loadStatus;

		/// <summary>
		/// The current line.
		/// </summary>
		private int currentLine;

		/// <summary>
		/// If true, size is relative to available rectangle.
		/// </summary>
		private bool sizeIsRelative;

		/// <summary>
		/// Stores the image width.
		/// </summary>
		private double imageWidth;

		/// <summary>
		/// Stores the image height.
		/// </summary>
		private double imageHeight;

		/// <summary>
		/// The horizontal align.
		/// </summary>
		private PdfGraphicAlign horizontalAlign;

		/// <summary>
		/// The vertical align.
		/// </summary>
		private PdfGraphicAlign verticalAlign;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes new instance of the PdfFlowImageContent class.
		/// </summary>
		/// <param name="image">The image to present.</param>
		/// <exception cref="System.ArgumentNullException">The image parameter cannot be null.</exception>
		public PdfFlowImageContent(PdfImage image)
			:this(image, 0, 0)
		{
		}
		
		/// <summary>
		/// Initializes new instance of the PdfFlowImageContent class.
		/// </summary>
		/// <param name="image">The image to present.</param>
		/// <exception cref="System.ArgumentNullException">The image parameter cannot be null.</exception>
		/// <param name="imageWidth">The required image width.</param>
		/// <param name="imageHeight">The required image height.</param>
		public PdfFlowImageContent(PdfImage image, double imageWidth, double imageHeight)
		{
			// A null image is rejected here because every layout pass reads the image size.
			if (image == null)
			{
				throw new ArgumentNullException(XmlFileSite.SaveToolbox(221288));
			}
			else
			{
				this.image = image;
				this.imageWidth = imageWidth;
				this.imageHeight = imageHeight;
				currentLine = 0;
				sizeIsRelative = false;
				horizontalAlign = PdfGraphicAlign.Near;
				verticalAlign = PdfGraphicAlign.Near;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the value that determines whether image size is relative to available area. Default value is false.
		/// </summary>
		public bool SizeIsRelativeToAvailableSpace
		{
			get
			{
				return sizeIsRelative;
			}
			set
			{
				sizeIsRelative = value;
			}
		}

		/// <summary>
		/// Gets or sets the image width. The image width cannot be negative otherwise exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The image width cannot be negative.</exception>
		public double ImageWidth
		{
			get
			{
				return imageWidth;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221264));
				}

				imageWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the image height. The image height cannot be negative otherwise exception is thrown.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The image height cannot be negative.</exception>
		public double ImageHeight
		{
			get
			{
				return imageHeight;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(221275));
				}

				imageHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of image. By default near horizontal align is used.
		/// </summary>
		public PdfGraphicAlign HorizontalAlign
		{
			get
			{
				return horizontalAlign;
			}
			set
			{
				horizontalAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of image. By default near vertical align is used.
		/// </summary>
		public PdfGraphicAlign VerticalAlign
		{
			get
			{
				return verticalAlign;
			}
			set
			{
				verticalAlign = value;
			}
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
			// The height is recomputed only when the width changes from the last measured width.
			if (widthForContentHeight != contentWidth)
			{
				widthForContentHeight = contentWidth;
				double usedHeight = 0;
                var rectangles = new PdfVisualRectangle[] { new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };
				ResetLayout();
				// A very large height makes the measured height depend only on the width and the
				// margins.
				LayoutContent(0, 0, contentWidth, 999999999, rectangles, ref usedHeight);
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
            var rectangles = new PdfVisualRectangle[] { new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };

			//resets any previous loading.
			ResetLayout();

			//loads image content into available area.
			int generationResult = LayoutContent(0, 0, contentWidth, availableHeight, rectangles, ref usedHeight);

			//resets loading.
			currentLine = 0;

			// Images are never split, so anything short of a full fit moves the whole image to the
			// next area.
			if (generationResult == 1)
			{
				dataSource[0] = this;
				dataSource[1] = null;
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
			PdfPoint firstPoint = new PdfPoint();

			PdfSize firstSize = new PdfSize();

			PdfPoint innerPoint = new PdfPoint();

			PdfSize innerSize = new PdfSize();

			usedHeight = 0;

			currentLine = currentLine + 1;

			// The ratio is width divided by height; an image with a height of zero would make it
			// infinite.
			double ratio = (image.Width * 1.0) / image.Height;

			if (imageWidth == 0 && imageHeight == 0)
			{
				// All eight margins are subtracted before the image is fitted into the remaining
				// box.
				double workWidth = width - InnerMargins.Left - InnerMargins.Right - OuterMargins.Left - OuterMargins.Right;

				double workHeight = height - InnerMargins.Top - InnerMargins.Bottom - OuterMargins.Top - OuterMargins.Bottom;

				firstSize.Width = workWidth;

				firstSize.Height = workHeight;

				// This is the height that matches the full working width; for a 200 by 100 image
				// and a width of 400, it is 200.
				double commandMaxWidth = workWidth / ratio;

				// If that height is too tall, the height limit wins and the width is scaled from
				// it instead.
				if (commandMaxWidth > workHeight)
				{
					firstSize.Width = workHeight * ratio;
				}
				else
				{
					firstSize.Height = commandMaxWidth;
				}
			}
			else
			{
				if(sizeIsRelative)
				{
					// In relative mode the sizes are percentages of the offered area, so 50 with a
					// width of 400 gives 200.
					firstSize.Width = (width * imageWidth) / 100.0;
					firstSize.Height = (height * imageHeight) / 100.0;
				}
				else
				{
					firstSize.Width = imageWidth;
					firstSize.Height = imageHeight;
				}

				// A zero on one side is taken from the other side through the aspect ratio.
				if (imageHeight == 0)
				{
					firstSize.Height = firstSize.Width / ratio;
				}
				else if(imageWidth == 0)
				{
					firstSize.Width = firstSize.Height * ratio;
				}
			}

			loadStatus = 1;

			// Only the first pass reports -1 for an image that is too large; later passes still
			// keep status 1.
			if (firstSize.Width + InnerMargins.Left + InnerMargins.Right + OuterMargins.Left + OuterMargins.Right > width)
			{
				if (currentLine == 1)
				{
					loadStatus = -1;
				}
			}
			else if ((firstSize.Height + InnerMargins.Top + OuterMargins.Top > height))
			{
				if (currentLine == 1)
				{
					loadStatus = -1;
				}
			}

			if (loadStatus == 1)
			{
				innerSize.Width = firstSize.Width + InnerMargins.Left + InnerMargins.Right;
				innerSize.Height = firstSize.Height + InnerMargins.Top + InnerMargins.Bottom;

				switch (horizontalAlign)
				{
					case PdfGraphicAlign.Near:
						firstPoint.X = OuterMargins.Left + InnerMargins.Left;
						break;
					case PdfGraphicAlign.Center:
						// Centering uses the whole width without margins, but the result is never
						// allowed left of the left margins.
						firstPoint.X = (width - firstSize.Width) / 2.0;
						if (firstPoint.X < InnerMargins.Left + OuterMargins.Left)
						{
							firstPoint.X = OuterMargins.Left + InnerMargins.Left;
						}
						break;
					case PdfGraphicAlign.Far:
						firstPoint.X = width - firstSize.Width - InnerMargins.Right - OuterMargins.Right;
						break;
				}

				switch (verticalAlign)
				{
					case PdfGraphicAlign.Near:
						firstPoint.Y = OuterMargins.Top + InnerMargins.Top;
						usedHeight = firstSize.Height + InnerMargins.Top + InnerMargins.Bottom + OuterMargins.Top + OuterMargins.Bottom;
						break;
					case PdfGraphicAlign.Center:
						firstPoint.Y = (height - firstSize.Height) / 2.0;
						if (firstPoint.Y < InnerMargins.Top + OuterMargins.Top)
						{
							firstPoint.Y = InnerMargins.Top + OuterMargins.Top;
						}
						// Center and far alignment consume the full offered height, while near
						// alignment consumes only the image plus its margins.
						usedHeight = height;
						break;
					case PdfGraphicAlign.Far:
						firstPoint.Y = height - firstSize.Height - InnerMargins.Bottom - OuterMargins.Bottom;
						usedHeight = height;
						break;
				}

				// The middle rectangle is the image box grown by the inner margins on each side.
				innerPoint.X = firstPoint.X - InnerMargins.Left;
				innerPoint.Y = firstPoint.Y - InnerMargins.Top;
			}

			// When the status is -1 the points and inner sizes stay at zero, so only the image box
			// keeps its computed size.
			rectangles[0].Left = left + firstPoint.X;
			rectangles[0].Top = top + firstPoint.Y;
			rectangles[0].Width = firstSize.Width;
			rectangles[0].Height = firstSize.Height;

			rectangles[1].Left = left + innerPoint.X;
			rectangles[1].Top = top + innerPoint.Y;
			rectangles[1].Width = innerSize.Width;
			rectangles[1].Height = innerSize.Height;
			
			rectangles[2].Left = left + innerPoint.X - OuterMargins.Left;
			rectangles[2].Top = top + innerPoint.Y - OuterMargins.Top;
			rectangles[2].Width = innerSize.Width + OuterMargins.Left + OuterMargins.Right;
			rectangles[2].Height = innerSize.Height + OuterMargins.Top + OuterMargins.Bottom;

			return loadStatus;
		}

		/// <summary>
		/// This method is called during document formatting.
		/// </summary>
		internal override void DrawContent(PdfGraphics graphics, double x, double y, double width, double height, PdfVisualRectangle[] rectangles)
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

                graphics.DrawRectangle(background, rectangles[1].Left, rectangles[1].Top, rectangles[1].Width, rectangles[1].Height);
            }

			// The image is drawn even when the last load did not fit.
			graphics.DrawImage(image, rectangles[0].Left, rectangles[0].Top, rectangles[0].Width, rectangles[0].Height);
		}
		#endregion
	}
}
