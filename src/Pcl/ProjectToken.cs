using System.IO;
using Mivoza.Pdf.Core;
using OpenJpeg;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Decodes JPXDecode data, a JPEG 2000 codestream or JP2 file, through OpenJPEG into
    /// interleaved samples; a palette image comes out through its palette.
    /// </summary>
    internal class ProjectToken
    {
        private CompressionInfo decoder;

        /// <summary>
        /// Decodes the stream from its current position.
        /// </summary>
        internal PdfBlockStream Decode(Stream input)
        {
            JPXImage image = this.ReadHeader(input);
            if (!this.decoder.Decode(image))
            {
                throw new InvalidDataException();
            }
            this.decoder.EndDecompress();
            if (image.IsIndexed)
            {
                image.ApplyIndex();
            }
            byte[] samples = image.ToArray();
            PdfBlockStream output = new PdfBlockStream();
            output.Write(samples, 0, samples.Length);
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// Reads the header, which gives the image's size and components, from the stream's
        /// current position.
        /// </summary>
        internal JPXImage ReadHeader(Stream input)
        {
            MemoryStream buffer = new MemoryStream();
            input.CopyTo(buffer);
            byte[] data = buffer.ToArray();
            // A JP2 file starts with its signature box; a bare codestream starts with SOC, FF 4F.
            CodecFormat format = data.Length > 1 && data[0] == 0xFF && data[1] == 0x4F ? CodecFormat.Jpeg2K : CodecFormat.Jpeg2P;
            this.decoder = new CompressionInfo(true, format);
            CIO cio = this.decoder.OpenCIO(new MemoryStream(data), true);
            this.decoder.SetupDecoder(cio, new DecompressionParameters());
            JPXImage image;
            if (!this.decoder.ReadHeader(out image))
            {
                throw new InvalidDataException();
            }
            return image;
        }
    }
}
