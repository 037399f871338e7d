/*
 * Builds a Code 128C barcode from 21 digits, appending a mod-10 check digit computed over the last
 * 14 data digits and marked with a leading FNC1. The printed text splits those digits into groups
 * of 7, 7 and the rest, joined by separator strings.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents a FedEx Ground 96 barcode.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public class PdfFedExGround96Barcode : PdfCode128CBarcode
	{
		public PdfFedExGround96Barcode()
		{
		}

		public PdfFedExGround96Barcode(string data)
			: base(data)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			allowedSymbols = XmlFileSite.SaveToolbox(232072);
			requiredLength = new int[] { 21 };
			showCheckSum = true;
			enableCheckSum = true;
		}

		protected override string GetBarcodeText()
		{
			// GetDataForChecksum already ends with the check digit, so the last group printed
			// includes it.
			string text = GetDataForChecksum();
			return XmlFileSite.SaveToolbox(146731) + text.Substring(0, 7) + XmlFileSite.SaveToolbox(232834) + text.Substring(7, 7) + XmlFileSite.SaveToolbox(13304) + text.Substring(14);
		}

		protected internal override string GetDataForChecksum()
		{
			// Digits 8 to 21 are weighted 1 and 3 alternately from the left, and the result is the
			// amount to the next multiple of ten. A total of 47 gives (10 − 7) % 10 = 3; a total
			// of 50 gives 0.
			string digits = data.Substring(7, 14);
			int oddSum = 0;
			int evenSum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				if (i % 2 == 0)
				{
					oddSum = oddSum + (digits[i] - '0');
				}
				else
				{
					evenSum = evenSum + (3 * (digits[i] - '0'));
				}
			}

			int checkDigit = (oddSum + evenSum) % 10;
			checkDigit = (10 - checkDigit) % 10;
			return data + (char)(checkDigit + '0');
		}

		/// <summary>
		/// FNC1 stands ahead of the data.
		/// </summary>
		protected override bool StartsWithFnc1
		{
			get { return true; }
		}
	}
}
