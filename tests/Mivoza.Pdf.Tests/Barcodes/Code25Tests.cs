using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class Code25Tests
    {
        [Fact]
        public void InterleavedCodePairsDigitsAndWeightsThemThreeAndOne()
        {
            PdfCode25InterleavedBarcode barcode = BarcodeTestFactory.Create<PdfCode25InterleavedBarcode>("123");
            barcode.EnableCheckSum = true;

            // 3*3 + 2*1 + 1*3 = 14, so the check digit is 6.
            Assert.Equal(new[] { '6' }, barcode.GetCheckSumSymbols());
            // "1236" becomes the pairs 12 and 36; pair 12 takes its bars from 1 (wnnnw) and its
            // spaces from 2 (nwnnw).
            Assert.Equal("\u000c\u0024", BarcodeTestFactory.Call(barcode, "GetDataToEncode", "1236"));
            Assert.Equal(new byte[] { 2, 1, 1, 2, 1, 1, 1, 1, 2, 2 }, barcode.SymbolTable['\u000c'].ModuleWidths);
            Assert.False(barcode.ValidateData("12A"));
        }

        [Fact]
        public void MsiPlesseyCheckDigitWeightsTwoToSevenModulo11()
        {
            // 4*2 + 3*3 + 2*4 + 1*5 = 30; 30 mod 11 = 8, so the check digit is 11 - 8 = 3.
            PdfMsiPlesseyBarcode barcode = BarcodeTestFactory.Create<PdfMsiPlesseyBarcode>("1234");

            Assert.Equal(new[] { '3' }, barcode.GetCheckSumSymbols());
            Assert.False(barcode.ValidateData("12-4"));
            // "6": 6*2 = 12, 12 mod 11 = 1, so the check value is 10, written as the digits 1 0.
            Assert.Equal(new[] { '1', '0' }, BarcodeTestFactory.Create<PdfMsiPlesseyBarcode>("6").GetCheckSumSymbols());
        }
    }
}
