using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Modified Plessey barcode or MSI Plessey.
    /// </summary>
    public class PdfMsiPlesseyBarcode : Pdf1DBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfMsiPlesseyBarcode"/> class.
        /// </summary>
        public PdfMsiPlesseyBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfMsiPlesseyBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfMsiPlesseyBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            startSymbol = (char)254;
            stopSymbol = (char)255;
            enableCheckSum = true;
            allowedSymbols = CCD1;
            // With a gap of 0, the symbol patterns touch directly, and each eight-width digit
            // forms one continuous run of bars and spaces.
            intercharacterGapSize = 0d;

            colorID['0'] = new PdfWidthInfo((char)0x30, 0x0, new byte[] { 1, 2, 1, 2, 1, 2, 1, 2 });
            colorID['1'] = new PdfWidthInfo((char)0x31, 0x1, new byte[] { 1, 2, 1, 2, 1, 2, 2, 1 });
            colorID['2'] = new PdfWidthInfo((char)0x32, 0x2, new byte[] { 1, 2, 1, 2, 2, 1, 1, 2 });
            colorID['3'] = new PdfWidthInfo((char)0x33, 0x3, new byte[] { 1, 2, 1, 2, 2, 1, 2, 1 });
            colorID['4'] = new PdfWidthInfo((char)0x34, 0x4, new byte[] { 1, 2, 2, 1, 1, 2, 1, 2 });
            colorID['5'] = new PdfWidthInfo((char)0x35, 0x5, new byte[] { 1, 2, 2, 1, 1, 2, 2, 1 });
            colorID['6'] = new PdfWidthInfo((char)0x36, 0x6, new byte[] { 1, 2, 2, 1, 2, 1, 1, 2 });
            colorID['7'] = new PdfWidthInfo((char)0x37, 0x7, new byte[] { 1, 2, 2, 1, 2, 1, 2, 1 });
            colorID['8'] = new PdfWidthInfo((char)0x38, 0x8, new byte[] { 2, 1, 1, 2, 1, 2, 1, 2 });
            colorID['9'] = new PdfWidthInfo((char)0x39, 0x9, new byte[] { 2, 1, 1, 2, 1, 2, 2, 1 });

            colorID[(char)254] = new PdfWidthInfo((char)254, 0x0, new byte[] { 2, 1 });
            colorID[(char)255] = new PdfWidthInfo((char)255, 0x0, new byte[] { 1, 2, 1 });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                int sum = 0, weight = 2;

                // The weights run 2 through 7, starting at the last digit and cycling back to 2
                // after 7.
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int digit = data[i] - '0';
                    sum += digit * weight;
                    weight++;

                    if (weight > 7)
                        weight = 2;
                }

                // The check is 11 less the remainder, 0 for a remainder of 0; a remainder of 1 gives
                // 10, written as the two digits "10". For example, "4" gives a sum of 8, and
                // 11 - 8 = 3.
                return ((11 - sum % 11) % 11).ToString().ToCharArray();
            }

            return null;
        }
    }
}
