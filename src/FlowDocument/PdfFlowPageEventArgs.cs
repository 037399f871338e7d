using System;
using Mivoza.Pdf;


namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Stores event arguments for Mivoza.Pdf page creation.
	/// </summary>
	public class PdfFlowPageEventArgs:EventArgs
	{
		#region Private Fields
		/// <summary>
		///  Stores the new created page.
		/// </summary>
		private PdfPage page;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the PdfFlowPageEventArgs class.
		/// </summary>
		/// <param name="page">The new page associated with event.</param>
		internal PdfFlowPageEventArgs(PdfPage page)
		{
			// The page is stored as given and exposed as read-only.
			this.page = page;
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets the created page.
		/// </summary>
		public PdfPage Page
		{
			get { return page; }
		}
		#endregion
	}
}
