using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Barcodes
{
    public class DataMatrixTests
    {
        private static byte[] Bytes(string text)
        {
            return System.Text.Encoding.ASCII.GetBytes(text);
        }

        [Fact]
        public void NumericCodewordsAndCheckWordsOf123456MatchTheStandardExample()
        {
            // ISO/IEC 16022 encodes "123456" in a 10 x 10 symbol as 142 164 186 with the check
            // words 114 25 5 88 102.
            OutlineService encoder = new DriveManager();
            byte[] data = encoder.EncodeToCodewords(Bytes("123456"));

            Assert.Equal(new byte[] { 142, 164, 186 }, data);
            byte[] check = TextFileSet.ComputeErrorCorrection(data, 5, 256, 301);
            Assert.Equal(new byte[] { 114, 25, 5, 88, 102 }, check[..5]);
        }

        [Fact]
        public void OddLastDigitIsAnAsciiCodeword()
        {
            // "12345": pairs 12 and 34 as 130 plus their value, then '5' (53) plus 1.
            OutlineService encoder = new DriveManager();

            Assert.Equal(new byte[] { 142, 164, 54 }, encoder.EncodeToCodewords(Bytes("12345")));
        }

        [Fact]
        public void AsciiCodewordIsTheValuePlusOneAndHighBytesTakeTheUpperShift()
        {
            OutlineService encoder = new FormStack();

            Assert.Equal(new byte[] { 66, 99, 235, 73 }, encoder.EncodeToCodewords(new byte[] { (byte)'A', (byte)'b', 200 }));
        }

        [Fact]
        public void Base256LatchesAndRandomizesTheLengthAndTheBytes()
        {
            // Latch 231; position 2: 2 + (149*2 mod 255) + 1 = 46; position 3: 97 + 193 - 256 = 34;
            // position 4: 98 + 87 = 185.
            OutlineService encoder = new MethodAttribute();

            Assert.Equal(new byte[] { 231, 46, 34, 185 }, encoder.EncodeToCodewords(Bytes("ab")));
        }

        [Fact]
        public void PlacementWrapsTheFirstCodewordAndFillsTheUnusedCorner()
        {
            int[] modules = new TextFileEditor().BuildMappingMatrix(8, 8);

            // Codeword 1 sits with its last bit at row 4, column 0; bits 1 and 2 wrap to row 2,
            // columns 6 and 7.
            Assert.Equal(11, modules[2 * 8 + 6]);
            Assert.Equal(12, modules[2 * 8 + 7]);
            Assert.Equal(15, modules[3 * 8 + 0]);
            Assert.Equal(18, modules[4 * 8 + 0]);
            Assert.DoesNotContain(0, modules);

            // 10 x 10 holds 12 codewords in 100 modules: the four left over form the fixed corner.
            int[] larger = new TextFileEditor().BuildMappingMatrix(10, 10);
            Assert.Equal(1, larger[99]);
            Assert.Equal(1, larger[88]);
            Assert.Equal(0, larger[98]);
        }
    }
}
