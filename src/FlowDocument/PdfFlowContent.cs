using System;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents a piece of content that a PdfFlowDocument lays out on its pages: it measures
	/// itself for a width, loads into the space left on a page, splits when only a part fits,
	/// and draws the part that was loaded.
	/// </summary>
	public abstract class PdfFlowContent
	{
		#region Protected Fields
		/// <summary>
		/// The width for which contentHeight was last computed; -1 before the first computation.
		/// </summary>
		protected internal double widthForContentHeight;

		/// <summary>
		/// The height of the whole content at widthForContentHeight.
		/// </summary>
		protected internal double contentHeight;
		#endregion

		#region Private Fields
		private PdfColor backgroundColor;

		private PdfFlowContentMargins innerMargins;

		private PdfFlowContentMargins outerMargins;

		private string destinationName;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowContent class with no background and zero margins.
		/// </summary>
		protected PdfFlowContent()
		{
			innerMargins = new PdfFlowContentMargins();
			outerMargins = new PdfFlowContentMargins();
			widthForContentHeight = -1;
			contentHeight = 0;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the color that fills the content's area inside its outer margins.
		/// </summary>
		public PdfColor BackgroundColor
		{
			get { return backgroundColor; }
			set { backgroundColor = value; }
		}

		/// <summary>
		/// Gets or sets the space between the background edge and the content.
		/// </summary>
		public PdfFlowContentMargins InnerMargins
		{
			get { return innerMargins; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				innerMargins = value;
			}
		}

		/// <summary>
		/// Gets or sets the space around the background.
		/// </summary>
		public PdfFlowContentMargins OuterMargins
		{
			get { return outerMargins; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				outerMargins = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of a named destination created where the content starts; null
		/// or blank creates none.
		/// </summary>
		public string DestinationName
		{
			get { return destinationName; }
			set { destinationName = value; }
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns the height of the whole content laid out at the given width.
		/// </summary>
		internal abstract double MeasureHeight(double contentWidth);

		/// <summary>
		/// Splits the content into the part that fits in the available height and the rest;
		/// either entry is null when that part is empty.
		/// </summary>
		internal abstract PdfFlowContent[] SplitContent(double contentWidth, double availableHeight);

		/// <summary>
		/// Resets the layout state before the content is loaded from its start.
		/// </summary>
		internal abstract void ResetLayout();

		/// <summary>
		/// Loads the content into the given area and fills the content, inner and outer bounds;
		/// returns 1 when all of it fits, 0 when a part fits and -1 when nothing fits.
		/// </summary>
		internal abstract int LayoutContent(double left, double top, double width, double height, PdfVisualRectangle[] rectangles, ref double usedHeight);

		/// <summary>
		/// Draws the part loaded by the last LayoutContent call.
		/// </summary>
		internal abstract void DrawContent(PdfGraphics graphics, double x, double y, double width, double height, PdfVisualRectangle[] rectangles);
		#endregion
	}
}
