namespace Mivoza.Pdf.Core.Encodings
{
	using System.Collections.ObjectModel;

	/// <summary>
	/// Encodings that text extraction looks up by name for fonts whose Encoding entry names none of
	/// the standard encodings.
	/// </summary>
	public class PdfEncodingCollection : Collection<PdfEncoding>
	{
	}
}
