/*
 * Builds a PZN code on top of Code 39: six digits, a check symbol shown by default, and a '~' mark
 * after the start symbol that draws like '-'. The check is a weighted sum taken mod 11. The
 * printed text is "X" followed by the data and, when there is one, the check symbol.
 */
namespace Mivoza.Pdf.Graphics
{
    public class PdfPznBarcode : PdfCode39Barcode
    {
        public PdfPznBarcode()
        {
        }

        public PdfPznBarcode(string data)
        {
            // Sets the data through the Data property instead of passing it to a base constructor.
            this.Data = data;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[1] { 6 };
            this.showCheckSum = true;
            // The '~' mark that GetBarcodeSymbols puts after the start symbol draws as the Code 39
            // '-', the PZN prefix.
            this.colorID['~'] = this.colorID['-'];
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            int num1 = 0;
            // Weights start at 2 and rise by one per symbol, so six symbols use weights 2 through
            // 7.
            int num2 = 2;
            string dataToEncode = this.GetDataToEncode(this.data);
            for (int index = 0; index < dataToEncode.Length; ++index)
            {
                // The weight is applied to each symbol's SymbolValue value, not its character code.
                int splitQueue = this.colorID[dataToEncode[index]].SymbolValue;
                num1 += splitQueue * num2;
                ++num2;
            }
            int num3 = num1 % 11;
            // A remainder of 10 has no check symbol, so null is returned. A sum of 57 gives 57 %
            // 11 = 2, which is then looked up by value.
            if (num3 != 10)
            {
                char symbolByValue = this.GetSymbolByValue(num3);
                // A zero character from the lookup also means there is no check symbol.
                if ((int) symbolByValue != 0)
                {
                    char[] chArray = new char[1];
                    chArray[0] = symbolByValue;
                    return chArray;
                }
            }
            return (char[]) null;
        }

        protected override string GetBarcodeSymbols()
        {
            string barcodeSymbols = base.GetBarcodeSymbols();
            return barcodeSymbols.Insert(1, "~");
        }

        protected override string GetBarcodeText()
        {
            char checkSumSymbol = '\0';
            if (this.showCheckSum)
            {
                char[] checkSumSymbols = this.GetCheckSumSymbols();
                if (checkSumSymbols != null)
                    checkSumSymbol = checkSumSymbols[0];
            }
            string text = "X" + this.data;
            if (checkSumSymbol != '\0')
                text += checkSumSymbol.ToString();
            return text;
        }
    }
}
