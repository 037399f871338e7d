namespace Mivoza.Pdf.Actions
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfSubmitDataFormat
	{
		/// <summary>
		/// 
		/// </summary>
		HTML = 0,
		/// <summary>
		/// 
		/// </summary>
		FDF = 1,
		/// <summary>
		/// 
		/// </summary>
		XFDF = 2,
		/// <summary>
		/// 
		/// </summary>
		Pdf = 3
	}
}
