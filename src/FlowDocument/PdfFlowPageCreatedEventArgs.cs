using Mivoza.Pdf;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Stores the event arguments for page creation.
	/// </summary>
	public class PdfFlowPageCreatedEventArgs : PdfFlowPageEventArgs
	{
		#region Private Fields
		/// <summary>
		/// The page defaults.
		/// </summary>
		private PdfFlowPageDefaults pageDefaults;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes a new instance of the Mivoza.Pdf.FlowDocument.PdfFlowPageCreatedEventArgs class.
		/// </summary>
		/// <param name="page">The page.</param>
		/// <param name="pageDefaults">The page defaults.</param>
		internal PdfFlowPageCreatedEventArgs(PdfPage page, PdfFlowPageDefaults pageDefaults)
			: base(page)
		{
			// The defaults object is passed by reference, so handlers that change it affect the
			// shared instance.
			this.pageDefaults = pageDefaults;
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets the page defaults.
		/// </summary>
		public PdfFlowPageDefaults PageDefaults
		{
			get { return pageDefaults; }
		}
		#endregion
	}
}
