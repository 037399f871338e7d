using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class PostalTests
    {
        [Fact]
        public void Rm4sccCheckSymbolOfTheRoyalMailExampleIsK()
        {
            // Upper rows 5+4+1+1+5+3+1+2 = 22 (4), lower columns 5+0+4+5+4+2+2+5 = 27 (3).
            PdfRm4sccBarcode barcode = BarcodeTestFactory.Create<PdfRm4sccBarcode>("SN34RD1A");

            Assert.Equal(new[] { 'K' }, barcode.GetCheckSumSymbols());
            // Four bars with a one-module gap between them take seven modules.
            Assert.Equal(7, barcode.SymbolTable['K'].ComputeWidth(1));
            Assert.False(barcode.ValidateData("sn34"));
        }

        [Fact]
        public void PostNetTakesFiveNineOrElevenDigitsCompletesTheSumToTenAndPlanetInvertsItsBars()
        {
            PdfPostNetBarcode barcode = BarcodeTestFactory.Create<PdfPostNetBarcode>("12345");

            // 1+2+3+4+5 = 15, so the check digit is 5.
            Assert.Equal(new[] { '5' }, barcode.GetCheckSumSymbols());
            Assert.False(barcode.ValidateData("1234"));
            Assert.True(barcode.ValidateData("123456789"));

            // A digit is two tall bars of five in PostNet and three in Planet: 0 is 11000 and 00111.
            Assert.Equal(new byte[] { 2, 2, 1, 1, 1 }, barcode.SymbolTable['0'].ModuleWidths);
            Assert.Equal(new byte[] { 1, 1, 2, 2, 2 }, BarcodeTestFactory.Create<PdfPlanetBarcode>(null).SymbolTable['0'].ModuleWidths);
        }

        [Fact]
        public void PlanetTakesElevenOrThirteenDigitsToWhichTheCheckDigitIsAdded()
        {
            PdfPlanetBarcode barcode = BarcodeTestFactory.Create<PdfPlanetBarcode>(null);

            Assert.True(barcode.ValidateData("12345678901"));
            Assert.True(barcode.ValidateData("1234567890123"));
            Assert.False(barcode.ValidateData("123456789012"));
        }
    }
}
