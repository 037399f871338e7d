/*
 * Draws equal horizontal bars stacked downward, so bar length runs along the width and the bar
 * count sets the height. Only the number of data characters matters, because GetDataToEncode
 * replaces them with '1' symbols. Render then draws one bar for each character of
 * GetBarcodeSymbols. The width and height methods swap the usual roles of xDimension and
 * yDimension to fit this layout.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfUspsHorizontalBarcode : Pdf1DBarcode
    {
        public PdfUspsHorizontalBarcode()
        {
        }

        public PdfUspsHorizontalBarcode(string data)
          : base(data)
        {
        }

        protected override void Initialize()
        {
            this.QuietZones.Left = this.QuietZones.Right = this.QuietZones.Top = this.QuietZones.Bottom = 1.0;
            this.stopSymbol = 'E';
            this.barcodeTextPosition = PdfBarcodeTextPosition.None;
            this.allowedSymbols = "0123456789";
            // Each bar is 9 units thick and 72 units long.
            this.xDimension = 9.0;
            this.yDimension = 72.0;
            this.intercharacterGapSize = 0.0;
            // Only '1' and the stop 'E' have patterns, since encoding turns every digit into '1'.
            this.colorID['1'] = new OptionsEditor('1', 1, new byte[2]
      {
        (byte) 1,
        (byte) 1
      });
            this.colorID['E'] = new OptionsEditor('E', 1, new byte[1]
      {
        (byte) 1
      });
        }

        protected override double GetActualWidth()
        {
            // Adds bar length to DetachFunction plus CloseConfig in xDimension units. If those two
            // sum to 2, the width is 72 + 2 × 9 = 90, plus the font size when text sits above or
            // below.
            double num = this.yDimension + (this.DetachFunction + this.CloseConfig) * this.xDimension;
            if (this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.Bottom)
            {
                if (this.font != null)
                    num += this.font.Size;
            }
            return num;
        }

        protected override double GetActualHeight()
        {
            // The module count from GetBarcodeWidth becomes the height.
            return this.GetBarcodeWidth() * this.xDimension;
        }

        protected internal override void Render()
        {
            string barcodeSymbols = this.GetBarcodeSymbols();
            double actualWidth = this.GetActualWidth();
            if (actualWidth == 0.0)
                return;
            double row = 0.0;
            double rect1 = 0.0;
            double height = this.Height;
            double width = this.Width;
            double top = this.managerInstance + this.DetachFunction * this.xDimension;
            string barcodeText = this.GetBarcodeText();
            if (this.barcodeTextPosition != PdfBarcodeTextPosition.None)
            {
                row = this.font.GetTextWidth(barcodeText);
                rect1 = this.font.Size;
            }
            if (this.backgroundColor != null)
                this.optionsSet.FillRectangle(this.left, this.managerInstance, width, height, this.backgroundColor);
            // The height left after DetachFunction and CloseConfig, passed on as the text area
            // height.
            double num1 = height - (this.DetachFunction + this.CloseConfig) * this.xDimension;
            // Only Top text moves the bars down, by the font size plus one.
            if (this.barcodeTextPosition != PdfBarcodeTextPosition.None && (this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.Bottom) && this.barcodeTextPosition == PdfBarcodeTextPosition.Top)
                top = top + rect1 + 1.0;
            double left = this.left + this.LeftQuietZone * this.xDimension;
            for (int index = 0; index < barcodeSymbols.Length; ++index)
            {
                this.optionsSet.FillRectangle(left, top, this.yDimension, this.xDimension, this.barColor);
                // Steps two thicknesses per bar, leaving a gap of one xDimension between bars.
                // With 9 units, the bars start 0, 18 and 36 below the first position.
                top += 2.0 * this.xDimension;
            }
            if (this.barcodeTextPosition == PdfBarcodeTextPosition.None)
                return;
            PdfStringVerticalAlign verticalAlign = !(this.barcodeTextPosition == PdfBarcodeTextPosition.Top || this.barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded) ? PdfStringVerticalAlign.Bottom : PdfStringVerticalAlign.Top;
            this.optionsSet.DrawBarcodeText(barcodeText, this.font, this.left, this.managerInstance + this.DetachFunction * this.xDimension, actualWidth, num1, row, verticalAlign, this.textColor, this.backgroundColor);
        }

        protected override string GetDataToEncode(string originalData)
        {
            // Data of length n gives n - 1 '1' characters, so "12345" gives "1111". Empty data
            // makes PadLeft throw on a negative width.
            return "".PadLeft(originalData.Length - 1, '1');
        }
    }
}
