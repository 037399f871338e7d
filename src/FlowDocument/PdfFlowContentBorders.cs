using System;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents the four border pens of a table cell. A border that was never set falls back
	/// to the table border; one set to null draws no line.
	/// </summary>
	public class PdfFlowContentBorders
	{
		#region Private Fields
		private PdfPen left;

		private PdfPen top;

		private PdfPen right;

		private PdfPen bottom;

		private bool leftSpecified;

		private bool topSpecified;

		private bool rightSpecified;

		private bool bottomSpecified;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowContentBorders class with no border set.
		/// </summary>
		public PdfFlowContentBorders()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the left border.
		/// </summary>
		public PdfPen Left
		{
			get { return left; }
			set
			{
				left = value;
				leftSpecified = true;
			}
		}

		/// <summary>
		/// Gets or sets the top border.
		/// </summary>
		public PdfPen Top
		{
			get { return top; }
			set
			{
				top = value;
				topSpecified = true;
			}
		}

		/// <summary>
		/// Gets or sets the right border.
		/// </summary>
		public PdfPen Right
		{
			get { return right; }
			set
			{
				right = value;
				rightSpecified = true;
			}
		}

		/// <summary>
		/// Gets or sets the bottom border.
		/// </summary>
		public PdfPen Bottom
		{
			get { return bottom; }
			set
			{
				bottom = value;
				bottomSpecified = true;
			}
		}
		#endregion

		#region Internal Properties
		/// <summary>
		/// Gets whether the left border was set, even to null.
		/// </summary>
		internal bool LeftSpecified
		{
			get { return leftSpecified; }
		}

		/// <summary>
		/// Gets whether the top border was set, even to null.
		/// </summary>
		internal bool TopSpecified
		{
			get { return topSpecified; }
		}

		/// <summary>
		/// Gets whether the right border was set, even to null.
		/// </summary>
		internal bool RightSpecified
		{
			get { return rightSpecified; }
		}

		/// <summary>
		/// Gets whether the bottom border was set, even to null.
		/// </summary>
		internal bool BottomSpecified
		{
			get { return bottomSpecified; }
		}
		#endregion
	}
}
