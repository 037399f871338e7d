/*
 * Sets up a postal barcode of digits framed by '*' start and stop symbols, with a computed check
 * digit. Initialize fills the per-symbol pattern table after the base setup. GetCheckSumSymbols
 * derives the check digit from the raw data.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfPostNetBarcode : PdfPostalBarcode
    {
        public PdfPostNetBarcode()
        {
        }

        public PdfPostNetBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.startSymbol = this.stopSymbol = '*';
            this.enableCheckSum = true;
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[3] { 5, 9, 11 };
            // Each digit maps to its own value and a five-entry pattern, while the '*' frame
            // symbol uses a single entry.
            this.colorID['0'] = new SolutionStack('0', 0, new byte[5] { (byte) 2, (byte) 2, (byte) 1, (byte) 1, (byte) 1 });
            this.colorID['1'] = new SolutionStack('1', 1, new byte[5] { (byte) 1, (byte) 1, (byte) 1, (byte) 2, (byte) 2 });
            this.colorID['2'] = new SolutionStack('2', 2, new byte[5] { (byte) 1, (byte) 1, (byte) 2, (byte) 1, (byte) 2 });
            this.colorID['3'] = new SolutionStack('3', 3, new byte[5] { (byte) 1, (byte) 1, (byte) 2, (byte) 2, (byte) 1 });
            this.colorID['4'] = new SolutionStack('4', 4, new byte[5] { (byte) 1, (byte) 2, (byte) 1, (byte) 1, (byte) 2 });
            this.colorID['5'] = new SolutionStack('5', 5, new byte[5] { (byte) 1, (byte) 2, (byte) 1, (byte) 2, (byte) 1 });
            this.colorID['6'] = new SolutionStack('6', 6, new byte[5] { (byte) 1, (byte) 2, (byte) 2, (byte) 1, (byte) 1 });
            this.colorID['7'] = new SolutionStack('7', 7, new byte[5] { (byte) 2, (byte) 1, (byte) 1, (byte) 1, (byte) 2 });
            this.colorID['8'] = new SolutionStack('8', 8, new byte[5] { (byte) 2, (byte) 1, (byte) 1, (byte) 2, (byte) 1 });
            this.colorID['9'] = new SolutionStack('9', 9, new byte[5] { (byte) 2, (byte) 1, (byte) 2, (byte) 1, (byte) 1 });
            this.colorID['*'] = new SolutionStack('*', 0, new byte[1] { (byte) 2 });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (this.enableCheckSum)
            {
                char[] chArray = new char[1];
                int num = 0;
                // Sums the digit values by subtracting '0' (48) from each character. Walking
                // backward does not change the total.
                for (int index = this.data.Length - 1; index >= 0; --index)
                    num += (int) this.data[index] - 48;
                // Picks the digit that brings the sum up to a multiple of ten. For "12345" the sum
                // is 15 and 15 % 10 = 5, so the check digit is '5'; a sum of 20 gives '0'.
                chArray[0] = num % 10 != 0 ? (char) (48 + (10 - num % 10)) : '0';
                return chArray;
            }
            // With checksums disabled, no check symbol is produced.
            return (char[]) null;
        }
    }
}
