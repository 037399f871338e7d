/*
 * Encodes numeric Code 2 of 5 barcodes. Initialize sets the start and stop characters, the allowed
 * symbols, a wide-to-narrow ratio of 3, and a nine-width pattern for each digit.
 * GetCheckSumSymbols adds an optional mod 10 check digit. GetSymbolWidth measures each symbol with
 * the same ratio that DrawSymbol draws with, so measured and drawn widths agree.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents the Code 2 of 5 barcode.
    /// </summary>
    public class PdfCode25Barcode : Pdf1DBarcode
    {
        /// <summary>
        /// The width multiplier applied to any pattern element wider than 1; both measuring and
        /// drawing read it.
        /// </summary>
        protected double wideToNarrowRatio;

        /// <summary>
        /// Initializes a new instance of the <c>PdfCode25Barcode</c> class.
        /// </summary>
        public PdfCode25Barcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>PdfCode25Barcode</c> class.
        /// </summary>
        /// <param name="data">Barcode data.</param>
        public PdfCode25Barcode(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Gets or sets wide width to narrow width ratio.
        /// </summary>
        public double WideToNarrowRatio
        {
            get { return wideToNarrowRatio; }
            set { wideToNarrowRatio = value; }
        }

        /// <summary>
        /// Initializes the barcode.
        /// </summary>
        protected override void Initialize()
        {
            startSymbol = 'þ';
            stopSymbol = 'ÿ';

            allowedSymbols = XmlFileSite.SaveToolbox(232072);
            // Resets the ratio to 3 on each Initialize call, replacing any earlier
            // WideToNarrowRatio setting.
            wideToNarrowRatio = 3;

            // Each digit has five bars at even indices and four spaces at odd indices. Exactly two
            // bars are wide, e.g. indices 4 and 6 for '0', and every space is narrow.
            colorID['0'] = new OptionsEditor('0', 0, new byte[] { 1, 1, 1, 1, 3, 1, 3, 1, 1 });
            colorID['1'] = new OptionsEditor('1', 1, new byte[] { 3, 1, 1, 1, 1, 1, 1, 1, 3 });
            colorID['2'] = new OptionsEditor('2', 2, new byte[] { 1, 1, 3, 1, 1, 1, 1, 1, 3 });
            colorID['3'] = new OptionsEditor('3', 3, new byte[] { 3, 1, 3, 1, 1, 1, 1, 1, 1 });
            colorID['4'] = new OptionsEditor('4', 4, new byte[] { 1, 1, 1, 1, 3, 1, 1, 1, 3 });
            colorID['5'] = new OptionsEditor('5', 5, new byte[] { 3, 1, 1, 1, 3, 1, 1, 1, 1 });
            colorID['6'] = new OptionsEditor('6', 6, new byte[] { 1, 1, 3, 1, 3, 1, 1, 1, 1 });
            colorID['7'] = new OptionsEditor('7', 7, new byte[] { 1, 1, 1, 1, 1, 1, 3, 1, 3 });
            colorID['8'] = new OptionsEditor('8', 8, new byte[] { 3, 1, 1, 1, 1, 1, 3, 1, 1 });
            colorID['9'] = new OptionsEditor('9', 9, new byte[] { 1, 1, 3, 1, 1, 1, 3, 1, 1 });
            // Start and stop use five-element patterns and take value 0, since they are not data.
            colorID[startSymbol] = new OptionsEditor(startSymbol, 0, new byte[] { 3, 1, 3, 1, 1 });
            colorID[stopSymbol] = new OptionsEditor(stopSymbol, 0, new byte[] { 3, 1, 1, 1, 3 });
        }

        /// <summary>
        /// Returns calculated checksum symbols.
        /// </summary>
        /// <returns>Character array that contains checksum symbols.</returns>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] checkSum = new char[1];

                int value = 0;
                // Weights alternate 3 and 1 starting from the rightmost digit. For "123" this
                // gives 3*3 + 2*1 + 1*3 = 14, and the check digit is 10 - 4 = '6'.
                bool evenIndex = true;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int t = evenIndex ? 3 : 1;
                    // The character is read as a digit by subtracting '0'.
                    int n = data[i] - '0';
                    value += n * t;
                    evenIndex = !evenIndex;
                }

                // A sum that is a multiple of 10 yields '0' rather than the two-digit value 10.
                if (value % 10 == 0)
                    checkSum[0] = '0';
                else
                    checkSum[0] = (char)('0' + (10 - value % 10));

                return checkSum;
            }

            return null;
        }

        internal override double GetSymbolWidth(char symbol)
        {
            OptionsEditor lineInstance = colorID[symbol];
            // A character with no table entry takes no width.
            if (lineInstance == null)
                return 0;

            // The same ratio that DrawSymbol uses for wide elements is passed here, so layout and
            // drawing agree.
            return lineInstance.ComputeWidth(wideToNarrowRatio);
        }

        internal override double DrawSymbol(char c, double x, double y, double barHeight, double narrowWidth)
        {
            OptionsEditor code25DataSet = colorID[c];

            double oldX = x;
            // x arrives relative to left; the offset is added for drawing and removed again on
            // return.
            x = left + x;

            if (code25DataSet != null)
            {
                for (int i = 0; i < code25DataSet.ModuleWidths.Length; i++)
                {
                    // Even indices are bars and are filled; odd indices are spaces and only move x
                    // forward.
                    if (i % 2 == 0) 
                    {
                        // Only "wider than 1" matters: any such element is drawn at narrowWidth
                        // times the ratio, not at its table width.
                        if (code25DataSet.ModuleWidths[i] > 1)
                        {
                            // Each bar is narrowed by barWidthReduction and shifted right by half
                            // of it, so it stays centred in its slot, while x still advances by
                            // the full slot width.
                            optionsSet.FillRectangle(x + barWidthReduction * 0.5, y, narrowWidth * wideToNarrowRatio - barWidthReduction, barHeight, barColor);
                            x += narrowWidth * wideToNarrowRatio;
                        }
                        else
                        {
                            optionsSet.FillRectangle(x + barWidthReduction * 0.5, y, narrowWidth - barWidthReduction, barHeight, barColor);
                            x += narrowWidth;
                        }
                    }
                    else
                    {
                        if (code25DataSet.ModuleWidths[i] > 1)
                            x += narrowWidth * wideToNarrowRatio;
                        else
                            x += narrowWidth;
                    }
                }
            }

            // Returns the width this symbol used. For '0' with narrowWidth 1 and ratio 3 that is
            // 7*1 + 2*3 = 13.
            return x - left - oldX;
        }
    }
}
