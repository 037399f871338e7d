using System;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Stores event arguments for drawing a flow content on a page.
	/// </summary>
	public class PdfFlowContentDrawEventArgs : PdfFlowPageEventArgs
	{
		#region Private Fields
		private PdfFlowContent content;

		private PdfVisualRectangle contentBounds;

		private PdfVisualRectangle contentInnerBounds;

		private PdfVisualRectangle contentOuterBounds;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowContentDrawEventArgs class.
		/// </summary>
		/// <param name="page">The page the content is drawn on.</param>
		/// <param name="content">The content being drawn.</param>
		internal PdfFlowContentDrawEventArgs(PdfPage page, PdfFlowContent content)
			: base(page)
		{
			this.content = content;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the content being drawn.
		/// </summary>
		public PdfFlowContent Content
		{
			get { return content; }
		}

		/// <summary>
		/// Gets the bounds of the content itself, inside its inner and outer margins.
		/// </summary>
		public PdfVisualRectangle ContentBounds
		{
			get { return contentBounds; }
			internal set { contentBounds = value; }
		}

		/// <summary>
		/// Gets the bounds inside the outer margins; the content background fills them.
		/// </summary>
		public PdfVisualRectangle ContentInnerBounds
		{
			get { return contentInnerBounds; }
			internal set { contentInnerBounds = value; }
		}

		/// <summary>
		/// Gets the bounds including the outer margins.
		/// </summary>
		public PdfVisualRectangle ContentOuterBounds
		{
			get { return contentOuterBounds; }
			internal set { contentOuterBounds = value; }
		}
		#endregion
	}
}
