/*
 * Sets up a Code 25 variant that takes only the digits 0 to 9 between a start symbol 'þ' and a
 * stop symbol 'ÿ', with a wide-to-narrow ratio of 2. Each digit maps to a five-entry pattern of 1s
 * and 2s that contains exactly two 2s. The start and stop symbols each have three entries.
 */
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCoop25Barcode : PdfCode25Barcode
    {
        public PdfCoop25Barcode() : base()
        {
        }

        public PdfCoop25Barcode(string data) : base(data)
        {
        }

        /// <summary>
        /// Does not call base.Initialize, so every field set here must be complete on its own.
        /// </summary>
        protected override void Initialize()
        {
            startSymbol = 'þ';
            stopSymbol = 'ÿ';
            allowedSymbols = "þÿ0123456789";
            wideToNarrowRatio = 2;

            // The second argument of each digit is its own value.
            colorID['0'] = new ColorComponent('0', 0, new byte[] { 2, 2, 1, 1, 1 });
            colorID['1'] = new ColorComponent('1', 1, new byte[] { 1, 1, 1, 2, 2 });
            colorID['2'] = new ColorComponent('2', 2, new byte[] { 1, 1, 2, 1, 2 });
            colorID['3'] = new ColorComponent('3', 3, new byte[] { 1, 1, 2, 2, 1 });
            colorID['4'] = new ColorComponent('4', 4, new byte[] { 1, 2, 1, 1, 2 });
            colorID['5'] = new ColorComponent('5', 5, new byte[] { 1, 2, 1, 2, 1 });
            colorID['6'] = new ColorComponent('6', 6, new byte[] { 1, 2, 2, 1, 1 });
            colorID['7'] = new ColorComponent('7', 7, new byte[] { 2, 1, 1, 1, 2 });
            colorID['8'] = new ColorComponent('8', 8, new byte[] { 2, 1, 1, 2, 1 });
            colorID['9'] = new ColorComponent('9', 9, new byte[] { 2, 1, 2, 1, 1 });
            // Unlike the digits, the start and stop symbols both pass 0 as the second argument.
            colorID['þ'] = new ColorComponent('þ', 0, new byte[] { 2, 1, 2 });
            colorID['ÿ'] = new ColorComponent('ÿ', 0, new byte[] { 1, 2, 2 });
        }
    }
}
