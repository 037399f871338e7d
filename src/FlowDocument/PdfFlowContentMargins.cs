using System;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents the left, top, right and bottom margins of a flow content, a cell or a page.
	/// </summary>
	public class PdfFlowContentMargins
	{
		#region Private Fields
		private double left;

		private double top;

		private double right;

		private double bottom;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowContentMargins class with all margins 0.
		/// </summary>
		public PdfFlowContentMargins()
			: this(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PdfFlowContentMargins class with the same value for all margins.
		/// </summary>
		/// <param name="margin">The value of every margin.</param>
		public PdfFlowContentMargins(double margin)
		{
			left = margin;
			top = margin;
			right = margin;
			bottom = margin;
		}

		/// <summary>
		/// Initializes a new instance of the PdfFlowContentMargins class that is a copy of source.
		/// </summary>
		/// <param name="source">The margins to copy.</param>
		public PdfFlowContentMargins(PdfFlowContentMargins source)
		{
			left = source.left;
			top = source.top;
			right = source.right;
			bottom = source.bottom;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the left margin.
		/// </summary>
		public double Left
		{
			get { return left; }
			set { left = value; }
		}

		/// <summary>
		/// Gets or sets the top margin.
		/// </summary>
		public double Top
		{
			get { return top; }
			set { top = value; }
		}

		/// <summary>
		/// Gets or sets the right margin.
		/// </summary>
		public double Right
		{
			get { return right; }
			set { right = value; }
		}

		/// <summary>
		/// Gets or sets the bottom margin.
		/// </summary>
		public double Bottom
		{
			get { return bottom; }
			set { bottom = value; }
		}
		#endregion
	}
}
