namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfRichMediaActivationCondition
	{
		/// <summary>
		/// 
		/// </summary>
		ExplicitActivation = 0,
		/// <summary>
		/// 
		/// </summary>
		PageOpen = 1,
		/// <summary>
		/// 
		/// </summary>
		PageVisible = 2
	}
}
