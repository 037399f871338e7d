/*
 * Checks the bit reader used for sampled functions. Values are taken most significant bit first
 * across byte boundaries, and a byte leaves the stream only when its bits are first needed.
 */
using System.IO;
using Mivoza.Pdf.PdfFunctions;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class FunctionTests
    {
        [Fact]
        public void SamplesAreReadMostSignificantBitFirstAcrossByteBoundaries()
        {
            // 1011 0100 1111 0000: 1 | 01 | 1010 | 0 1111 0000 and three missing bits read as 0.
            BitStreamReader reader = new BitStreamReader(new MemoryStream(new byte[] { 0xB4, 0xF0 }));

            Assert.Equal(1u, reader.ReadBits(1));
            Assert.Equal(1u, reader.ReadBits(2));
            Assert.Equal(10u, reader.ReadBits(4));
            Assert.Equal(0x780u, reader.ReadBits(12));
        }

        [Fact]
        public void WholeBytesAreLeftInTheStreamUntilTheirBitsAreNeeded()
        {
            // The sampled function reads 8-bit and wider samples from the stream itself.
            MemoryStream stream = new MemoryStream(new byte[] { 0x80, 0x7F });
            BitStreamReader reader = new BitStreamReader(stream);

            reader.ReadBits(4);

            // Four bits need only the first byte, so the second is still unread.
            Assert.Equal(1, stream.Position);
        }
    }
}
