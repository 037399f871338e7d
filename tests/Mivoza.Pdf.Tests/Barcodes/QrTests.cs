/*
 * Encodes HELLO at level L and reads back the module grid to check the version 1 size, the
 * top-left finder pattern with its separator, the timing pattern along row 6 and the dark module
 * at row 13, column 8.
 */
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class QrTests
    {
        [Fact]
        public void ShortTextGivesVersion1WithFinderTimingAndDarkModule()
        {
            QrSegment symbol = new QrCodeGenerator().EncodeText("HELLO", PdfQrBarcodeErrorCorrectionLevel.L, PdfQrBarcodeCharacterSet.ISO88591);
            sbyte[][] modules = symbol.GetModuleArray();

            // 0 marks a dark module. Version 1 is 21 modules a side.
            Assert.Equal(21, symbol.GetWidth());
            Assert.Equal(new sbyte[] { 0, 0, 0, 0, 0, 0, 0, 1 }, modules[0][..8]);
            Assert.Equal(new sbyte[] { 0, 1, 1, 1, 1, 1, 0, 1 }, modules[1][..8]);
            Assert.Equal(new sbyte[] { 0, 1, 0, 1, 0 }, modules[6][8..13]);
            Assert.Equal(0, modules[13][8]);
        }
    }
}
