/*
 * Writes the raw pixel bytes of the base encoder's input stream to an output stream as a PNG
 * image. Encode emits the fixed signature, then a header chunk from CreateHeader, an optional
 * palette chunk, one compressed image data chunk from WriteImageData and an empty closing chunk,
 * in that order. CreateHeader returns the bytes per pixel through its ref parameter, and
 * WriteImageData needs that value to size rows, so the header must be built first.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Cos;
using System.IO;
using System.ComponentModel;

namespace Mivoza.Pdf.Imaging.Png
{
    /// <summary>
    /// Creates png encoder.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class PngEncoder : ImageEncoder
    {
        /// <summary>
        /// Palette bytes, written unchanged as their own chunk; when non-null, CreateHeader chooses
        /// colour type 3.
        /// </summary>
        private byte[] colorTypeData;
        private PdfColorSpaceType colorSpaceType;
        private static byte[] s_PngHeader = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>
        /// Creates png encoder.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="input">Image data stream.</param>
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public PngEncoder(int width, int height, PdfStream input):
            base(width, height, input)
        {
            // Default sample depth; CreateHeader writes it into the header and WriteImageData
            // sizes rows with it.
            this.bitsPerComponent = 8;
        }

        internal byte[] Palette
        {
            get
            {
                return this.colorTypeData;
            }
            set
            {
                this.colorTypeData = value;
            }
        }

        /// <summary>
        /// Gets or sets color space type.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public PdfColorSpaceType ColorSpaceType
        {
            get
            {
                return this.colorSpaceType;
            }
            set
            {
                this.colorSpaceType = value;
            }
        }

        /// <summary>
        /// Encodes and writing image to output stream.
        /// </summary>
        /// <param name="outputStream">Output stream.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override void Encode(Stream outputStream)
        {
            outputStream.Write(PngEncoder.s_PngHeader, 0, PngEncoder.s_PngHeader.Length);

            int bytesPerPixel = 1;
            byte[] pngHeaderData = this.CreateHeader(ref bytesPerPixel);
            this.WriteChunk(outputStream, XmlFileSite.SaveToolbox(283859), pngHeaderData);

            // The palette chunk goes between the header and the image data, and is written only
            // when Palette was set.
            if (this.colorTypeData != null)
            {
                this.WriteChunk(outputStream, XmlFileSite.SaveToolbox(283868), this.colorTypeData);
            }

            WriteImageData(outputStream, bytesPerPixel);

            // Null data gives a zero length and a checksum over the type bytes alone.
            this.WriteChunk(outputStream, XmlFileSite.SaveToolbox(283877), null);
        }

        /// <summary>
        /// Chunk layout: four-byte big-endian data length, type bytes from PageService, the data,
        /// then a big-endian checksum from BuilderService over type and data but not length. For
        /// example, 13 data bytes give the length bytes 0, 0, 0, 13.
        /// </summary>
        private void WriteChunk(Stream output, string chunkType, byte[] data)
        {
            int num = (data != null) ? data.Length : 0;
            output.WriteByte((byte)(num >> 24 & 255));
            output.WriteByte((byte)(num >> 16 & 255));
            output.WriteByte((byte)(num >> 8 & 255));
            output.WriteByte((byte)(num & 255));
            byte[] array = PageService.Instance.Encode(chunkType);
            output.Write(array, 0, array.Length);
            if (data != null)
            {
                output.Write(data, 0, data.Length);
            }
            BuilderService crc = new BuilderService();
            crc.Update(array, 0, array.Length);
            if (data != null)
            {
                crc.Update(data, 0, data.Length);
            }
            int crcValue = crc.Checksum;
            output.WriteByte((byte)(crcValue >> 24 & 255));
            output.WriteByte((byte)(crcValue >> 16 & 255));
            output.WriteByte((byte)(crcValue >> 8 & 255));
            output.WriteByte((byte)(crcValue & 255));
        }

        /// <summary>
        /// Builds the data chunk by hand because its payload is a compressed stream: rows are
        /// gathered, compressed and written, then read back to compute the checksum.
        /// </summary>
        private void WriteImageData(Stream output, int bytesPerPixel)
        {
            byte[] array = new byte[65536];
            PdfBlockStream stream = new PdfBlockStream();
            // Row size is rounded up to whole bytes: width 10 with 3 bytes per pixel and 8 bits
            // gives (240 + 7) / 8 = 30.
            var scanLineSize = (this.width * bytesPerPixel * this.bitsPerComponent + 7) / 8;
            byte[] buffer = new byte[scanLineSize];
            for (int i = 0; i < this.height; i++)
            {
                // Filter byte 0 before each row means the row's bytes are stored unfiltered.
                stream.WriteByte(0);
                input.Read(buffer, 0, buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
            stream = ClientList.CompressFlate(stream);
            var length = stream.Length;
            output.WriteByte((byte)(length >> 24 & 255L));
            output.WriteByte((byte)(length >> 16 & 255L));
            output.WriteByte((byte)(length >> 8 & 255L));
            output.WriteByte((byte)(length & 255L));
            byte[] intDataChank = new byte[]
			{
				73,
				68,
				65,
				84
			};
            output.Write(intDataChank, 0, intDataChank.Length);
            stream.WriteTo(output);
            BuilderService crc = new BuilderService();
            crc.Update(intDataChank, 0, intDataChank.Length);
            // Rewinds so the checksum covers the compressed data from its first byte, read back in
            // blocks the size of the buffer.
            stream.Position = 0L;
            var minChunkSize = 65536;
            int num = stream.Read(array, 0, minChunkSize);
            while (num > 0)
            {
                crc.Update(array, 0, num);
                num = stream.Read(array, 0, minChunkSize);
            }
            int crcValue = crc.Checksum;
            output.WriteByte((byte)(crcValue >> 24 & 255));
            output.WriteByte((byte)(crcValue >> 16 & 255));
            output.WriteByte((byte)(crcValue >> 8 & 255));
            output.WriteByte((byte)(crcValue & 255));
        }

        /// <summary>
        /// The first matching rule wins: a palette gives type 3; gray colour space, exactly one
        /// input byte per pixel or 1-bit samples give type 0; exactly four input bytes per pixel
        /// give type 6 with 4 bytes; anything else is type 2 with 3 bytes. A 4 by 2 image with 32
        /// input bytes is type 6, and with 24 bytes it is type 2.
        /// </summary>
        private byte[] CreateHeader(ref int bytesPerPixel)
        {
            bytesPerPixel = 1;
            var colorType = (byte)0;

            if (this.colorTypeData != null)
            {
                colorType = 3;
                bytesPerPixel = 1;
            }
            else if(this.colorSpaceType == PdfColorSpaceType.Gray || this.input.Length == this.width * this.height || this.bitsPerComponent == 1)
            {
                colorType = 0;
                bytesPerPixel = 1;
            }
            else if (this.input.Length == this.width * this.height * 4)
            {
                colorType = 6;
                bytesPerPixel = 4;
            }
            else
            {
                colorType = 2;
                bytesPerPixel = 3;
            }

            // Width and height are written as big-endian 32-bit values, then bit depth and colour
            // type, then zero for the compression, filter and interlace methods.
            byte[] pngHeaderData = new byte[13];
            pngHeaderData[0] = (byte)(this.width >> 24 & 255);
            pngHeaderData[1] = (byte)(this.width >> 16 & 255);
            pngHeaderData[2] = (byte)(this.width >> 8 & 255);
            pngHeaderData[3] = (byte)(this.width & 255);
            pngHeaderData[4] = (byte)(this.height >> 24 & 255);
            pngHeaderData[5] = (byte)(this.height >> 16 & 255);
            pngHeaderData[6] = (byte)(this.height >> 8 & 255);
            pngHeaderData[7] = (byte)(this.height & 255);
            pngHeaderData[8] = (byte)this.bitsPerComponent;
            pngHeaderData[9] = colorType;
            pngHeaderData[10] = 0;
            pngHeaderData[11] = 0;
            pngHeaderData[12] = 0;

            return pngHeaderData;
        }
    }
}
