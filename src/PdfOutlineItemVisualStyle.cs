using System;

namespace Mivoza.Pdf
{
	/// <summary>
	/// 
	/// </summary>
	[Flags]
	public enum PdfOutlineItemVisualStyle
	{
		/// <summary>
		/// 
		/// </summary>
		Regular = 0,
		/// <summary>
		/// 
		/// </summary>
		Italic = 1,
		/// <summary>
		/// 
		/// </summary>
		Bold = 2
	}
}
