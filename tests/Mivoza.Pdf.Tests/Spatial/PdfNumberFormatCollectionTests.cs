using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Spatial;
using Xunit;

namespace Mivoza.Pdf.Tests.Spatial
{
    public class PdfNumberFormatCollectionTests
    {
        // An entry that is not a dictionary is skipped; the formats after it still load.
        [Fact]
        public void FormatsAfterASkippedEntryAreLoaded()
        {
            PdfCosDictionary first = new PdfCosDictionary();
            PdfCosDictionary second = new PdfCosDictionary();
            PdfCosArray array = new PdfCosArray();
            array.Add(new PdfCosArray());
            array.Add(first);
            array.Add(second);

            PdfNumberFormatCollection formats = new PdfNumberFormatCollection(array);

            Assert.Equal(2, formats.Count);
            Assert.True(ReferenceEquals(first, formats[0].CosDictionary));
            Assert.True(ReferenceEquals(second, formats[1].CosDictionary));
        }

        // Replacing a format puts the new dictionary in the old one's place in the array.
        [Fact]
        public void ReplacedFormatIsReplacedInTheArray()
        {
            PdfCosDictionary old = new PdfCosDictionary();
            PdfCosDictionary replacement = new PdfCosDictionary();
            PdfCosArray array = new PdfCosArray();
            array.Add(new PdfCosDictionary());
            array.Add(old);

            PdfNumberFormatCollection formats = new PdfNumberFormatCollection(array);
            formats[1] = new PdfNumberFormat(replacement);

            Assert.Equal(2, array.Length);
            Assert.Equal(-1, array.IndexOf(old));
            Assert.Equal(1, array.IndexOf(replacement));
        }
    }
}
