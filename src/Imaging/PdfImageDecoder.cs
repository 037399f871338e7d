/*
 * Turns a PDF image stream object into a PdfVisualImage. Decode reads size, bit depth, stencil
 * flag and color space from the dictionary, then builds the decode array and color-key mask.
 * Sample data comes either from the object's decoded stream or from its filters, run by
 * GetFilterParams, which also reports JPEG or JPEG 2000 data. Raw samples are copied off the
 * object's own storage when shared, padded, inverted for stencil masks and rescaled in place by
 * the decode array. When asked, a Mask or SMask stream is decoded the same way.
 */
using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Exceptions;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Imaging
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfImageDecoder
    {
        public PdfImageDecoder()
        {
        }

        /// <summary>
        /// Passes false for decodeMask, so no mask image is attached.
        /// </summary>
        internal static PdfVisualImage DecodeWithoutMask(PdfCosStream imageObject, bool forceJpegDecoding)
        {
            return Decode(imageObject, forceJpegDecoding, false);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static PdfVisualImage Decode(PdfCosStream imageObject, bool forceJpegDecoding, bool decodeMask)
        {
            // A missing Width or Height reads as 0 and a missing BitsPerComponent as 8; a stencil
            // mask is then forced to 1 bit and one component, and its ColorSpace is ignored.
            int width = imageObject.GetIntegerOrDefault(PdfNames.Width, 0);
            int height = imageObject.GetIntegerOrDefault(PdfNames.Height, 0);
            int bitsPerComponent = imageObject.GetIntegerOrDefault(PdfNames.BitsPerComponent, 8);
            int numComponents = 1;
            bool isImageMask = imageObject.GetKeyValueAsBool(PdfNames.ImageMask, false);
            if (isImageMask == true)
            {
                bitsPerComponent = 1;
            }

            PdfColorSpace colorSpace = null;
            if (imageObject[PdfNames.ColorSpace] != null && isImageMask == false)
            {
                colorSpace = PdfColorSpace.CreateFromCosColorSpace(imageObject[PdfNames.ColorSpace]);
                numComponents = colorSpace.ColorComponentCount;
            }

            // prepare decode array.
            double[] decodeArray = GetDecodeArray(imageObject, colorSpace, numComponents, bitsPerComponent);

            // prepare int array for image masking.
            int[] chromaKeyMask = GetChromaKeyMask(imageObject, numComponents);

            // calculate stride.
            int stride = ((width * numComponents * bitsPerComponent) + 7) / 8;

            PdfVisualImageFormat format = PdfVisualImageFormat.Raw;
            // With forceJpegDecoding the object's fully decoded stream is used and format stays
            // Raw, so that data goes through the raw steps below; otherwise GetFilterParams runs
            // the filters and may change format.
            PdfBlockStream decoded = forceJpegDecoding == true ? imageObject.DecodedStream as PdfBlockStream : GetFilterParams(imageObject, ref format); // can return null.

            // If this entry's text contains the string GetFilterParams matches as a JPEG 2000
            // filter name, an indexed space becomes RGB and the decode array is rebuilt with the
            // non-indexed default range 0 to 1, for the same numComponents.
            if (imageObject.GetStringOrDefault(XmlFileSite.SaveToolbox(157970), "").IndexOf(XmlFileSite.SaveToolbox(140414)) != -1 && colorSpace != null && colorSpace.Type == PdfColorSpaceType.Indexed)
            {
                colorSpace = new PdfRgbColorSpace();
                decodeArray = GetDecodeArray(imageObject, colorSpace, numComponents, bitsPerComponent);
            }

            // Only raw data is checked, copied, padded and transformed; JPEG and JPEG 2000 data
            // and a null stream pass through as they are.
            if (format == PdfVisualImageFormat.Raw && decoded != null)
            {
                // Done before height * stride sizes any buffer, so a byte count past int.MaxValue
                // ends in a PdfException.
                if (!IsValidRawSize(width, height, numComponents, bitsPerComponent))
                {
                    throw new PdfException("Image dimensions are out of range.");
                }

                // clone memory stream.
                if (decoded.Blocks == (imageObject.InternalStream as PdfBlockStream).Blocks)
                {
                    // Here the stream shares blocks with the object's own storage, as when
                    // GetFilterParams applied no filter, so the in-place steps below would change
                    // the image object; a copy of height * stride bytes read from the current
                    // position is used instead.
                    PdfBlockStream clone = new PdfBlockStream();
                    // Stride is whole bytes per row: width 10 with 3 components of 8 bits gives
                    // (240 + 7) / 8 = 30, and width 10 at 1 bit gives (10 + 7) / 8 = 2.
                    byte[] data = new byte[height * stride];

                    decoded.Read(data, 0, data.Length);
                    clone.Write(data, 0, data.Length);

                    decoded = clone;
                    decoded.Position = 0;
                }

                // set length to proper dimensions to allow transforming indexed to rgb/cmyk.
                if (decoded.Length < height * stride)
                {
                    // The stream is only ever lengthened: with 2 rows of 30 bytes a 50-byte stream
                    // grows to 60, while a longer stream keeps its extra bytes.
                    decoded.SetLength(height * stride);
                }

                // invert for image mask.
                // must check after length is set, stream encoding is applied and image size is matching meta information.
                if (isImageMask == true)
                {
                    InvertBytes(decoded);
                }

                if (colorSpace != null && colorSpace.Type == PdfColorSpaceType.Indexed)
                {
                    // The last argument is the largest index at this bit depth, 255 for 8 bits and
                    // 15 for 4 bits.
                    TransformIndexedImage(decoded, decodeArray, (1 << bitsPerComponent) - 1);
                }
                else
                {
                    TransformRawImage(decoded, decodeArray, numComponents);
                }
            }

            PdfVisualImage image = new PdfVisualImage();

            image.ImageObject = imageObject;
            image.ImageFormat = format;
            image.ImageStream = decoded;
            image.BitsPerComponent = bitsPerComponent;
            image.ColorSpace = colorSpace;
            image.Width = width;
            image.Height = height;
            image.IsImageMask = isImageMask;
            image.ChromaKeyMask = chromaKeyMask;

            // decode mask or soft mask.
            if (decodeMask == true)
            {
                // A Mask that is a stream is chosen over SMask; a Mask array is no stream, so
                // SMask is tried and the array stays in ChromaKeyMask. Masks are decoded with no
                // mask of their own, so the recursion goes one level deep.
                PdfCosStream maskObject = imageObject[PdfNames.Mask] as PdfCosStream;
                if (maskObject == null)
                {
                    maskObject = imageObject[PdfNames.SMask] as PdfCosStream;
                }
                if (maskObject != null)
                {
                    image.Mask = Decode(maskObject, true, false);
                }
            }

            return image;
        }

        /// <summary>
        /// Inverts every byte of every block of the stream in place, as a stencil mask's samples
        /// are turned so that 1 marks the pixels it paints.
        /// </summary>
        internal static void InvertBytes(PdfBlockStream stream)
        {
            for (int i = 0; i < stream.Blocks.Count; i++)
            {
                for (int j = 0; j < stream.Blocks[i].Length; j++)
                {
                    stream.Blocks[i][j] = (byte)~stream.Blocks[i][j];
                }
            }
        }

        /// <summary>
        /// Rejects negative inputs and any row or total byte count past int.MaxValue, using long so
        /// products cannot wrap; zero sizes pass. Width 100000 with 4 components of 8 bits is
        /// 400000 bytes a row, so 10000 rows make 4e9 bytes and fail.
        /// </summary>
        private static bool IsValidRawSize(int width, int height, int numComponents, int bitsPerComponent)
        {
            if (width < 0 || height < 0 || numComponents < 0 || bitsPerComponent < 0)
            {
                return false;
            }
            long rowBits = (long)width * numComponents;
            if (rowBits > int.MaxValue)
            {
                return false;
            }
            long rowBytes = (rowBits * bitsPerComponent + 7) / 8;
            if (rowBytes > int.MaxValue)
            {
                return false;
            }
            return rowBytes * height <= int.MaxValue;
        }

        /// <summary>
        /// Runs the Filter entries in order over the object's stream, each output feeding the next,
        /// and returns the result as a PdfBlockStream, or null if it is not one. JPEG and JPEG 2000
        /// names only set format, leaving that data encoded, and unrecognized names are skipped.
        /// </summary>
        private static PdfBlockStream GetFilterParams(PdfCosStream imageObject, ref PdfVisualImageFormat format)
        {
            // A single Filter name becomes a one-item array and a missing one an empty array, so
            // with no filters the object's own stream is returned.
            PdfCosArray filter = imageObject[PdfNames.Filter] as PdfCosArray;
            if (filter == null)
            {
                filter = new PdfCosArray();
                PdfCosName singleFilter = imageObject[PdfNames.Filter] as PdfCosName;
                if (singleFilter != null)
                {
                    filter.Add(singleFilter);
                }
            }

            // DecodeParms is brought to array form the same way; when absent it gets one null per
            // filter, so decodeParams[i] can be read for each filter.
            PdfCosArray decodeParams = imageObject[PdfNames.DecodeParms] as PdfCosArray;
            if (decodeParams == null)
            {
                PdfCosDictionary decodeParamsDict = imageObject[PdfNames.DecodeParms] as PdfCosDictionary;
                if (decodeParamsDict != null)
                {
                    decodeParams = new PdfCosArray();
                    decodeParams.Add(decodeParamsDict);
                }
            }

            if (decodeParams == null)
            {
                decodeParams = new PdfCosArray();
                for (int i = 0; i < filter.Length; i++)
                {
                    decodeParams.Add(PdfCosNull.Instance);
                }
            }

            PdfStream outputStream = imageObject.InternalStream;
            // Rewound so the first filter reads from the start; the result is rewound again before
            // it is returned.
            outputStream.Position = 0;
            for (int i = 0; i < filter.Length; i++)
            {
                string filterName = filter[i].ToString();

                if (filterName == XmlFileSite.SaveToolbox(140156) || filterName == XmlFileSite.SaveToolbox(140187))
                {
                    outputStream = ClientList.DecodeHex(outputStream);
                }
                else if (filterName == XmlFileSite.SaveToolbox(140196) || filterName == XmlFileSite.SaveToolbox(140225))
                {
                    outputStream = ClientList.DecodeBase85(outputStream);
                }
                else if (filterName == XmlFileSite.SaveToolbox(283586) || filterName == XmlFileSite.SaveToolbox(283617))
                {
                    outputStream = ClientList.DecodeRunLength(outputStream);
                }
                else if (filterName == XmlFileSite.SaveToolbox(140274) || filterName == XmlFileSite.SaveToolbox(140299))
                {
                    outputStream = ClientList.DecompressFlate(outputStream);
                    // The predictor step runs only when this filter has a parameter dictionary.
                    PdfCosDictionary filterParams = decodeParams[i] as PdfCosDictionary;
                    if (filterParams != null)
                    {
                        outputStream = ClientList.DecodePredictor(outputStream, filterParams);
                    }
                }
                else if (filterName == XmlFileSite.SaveToolbox(140306) || filterName == XmlFileSite.SaveToolbox(140337))
                {
                    DirectoryQueue directoryDecoder = new DirectoryQueue(decodeParams[i] as PdfCosDictionary);
                    outputStream = directoryDecoder.Decode(outputStream);
                }
                else if (filterName == XmlFileSite.SaveToolbox(140346) || filterName == XmlFileSite.SaveToolbox(140371))
                {
                    RegistryHelper registryDecoder = new RegistryHelper(decodeParams[i] as PdfCosDictionary);
                    outputStream = registryDecoder.Decode(outputStream);
                }
                else if (filterName == XmlFileSite.SaveToolbox(36491) || filterName == XmlFileSite.SaveToolbox(140384))
                {
                    format = PdfVisualImageFormat.Jpeg;
                }
                else if (filterName == XmlFileSite.SaveToolbox(140393) || filterName == XmlFileSite.SaveToolbox(140414))
                {
                    format = PdfVisualImageFormat.Jpeg2000;
                }
                else if (filterName == XmlFileSite.SaveToolbox(140423) || filterName == XmlFileSite.SaveToolbox(140444))
                {
                    LineScope lineDecoder = new LineScope(decodeParams[i] as PdfCosDictionary);
                    outputStream = lineDecoder.Decode(outputStream);
                }
            }
            outputStream.Position = 0;

            return outputStream as PdfBlockStream;
        }

        private static double[] GetDecodeArray(PdfCosStream imageObject, PdfColorSpace cs, int numberOfColorComponents, int bitsPerColor)
        {
            // Holds one (min, max) pair per component in a fixed 64-slot array, with unused slots
            // 0. A Decode entry gives up to 2 * numComponents values, with any missing ones left
            // 0. Without it each pair is 0 to 1, or 0 to 2^bits - 1 for an indexed space: RGB
            // gives 0,1,0,1,0,1 and 8-bit indexed gives 0,255.
            double[] decodeArray = new double[64];

            PdfCosArray decodeArrayFromKey = imageObject[PdfNames.Decode] as PdfCosArray;
            if (decodeArrayFromKey != null)
            {
                double[] decodeArrayKeyDecoded = decodeArrayFromKey.ListCommand();
                int length = Math.Min(numberOfColorComponents * 2, decodeArrayKeyDecoded.Length);
                for (int i = 0; i < length; i++)
                {
                    decodeArray[i] = decodeArrayKeyDecoded[i];
                }
            }
            else
            {
                double max = cs != null && cs.Type == PdfColorSpaceType.Indexed ? (1 << bitsPerColor) - 1 : 1;

                for (int i = 0; i < numberOfColorComponents * 2; i++)
                {
                    decodeArray[i] = (i & 1) == 1 ? max : 0;
                }
            }
            return decodeArray;
        }

        private static int[] GetChromaKeyMask(PdfCosStream imageObject, int numberOfColorComponents)
        {
            // Only a Mask array gives a color-key mask, sized to two values per component and
            // padded with 0 when short; a Mask stream or no Mask gives null.
            int[] chromaKeyMask = null;
            PdfCosArray maskFromKey = imageObject[PdfNames.Mask] as PdfCosArray;
            if (maskFromKey != null)
            {
                int[] maskFromKeyDecoded = maskFromKey.ToIntegerArray();
                int length = Math.Min(maskFromKeyDecoded.Length, numberOfColorComponents * 2);
                chromaKeyMask = new int[numberOfColorComponents * 2];
                for (int i = 0; i < length; i++)
                {
                    chromaKeyMask[i] = maskFromKeyDecoded[i];
                }
            }
            return chromaKeyMask;
        }

        private static void TransformIndexedImage(PdfBlockStream imageStream, double[] decodeArray, int N)
        {
            int dMin = 0;
            int dRange = 0;
            // The cast binds before the multiply, so each bound is cut to an integer and then
            // scaled by 256. Each byte is one index: with N = 255 and Decode [255 0], dMin is
            // 65280 and dRange is -65280 / 255 = -256, so byte v becomes (65280 - 256v) >> 8 = 255
            // - v.
            int decodeMin = (int)decodeArray[0] * 256;
            int decodeMax = (int)decodeArray[1] * 256;
            {
                dMin = decodeMin;
                dRange = (decodeMax - decodeMin) / N;
            }

            // apply decode.
            if (decodeMin != 0 || decodeMax != N * 256)
            {
                for (int i = 0; i < imageStream.Blocks.Count; i++)
                {
                    for (int j = 0; j < imageStream.Blocks[i].Length; j++)
                    {
                        imageStream.Blocks[i][j] = (byte)((dMin + ((imageStream.Blocks[i][j] << 8) * dRange >> 8)) >> 8);
                    }
                }
            }
        }

        private static void TransformRawImage(PdfBlockStream imageStream, double[] decodeArray, int numberOfColorComponents)
        {
            int[] dMin = new int[32];
            int[] dRange = new int[32];
            bool hasDecode = false;
            for (int i = 0; i < numberOfColorComponents; i++)
            {
                // Bounds are scaled to 0..255, and the pass runs only if some pair differs from 0
                // and 1: Decode [1 0] on gray gives dMin 255 and dRange -255.
                int min = (int)(decodeArray[i * 2] * 255);
                int max = (int)(decodeArray[i * 2 + 1] * 255);
                dMin[i] = min;
                dRange[i] = (max - min);
                hasDecode = hasDecode || min != 0 || max != 255;
            }

            if (hasDecode == true)
            {
                int color = 0;
                long position = imageStream.Position;
                // Each byte is read with Peek and rewritten with WriteByte, the component index
                // cycling from 0 to n - 1, so byte k of each pixel uses component k's range; the
                // start position is restored afterwards.
                while (imageStream.Peek() != -1)
                {
                    for (int i = 0; i < numberOfColorComponents; i++)
                    {
                        color = imageStream.Peek();
                        color = dMin[i] + PaneToken.MultiplyAlpha(color, dRange[i]);
                        imageStream.WriteByte((byte)color);
                    }
                }
                imageStream.Position = position;
            }
        }
    }
}
