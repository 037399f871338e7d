/*
 * Checks three Code 39 barcodes built by BarcodeTestFactory without running their constructors:
 * the plain code's modulo 43 check character and its wide and narrow module widths, how the
 * extended code turns lower case and control characters into shift pairs, and the PZN check digit;
 * each test also gives ValidateData one input it must refuse.
 */
using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class Code39Tests
    {
        [Fact]
        public void CheckCharacterIsTheSumOfValuesModulo43()
        {
            // C 12 + O 24 + D 13 + E 14 + 3 + 9 = 75; 75 mod 43 = 32, the value of 'W'.
            PdfCode39Barcode barcode = BarcodeTestFactory.Create<PdfCode39Barcode>("CODE39");
            barcode.EnableCheckSum = true;

            Assert.Equal(new[] { 'W' }, barcode.GetCheckSumSymbols());
            // 'A' is wide-narrow-narrow-narrow-narrow-wide-narrow-narrow-wide.
            Assert.Equal(new byte[] { 3, 1, 1, 1, 1, 3, 1, 1, 3 }, barcode.SymbolTable['A'].ModuleWidths);
            Assert.False(barcode.ValidateData("code39"));
        }

        [Fact]
        public void ExtendedCodeTakesEveryAsciiCharacterThroughShiftPairs()
        {
            PdfCode39ExtendedBarcode barcode = BarcodeTestFactory.Create<PdfCode39ExtendedBarcode>("Ab\r");

            // 'A' stays itself, 'b' becomes the pair +B and carriage return (13) becomes $M.
            Assert.Equal("A+B$M", BarcodeTestFactory.Call(barcode, "GetDataToEncode", "Ab\r"));
            Assert.False(barcode.ValidateData("\u00e9"));
        }

        [Fact]
        public void PznCheckDigitWeightsTheDigitsTwoToSevenModulo11()
        {
            // 1*2 + 2*3 + 3*4 + 4*5 + 5*6 + 6*7 = 112; 112 mod 11 = 2.
            PdfPznBarcode barcode = BarcodeTestFactory.Create<PdfPznBarcode>("123456");

            Assert.Equal(new[] { '2' }, barcode.GetCheckSumSymbols());
            Assert.False(barcode.ValidateData("12345"));
        }
    }
}
