/*
 * FileOptions reads big-endian: 12 34 56 78 gives 0x12345678, FF FE gives -2, 80 00 00 01 gives
 * 0x80000001u, and ReadByte returns -1 past the last byte.
 */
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

            Assert.Equal(0x12345678, reader.ReadInt32());
            Assert.Equal((short)-2, reader.ReadInt16());
            Assert.Equal(0x80000001u, reader.ReadUInt32());
            Assert.Equal(7, reader.ReadByte());
            Assert.Equal(-1, reader.ReadByte());
        }
    }
}
