/*
 * Sets up the shared EAN encoder for twelve data digits plus the computed check digit. The leading
 * digit is printed left of the bars and selects the parity of the six left-half digits.
 */
namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents an EAN-13 barcode.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public class PdfEan13Barcode : PdfEanBarcode
	{
		public PdfEan13Barcode()
		{
		}

		public PdfEan13Barcode(string data)
			: base(data)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			separateCheckDigit = false;
			splitData = true;
			requiredLength = new int[] { 12 };
			groupEncodeCount = 6;
			groupDisplayCount = 6;
		}
	}
}
