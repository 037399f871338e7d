namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Characters that a flow document writes between parts of a text.
	/// </summary>
	internal static class Characters
	{
		/// <summary>
		/// The em dash (U+2014) written between a heading's number and its text. The horizontal
		/// bar (U+2015) would suit as well, but WinAnsiEncoding, which the standard fonts use, has
		/// no code for it; it has one for the em dash.
		/// </summary>
		internal const string EmDash = "\u2014";
	}
}
