namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfDisplayMode
	{
		/// <summary>
		/// 
		/// </summary>
		UseNone = 0,
		/// <summary>
		/// 
		/// </summary>
		UseOutlines = 1,
		/// <summary>
		/// 
		/// </summary>
		UseThumbs = 2,
		/// <summary>
		/// 
		/// </summary>
		FullScreen = 3,
		/// <summary>
		/// 
		/// </summary>
		UseOC = 4,
		/// <summary>
		/// 
		/// </summary>
		UseAttachments = 5
	}
}
