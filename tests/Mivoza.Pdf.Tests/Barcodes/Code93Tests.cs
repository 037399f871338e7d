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
        public void DataTakesOnlyTheCharactersTheTableEncodes()
        {
            // '*' is the start symbol, and lower case has no symbol of its own.
            PdfCode93Barcode barcode = BarcodeTestFactory.Create<PdfCode93Barcode>(null);

            Assert.True(barcode.ValidateData("A-. $/+%"));
            Assert.False(barcode.ValidateData("A*"));
            Assert.False(barcode.ValidateData("abcd"));
        }

        [Fact]
        public void ExtendedCodeWritesAsciiThroughShiftSymbolsAndEverySymbolIsNineModules()
        {
            // Full ASCII: 'a' is (+)A and '!' is (/)A.
            PdfCode93ExtendedBarcode barcode = BarcodeTestFactory.Create<PdfCode93ExtendedBarcode>("a!");

            Assert.Equal("\u00feA\u00fdA", BarcodeTestFactory.Call(barcode, "GetDataToEncode", "a!"));
            // Every Code 93 symbol is three bars and three spaces over nine modules; the stop
            // symbol carries one more termination bar.
            foreach (var symbol in barcode.SymbolTable)
            {
                Assert.Equal(symbol.Key == '\u00ff' ? 10 : 9, symbol.Value.ComputeWidth(1));
            }
        }
    }
}
