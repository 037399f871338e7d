using System.IO;
using System.Reflection;
using Mivoza.Pdf.Core.Filters;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Imaging
{
    public class CcittTests
    {
        private const int FaxWidth = 1728;

        [Fact]
        public void G4EncoderCodesWhiteRowsAsV0AndEndsWithEofb()
        {
            // 8 all-white rows: each is one V0 code "1"; EOFB is two EOLs, 000000000001 twice.
            byte[] image = new byte[FaxWidth / 8 * 8];

            byte[] coded = new CcittEncoder(FaxWidth, 8, new MemoryStream(image)).Encode().ToArray();

            Assert.Equal(new byte[] { 0xFF, 0x00, 0x10, 0x01 }, coded);
        }

        [Fact]
        public void G4EncoderUsesHorizontalModeForRunsFarFromReference()
        {
            // Two black pixels at the left: H 001, white 0 00110101, black 2 11, then V0 1 for
            // the end of the line, then EOFB, padded with zeros.
            byte[] row = new byte[FaxWidth / 8];
            row[0] = 0xC0;

            byte[] coded = new CcittEncoder(FaxWidth, 1, new MemoryStream(row)).Encode().ToArray();

            Assert.Equal(new byte[] { 0x26, 0xBC, 0x00, 0x40, 0x04 }, coded);
        }

        [Fact]
        public void G4EncoderEndsAHorizontalRunAtTheRowEnd()
        {
            // Width 16: row 1 is black from column 10 (H 001, white 10 00111, black 6 0010); row
            // 2 is white under it (H 001, white 16 101010, black 0 0000110111), then EOFB.
            byte[] image = { 0x00, 0x3F, 0x00, 0x00 };

            byte[] coded = new CcittEncoder(16, 2, new MemoryStream(image)).Encode().ToArray();

            Assert.Equal(new byte[] { 0x27, 0x23, 0x50, 0x6E, 0x00, 0x20, 0x02 }, coded);
        }

        [Fact]
        public void OneDimensionalDecoderReadsMakeUpAndTerminatingCodes()
        {
            // Row 1: white 0, black 2, white 1726 (make-up 1664 + 62); row 2: white 1728 (make-up
            // 1728 + 0). Without parameters K is 0, Columns 1728 and black comes out as 0.
            byte[] coded = { 0x35, 0xD8, 0x33, 0x4D, 0x9A, 0x80 };

            byte[] rows = new DirectoryQueue(null).Decode(new MemoryStream(coded)).ToArray();

            Assert.Equal(2 * FaxWidth / 8, rows.Length);
            Assert.Equal(0x3F, rows[0]);
            Assert.All(rows[1..], b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void ByteAlignedRowsTakeFillBitsAndLeadingZerosOfTheNextRowForNoEndOfLine()
        {
            // EncodedByteAlign and K 0. Row 1: white 1728 (make-up 010011011, white 0 00110101),
            // 7 fill bits. Row 2: white 13 000011, black 2 11, white 1713 (make-up 1664 011000,
            // 49 01010010). The 7 fill bits and 4 zeros are no EOL, which would end mid-byte.
            byte[] coded = { 0x4D, 0x9A, 0x80, 0x0F, 0x61, 0x48 };
            DirectoryQueue decoder = new DirectoryQueue(null);
            typeof(DirectoryQueue).GetField("byteAlign", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(decoder, true);

            byte[] rows = decoder.Decode(new MemoryStream(coded)).ToArray();

            Assert.Equal(2 * FaxWidth / 8, rows.Length);
            Assert.Equal(0xF9, rows[FaxWidth / 8 + 1]);
        }
    }
}
