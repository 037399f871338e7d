namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfPageLabelNumberStyle
	{
		/// <summary>
		///  
		/// </summary>
		UppercaseRoman = 0,
		/// <summary>
		///  
		/// </summary>
		LowercaseRoman = 1,
		/// <summary>
		///  
		/// </summary>
		UppercaseLetter = 2,
		/// <summary>
		///  
		/// </summary>
		LowercaseLetter = 3,
		/// <summary>
		///  
		/// </summary>
		Arabic = 4,
		/// <summary>
		/// 
		/// </summary>
		None = 5
	}
}
