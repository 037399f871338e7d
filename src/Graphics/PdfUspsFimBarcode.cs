/*
 * Draws a single-letter mark from A, B, C or D with no start or stop symbol, no check symbol, no
 * text and no gap between symbols. Each letter has its own value from 0 to 3 and its own pattern
 * of 9, 11, 11 or 13 entries.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfUspsFimBarcode : Pdf1DBarcode
    {
        public PdfUspsFimBarcode()
        {
        }

        public PdfUspsFimBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            // Sets every field directly, without calling base.Initialize.
            this.startSymbol = this.stopSymbol = '\0';
            this.enableCheckSum = false;
            this.showCheckSum = false;
            this.allowedSymbols = "ABCD";
            // With a zero gap, the patterns alone set the drawn width.
            this.intercharacterGapSize = 0.0;
            // One symbol is the whole data.
            this.requiredLength = new int[1] { 1 };
            // Text is off, so nothing is printed beside the bars.
            this.barcodeTextPosition = PdfBarcodeTextPosition.None;
            this.colorID['A'] = new OptionsEditor('A', 0, new byte[9]
      {
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 5,
        (byte) 1,
        (byte) 5,
        (byte) 1,
        (byte) 1,
        (byte) 1
      });
            this.colorID['B'] = new OptionsEditor('B', 1, new byte[11]
      {
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 3,
        (byte) 1
      });
            this.colorID['C'] = new OptionsEditor('C', 2, new byte[11]
      {
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 1,
        (byte) 1
      });
            this.colorID['D'] = new OptionsEditor('D', 3, new byte[13]
      {
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 3,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1,
        (byte) 1
      });
        }
    }
}
