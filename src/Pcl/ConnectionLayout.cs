/*
 * Decodes a PNG stream into plain pixel rows and turns them into a PDF image stream with an
 * optional soft mask. ReadPng must run first: it checks the signature, gathers the header fields,
 * palette, transparency table and image data into fields, inflates the data and runs it through
 * the predictor or interlace decoder. CreateImageStream then picks a colour space, compresses the
 * pixels again, and builds an 8-bit gray mask either from the transparency table for indexed
 * images or from alpha samples split off by SplitAlpha.
 */
using System;
using System.Linq;
using Mivoza.Pdf.Core;
using System.IO;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Imaging.Png;

namespace Mivoza.Pdf.Pcl
{
    internal class ConnectionLayout
    {
        private int width = 0;
        private int height = 0;
        private int bitsPerComponent = 0;

        /// <summary>
        /// Colour type from the header; ReadPng maps it to a component count, and CreateImageStream
        /// maps it to a colour space.
        /// </summary>
        private int colorType = 0;

        /// <summary>
        /// These stay null when the file has no matching chunk; CreateImageStream tests
        /// transparency for null.
        /// </summary>
        private PdfBlockStream palette;
        private PdfBlockStream transparency;
        private PdfBlockStream imageData;


        internal ConnectionLayout()
        {
            imageData = new PdfBlockStream();
        }


        internal void ReadPng(Stream input)
        {
            byte[] buffer = new byte[1024];

            // The first eight bytes must match the same fixed sequence the encoder writes;
            // otherwise decoding stops with an exception.
            input.Read(buffer, 0, 8);
            if (buffer[0] != 137 || buffer[1] != 80 || buffer[2] != 78 || buffer[3] != 71 || buffer[4] != 13 || buffer[5] != 10 || buffer[6] != 26 || buffer[7] != 10)
            {
                throw new PngDecodeException(XmlFileSite.SaveToolbox(283622));
            }


            // Parameters for ClientList.DecodePredictor; in PDF terms, Predictor 15 selects PNG
            // prediction with the filter chosen per row.
            PdfCosDictionary decodeParams = new PdfCosDictionary();
            decodeParams[PdfNames.Predictor] = new PdfCosNumber(15);
            // This number object is stored under Colors despite its name, and it is kept as a
            // reference so the header case can change its Value later; 3 applies until a header is
            // read.
            PdfCosNumber predictor = new PdfCosNumber(3);
            decodeParams[PdfNames.Colors] = predictor;

            // FileOptions reads the length, type and header fields from the same input that the
            // chunk body loops and seeks move through.
            FileOptions pngStream = new FileOptions(input);
            var readSize = buffer.Length;
            
            int bytesRead = 0;
            int interlaceMethod = 0;
            bool reading = true;
            while (reading)
            {
                // Each chunk starts with a 32-bit length and a 32-bit type; a zero type is
                // rejected.
                int length = pngStream.ReadInt32();
                uint chunkType = (uint)pngStream.ReadInt32();
                if (chunkType == 0)
                {
                    throw new PngDecodeException(XmlFileSite.SaveToolbox(283705));
                }
                // This chunk type ends the loop, so nothing after it is read.
                if (chunkType == 1229278788)
                {
                    reading = false;
                }
                else
                {
                    // Any other type is skipped by seeking past its body and its four checksum
                    // bytes.
                    if (chunkType != 1229472850 && chunkType != 1347179589 && chunkType != 1951551059 && chunkType != 1229209940)
                    {
                        input.Seek(length + 4, SeekOrigin.Current);
                        continue;
                    }
                    int chunkId = (int)chunkType;
                    switch (chunkId)
                    {
                        // Header fields: the width also becomes Columns, and the bit depth becomes
                        // BitsPerComponent, in the decode parameters.
                        case 1229472850:
                            width = pngStream.ReadInt32();
                            decodeParams[PdfNames.Columns] = new PdfCosNumber(width);
                            height = pngStream.ReadInt32();
                            bitsPerComponent = pngStream.ReadByte();
                            decodeParams[PdfNames.BitsPerComponent] = new PdfCosNumber(bitsPerComponent);
                            colorType = pngStream.ReadByte();
                            // Samples per pixel: gray and palette 1, RGB 3, gray with alpha 2, RGB
                            // with alpha 4. Any other type leaves Colors at its current value.
                            switch (colorType)
                            {
                                case 0:
                                case 3:
                                    {
                                        predictor.Value = 1;
                                        break;
                                    }
                                case 2:
                                    {
                                        predictor.Value = 3;
                                        break;
                                    }
                                case 4:
                                    {
                                        predictor.Value = 2;
                                        break;
                                    }
                                case 6:
                                    {
                                        predictor.Value = 4;
                                        break;
                                    }
                            }

                            pngStream.ReadByte();
                            pngStream.ReadByte();

                            interlaceMethod = pngStream.ReadByte();
                            break;
                        case 1347179589:
                            // Copied in pieces the size of the buffer; a short or failed read
                            // stops copying without error and keeps what arrived.
                            palette = new PdfBlockStream();
                            while (length > 0)
                            {
                                readSize = Math.Min(length, buffer.Length);
                                bytesRead = input.Read(buffer, 0, readSize);
                                if (bytesRead <= 0)
                                {
                                    break;
                                }
                                palette.Write(buffer, 0, bytesRead);
                                length -= bytesRead;
                            }
                            break;
                        // Image data must arrive in full, so any short read throws. When there are
                        // several such chunks, they are appended to imageData in order.
                        case 1229209940:
                            PdfBlockStream stream = new PdfBlockStream();
                            while (length > 0)
                            {
                                readSize = Math.Min(length, buffer.Length);
                                bytesRead = input.Read(buffer, 0, readSize);
                                if (bytesRead != readSize)
                                {
                                    throw new PngDecodeException(XmlFileSite.SaveToolbox(283782));
                                }
                                stream.Write(buffer, 0, readSize);
                                length -= readSize;
                            }
                            stream.WriteTo(imageData);


                            break;
                        case 1951551059:
                            transparency = new PdfBlockStream();
                            while (length > 0)
                            {
                                readSize = Math.Min(length, buffer.Length);
                                bytesRead = input.Read(buffer, 0, readSize);
                                if (bytesRead <= 0)
                                {
                                    break;
                                }
                                transparency.Write(buffer, 0, bytesRead);
                                length -= bytesRead;
                            }
                            break;
                    }
                    // Skips the checksum after a handled chunk without checking it.
                    input.Seek(4L, SeekOrigin.Current);
                }
            }

            imageData.Position = 0;
            // After inflating, interlace method 0 goes through the predictor decoder; any other
            // value is de-interlaced using the bytes per pixel computed below.
            imageData = ClientList.DecompressFlate(imageData);
            if (interlaceMethod == 0)
            {
                imageData = ClientList.DecodePredictor(imageData, decodeParams);
            }
            else
            {
                // Bytes per pixel, rounded up: 8-bit RGBA gives (8 * 4 + 7) / 8 = 4, and 1-bit
                // gray gives (1 + 7) / 8 = 1.
                var length = ((bitsPerComponent * (int)predictor.Value) + 7) / 8;
                imageData = ClientList.DecodeInterlacedPng(imageData, width, height, length);
            }
        }

        /// <summary>
        /// Needs ReadPng first. A soft mask is attached only when a non-empty mask was produced.
        /// </summary>
        internal PdfCosStream CreateImageStream()
        {
            PdfCosStream imageStream = new PdfCosStream();
            imageStream[PdfNames.Subtype] = PdfNames.Image;
            imageStream[PdfNames.Width] = new PdfCosNumber(width);
            imageStream[PdfNames.Height] = new PdfCosNumber(height);
            imageStream[PdfNames.BitsPerComponent] = new PdfCosNumber(bitsPerComponent);

            imageData.Position = 0;
            PdfBlockStream maskData = null;

            switch (colorType)
            {
                case 0:
                    imageStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
                    break;
                case 2:
                    imageStream[PdfNames.ColorSpace] = PdfNames.DeviceRGB;
                    break;
                case 3:
                    PdfCosStream indexedColorSpace = new PdfCosStream();
                    indexedColorSpace.InternalStream = ClientList.CompressFlate(palette);
                    indexedColorSpace[PdfNames.Filter] = PdfNames.FlateDecode;
                    PdfCosArray colorSpace = new PdfCosArray();
                    colorSpace.Add(PdfNames.Indexed);
                    colorSpace.Add(PdfNames.DeviceRGB);
                    // The highest index of the Indexed array is the number of palette entries
                    // minus one: a 768-byte palette of 256 RGB triples gives 255.
                    colorSpace.Add(new PdfCosNumber(palette.Length / 3 - 1));
                    colorSpace.Add(indexedColorSpace);
                    imageStream[PdfNames.ColorSpace] = colorSpace;

                    if (transparency != null)
                    {
                        // One mask byte per pixel: the pixel's palette index selects its alpha
                        // from the transparency table, while indices past the table's end, or
                        // pixels past the data, stay opaque at 255.
                        maskData = new PdfBlockStream();
                        byte[] maskColors = transparency.ToArray();
                        // Indices of 1, 2 or 4 bits are packed, the first in the high bits, and
                        // each row starts on a byte.
                        byte[] indices = imageData.ToArray();
                        int stride = (width * bitsPerComponent + 7) / 8;
                        for (int i = 0; i < (width * height); i++)
                        {
                            // Width 5 at 2 bits gives a stride of 2 bytes; pixel 6 is row 1,
                            // column 1, so bit = 16 + 2 = 18, which is read from byte 2, shifted
                            // right by 8 - 2 - 2 = 4 and masked with 3.
                            int bit = (i / width) * stride * 8 + (i % width) * bitsPerComponent;
                            int index = bit / 8 < indices.Length ? (indices[bit / 8] >> (8 - bitsPerComponent - bit % 8)) & ((1 << bitsPerComponent) - 1) : -1;
                            if (index >= 0 && index < maskColors.Length)
                            {
                                maskData.WriteByte(maskColors[index]);
                            }
                            else
                            {
                                maskData.WriteByte(255);
                            }
                        }
                        maskData.Position = 0;
                        imageData.Position = 0;
                    }
                    break;
                case 4:
                    // For gray with alpha and RGB with alpha, SplitAlpha moves the alpha samples
                    // into maskData and returns colour-only rows, so the colour space counts only
                    // the colour channels.
                    maskData = new PdfBlockStream();
                    imageData = SplitAlpha(imageData, maskData);
                    imageStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
                    break;
                case 6:
                    maskData = new PdfBlockStream();
                    imageData = SplitAlpha(imageData, maskData);
                    imageStream[PdfNames.ColorSpace] = PdfNames.DeviceRGB;
                    break;
            }

            imageStream[PdfNames.Filter] = PdfNames.FlateDecode;
            imageStream.InternalStream = ClientList.CompressFlate(imageData);

            // SplitAlpha empties the mask when every pixel is opaque, so such images get no SMask.
            if (maskData != null && maskData.Length > 0)
            {
                PdfCosStream softMask = new PdfCosStream();
                softMask[PdfNames.Width] = new PdfCosNumber(width);
                softMask[PdfNames.Height] = new PdfCosNumber(height);
                // Mask samples are 8-bit even for 16-bit images, because SplitAlpha keeps one byte
                // of each alpha sample.
                softMask[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
                softMask[PdfNames.Filter] = PdfNames.FlateDecode;
                softMask[PdfNames.Subtype] = PdfNames.Image;
                softMask[PdfNames.ColorSpace] = PdfNames.DeviceGray;
                softMask.InternalStream = ClientList.CompressFlate(maskData);
                imageStream[PdfNames.SMask] = softMask;
            }

            return imageStream;
        }


        /// <summary>
        /// Separates interleaved colour and alpha samples row by row, writing colour rows to the
        /// returned stream and one alpha byte per pixel to alpha.
        /// </summary>
        private PdfBlockStream SplitAlpha(Stream input, Stream alpha)
        {
            PdfBlockStream stream = new PdfBlockStream();
            bool hasTransparency = false;
            // Gray with alpha has one colour channel and RGB with alpha has three; source rows
            // carry one extra sample per pixel, so 8-bit RGBA at width 2 gives 8 source bytes and
            // 6 target bytes.
            int channels = (colorType == 4) ? 1 : 3;
            int sourceRowSize = (channels + 1) * width * bitsPerComponent / 8;
            int targetRowSize = channels * width * bitsPerComponent / 8;
            byte[] sourceRow = new byte[sourceRowSize];
            byte[] targetRow = new byte[targetRowSize];
            byte alphaHigh;
            byte alphaValue = 255;
            while (input.Read(sourceRow, 0, sourceRow.Length) > 0)
            {
                for (int i = 0; i < width; i++)
                {
                    // Copies each pixel's colour bytes and drops the alpha sample that follows
                    // them.
                    Array.Copy(sourceRow, i * (channels + 1) * bitsPerComponent / 8, targetRow, i * channels * bitsPerComponent / 8, channels * bitsPerComponent / 8);
                }
                if (alpha != null)
                {
                    for (int j = 0; j < width; j++)
                    {
                        if (bitsPerComponent == 8)
                        {
                            alphaValue = sourceRow[j * (channels + 1) + channels];
                        }
                        // For 16-bit samples, only the first byte of the alpha value, its most
                        // significant byte in PNG order, is kept.
                        if (bitsPerComponent == 16)
                        {
                            alphaHigh = sourceRow[j * (channels + 1) * 16 / 8 + channels * 16 / 8];
                            alphaValue = alphaHigh;
                        }
                        alpha.WriteByte(alphaValue);
                        if (alphaValue != 255)
                        {
                            hasTransparency = true;
                        }
                    }
                }
                stream.Write(targetRow, 0, targetRow.Length);
            }
            // If every alpha was 255, the mask is cut to zero length, which tells
            // CreateImageStream to skip the SMask.
            if (!hasTransparency)
            {
                alpha.SetLength(0L);
            }
            stream.Position = 0L;
            return stream;
        }

    }
}
