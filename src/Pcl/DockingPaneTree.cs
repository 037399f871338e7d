namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// UCS-2 big-endian encoding of the Unicode CMaps (UniJIS-UCS2-H and the like): the two-byte
	/// code is the UTF-16 code unit itself.
	/// </summary>
	internal class DockingPaneTree : ConnectionContext
	{
		/// <summary>
		/// Shared instance.
		/// </summary>
		internal static readonly DockingPaneTree Instance = new DockingPaneTree();

		/// <summary>
		/// Returns the text set for the code, else the code as a character.
		/// </summary>
		internal override char[] GetCharacters(int code)
		{
			return base.GetCharacters(code) ?? new char[] { (char)code };
		}
	}
}
