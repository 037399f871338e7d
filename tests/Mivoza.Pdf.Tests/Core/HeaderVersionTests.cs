/*
 * ReadHeader searches for the "%PDF-" marker, so leading bytes are skipped, and takes the version
 * after it. A file without the marker gives false and leaves HeaderVersion null.
 */
using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class HeaderVersionTests
    {
        [Fact]
        public void VersionIsReadAfterTheMarkerEvenPastLeadingBytes()
        {
            byte[] file = Encoding.ASCII.GetBytes("junk\n%PDF-1.4\n1 0 obj\n<<>>\nendobj\n");
            ConnectionDesigner reader = new ConnectionDesigner(new MemoryStream(file));

            Assert.True(reader.ReadHeader());
            Assert.Equal("1.4", reader.HeaderVersion);
        }

        [Fact]
        public void FileWithoutMarkerHasNoVersion()
        {
            // This file starts with '%' but not with the marker, so a check for '%' alone is not
            // enough.
            byte[] file = Encoding.ASCII.GetBytes("%PS-Adobe-3.0\n1 0 obj\n<<>>\nendobj\n");
            ConnectionDesigner reader = new ConnectionDesigner(new MemoryStream(file));

            Assert.False(reader.ReadHeader());
            Assert.Null(reader.HeaderVersion);
        }
    }
}
