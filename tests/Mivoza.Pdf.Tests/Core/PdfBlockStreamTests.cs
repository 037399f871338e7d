/*
 * Seeking -2 from the end of five bytes lands at position 3, so the next two reads give the bytes
 * 4 and 5.
 */
using System.IO;
using Mivoza.Pdf.Core;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class PdfBlockStreamTests
    {
        [Fact]
        public void SeekFromTheEndWithANegativeOffsetReadsTheTrailingBytes()
        {
            PdfBlockStream stream = new PdfBlockStream();
            stream.Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);

            Assert.Equal(3, stream.Seek(-2, SeekOrigin.End));
            Assert.Equal(4, stream.ReadByte());
            Assert.Equal(5, stream.ReadByte());
        }
    }
}
