using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;


namespace Mivoza.Pdf.Spatial
{
	/// <summary>
	/// Represents Projected Coordinate System dictionary. (PDF Reference, fifth edition, version 1.6, p. 687).
	/// </summary>
	public class PdfProjectedCoordinateSystem : PdfCoordinateSystem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfProjectedCoordinateSystem"/> class.
		/// </summary>
		public PdfProjectedCoordinateSystem()
		{
			// Only the public constructor stamps the dictionary with Type PROJCS.
			cosCoodinateSystem[PdfNames.Type] = PdfNames.PROJCS;
		}

		internal PdfProjectedCoordinateSystem(PdfCosDictionary optionsSet)
		{
			// The wrapper uses the passed dictionary itself, not a copy, so edits through it
			// change the parsed document, and no Type entry is added.
			cosCoodinateSystem = optionsSet;
		}
	}
}
