using System.IO;
using JBig2Decoder.NETStandard;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Decodes JBIG2Decode data, an embedded JBIG2 stream with the optional JBIG2Globals segments
    /// of the filter parameters, into packed rows, the first pixel in the high bit, 1 for white
    /// and 0 for black as DeviceGray reads them.
    /// </summary>
    internal class RegistryHelper
    {
        private byte[] globals;

        /// <summary>
        /// Initializes a new instance of the RegistryHelper class with the filter parameters,
        /// which may be null.
        /// </summary>
        internal RegistryHelper(PdfCosDictionary decodeParms)
        {
            PdfCosStream globalsStream = decodeParms != null ? decodeParms[PdfNames.JBIG2Globals] as PdfCosStream : null;
            if (globalsStream != null)
            {
                MemoryStream buffer = new MemoryStream();
                globalsStream.DecodedStream.CopyTo(buffer);
                this.globals = buffer.ToArray();
            }
        }

        /// <summary>
        /// Decodes the stream from its current position.
        /// </summary>
        internal PdfBlockStream Decode(Stream input)
        {
            MemoryStream buffer = new MemoryStream();
            input.CopyTo(buffer);
            JBIG2StreamDecoder decoder = new JBIG2StreamDecoder();
            if (this.globals != null)
            {
                decoder.SetGlobalData(this.globals);
            }
            int width;
            int height;
            // The decoder gives 3 bytes a pixel, black as 0 and white as 255.
            byte[] rgb = decoder.DecodeJBIG2(buffer.ToArray(), out width, out height);
            int stride = (width + 7) / 8;
            byte[] row = new byte[stride];
            PdfBlockStream output = new PdfBlockStream();
            for (int y = 0; y < height; y++)
            {
                System.Array.Clear(row, 0, stride);
                for (int x = 0; x < width; x++)
                {
                    if (rgb[(y * width + x) * 3] >= 128)
                    {
                        row[x >> 3] |= (byte)(0x80 >> (x & 7));
                    }
                }
                output.Write(row, 0, stride);
            }
            output.Position = 0;
            return output;
        }
    }
}
