namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfVersion
	{
		/// <summary>
		/// 
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// 
		/// </summary>
		Version10 = 10,
		/// <summary>
		/// 
		/// </summary>
		Version11 = 11,
		/// <summary>
		/// 
		/// </summary>
		Version12 = 12,
		/// <summary>
		/// 
		/// </summary>
		Version13 = 13,
		/// <summary>
		/// 
		/// </summary>
		Version14 = 14,
		/// <summary>
		/// 
		/// </summary>
		Version15 = 15, //PDF1.5,
		/// <summary>
		/// 
		/// </summary>
		Version16 = 16, //PDF1.6,
		/// <summary>
		/// 
		/// </summary>
		Version17 = 17 //PDF1.7
	}
}
