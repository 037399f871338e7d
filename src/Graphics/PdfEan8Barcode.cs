/*
 * Sets up the shared EAN encoder for seven data digits plus the check digit, with no leading
 * parity digit. The left four digits all use one pattern set, and the rest follow the middle
 * guard.
 */
namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents an EAN-8 barcode.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public class PdfEan8Barcode : PdfEanBarcode
	{
		public PdfEan8Barcode()
		{
		}

		public PdfEan8Barcode(string data)
			: base(data)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			separateCheckDigit = false;
			splitData = true;
			requiredLength = new int[] { 7 };
			groupEncodeCount = 4;
			groupDisplayCount = 4;
		}

		/// <summary>
		/// An empty result means the base width calculation and Render reserve no room for a
		/// leading digit, and the text groups start at index 0.
		/// </summary>
		protected override string GetFirstDigit()
		{
			return "";
		}

		protected override string GetDataToEncode(string originalData)
		{
			var builder = new System.Text.StringBuilder();
			// Subtracting '0' maps '0'..'9' to '\x00'..'\x09', the first left-half set. Digits
			// from index 4 on stay as their own characters, which key the right-half patterns.
			for (int i = 0; i < 4; i++)
			{
				int symbol = originalData[i] - '0';
				builder.Append((char)symbol);
			}

			builder.Append(middleSymbol);
			builder.Append(originalData.Substring(4));
			return builder.ToString();
		}
	}
}
