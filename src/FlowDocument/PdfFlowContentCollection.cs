using System.Collections.ObjectModel;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents an ordered collection of flow contents, such as the contents of a composite cell.
	/// </summary>
	public class PdfFlowContentCollection : Collection<PdfFlowContent>
	{
	}
}
