namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfPageLayout
	{
		/// <summary>
		/// 
		/// </summary>
		SinglePage = 0,
		/// <summary>
		/// 
		/// </summary>
		OneColumn = 1,
		/// <summary>
		/// 
		/// </summary>
		TwoColumnLeft = 2,
		/// <summary>
		/// 
		/// </summary>
		TwoColumnRight = 3,
		/// <summary>
		/// 
		/// </summary>
		TwoPageLeft = 4,
		/// <summary>
		/// 
		/// </summary>
		TwoPageRight = 5
	}
}
