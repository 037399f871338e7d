namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfLineEndSymbol
	{
		/// <summary>
		/// 
		/// </summary>
		Circle = 0,
		/// <summary>
		/// 
		/// </summary>
		OpenArrow = 1,
		/// <summary>
		/// 
		/// </summary>
		ClosedArrow = 2,
		/// <summary>
		/// 
		/// </summary>
		None = 3
	}
}
