using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Matrix 2 of 5 barcode or Industrial 2 of 5 barcode.
    /// </summary>
    public class PdfMatrix25Barcode : PdfCode25Barcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfMatrix25Barcode"/> class.
        /// </summary>
        public PdfMatrix25Barcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfMatrix25Barcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfMatrix25Barcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            // One pattern, 255, serves as both the start and the stop, so only a single entry for
            // 255 is registered below.
            startSymbol = stopSymbol = (char)255;
            allowedSymbols = CCD1;
            wideToNarrowRatio = 2d;

            // Each digit has five widths, where 2 marks a wide element drawn at wideToNarrowRatio
            // times the narrow width.
            colorID['0'] = new PdfWidthInfo((char)0x30, 0x0, new byte[] { 1, 1, 2, 2, 1 });
            colorID['1'] = new PdfWidthInfo((char)0x31, 0x1, new byte[] { 2, 1, 1, 1, 2 });
            colorID['2'] = new PdfWidthInfo((char)0x32, 0x2, new byte[] { 1, 2, 1, 1, 2 });
            colorID['3'] = new PdfWidthInfo((char)0x33, 0x3, new byte[] { 2, 2, 1, 1, 1 });
            colorID['4'] = new PdfWidthInfo((char)0x34, 0x4, new byte[] { 1, 1, 2, 1, 2 });
            colorID['5'] = new PdfWidthInfo((char)0x35, 0x5, new byte[] { 2, 1, 2, 1, 1 });
            colorID['6'] = new PdfWidthInfo((char)0x36, 0x6, new byte[] { 1, 2, 2, 1, 1 });
            colorID['7'] = new PdfWidthInfo((char)0x37, 0x7, new byte[] { 1, 1, 1, 2, 2 });
            colorID['8'] = new PdfWidthInfo((char)0x38, 0x8, new byte[] { 2, 1, 1, 2, 1 });
            colorID['9'] = new PdfWidthInfo((char)0x39, 0x9, new byte[] { 1, 2, 1, 2, 1 });

            colorID[(char)255] = new PdfWidthInfo((char)255, 0x0, new byte[] { 2, 1, 1, 1, 1 });
        }
    }
}
