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
        public void Ean128StartsWithFnc1AheadOfTheIdentifier()
        {
            // Start B 104 + FNC1 102*1 + '0' 16*2 + '1' 17*3 + '1' 17*4 + '2' 18*5 + '3' 19*6 = 561;
            // 561 mod 103 = 46, 'N'.
            PdfEan128Barcode barcode = BarcodeTestFactory.Create<PdfEan128Barcode>("123");
            barcode.ApplicationIdentifier = "01";

            // The start and stop symbols are left out here: the constructor, not run, turns them on.
            Assert.Equal("\u00f001123N", BarcodeTestFactory.Call(barcode, "GetBarcodeSymbols"));
        }
    }
}
