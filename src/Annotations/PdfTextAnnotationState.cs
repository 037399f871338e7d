namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfTextAnnotationState
	{
		/// <summary>
		/// 
		/// </summary>
		NoState = 0,
		/// <summary>
		/// 
		/// </summary>
		Marked = 1,
		/// <summary>
		/// 
		/// </summary>
		Unmarked = 2,
		/// <summary>
		/// 
		/// </summary>
		Accepted = 3,
		/// <summary>
		/// 
		/// </summary>
		Rejected = 4,
		/// <summary>
		/// 
		/// </summary>
		Cancelled = 5,
		/// <summary>
		/// 
		/// </summary>
		Completed = 6,
		/// <summary>
		/// 
		/// </summary>
		None = 7
	}
}
