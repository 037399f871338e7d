using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class Code93Tests
    {
        [Fact]
        public void CheckCharactersOfTest93AreCAndK()
        {
            // C: T*6 + E*5 + S*4 + T*3 + 9*2 + 3*1 = 464, mod 47 = 41 '+';
            // K: the same with '+' appended and weights 7..1 = 617, mod 47 = 6.
            PdfCode93Barcode barcode = BarcodeTestFactory.Create<PdfCode93Barcode>("TEST93");

            Assert.Equal(new[] { '+', '6' }, barcode.GetCheckSumSymbols());
            Assert.False(barcode.ValidateData("test"));
        }

        [Fact]
        public void ExtendedCodeWritesAsciiThroughShiftSymbolsOfNineModules()
        {
            // Full ASCII: 'a' is (+)A and '!' is (/)A.
            PdfCode93ExtendedBarcode barcode = BarcodeTestFactory.Create<PdfCode93ExtendedBarcode>("a!");

            Assert.Equal("\u00feA\u00fdA", BarcodeTestFactory.Call(barcode, "GetDataToEncode", "a!"));
            foreach (char shift in "\u00fb\u00fc\u00fd\u00fe")
            {
                Assert.Equal(9, barcode.ResolvePciture[shift].OrderPlugin(1));
            }
        }
    }
}
