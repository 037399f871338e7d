using System.Collections.Generic;
using System.ComponentModel;

namespace Mivoza.Pdf.Core.Encodings
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class PdfAdobeGlyphList
    {
		/// <summary>
		/// Shared static storage for the glyph table, used by every instance of this class.
		/// </summary>
		private static Dictionary<string, char> optionsSet;
    }
}
