using System.IO;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Core
{
    public class CrossReferenceTests
    {
        [Fact]
        public void ClassicTableGivesTheOffsetsAndTheNewestSectionWins()
        {
            string newest = "xref\n0 3\n0000000000 65535 f \n0000000017 00000 n \n0000000081 00000 n \ntrailer\n<<>>\n";
            string older = "xref\n0 2\n0000000000 65535 f \n0000000999 00000 n \ntrailer\n<<>>\n";
            byte[] file = Encoding.ASCII.GetBytes(newest + older);
            ConnectionDesigner reader = new ConnectionDesigner(new MemoryStream(file));
            byte[] buffer = new byte[1024];

            // The newest section is read first, then the one its Prev points to.
            Assert.True(reader.ReadXrefSection(buffer, 0));
            Assert.True(reader.ReadXrefSection(buffer, newest.Length));

            Assert.Equal('f', reader.XrefEntries[0].Kind);
            Assert.Equal('n', reader.XrefEntries[1].Kind);
            Assert.Equal(17, reader.XrefEntries[1].Offset);
            Assert.Equal(81, reader.XrefEntries[2].Offset);
        }

        // A file of 1024 bytes or more fills the whole tail, so the keyword or the number can end
        // on its last byte.
        [Theory]
        [InlineData("startxref", 0)]
        [InlineData("startxref\n1234", 1234)]
        public void StartXRefAtTheVeryEndOfTheFileIsRead(string end, long expected)
        {
            byte[] file = Encoding.ASCII.GetBytes("%PDF-1.4\n" + new string(' ', 1100) + end);
            ConnectionDesigner reader = new ConnectionDesigner(new MemoryStream(file));

            Assert.Equal(expected, reader.FindStartXRef());
        }

        [Fact]
        public void LineReadStopsWhenACarriageReturnFillsTheBuffer()
        {
            ContextResolver reader = new ContextResolver(new MemoryStream(Encoding.ASCII.GetBytes("ab\r\ncd")));
            byte[] line = new byte[3];

            // The CR takes the last slot, so the LF that follows is left for the next line.
            Assert.Equal(3, reader.ReadLine(line));
            Assert.Equal(Encoding.ASCII.GetBytes("ab\r"), line);
        }

        [Fact]
        public void StreamEntriesFollowTheFieldWidths()
        {
            ConnectionDesigner reader = new ConnectionDesigner(new MemoryStream(new byte[100]));

            // W [1 2 1]: a free entry, object 1 at offset 300, object 2 as item 3 of object stream 5.
            PdfBlockStream data = new PdfBlockStream();
            data.Write(new byte[] { 0, 0, 0, 255, 1, 1, 44, 0, 2, 0, 5, 3 }, 0, 12);
            data.Position = 0;
            Assert.True(reader.ReadXrefStreamEntries(data, 0, 3, 1, 2, 1));

            // W [0 2 0]: with no type field every entry is an object in use at generation 0.
            PdfBlockStream untyped = new PdfBlockStream();
            untyped.Write(new byte[] { 0, 64 }, 0, 2);
            untyped.Position = 0;
            Assert.True(reader.ReadXrefStreamEntries(untyped, 3, 1, 0, 2, 0));

            DiskDictionary[] entries = reader.XrefEntries;
            Assert.Equal('f', entries[0].Kind);
            Assert.Equal('n', entries[1].Kind);
            Assert.Equal(300, entries[1].Offset);
            Assert.Equal('o', entries[2].Kind);
            Assert.Equal(5, entries[2].Offset);
            Assert.Equal(3, entries[2].Generation);
            Assert.Equal('n', entries[3].Kind);
            Assert.Equal(64, entries[3].Offset);
        }
    }
}
