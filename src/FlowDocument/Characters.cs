namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Characters that a flow document writes between parts of a text.
	/// </summary>
	internal static class Characters
	{
		/// <summary>
		/// The horizontal bar (U+2015) written between a heading's number and its text.
		/// </summary>
		internal const string HorizontalBar = "\u2015";
	}
}
