/*
 * Checks that a Bates number is the start number plus the page index, zero-padded to Digits and
 * wrapped in the prefix and suffix; 998 + 3 = 1001 outgrows three digits and is written in full.
 */
using Mivoza.Pdf.Content;
using Xunit;

namespace Mivoza.Pdf.Tests.Content
{
    public class BatesNumberTests
    {
        [Theory]
        [InlineData(1, 6, "", "", 0, "000001")]
        [InlineData(998, 3, "ABC-", "/X", 3, "ABC-1001/X")]
        public void NumbersFollowThePageIndexPaddedToTheDigits(int start, int digits, string prefix, string suffix, int pageIndex, string expected)
        {
            PdfBatesNumberProvider provider = new PdfBatesNumberProvider();
            provider.StartNumber = start;
            provider.Digits = digits;
            provider.Prefix = prefix;
            provider.Suffix = suffix;

            Assert.Equal(expected, provider.GetBatesNumber(pageIndex));
        }
    }
}
