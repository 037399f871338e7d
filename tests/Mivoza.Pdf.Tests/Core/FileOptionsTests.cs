using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class FileOptionsTests
    {
        [Fact]
        public void ReadsBigEndianValues()
        {
            FileOptions reader = new FileOptions(new System.IO.MemoryStream(new byte[] { 0x12, 0x34, 0x56, 0x78, 0xFF, 0xFE, 0x80, 0x00, 0x00, 0x01, 0x07 }));

            Assert.Equal(0x12345678, reader.SplitQueue());
            Assert.Equal((short)-2, reader.OrderPlugin());
            Assert.Equal(0x80000001u, reader.ShowDatabase());
            Assert.Equal(7, reader.DetachMenu());
            Assert.Equal(-1, reader.DetachMenu());
        }
    }
}
