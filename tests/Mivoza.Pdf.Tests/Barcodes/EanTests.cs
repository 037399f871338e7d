using System.Reflection;
using System.Runtime.CompilerServices;
using Mivoza.Pdf.Graphics;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class EanTests
    {
        // The EAN barcodes' Initialize sets the size of the default font, so these are built with
        // their data alone; the check digit needs nothing else.
        private static T WithData<T>(string data) where T : PdfEanBarcode
        {
            T barcode = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            typeof(PdfBarcode).GetField("data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(barcode, data);
            return barcode;
        }

        [Fact]
        public void CheckDigitWeightsThreeAndOneFromTheRightOverPrefixAndData()
        {
            // 4006381333931: 3*3 + 9 + 3*3 + 3 + 3*3 + 1 + 8*3 + 3 + 6*3 + 0 + 0 + 4 = 89, so 1.
            Assert.Equal(new[] { '1' }, WithData<PdfEan13Barcode>("400638133393").GetCheckSumSymbols());
            // ISBN 0-306-40615 takes the 978 prefix: 9780306406157.
            Assert.Equal(new[] { '7' }, WithData<PdfIsbnBarcode>("030640615").GetCheckSumSymbols());
        }

        [Fact]
        public void UpceCheckDigitComesFromTheExpandedUpca()
        {
            // 0425261 ends in 1, so it expands to 0 42 1 0000 526: 6*3 + 2 + 5*3 + 1 + 2*3 + 4 = 46,
            // so the check digit is 4.
            PdfUpceBarcode barcode = WithData<PdfUpceBarcode>("0425261");

            Assert.Equal("04252614", BarcodeTestFactory.Call(barcode, "GetBarcodeText"));
        }
    }
}
