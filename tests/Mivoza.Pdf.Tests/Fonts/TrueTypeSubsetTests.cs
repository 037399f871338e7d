/*
 * Builds a five-glyph TrueType table set in memory, runs the subsetter over it and parses the
 * written font back. The tests check the kept glyphs and their loca offsets, the whole-file
 * checksum and table order, the CIDSet, and that a font whose OS/2 flags forbid subsetting is
 * written whole. Tables walks the table directory of the written bytes. Read32 reads big-endian
 * words, and Bytes copies a stream from its start.
 */
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Graphics.Fonts.TrueType;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Fonts
{
    public class TrueTypeSubsetTests
    {
        // Five glyphs with short loca offsets: 0, 1, 3 and 4 are simple outlines of 12 bytes,
        // glyph 2 is a composite of glyph 3.
        private static Dictionary<string, DirectoryEntry> Font(int fsType)
        {
            // All zeros, so indexToLocFormat is 0 and the input loca uses short offsets.
            byte[] head = new byte[54];
            // maxp version 0.5 (0x00005000) followed by numGlyphs 5.
            byte[] maxp = { 0, 0, 0x50, 0, 0, 5 };
            byte[] os2 = new byte[10];
            // fsType is the big-endian word at OS/2 offset 8. Only its high byte is written, so
            // 0x0100 becomes 01 00 and 0 leaves both bytes zero.
            os2[8] = (byte)(fsType >> 8);
            // numberOfContours 1 and a box from 0,0 to 9,9, 12 bytes in all.
            byte[] simple = { 0, 1, 0, 0, 0, 0, 0, 9, 0, 9, 0, 0 };
            // numberOfContours -1 marks a composite. After the box come flags 0x0001 (word
            // arguments, no further component), component glyph 3 and two zero word offsets, 18
            // bytes in all.
            byte[] composite = { 0xFF, 0xFF, 0, 0, 0, 0, 0, 9, 0, 9, 0, 1, 0, 3, 0, 0, 0, 0 };
            MemoryStream glyf = new MemoryStream();
            List<byte> loca = new List<byte>();
            foreach (byte[] glyph in new[] { simple, simple, composite, simple, simple })
            {
                // Short loca stores offset / 2, big-endian. The glyphs start at 0, 12, 24, 42 and
                // 54 and end at 66, giving entries 0, 6, 12, 21, 27 and 33.
                loca.Add((byte)(glyf.Length / 2 >> 8));
                loca.Add((byte)(glyf.Length / 2));
                glyf.Write(glyph, 0, glyph.Length);
            }
            // The closing entry is 33, which fits in the low byte, so the high byte is 0.
            loca.Add(0);
            loca.Add((byte)(glyf.Length / 2));
            return new Dictionary<string, DirectoryEntry>
            {
                { "head", new DirectoryEntry { TableData = head } },
                { "maxp", new DirectoryEntry { TableData = maxp } },
                { "OS/2", new DirectoryEntry { TableData = os2 } },
                { "glyf", new DirectoryEntry { TableData = glyf.ToArray() } },
                { "loca", new DirectoryEntry { TableData = loca.ToArray() } },
            };
        }

        private static Dictionary<string, byte[]> Tables(byte[] font)
        {
            Dictionary<string, byte[]> tables = new Dictionary<string, byte[]>();
            // numTables is the big-endian word at offset 4. Each 16-byte record after the 12-byte
            // header holds the tag, checksum, offset and length.
            int count = font[4] << 8 | font[5];
            for (int i = 0; i < count; i++)
            {
                int entry = 12 + 16 * i;
                string tag = System.Text.Encoding.ASCII.GetString(font, entry, 4);
                int offset = (int)Read32(font, entry + 8);
                byte[] data = new byte[Read32(font, entry + 12)];
                System.Array.Copy(font, offset, data, 0, data.Length);
                tables[tag] = data;
            }
            return tables;
        }

        private static uint Read32(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        private static byte[] Bytes(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            // Rewinding makes the copy independent of where the writer left the position.
            stream.Position = 0;
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public void SubsetKeepsUsedGlyphsNotdefAndComponents()
        {
            // Only glyph 2 is asked for. Glyph 0 must still come along as notdef, and glyph 3 as
            // its component.
            EditorStream subsetter = new EditorStream(Font(0), new[] { 2 });
            subsetter.Subset = true;
            byte[] font = Bytes(subsetter.WriteFontProgram());
            Dictionary<string, byte[]> tables = Tables(font);

            // Long loca offsets now: glyphs 0, 2 (18 bytes padded to 20) and 3 kept, 1 and 4 empty.
            uint[] loca = new uint[6];
            for (int i = 0; i < 6; i++)
            {
                loca[i] = Read32(tables["loca"], 4 * i);
            }
            Assert.Equal(new uint[] { 0, 12, 12, 32, 44, 44 }, loca);
            // Byte 51 of head is the low byte of indexToLocFormat, and 1 selects the long offsets
            // read above.
            Assert.Equal(1, tables["head"][51]);
            // Glyphs 0, 2 and 3 set in the CIDSet: 1011 0000.
            Assert.Equal(new byte[] { 0xB0 }, Bytes(subsetter.CidSet));
            Assert.True(subsetter.Subset);
        }

        [Fact]
        public void WholeFontSumsToTheMagicNumber()
        {
            EditorStream subsetter = new EditorStream(Font(0), new[] { 1 });
            subsetter.Subset = true;
            byte[] font = Bytes(subsetter.WriteFontProgram());
            uint sum = 0;
            // Stepping by four needs the file length to be a multiple of four, or Read32 would
            // read past the end.
            for (int i = 0; i < font.Length; i += 4)
            {
                sum = unchecked(sum + Read32(font, i));
            }
            // The sum wraps in 32 bits. The TrueType head checkSumAdjustment is set so that the
            // whole file sums to this constant.
            Assert.Equal(0xB1B0AFBAu, sum);
            // Tables in tag order, so the directory can be searched.
            Assert.Equal(new[] { "OS/2", "glyf", "head", "loca", "maxp" }, new List<string>(Tables(font).Keys));
        }

        [Fact]
        public void FontThatForbidsSubsettingIsWrittenWhole()
        {
            // fsType 0x0100 is the flag that makes the writer turn Subset off, even though it was
            // set before writing.
            EditorStream subsetter = new EditorStream(Font(0x0100), new[] { 2 });
            subsetter.Subset = true;
            subsetter.WriteFontProgram();
            Assert.False(subsetter.Subset);
            // All five glyphs are marked, 1111 1000, and the last three bits are padding.
            Assert.Equal(new byte[] { 0xF8 }, Bytes(subsetter.CidSet));
        }
    }
}
