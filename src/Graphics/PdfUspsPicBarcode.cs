/*
 * Builds this postal code on Code 128 set C with a leading FNC1: 21 or 29 digits plus a mod-10
 * check digit. GetDataForChecksum appends the check digit to the full data. GetBarcodeText then
 * splits that result into spaced groups for display.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfUspsPicBarcode : PdfCode128CBarcode
    {
        public PdfUspsPicBarcode()
        {
        }

        public PdfUspsPicBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[2] { 21, 29 };
            this.showCheckSum = true;
            this.enableCheckSum = true;
        }

        protected override string GetBarcodeText()
        {
            string dataForChecksum = this.GetDataForChecksum();
            // Grouped in fours for display; the non-"420" form with fewer than 29 characters
            // uses the same grouping as the "420" form.
            if (dataForChecksum.StartsWith("420") || dataForChecksum.Length < 29)
                return dataForChecksum.Substring(0, 4) + " " + dataForChecksum.Substring(4, 4) + " " + dataForChecksum.Substring(8, 4) + " " + dataForChecksum.Substring(12, 4) + " " + dataForChecksum.Substring(16, 4) + " " + dataForChecksum.Substring(20);
            return dataForChecksum.Substring(0, 3) + " " + dataForChecksum.Substring(3, 5) + " " + dataForChecksum.Substring(8, 4) + " " + dataForChecksum.Substring(12, 4) + " " + dataForChecksum.Substring(16, 4) + " " + dataForChecksum.Substring(20, 4) + " " + dataForChecksum.Substring(24, 4) + " " + dataForChecksum.Substring(28);
        }

        protected internal override string GetDataForChecksum()
        {
            string str = this.data;
            // A leading "420" and the five characters after it are left out of the check, though
            // they stay in the returned string.
            if (str.StartsWith("420"))
                str = str.Substring(8);
            int num1 = 0;
            int num2 = 0;
            for (int index = 0; index < str.Length; ++index)
            {
                // Even positions weigh 3 and odd ones 1. For "12" that is 3 × 1 + 2 = 5, so the
                // check digit is (10 - 5) % 10 = 5.
                if (index % 2 == 0)
                    num2 += 3 * ((int) str[index] - 48);
                else
                    num1 += (int) str[index] - 48;
            }
            int num3 = (num1 + num2) % 10;
            // The outer % 10 turns a remainder of 0 into check digit 0 instead of 10.
            int num4 = (10 - num3) % 10;
            return this.data + ((char) (num4 + 48)).ToString();
        }

        /// <summary>
        /// FNC1 stands ahead of the data, as in every GS1 barcode.
        /// </summary>
        protected override bool StartsWithFnc1
        {
            get { return true; }
        }
    }
}
