using System.IO;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Imaging
{
    public class FilterTests
    {
        [Fact]
        public void LzwDecoderBuildsTableEntriesIncludingTheNotYetDefinedCode()
        {
            // 9-bit codes: clear, 'A', 'B', 258 (AB), 260 (the code being defined: ABA), EOD.
            byte[] coded = { 0x80, 0x10, 0x48, 0x50, 0x28, 0x24, 0x04 };

            PdfBlockStream decoded = new LineScope(null).DetachMenu(new MemoryStream(coded));

            Assert.Equal("ABABABA", Encoding.ASCII.GetString(decoded.UncheckDatabase()));
        }

        [Fact]
        public void ZlibStreamWritesHeaderAndAdlerAndReadsItBack()
        {
            byte[] text = Encoding.ASCII.GetBytes("abc");
            MemoryStream compressed = new MemoryStream();
            DirectoryLayout deflater = new DirectoryLayout(compressed, PathDictionary.optionsSet, NodeEditor.optionsToken);
            deflater.AttachPath(text, 0, text.Length);
            deflater.ChangePciture();
            byte[] data = compressed.ToArray();

            MemoryStream restored = new MemoryStream();
            DirectoryLayout inflater = new DirectoryLayout(restored, PathDictionary.managerInstance, NodeEditor.optionsToken);
            inflater.AttachPath(data, 0, data.Length);
            inflater.ChangePciture();

            // RFC 1950: header 78 9C; Adler-32 of "abc" is 0x024D0127.
            Assert.Equal(new byte[] { 0x78, 0x9C }, data[..2]);
            Assert.Equal(new byte[] { 0x02, 0x4D, 0x01, 0x27 }, data[^4..]);
            Assert.Equal(text, restored.ToArray());
        }

        [Fact]
        public void PngInterlaceSkipsEmptyPassesAndUndoesRowFilters()
        {
            // A 2 by 2 grey image has only passes 1, 6 and 7 (Adam7). Pass 7 uses the Sub filter:
            // 30, then 5 + 30.
            byte[] passes = { 0, 10, 0, 20, 1, 30, 5 };

            PdfBlockStream pixels = ClientList.EditBuilder(new MemoryStream(passes), 2, 2, 1);

            Assert.Equal(new byte[] { 10, 20, 30, 35 }, pixels.UncheckDatabase());
        }

        [Theory]
        [InlineData(2, 20)]
        [InlineData(3, 30)]
        [InlineData(4, 20)]
        public void PngUpAverageAndPaethFiltersPredictFromTheRowAbove(byte filter, byte raw)
        {
            // A 1 by 4 grey image: pass 1 holds row 0, pass 5 row 2, pass 7 rows 1 and 3. Row 3
            // is predicted from row 1 (20): Up adds 20, Average adds (0 + 20) / 2, Paeth picks the
            // upper neighbour when the left and upper-left ones are 0.
            byte[] passes = { 0, 10, 0, 30, 0, 20, filter, raw };

            PdfBlockStream pixels = ClientList.EditBuilder(new MemoryStream(passes), 1, 4, 1);

            Assert.Equal(new byte[] { 10, 20, 30, 40 }, pixels.UncheckDatabase());
        }
    }
}
