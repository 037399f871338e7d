namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Serial shipping container code on Code 128C: seventeen digits plus a mod-10 check digit.
    /// </summary>
    public class PdfSscc18Barcode : PdfCode128CBarcode
    {
        public PdfSscc18Barcode()
        {
        }

        public PdfSscc18Barcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[1] { 17 };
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
                // Weighting starts with 3 on the rightmost digit, the same as in PdfScc14Barcode.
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
            // The application identifier, 00, is shown in brackets.
            return "(00)" + this.data + str;
        }

        /// <summary>
        /// The digits the bars carry in set C pairs: the application identifier 00, the data and
        /// its check digit. Throws if checksums are disabled, since the check symbol array is
        /// indexed directly.
        /// </summary>
        protected internal override string GetDataForChecksum()
        {
            return "00" + this.data + this.GetCheckSumSymbols()[0];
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
