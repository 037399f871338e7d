namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfDuplexPrinting
	{
		/// <summary>
		/// 
		/// </summary>
		None = 0,
		/// <summary>
		/// 
		/// </summary>
		Simplex = 1,
		/// <summary>
		/// 
		/// </summary>
		DuplexFlipShortEdge = 2,
		/// <summary>
		/// 
		/// </summary>
		DuplexFlipLongEdge = 3
	}
}
