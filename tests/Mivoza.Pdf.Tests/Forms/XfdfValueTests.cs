using Mivoza.Pdf.Forms;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Forms
{
    public class XfdfValueTests
    {
        // A name value (such as a check box state) is written to XFDF and XML with its #XX
        // escapes resolved (PDF 32000-1, 7.3.5): #20 is a space, #23 '#', #2F '/'.
        [Theory]
        [InlineData("Yes", "Yes")]
        [InlineData("A#20B", "A B")]
        [InlineData("#23#2Fx", "#/x")]
        [InlineData("caf#E9", "caf\u00E9")]
        public void NameValueEscapesAreResolved(string name, string expected)
        {
            Assert.Equal(expected, DirectoryDictionary.SplitQueue(name));
        }

        // FDF /SetFf sets the flags it names and /ClrFf clears those it names; a flag that a mask
        // doesn't name keeps its state (long.MaxValue: the mask is absent). /ClrFf 2 leaves the
        // read-only bit 1 off.
        [Theory]
        [InlineData(false, 1L, 1L, long.MaxValue, true)]
        [InlineData(true, 1L, 2L, long.MaxValue, true)]
        [InlineData(true, 1L, long.MaxValue, 1L, false)]
        [InlineData(false, 1L, long.MaxValue, 2L, false)]
        public void FdfFlagMasksChangeOnlyTheFlagsTheyName(bool flag, long bit, long setFf, long clrFf, bool expected)
        {
            Assert.Equal(expected, PdfField.MaskFlag(flag, bit, setFf, clrFf));
        }
    }
}
