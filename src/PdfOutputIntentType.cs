namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfOutputIntentType
	{
		/// <summary>
		/// 
		/// </summary>
		PdfX = 0,
		/// <summary>
		/// 
		/// </summary>
		PdfA1 = 1,
		/// <summary>
		/// 
		/// </summary>
		Unknown = 2
	}
}
