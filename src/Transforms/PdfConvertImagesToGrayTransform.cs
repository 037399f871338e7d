/*
 * Replaces color images on a page with grayscale copies while the page's content stream passes
 * through unchanged. For each image-drawing operator, the image stream is looked up by ID in the
 * page's XObject resources, decoded, converted by a branch chosen from its color space, and
 * written back under the same ID. The conversion branches share CopyImageDictionary for the new
 * stream's dictionary and Flate compression for its data. A branch that returns null for an
 * unsupported bit depth leaves the original image in place.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{
    /// <summary>
    /// Represents PDF images conversion to gray color transform.
    /// </summary>
    public class PdfConvertImagesToGrayTransform : PdfPageTransform
    {
        /// <summary>
        /// Initializes a new PdfConvertImagesToGrayTransform class instance.
        /// </summary>
        public PdfConvertImagesToGrayTransform()
        {
        }

        /// <summary>
        /// Transforms PDF content stream operator.
        /// </summary>
        /// <param name="input">PDF content stream operator.</param>
        /// <param name="output">PDF content stream operators list. If transform did not output anything, then no modification will be made.</param>
        protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
        {
            PdfDisplayImageXObjectOperator displayImageXObject = input as PdfDisplayImageXObjectOperator;
            if (displayImageXObject != null)
            {
                // Each lookup from here down to the image stream stops quietly on a missing or
                // mistyped entry, so pages without images, or with form XObjects under that ID,
                // are skipped.
                PdfCosDictionary pageResources = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
                if (pageResources != null)
                {
                    PdfCosDictionary xObjectResource = pageResources[PdfNames.XObject] as PdfCosDictionary;
                    if (xObjectResource != null)
                    {
                        PdfCosStream imageStream = xObjectResource[displayImageXObject.ImageID] as PdfCosStream;
                        if (imageStream != null)
                        {
                            // The entry defaults to an empty string, so the image is converted
                            // only when the entry is present and its value differs from the second
                            // name tested below.
                            string entryValue = imageStream.GetStringOrDefault(XmlFileSite.SaveToolbox(140133), "");
                            if (entryValue != "" && entryValue != XmlFileSite.SaveToolbox(32647))
                            {
                                // Decoding yields the raw samples without the soft mask or image
                                // mask.
                                PdfVisualImage image = PdfImageDecoder.DecodeWithoutMask(imageStream, true);
                                PdfCosStream grayImageStream = ConvertImage(image);

                                if (grayImageStream != null)
                                {
                                    // The replacement goes into the shared XObject dictionary, so
                                    // every later operator that draws this ID on the page gets the
                                    // gray stream.
                                    xObjectResource[displayImageXObject.ImageID] = grayImageStream;
                                }
                            }
                        }
                    }
                }
            }

            // The operator is always emitted unchanged; the effect of this transform lies only in
            // the resource swap above.
            output.Add(input);
        }

        /// <summary>
        /// Dispatches on the color space: RGB and CalRGB are weighted per pixel, CalGray only gets
        /// a new header and compression, Indexed keeps its indices and gets a gray palette, and
        /// every other space goes through RGB.
        /// </summary>
        private PdfCosStream ConvertImage(PdfVisualImage image)
        {
            PdfCosStream sourceStream = null;
            if (image.ColorSpace.Type == PdfColorSpaceType.Rgb || image.ColorSpace.Type == PdfColorSpaceType.CalRgb)
            {
                sourceStream = ConvertRgbImage(image);
            }
            else if (image.ColorSpace.Type == PdfColorSpaceType.CalGray)
            {
                // CalGray samples already hold one component, so the decoded data is recompressed
                // unchanged and only relabeled DeviceGray, and the copied BitsPerComponent stays
                // valid.
                sourceStream = CopyImageDictionary(image);
                sourceStream[PdfNames.Filter] = PdfNames.FlateDecode;
                sourceStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
                sourceStream.InternalStream = ClientList.CompressFlate(image.ImageStream);
            }
            else if (image.ColorSpace.Type == PdfColorSpaceType.Indexed)
            {
                sourceStream = ConvertIndexedImage(image);
            }
            else
            {
                sourceStream = ConvertImageThroughRgb(image);
            }

            return sourceStream;
        }

        /// <summary>
        /// A new stream on a copy of the source image's dictionary, so the source stays as it is
        /// where it is used elsewhere; DecodeParms and Decode are dropped because the samples
        /// written into it are already decoded.
        /// </summary>
        private PdfCosStream CopyImageDictionary(PdfVisualImage image)
        {
            PdfCosStream stream = new PdfCosStream(new Dictionary<PdfCosName, PdfCosObject>(image.ImageObject.DisposeMemory));
            stream[PdfNames.DecodeParms] = null;
            stream[PdfNames.Decode] = null;
            return stream;
        }

        /// <summary>
        /// Gray is 0.21 R + 0.72 G + 0.07 B, and adding 0.5 before the byte cast rounds it; for
        /// example (255, 0, 0) gives 53.55 + 0.5 = 54.05, which becomes 54. The weights sum to 1,
        /// so white gives 255.5, which the cast truncates to 255 and so never overflows. Bit depths
        /// other than 8 and 4 return null.
        /// </summary>
        private PdfCosStream ConvertRgbImage(PdfVisualImage image)
        {
            PdfBlockStream memoryStream = new PdfBlockStream();
            if (image.BitsPerComponent == 8)
            {
                byte[] pixelRGB = new byte[3];
                // The loop stops at the first short read, so a trailing partial triple is dropped.
                while (image.ImageStream.Read(pixelRGB, 0, 3) == 3)
                {
                    byte pixelGray = (byte)(0.21 * pixelRGB[0] + 0.72 * pixelRGB[1] + 0.07 * pixelRGB[2] + 0.5);
                    memoryStream.WriteByte(pixelGray);
                }
            }
            else if (image.BitsPerComponent == 4)
            {
                // Two 4-bit RGB pixels fill three bytes, so the first pixel of each pair reads two
                // bytes and the second reads one more, reusing the byte kept in pixelHexa2.
                bool odd = true;
                byte pixelHexa = 0, pixelHexa2 = 0, pixelR = 0, pixelG = 0, pixelB = 0;
                for (int i = 0; i < image.Height; i++)
                {
                    // Rows start on a byte boundary, so pairing restarts on every row.
                    odd = true;
                    for (int j = 0; j < image.Width; j++)
                    {
                        if (odd)
                        {
                            pixelHexa = (byte)image.ImageStream.ReadByte();
                            pixelHexa2 = (byte)image.ImageStream.ReadByte();

                            pixelB = (byte)(pixelHexa | 0x0f);
                            pixelG = (byte)((pixelHexa << 4) | 0x0f);
                            pixelR = (byte)(pixelHexa2 | 0x0f);
                        }
                        else
                        {
                            pixelHexa = (byte)image.ImageStream.ReadByte();

                            pixelB = (byte)((pixelHexa2 << 4) | 0x0f);
                            pixelG = (byte)(pixelHexa | 0x0f);
                            pixelR = (byte)((pixelHexa << 4) | 0x0f);
                        }

                        byte pixelGray = (byte)(0.21 * pixelB + 0.72 * pixelG + 0.07 * pixelR + 0.5);
                        memoryStream.WriteByte(pixelGray);

                        odd = !odd;
                    }
                }
            }
            else
            {
                return null;
            }

            // The buffer is rewound so compression reads the gray bytes from the start.
            memoryStream.Position = 0;
            PdfCosStream newImageStream = CopyImageDictionary(image);
            newImageStream[PdfNames.Filter] = PdfNames.FlateDecode;
            newImageStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
            // Output is always one byte per pixel, so 8 bits replaces the source depth, which may
            // have been 4.
            newImageStream[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
            newImageStream.InternalStream = ClientList.CompressFlate(memoryStream);

            return newImageStream;
        }

        /// <summary>
        /// Only the palette is converted; the index samples are recompressed unchanged, so the
        /// image keeps its bit depth and its count of entries. Init has to run before
        /// ColorTableCache is read.
        /// </summary>
        private PdfCosStream ConvertIndexedImage(PdfVisualImage image)
        {
            (image.ColorSpace as PdfIndexedColorSpace).Init();
            byte[] initialColors = (image.ColorSpace as PdfIndexedColorSpace).ColorTableCache;
            // Palette entries are taken as three bytes each, so a 12-byte table gives 4 gray
            // entries.
            byte[] grayColors = new byte[initialColors.Length / 3];

            for (int i = 0; i < grayColors.Length; i++)
            {
                grayColors[i] = (byte)(0.21 * initialColors[3 * i] + 0.72 * initialColors[3 * i + 1] + 0.07 * initialColors[3 * i + 2] + 0.5);
            }

            PdfIndexedColorSpace indexedGrayColorSpace = new PdfIndexedColorSpace();
            indexedGrayColorSpace.BaseColorSpace = new PdfGrayColorSpace();
            indexedGrayColorSpace.ColorCount = grayColors.Length;
            indexedGrayColorSpace.ColorTable = grayColors;

            PdfCosStream outputStream = CopyImageDictionary(image);
            outputStream[PdfNames.Filter] = PdfNames.FlateDecode;
            // The new Indexed space is built on DeviceGray with the same entry count, so every
            // index in the data still points to a valid entry.
            outputStream[PdfNames.ColorSpace] = indexedGrayColorSpace.ColorSpaceObject;
            outputStream.InternalStream = ClientList.CompressFlate(image.ImageStream);

            return outputStream;
        }

        /// <summary>
        /// Handles color spaces without a direct path, such as CMYK, Lab or ICC, by converting each
        /// pixel to RGB and then to gray with the same weights as the RGB path. Only 8 bits per
        /// component is supported, and any other depth returns null.
        /// </summary>
        private PdfCosStream ConvertImageThroughRgb(PdfVisualImage image)
        {
            PdfBlockStream memoryStream = new PdfBlockStream();

            int components = image.ColorSpace.ColorComponentCount;
            if (image.BitsPerComponent == 8)
            {
                double[] values = new double[components];
                // One pixel's component bytes are read per pass, and a trailing partial pixel ends
                // the loop.
                while (image.ImageStream.Read(workBuffer, 0, components) == components)
                {
                    for (int i = 0; i < components; i++)
                    {
                        // Bytes are scaled into the range 0 to 1 before conversion; for example,
                        // 128 becomes about 0.502.
                        values[i] = (double)workBuffer[i] / 255;
                    }

                    // The RGB result is written back as bytes into the first three buffer slots,
                    // and the gray weighting reads it from there.
                    image.ColorSpace.ConvertToRgb(values, 0, workBuffer, 0);
                    byte pixelGray = (byte)(0.21 * workBuffer[0] + 0.72 * workBuffer[1] + 0.07 * workBuffer[2] + 0.5);
                    memoryStream.WriteByte(pixelGray);
                }
            }
            else
            {
                return null;
            }

            memoryStream.Position = 0;
            PdfCosStream newImageStream = CopyImageDictionary(image);
            newImageStream[PdfNames.Filter] = PdfNames.FlateDecode;
            newImageStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
            newImageStream[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
            newImageStream.InternalStream = ClientList.CompressFlate(memoryStream);

            return newImageStream;
        }
    }
}
