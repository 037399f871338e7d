/*
 * Checks the image file codecs on small hand-built inputs: a PNG chunk checksum, the TIFF
 * encoder's directory and strip, saving a PDF image as TIFF, PNG and TIFF alpha splitting, and
 * JPEG header parsing. The TIFF tests read the directory straight from the bytes. Entries are 12
 * bytes each, starting at offset 10. Each entry holds a 2-byte tag, then a 2-byte type and a
 * 4-byte count, then a 4-byte value at +8, so the entry at index i has its value at 10 + i * 12 +
 * 8. The private PNG and TIFF helpers are reached by reflection, with only the fields they read
 * set.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Imaging.Tiff;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Imaging
{
    public class ImageFileTests
    {
        [Fact]
        public void PngCrcOfIendChunkTypeMatchesEveryPngFile()
        {
            BuilderService crc = new BuilderService();
            byte[] type = Encoding.ASCII.GetBytes("IEND");

            crc.Update(type, 0, type.Length);

            // Checksum is an int, so the CRC-32 that ends every PNG's IEND chunk, which is above
            // int.MaxValue, has to be cast unchecked to compare.
            Assert.Equal(unchecked((int)0xAE426082), crc.Checksum);
        }

        /// <summary>
        /// 8-bit grey is stored uncompressed (TIFF compression 1) and 1-bit grey as CCITT Group 4
        /// (compression 4). In both cases the four sample bytes appear unchanged at the strip
        /// offset.
        /// </summary>
        [Theory]
        [InlineData(8, 1)]
        [InlineData(1, 4)]
        public void TiffEncoderWritesOneStripAndGroup4ForBilevelGrey(int bits, int compression)
        {
            PdfBlockStream samples = new PdfBlockStream();
            samples.Write(new byte[] { 1, 2, 3, 4 }, 0, 4);
            samples.Position = 0;
            // PhotometricInterpretation 1 is BlackIsZero. A 2 by 2 image of 4 bytes fills one
            // strip.
            TiffEncoder encoder = new TiffEncoder(2, 2, samples) { BitsPerComponent = bits, PhotometricInterpretation = 1 };
            MemoryStream output = new MemoryStream();

            encoder.Encode(output);
            byte[] tiff = output.ToArray();

            // Little-endian header, first directory at 8, 15 entries of 12 bytes from offset 10.
            Assert.Equal(new byte[] { 0x49, 0x49, 42, 0, 8, 0, 0, 0, 15, 0 }, tiff[..10]);
            // In this encoder's ascending order, entry 3 is tag 259, Compression. Its short value
            // sits at the start of the 4-byte value field, so reading an int there gives 1 or 4.
            Assert.Equal(259, BitConverter.ToInt16(tiff, 10 + 3 * 12));
            Assert.Equal(compression, BitConverter.ToInt32(tiff, 10 + 3 * 12 + 8));
            // Entry 6's value is the offset of the single strip in the file.
            int stripOffset = BitConverter.ToInt32(tiff, 10 + 6 * 12 + 8);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, tiff[stripOffset..(stripOffset + 4)]);
        }

        [Fact]
        public void TiffEncoderWritesAlphaDirectoryInAscendingTagOrder()
        {
            PdfBlockStream samples = new PdfBlockStream();
            samples.Write(new byte[] { 1, 2, 3, 4 }, 0, 4);
            samples.Position = 0;
            // One RGBA pixel, whose alpha adds one directory entry to the 15 of an opaque image.
            TiffEncoder encoder = new TiffEncoder(1, 1, samples) { BitsPerComponent = 8, PhotometricInterpretation = 2, IncludeAlphaChannel = true };
            MemoryStream output = new MemoryStream();

            encoder.Encode(output);
            byte[] tiff = output.ToArray();

            // 16 entries of 12 bytes from offset 10; TIFF readers expect their tags ascending.
            Assert.Equal(16, BitConverter.ToInt16(tiff, 8));
            for (int i = 1; i < 16; i++)
            {
                // Tags are read unsigned so that the comparison follows TIFF's unsigned 16-bit tag
                // numbers.
                Assert.True(BitConverter.ToUInt16(tiff, 10 + i * 12) > BitConverter.ToUInt16(tiff, 10 + (i - 1) * 12));
            }
        }

        [Theory]
        [InlineData(0xFF, false)]
        [InlineData(0x00, true)]
        public void BilevelImageSavesAsGroup4TiffWithWhiteIsZero(byte samples, bool mask)
        {
            // One white row (1 bits in PDF grey, 0 bits of a stencil mask, which paints its 1
            // bits) is one V0 code, then EOFB: 1, 000000000001 twice.
            byte[] tiff = SavedTiffRow(1728, 1, Filled(216, samples), mask);

            // Compression 4, Group 4, for a 1-bit image.
            Assert.Equal(4, BitConverter.ToInt32(tiff, 10 + 3 * 12 + 8));
            // PhotometricInterpretation 0, WhiteIsZero, whether the source was grey or a stencil
            // mask.
            Assert.Equal(0, BitConverter.ToInt32(tiff, 10 + 4 * 12 + 8));
            int stripOffset = BitConverter.ToInt32(tiff, 10 + 6 * 12 + 8);
            // The strip runs to the end of the file. The bits 1, then 000000000001 twice, make 25
            // bits. Padded with zeros they are 10000000 00001000 00000000 1 followed by seven
            // zeros, which is 0x80 0x08 0x00 0x80.
            Assert.Equal(new byte[] { 0x80, 0x08, 0x00, 0x80 }, tiff[stripOffset..]);
        }

        [Fact]
        public void ImageWithoutColourSpaceSavesTheComponentsItsDataHoldsAndNoZeroResolution()
        {
            // 6 bytes for 2 by 1 pixels are three components: RGB, 3 samples a pixel. DpiX and
            // DpiY of 0 are not known, so the encoder's 96 stays.
            byte[] tiff = SavedTiffRow(2, 8, new byte[] { 1, 2, 3, 4, 5, 6 });

            // PhotometricInterpretation 2, RGB, taken from the sample count because no colour
            // space is set.
            Assert.Equal(2, BitConverter.ToInt32(tiff, 10 + 4 * 12 + 8));
            Assert.Equal(3, BitConverter.ToInt32(tiff, 10 + 7 * 12 + 8));
            // A resolution is a rational of 8 bytes, too large for the value field, so the entry
            // holds an offset. The numerator is read at that offset.
            int resolution = BitConverter.ToInt32(tiff, 10 + 10 * 12 + 8);
            Assert.Equal(96, BitConverter.ToInt32(tiff, resolution));
        }

        /// <summary>
        /// Saves an image of one row, without colour space or resolution, as a TIFF file.
        /// </summary>
        private static byte[] SavedTiffRow(int width, int bits, byte[] samples, bool mask = false)
        {
            PdfBlockStream data = new PdfBlockStream();
            data.Write(samples, 0, samples.Length);
            // No ColorSpace or resolution is set, so the saved TIFF depends only on the sample
            // count and the mask flag. Width 1728 at 1 bit takes the 216 bytes that Filled gives.
            PdfVisualImage image = new PdfVisualImage { Width = width, Height = 1, BitsPerComponent = bits, ImageStream = data, IsImageMask = mask };
            MemoryStream output = new MemoryStream();
            image.Save(output, PdfVisualImageSaveFormat.Tiff);
            return output.ToArray();
        }

        private static byte[] Filled(int count, byte value)
        {
            byte[] data = new byte[count];
            Array.Fill(data, value);
            return data;
        }

        [Fact]
        public void Png16BitAlphaTakesTheHighByte()
        {
            // One grey-and-alpha pixel of 16 bits a sample: grey 1234, alpha 8000 (hex).
            ConnectionLayout png = new ConnectionLayout();
            // Colour type 4 is PNG grey with alpha. With 16 bits, a pixel is 4 bytes: 2 for grey,
            // then 2 for alpha.
            foreach ((string field, int value) in new[] { ("width", 1), ("bitsPerComponent", 16), ("colorType", 4) })
            {
                typeof(ConnectionLayout).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(png, value);
            }
            MemoryStream alpha = new MemoryStream();

            // SplitAlpha writes only the alpha samples to the second stream. From alpha 0x8000 it
            // keeps the high byte, 0x80, and drops the low byte 0x00.
            typeof(ConnectionLayout).GetMethod("SplitAlpha", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(png, new object[] { new MemoryStream(new byte[] { 0x12, 0x34, 0x80, 0x00 }), alpha });

            Assert.Equal(new byte[] { 0x80 }, alpha.ToArray());
        }

        [Fact]
        public void TiffGreyWithAlphaKeepsItsGreySamples()
        {
            // Two grey-and-alpha pixels of 8 bits a sample: grey 10 and 20, alpha 80 and FF (hex).
            MethodSite tiff = new MethodSite { BitsPerSample = new[] { 8, 8 }, ExtraSamples = new[] { 2 } };
            tiff.Entries[ActivatorAttribute.timerCount] = new PluginList { Value = 2 };
            MemoryStream alpha = new MemoryStream();

            // ExtractAlpha separates the interleaved pairs. From 10, 0x80, 20, 0xFF it returns the
            // grey bytes 10 and 20 and writes the alpha bytes 0x80 and 0xFF to the stream.
            PdfBlockStream grey = (PdfBlockStream)typeof(MethodSite).GetMethod("ExtractAlpha", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tiff, new object[] { new MemoryStream(new byte[] { 10, 0x80, 20, 0xFF }), alpha });

            Assert.Equal(new byte[] { 10, 20 }, grey.ToArray());
            Assert.Equal(new byte[] { 0x80, 0xFF }, alpha.ToArray());
        }

        [Fact]
        public void JpegHeaderGivesSizeComponentsAdobeMarkerAndExifOrientation()
        {
            // Each segment length counts its own two bytes. APP1 0x22 is 34: 2 for the length, 6
            // for "Exif" and two zeros, an 8-byte TIFF header, a 2-byte entry count, one 12-byte
            // entry and a 4-byte next-directory offset. APP14 is 14, and SOF0's 0x14 is 20, which
            // is 8 bytes plus 3 for each of the 4 components.
            byte[] jpeg =
            {
                0xFF, 0xD8,
                // APP1 Exif, big-endian TIFF structure, one entry: orientation (0x0112) = 6.
                0xFF, 0xE1, 0x00, 0x22, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
                (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8, 0, 1,
                0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, 6, 0, 0, 0, 0, 0, 0,
                // APP14 Adobe, transform 2.
                0xFF, 0xEE, 0x00, 0x0E, (byte)'A', (byte)'d', (byte)'o', (byte)'b', (byte)'e', 0, 100, 0, 0, 0, 0, 2,
                // SOF0: 8 bits, height 3, width 5, 4 components.
                0xFF, 0xC0, 0x00, 0x14, 8, 0, 3, 0, 5, 4, 1, 0x11, 0, 2, 0x11, 0, 3, 0x11, 0, 4, 0x11, 0,
                0xFF, 0xD9
            };
            ControlStream reader = new ControlStream(new MemoryStream(jpeg));

            // Only the header is read, so no scan data is needed and the image ends right after
            // SOF0.
            reader.ReadHeader();

            Assert.Equal(5, reader.Width);
            Assert.Equal(3, reader.Height);
            Assert.Equal(4, reader.ComponentCount);
            Assert.True(reader.HasAdobeMarker);
            // The orientation is a big-endian SHORT, so the value 6 sits in the first two bytes of
            // the entry's value field.
            Assert.Equal(6, reader.Orientation);
        }
    }
}
