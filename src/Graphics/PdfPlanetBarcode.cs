using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents United States Postal Service Planet barcode or PLANET.
    /// </summary>
    public class PdfPlanetBarcode : PdfPostalBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPlanetBarcode"/> class.
        /// </summary>
        public PdfPlanetBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPlanetBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfPlanetBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The '*' frame bar is used as both the start and the stop mark.
            startSymbol = stopSymbol = (char)0x2A;
            enableCheckSum = true;
            allowedSymbols = CCD1;
            // A Planet code is 12 or 14 digits with the check digit, which is added after the
            // data, so the data is 11 or 13 digits.
            requiredLength = new int[] { 11, 13 };

            // Each digit uses five bars, where 2 is a tall bar and 1 is a short bar: three tall and
            // two short, the PostNet pattern with the heights swapped.
            colorID['0'] = new PdfPostalSymbolInfo((char)0x30, 0x0, new byte[] { 1, 1, 2, 2, 2 });
            colorID['1'] = new PdfPostalSymbolInfo((char)0x31, 0x1, new byte[] { 2, 2, 2, 1, 1 });
            colorID['2'] = new PdfPostalSymbolInfo((char)0x32, 0x2, new byte[] { 2, 2, 1, 2, 1 });
            colorID['3'] = new PdfPostalSymbolInfo((char)0x33, 0x3, new byte[] { 2, 2, 1, 1, 2 });
            colorID['4'] = new PdfPostalSymbolInfo((char)0x34, 0x4, new byte[] { 2, 1, 2, 2, 1 });
            colorID['5'] = new PdfPostalSymbolInfo((char)0x35, 0x5, new byte[] { 2, 1, 2, 1, 2 });
            colorID['6'] = new PdfPostalSymbolInfo((char)0x36, 0x6, new byte[] { 2, 1, 1, 2, 2 });
            colorID['7'] = new PdfPostalSymbolInfo((char)0x37, 0x7, new byte[] { 1, 2, 2, 2, 1 });
            colorID['8'] = new PdfPostalSymbolInfo((char)0x38, 0x8, new byte[] { 1, 2, 2, 1, 2 });
            colorID['9'] = new PdfPostalSymbolInfo((char)0x39, 0x9, new byte[] { 1, 2, 1, 2, 2 });
            colorID['*'] = new PdfPostalSymbolInfo((char)0x2A, 0x0, new byte[] { 2 });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] symbols = new char[1];
                int sum = 0;

                // This is a plain digit sum, so the order of the digits does not matter; the digit
                // is chosen so that sum plus check is a multiple of 10. For example, a sum of 23
                // gives 7.
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int digit = data[i] - '0';
                    sum += digit;
                }

                if (sum % 10 == 0)
                    symbols[0] = '0';
                else
                    symbols[0] = (char)('0' + (10 - (sum % 10)));

                return symbols;
            }

            return null;
        }
    }
}
