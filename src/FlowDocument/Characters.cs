namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Characters that a flow document writes between parts of a text.
	/// </summary>
	internal static class Characters
	{
		/// <summary>
		/// The bar written between a heading's number and its text: the em dash (U+2014), as
		/// WinAnsiEncoding, which the standard fonts use, has a code for it and none for the
		/// horizontal bar (U+2015).
		/// </summary>
		internal const string HorizontalBar = "\u2014";
	}
}
