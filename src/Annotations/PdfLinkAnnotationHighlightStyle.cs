namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfLinkAnnotationHighlightStyle
	{
		/// <summary>
		/// 
		/// </summary>
		None = 0,
		/// <summary>
		/// 
		/// </summary>
		Invert = 1,
		/// <summary>
		/// 
		/// </summary>
		Outline = 2,
		/// <summary>
		/// 
		/// </summary>
		Push = 3
	}
}
