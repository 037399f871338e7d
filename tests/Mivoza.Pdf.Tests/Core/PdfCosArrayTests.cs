/*
 * Clear empties the array and sets IsModified again, even after the flag was reset to false.
 */
using Mivoza.Pdf.Core.Cos;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class PdfCosArrayTests
    {
        [Fact]
        public void ClearingAnUnchangedArrayMarksItModifiedForAnIncrementalSave()
        {
            PdfCosArray array = new PdfCosArray(1, 2);
            array.IsModified = false;

            array.Clear();

            Assert.Equal(0, array.Length);
            Assert.True(array.IsModified);
        }
    }
}
