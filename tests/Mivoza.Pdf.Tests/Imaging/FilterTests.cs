using System.Buffers;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using JpegLibrary;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using OpenJpeg;
using OpenJpeg.Internal;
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

            PdfBlockStream decoded = new LineScope(null).Decode(new MemoryStream(coded));

            Assert.Equal("ABABABA", Encoding.ASCII.GetString(decoded.ToArray()));
        }

        [Fact]
        public void ZlibStreamWritesHeaderAndAdlerAndReadsItBack()
        {
            byte[] text = Encoding.ASCII.GetBytes("abc");
            MemoryStream compressed = new MemoryStream();
            DirectoryLayout deflater = new DirectoryLayout(compressed, PathDictionary.optionsSet, NodeEditor.optionsToken);
            deflater.Write(text, 0, text.Length);
            deflater.Finish();
            byte[] data = compressed.ToArray();

            MemoryStream restored = new MemoryStream();
            DirectoryLayout inflater = new DirectoryLayout(restored, PathDictionary.managerInstance, NodeEditor.optionsToken);
            inflater.Write(data, 0, data.Length);
            inflater.Finish();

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

            PdfBlockStream pixels = ClientList.DecodeInterlacedPng(new MemoryStream(passes), 2, 2, 1);

            Assert.Equal(new byte[] { 10, 20, 30, 35 }, pixels.ToArray());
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

            PdfBlockStream pixels = ClientList.DecodeInterlacedPng(new MemoryStream(passes), 1, 4, 1);

            Assert.Equal(new byte[] { 10, 20, 30, 40 }, pixels.ToArray());
        }

        [Fact]
        public void JpegDecoderPlacesEachBlockOfSamples()
        {
            MemoryStream samples = new MemoryStream();

            new ControlStream(new MemoryStream(TwoBlockJpeg(1))).Decode(samples);

            byte[] row = { 200, 200, 200, 200, 200, 200, 200, 200, 50, 50, 50, 50, 50, 50, 50, 50 };
            Assert.Equal(128, samples.Length);
            Assert.Equal(row, samples.ToArray()[112..]);
        }

        [Fact]
        public void JpegFilterKeepsRgbSamplesWhenTheAdobeMarkerAsksForNoTransform()
        {
            // An APP14 Adobe marker with transform 0 after SOI: the three components are R, G and
            // B, not Y, Cb and Cr, which would turn 200, 200, 200 into 255, 124, 255.
            byte[] jpeg = TwoBlockJpeg(3);
            byte[] adobe = { 0xFF, 0xEE, 0x00, 0x0E, (byte)'A', (byte)'d', (byte)'o', (byte)'b', (byte)'e', 0, 100, 0, 0, 0, 0, 0 };
            byte[] marked = [.. jpeg[..2], .. adobe, .. jpeg[2..]];

            Stream samples = new MemoryConverter(null).Decode(new MemoryStream(marked));

            Assert.Equal(new byte[] { 200, 200, 200 }, ((PdfBlockStream)samples).ToArray()[..3]);
        }

        /// <summary>
        /// A 16 by 8 JPEG, made with the JPEG package's encoder at quality 100, with the given
        /// number of components: in each, the left block 200, the right one 50.
        /// </summary>
        private static byte[] TwoBlockJpeg(int components)
        {
            JpegEncoder encoder = new JpegEncoder();
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), 100));
            encoder.SetHuffmanTable(true, 0, JpegStandardHuffmanEncodingTable.GetLuminanceDCTable());
            encoder.SetHuffmanTable(false, 0, JpegStandardHuffmanEncodingTable.GetLuminanceACTable());
            for (byte i = 0; i < components; i++)
            {
                encoder.AddComponent(i, 0, 0, 0, 1, 1);
            }
            encoder.SetInputReader(new TwoBlocks());
            ArrayBufferWriter<byte> jpeg = new ArrayBufferWriter<byte>();
            encoder.SetOutput(jpeg);
            encoder.Encode();
            return jpeg.WrittenSpan.ToArray();
        }

        private class TwoBlocks : JpegBlockInputReader
        {
            public override int Width => 16;

            public override int Height => 8;

            public override void ReadBlock(ref short blockRef, int componentIndex, int x, int y)
            {
                for (int i = 0; i < 64; i++)
                {
                    Unsafe.Add(ref blockRef, i) = (short)(x == 0 ? 200 : 50);
                }
            }
        }

        [Fact]
        public void Jpeg2000DecoderGivesTheSamplesOfALosslessCodestream()
        {
            // A 4 by 4 grey codestream, made with the JPEG 2000 package's encoder, one resolution
            // level and the reversible transform. The encoder shifts the samples it is given in
            // place, so they are kept apart.
            byte[] expected = new byte[16];
            int[] pixels = new int[16];
            for (int i = 0; i < 16; i++)
            {
                expected[i] = (byte)(i * 16);
                pixels[i] = expected[i];
            }
            JPXImage image = new JPXImage(0, 4, 0, 4, new[] { new ImageComp(8, 8, false, 1, 1, 4, 4, pixels) }, COLOR_SPACE.GRAY);
            CompressionParameters parameters = new CompressionParameters { NumberOfResolutions = 1, NumberOfLayers = 1, DistroAlloc = true };
            CompressionInfo encoder = new CompressionInfo(false, CodecFormat.Jpeg2K);
            MemoryStream codestream = new MemoryStream();
            encoder.SetupEncoder(parameters, image);
            encoder.StartCompress(encoder.OpenCIO(codestream, false));
            encoder.Encode();
            encoder.EndCompress();

            PdfBlockStream samples = new ProjectToken().Decode(new MemoryStream(codestream.ToArray()));

            Assert.Equal(expected, samples.ToArray());
        }

        [Fact]
        public void Jbig2DecoderPacksAGenericRegionWithWhiteAsOne()
        {
            // An embedded stream: page information (type 48; flags and striping 0) and an
            // immediate generic region (type 38; combination 0, flags 1 for MMR), 10 by 1. The
            // row is black at columns 0 and 1: H 001, white 0 00110101, black 2 11, V0 1.
            MemoryStream jbig2 = new MemoryStream();
            Segment(jbig2, 0, 48, 0, 0, 0);
            Segment(jbig2, 1, 38, 0, 1, 0x26, 0xBC);

            PdfBlockStream rows = new RegistryHelper(null).Decode(new MemoryStream(jbig2.ToArray()));

            Assert.Equal(new byte[] { 0x3F, 0xC0 }, rows.ToArray());
        }

        /// <summary>
        /// Writes a segment of page 1 whose data starts with width 10, height 1 and two zero
        /// numbers (the resolution, or the region's place), then the given bytes.
        /// </summary>
        private static void Segment(MemoryStream output, byte number, byte type, params byte[] rest)
        {
            output.Write(new byte[] { 0, 0, 0, number, type, 0, 1, 0, 0, 0, (byte)(16 + rest.Length) }, 0, 11);
            output.Write(new byte[] { 0, 0, 0, 10, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, 0, 16);
            output.Write(rest, 0, rest.Length);
        }
    }
}
