namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// 
	/// </summary>
	public enum PdfAnnotationType
	{
		/// <summary>
		/// 
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// 
		/// </summary>
		Text = 1,
		/// <summary>
		/// 
		/// </summary>
		FreeText = 2,
		/// <summary>
		/// 
		/// </summary>
		RubberStamp = 3,
		/// <summary>
		/// 
		/// </summary>
		FileAttachment = 4,
		/// <summary>
		/// 
		/// </summary>
		Square = 5,
		/// <summary>
		/// 
		/// </summary>
		Circle = 6,
		/// <summary>
		/// 
		/// </summary>
		Line = 7,
		/// <summary>
		/// 
		/// </summary>
		Link = 8,
		/// <summary>
		/// 
		/// </summary>
		Ink = 9,
		/// <summary>
		/// 
		/// </summary>
		TextMarkup = 10,
		/// <summary>
		/// 
		/// </summary>
		Widget = 11,
		/// <summary>
		/// 
		/// </summary>
		_3D = 12,
		/// <summary>
		/// 
		/// </summary>
		Screen = 13,
		/// <summary>
		/// 
		/// </summary>
		RichMedia = 14,
		/// <summary>
		/// 
		/// </summary>
		Polyline = 15,
		/// <summary>
		/// 
		/// </summary>
		Polygon = 16,
		/// <summary>
		/// 
		/// </summary>
		Sound = 17,
		/// <summary>
		/// 
		/// </summary>
		Redaction = 18
	}
}
