/*
 * WriteNumbers and WriteIntegers write each value as ASCII text followed by one space.
 */
using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class TreeNodeSerializerTests
    {
        [Fact]
        public void WritesRealsWithoutTrailingZeros()
        {
            MemoryStream stream = new MemoryStream();

            // Whole reals such as 3 and 612 get no decimal point, and 0.000000001 is rounded to
            // "0".
            TreeNodeSerializer.WriteNumbers(stream, 1.25, -0.5, 3, 612, 0.000000001);

            Assert.Equal("1.25 -0.5 3 612 0 ", Encoding.ASCII.GetString(stream.ToArray()));
        }

        [Fact]
        public void WritesObjectNumbersAsIntegers()
        {
            MemoryStream stream = new MemoryStream();

            TreeNodeSerializer.WriteIntegers(stream, 0, 12, 1000000);

            Assert.Equal("0 12 1000000 ", Encoding.ASCII.GetString(stream.ToArray()));
        }

        [Fact]
        public void WritesNegativeIntegersWithTheirDigits()
        {
            MemoryStream stream = new MemoryStream();

            // A negative integer keeps its minus sign before the digits.
            TreeNodeSerializer.WriteIntegers(stream, -250);

            Assert.Equal("-250 ", Encoding.ASCII.GetString(stream.ToArray()));
        }
    }
}
