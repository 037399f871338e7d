namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// WinAnsiEncoding (Windows code page 1252): ASCII and Latin-1 pass through unchanged, and
	/// codes 128 to 159 carry the typographic characters. The five codes that the code page leaves
	/// unused keep their own value, so any byte read through this encoding is written back the same.
	/// </summary>
	internal class PageService : OutlineDesigner
	{
		/// <summary>
		/// Shared instance, used wherever text becomes PDF bytes and back.
		/// </summary>
		internal static readonly PageService Instance = new PageService();

		/// <summary>
		/// Characters of codes 128 to 159.
		/// </summary>
		private const string upperControls = "\u20AC\u0081\u201A\u0192\u201E\u2026\u2020\u2021\u02C6\u2030\u0160\u2039\u0152\u008D\u017D\u008F"
			+ "\u0090\u2018\u2019\u201C\u201D\u2022\u2013\u2014\u02DC\u2122\u0161\u203A\u0153\u009D\u017E\u0178";

		/// <summary>
		/// Builds the table: identity, with codes 128 to 159 from the code page.
		/// </summary>
		internal PageService()
			: base(0, 255)
		{
			this.SetRange(128, upperControls);
		}
	}
}
