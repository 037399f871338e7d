namespace Mivoza.Pdf.Actions
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfActionName
	{
		/// <summary>
		/// 
		/// </summary>
		NextPage = 0,
		/// <summary>
		/// 
		/// </summary>
		PrevPage = 1,
		/// <summary>
		/// 
		/// </summary>
		FirstPage = 2,
		/// <summary>
		/// 
		/// </summary>
		LastPage = 3,
		/// <summary>
		/// 
		/// </summary>
		Print = 4
	}
}
