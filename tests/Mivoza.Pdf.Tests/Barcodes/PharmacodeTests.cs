using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class PharmacodeTests
    {
        [Fact]
        public void ValueBecomesNarrowAndWideBarsFromTheLowestBitUp()
        {
            // 1234 even: wide, 616; even: wide, 307; odd: narrow, 153; narrow, 76; wide, 37;
            // narrow, 18; wide, 8; wide, 3; narrow, 1; narrow, 0. Read back from the last bar.
            PdfPharmacodeBarcode barcode = BarcodeTestFactory.Create<PdfPharmacodeBarcode>("1234");

            Assert.Equal("1122121122", BarcodeTestFactory.Call(barcode, "GetDataToEncode", "1234"));
            // '2' draws the wide bar, three modules.
            Assert.Equal(new byte[] { 3 }, barcode.SymbolTable['2'].ModuleWidths);
            Assert.False(barcode.ValidateData("2"));
            Assert.False(barcode.ValidateData("131071"));
        }
    }
}
