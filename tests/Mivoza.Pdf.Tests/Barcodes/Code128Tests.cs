using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class Code128Tests
    {
        [Fact]
        public void SetBCheckSymbolIsTheWeightedSumModulo103()
        {
            // Start B 104 + W 55*1 + i 73*2 + k 75*3 + i 73*4 = 822; 822 mod 103 = 101, the set B
            // symbol that switches to set A, drawn 3 1 1 1 4 1.
            PdfCode128BBarcode barcode = BarcodeTestFactory.Create<PdfCode128BBarcode>("Wiki");

            char check = barcode.GetCheckSumSymbols()[0];

            Assert.Equal(101, barcode.ResolvePciture[check].SplitQueue);
            Assert.Equal(new byte[] { 3, 1, 1, 1, 4, 1 }, barcode.ResolvePciture[check].ShowDatabase);
            Assert.False(barcode.ValidateData("\u0001"));
        }

        [Fact]
        public void SetATakesControlCharactersButNotLowerCase()
        {
            PdfCode128ABarcode barcode = BarcodeTestFactory.Create<PdfCode128ABarcode>("A\t");

            // Start A 103 + A 33*1 + HT 73*2 = 282; 282 mod 103 = 76.
            Assert.Equal(76, barcode.ResolvePciture[barcode.GetCheckSumSymbols()[0]].SplitQueue);
            Assert.False(barcode.ValidateData("a"));
        }
    }
}
