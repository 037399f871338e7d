namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// StandardEncoding, the built-in encoding of Latin Type 1 fonts: ASCII except the two quotes
	/// at 39 and 96, and a sparse upper half. Codes without a character decode to nothing.
	/// </summary>
	internal class SymbolCollection : OutlineDesigner
	{
		/// <summary>
		/// Shared instance.
		/// </summary>
		internal static readonly SymbolCollection Instance = new SymbolCollection();

		/// <summary>
		/// Characters of codes 160 to 255; \u0000 marks an unused code.
		/// </summary>
		private const string upperHalf = "\u0000\u00A1\u00A2\u00A3\u2044\u00A5\u0192\u00A7\u00A4\u0027\u201C\u00AB\u2039\u203A\uFB01\uFB02"
			+ "\u0000\u2013\u2020\u2021\u00B7\u0000\u00B6\u2022\u201A\u201E\u201D\u00BB\u2026\u2030\u0000\u00BF"
			+ "\u0000\u0060\u00B4\u02C6\u02DC\u00AF\u02D8\u02D9\u00A8\u0000\u02DA\u00B8\u0000\u02DD\u02DB\u02C7"
			+ "\u2014\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000"
			+ "\u0000\u00C6\u0000\u00AA\u0000\u0000\u0000\u0000\u0141\u00D8\u0152\u00BA\u0000\u0000\u0000\u0000"
			+ "\u0000\u00E6\u0000\u0000\u0000\u0131\u0000\u0000\u0142\u00F8\u0153\u00DF\u0000\u0000\u0000\u0000";

		/// <summary>
		/// Builds the table: ASCII up to 126 with the quotes at 39 and 96, codes 160 to 255 from
		/// the list above.
		/// </summary>
		internal SymbolCollection()
			: base(32, 126)
		{
			this.SetRange(39, "\u2019");
			this.SetRange(96, "\u2018");
			this.SetRange(160, upperHalf);
		}
	}
}
