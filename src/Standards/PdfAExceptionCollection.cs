/*
 * Exposes a list of PDF/A exceptions as a read-only collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Standards
{
	/// <summary>
	/// Represents collection of InnerExceptions.
	/// </summary>
	public class PdfAExceptionCollection : ReadOnlyCollection<PdfAException>
	{
		/// <summary>
		/// The list is wrapped without copying, so later changes to it show through.
		/// </summary>
		internal PdfAExceptionCollection(List<PdfAException> list)
			: base(list)
		{
		}
	}
}
