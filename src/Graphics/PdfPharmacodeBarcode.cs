using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Pharmaceutical Bianry Code barcode or Pharmacode.
    /// </summary>
    public class PdfPharmacodeBarcode : Pdf1DBarcode
    {
        /// <summary>
        /// This is a separate field from any base ratio; the DrawSymbol method in this class reads
        /// it.
        /// </summary>
        protected double wideToNarrowRatio;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPharmacodeBarcode"/> class.
        /// </summary>
        public PdfPharmacodeBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPharmacodeBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfPharmacodeBarcode(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Gets or sets the width ratio of space and bar widths.
        /// </summary>
        /// <value>The ratio of wide to narrow space or bar width. The default value is 3.0.</value>
        /// <remarks>
        /// <para>The wide to narrow ratio determines ratio of space and bar widths. 
        /// The user can select any number from 3.0 to 4.0. The default value is 3.0. 
        /// This does not affect barcode symbol size.</para>
        /// </remarks>
        public double WideToNarrowRatio
        {
            get { return wideToNarrowRatio; }
            set
            {
                wideToNarrowRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the intercharacter gap in bar and space sizes units.
        /// </summary>
        /// <value>The size of the intercharacter gap. Default value is 2.8.</value>
        /// <remarks>
        /// This value must be 3.0 bar and space width sizes or greater. 
        /// Intercharacter gap size can not be less than 3.0 bar and space widths.
        /// If the intercharacter gap size is assigned with value less than 3.0 
        /// then the resulting image will have an unacceptably small intercharacter gap. 
        /// The intercharacter gap is displayed in the label color.
        /// </remarks>
        public double IntercharacterSpaceSize
        {
            get { return intercharacterGapSize; }
            set
            {
                intercharacterGapSize = value;
            }
        }

        protected override void Initialize()
        {
            // Both symbols are '\0' so that no start or stop pattern is drawn.
            startSymbol = stopSymbol = '\0';
            xDimension = 1.44f;
            wideToNarrowRatio = 3d;
            intercharacterGapSize = 2.8f;
            allowedSymbols = CCD1;

            // Only the first width is checked when drawing, so any value greater than 1 marks a
            // wide bar.
            colorID['2'] = new PdfWidthInfo((char)0x32, 0x2, new byte[] { 3 });
            colorID['1'] = new PdfWidthInfo((char)0x31, 0x1, new byte[] { 1 });
        }

        internal override double DrawSymbol(char symbol, double x, double y, double height, double barWidth)
        {
            PdfWidthInfo info = (PdfWidthInfo)colorID[symbol];
            double left = x;
            // The variable left keeps the caller's x, so the returned width excludes both the
            // offset and base.left.
            x += base.left;

            if (info.Widths[0] > 1)
            {
                this.optionsSet.FillRectangle(x + barWidthReduction / 2f, y, barWidth * wideToNarrowRatio - barWidthReduction, height, barColor);
                x += barWidth * wideToNarrowRatio;
            }
            else
            {
                this.optionsSet.FillRectangle(x + barWidthReduction / 2f, y, barWidth - barWidthReduction, height, barColor);
                x += barWidth;
            }

            return x - base.left - left;
        }

        protected override string GetDataToEncode(string originalData)
        {
            var bars = new System.Text.StringBuilder();
            // int.Parse throws on overflow or on an empty string, but ValidateData limits the
            // value to the range 3 to 131070.
            int value = int.Parse(originalData);

            // This is a bijective base-2 conversion: an odd value adds a narrow bar and an even
            // value adds a wide bar. For example, 3 is odd, which gives "1" and leaves 1; that is
            // odd again, which gives "11" and leaves 0.
            while (value != 0)
            {
                if (value % 2 == 0)
                {
                    // '2' is the wide bar of the encoding table, '1' the narrow one.
                    bars.Insert(0, "2");
                    value = (value - 2) / 2;
                }
                else
                {
                    bars.Insert(0, "1");
                    value = (value - 1) / 2;
                }
            }

            return bars.ToString();
        }

        protected internal override bool ValidateData(string rawData)
        {
            bool result = base.ValidateData(rawData);

            if (result)
            {
                int value = int.Parse(rawData);
                // The range 3 to 131070 covers codes of 2 to 16 bars; a 16-bar code of all wide
                // bars gives 2^17 - 2 = 131070.
                result = value >= 3 && value <= 131070;
            }

            return result;
        }
    }
}
