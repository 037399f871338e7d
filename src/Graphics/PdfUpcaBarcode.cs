/*
 * Encodes UPC-A as an EAN code: eleven data digits plus a separate check digit, grouped for
 * display. GetBarcodeText appends the check digit, and GetBarcodeSymbols puts a '0' in front of
 * that text before encoding.
 */
namespace Mivoza.Pdf.Graphics
{
    public class PdfUpcaBarcode : PdfEanBarcode
    {
        public PdfUpcaBarcode()
        {
        }

        public PdfUpcaBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.separateCheckDigit = true;
            this.splitData = true;
            this.requiredLength = new int[1] { 11 };
            this.groupEncodeCount = 6;
            this.groupDisplayCount = 5;
        }

        protected override string GetBarcodeText()
        {
            char[] symbols = (char[]) null;
            string str = "";
            if (this.enableCheckSum)
            {
                symbols = this.GetCheckSumSymbols();
                str += symbols[0].ToString();
            }
            return this.data + str;
        }

        protected override string GetBarcodeSymbols()
        {
            string barcodeText = this.GetBarcodeText();
            // The leading '0' turns the 12-character text into 13 digits, as EAN-13 expects. Start
            // and stop symbols appear only when they are set and shown.
            return ((int) this.startSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.startSymbol, 1)) + this.GetDataToEncode("0" + barcodeText) + ((int) this.stopSymbol == 0 || !this.showStartStopCharacters ? "" : new string(this.stopSymbol, 1));
        }
    }
}
