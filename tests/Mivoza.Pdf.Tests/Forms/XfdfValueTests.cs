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
            Assert.Equal(expected, DirectoryDictionary.UnescapeName(name));
        }
    }
}
