namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Shipping container code on Code 128C: thirteen digits plus a mod-10 check digit.
    /// </summary>
    public class PdfScc14Barcode : PdfCode128CBarcode
    {
        public PdfScc14Barcode()
        {
        }

        public PdfScc14Barcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[1] { 13 };
            this.showCheckSum = true;
            this.enableCheckSum = true;
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (this.enableCheckSum)
            {
                char[] chArray = new char[1];
                int num1 = 0;
                bool flag = true;
                // From the rightmost digit, weights alternate 3,1,3,...; e.g. "1" alone gives 3,
                // so the check digit is '7'.
                for (int index = this.data.Length - 1; index >= 0; --index)
                {
                    int num2 = flag ? 3 : 1;
                    int num3 = (int) this.data[index] - 48;
                    int num4 = num1 + num3 * num2;
                    flag = !flag;
                    num1 = num4;
                }
                chArray[0] = num1 % 10 != 0 ? (char) (48 + (10 - num1 % 10)) : '0';
                return chArray;
            }
            return (char[]) null;
        }

        protected override string GetBarcodeText()
        {
            string str = "";
            if (this.showCheckSum)
            {
                char[] checkSumSymbols = this.GetCheckSumSymbols();
                if (checkSumSymbols != null)
                    str = new string(checkSumSymbols[0], 1);
            }
            // The application identifier, 01, leads the printed text as it leads the bars.
            return "01" + this.data + str;
        }

        /// <summary>
        /// The digits the bars carry in set C pairs: the application identifier 01, the data and
        /// its check digit.
        /// </summary>
        protected internal override string GetDataForChecksum()
        {
            return "01" + this.data + this.GetCheckSumSymbols()[0];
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
