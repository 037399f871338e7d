namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfRichMediaDeactivationCondition
	{
		/// <summary>
		/// 
		/// </summary>
		ExplicitDeactivation = 0,
		/// <summary>
		/// 
		/// </summary>
		PageClose = 1,
		/// <summary>
		/// 
		/// </summary>
		PageInvisible = 2
	}
}
