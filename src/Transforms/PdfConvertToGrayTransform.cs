/*
 * Rewrites page content operators so that painting colors come out as gray, and replaces color
 * image resources with gray versions. For each operator it is given, TransformOperator keeps fill
 * and stroke color space stacks in step with q and Q, and swaps color space and color operators
 * for DeviceGray equivalents. The single gray value is the weighted sum 0.21 R + 0.72 G + 0.07 B.
 * Color space names are resolved against the current context's resources and cached per container
 * in m_colorSpaces. Image XObjects drawn by Do are converted through ConvertImageToGray and
 * CreateGrayImage and stored back into the XObject resource dictionary.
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

    /// Represents transformation which converts colors in the page to grayscale.

    /// </summary>

    public class PdfConvertToGrayTransform : PdfPageTransform

    {

        /// <summary>

        /// Initializes a new instance of the <see cref="PdfConvertToGrayTransform"/> class.

        /// </summary>

        public PdfConvertToGrayTransform()

            : base()

        {

            // Each stack starts with one gray entry, matching the initial graphics state. The
            // restore branch never pops below this entry, so the top of the stack can always be
            // read.
            m_fillColorSpaceStack = new List<PdfColorSpace>();

            m_fillColorSpaceStack.Add(new PdfGrayColorSpace());



            m_strokeColorSpaceStack = new List<PdfColorSpace>();

            m_strokeColorSpaceStack.Add(new PdfGrayColorSpace());



            // Resolved color spaces are cached per content stream container and then by resource
            // name, so a name looked up once in a page or form is reused there.
            m_colorSpaces = new Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>>();



            // Scratch buffer that ConvertToDeviceColor writes device components into. Eight slots
            // leave room for the widest device result, which is four CMYK components. Its contents
            // are only meaningful until the next conversion.
            m_colorComponents = new double[8];

        }



        /// <summary>

        /// Transforms page operator.

        /// </summary>

        /// <param name="input">Operator to be processed.</param>

        /// <param name="output">List of output operators.</param>

        /// <exception cref="PdfException">An error occurred while transforming operator.</exception>

        protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)

        {

            // A q pushes a copy of the current top on both stacks, so a color space set inside the
            // saved state is discarded by the matching Q.
            if (input.Type == PdfContentStreamOperatorType.SaveGraphicsState)

            {

                m_fillColorSpaceStack.Add(m_fillColorSpaceStack[m_fillColorSpaceStack.Count - 1]);

                m_strokeColorSpaceStack.Add(m_strokeColorSpaceStack[m_strokeColorSpaceStack.Count - 1]);

            }

            else if (input.Type == PdfContentStreamOperatorType.RestoreGraphicsState)

            {

                // The Count > 1 guards ignore a Q that has no matching q, so the base gray entry
                // survives.
                if (m_fillColorSpaceStack.Count > 1)
                {
                    m_fillColorSpaceStack.RemoveAt(m_fillColorSpaceStack.Count - 1);
                }

                if (m_strokeColorSpaceStack.Count > 1)
                {
                    m_strokeColorSpaceStack.RemoveAt(m_strokeColorSpaceStack.Count - 1);
                }

            }

            else if (input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace || input.Type == PdfContentStreamOperatorType.SetFillColorSpace)

            {

                // If neither the cache, the device names nor the resources yield a color space, it
                // stays null. The operator is then emitted unchanged and the stack top is left
                // alone.
                PdfColorSpace colorSpace = null;

                PdfCosName colorSpaceKey = null;



                PdfSetStrokeColorSpaceOperator setStrokeColorSpaceOperator = input as PdfSetStrokeColorSpaceOperator;

                if (setStrokeColorSpaceOperator != null)

                {

                    colorSpaceKey = setStrokeColorSpaceOperator.ColorSpaceID;

                }

                else

                {

                    PdfSetFillColorSpaceOperator setFillColorSpaceOperator = input as PdfSetFillColorSpaceOperator;

                    colorSpaceKey = setFillColorSpaceOperator.ColorSpaceID;

                }



                // Context identifies the container whose content is being transformed, so names
                // are cached per container and two forms can use the same name for different
                // spaces.
                if (!m_colorSpaces.ContainsKey(this.Context))

                {

                    m_colorSpaces[this.Context] = new Dictionary<PdfCosName, PdfColorSpace>();

                }



                Dictionary<PdfCosName, PdfColorSpace> contextColorSpaces = m_colorSpaces[this.Context];



                // Lookup order is cache first, then the three device color space names, which need
                // no resource entry, then the container's /Resources /ColorSpace dictionary.
                if (contextColorSpaces.ContainsKey(colorSpaceKey))

                {

                    colorSpace = contextColorSpaces[colorSpaceKey];

                }

                else if (colorSpaceKey.Value == PdfNames.DeviceRGB.Value || colorSpaceKey.Value == PdfNames.DeviceCMYK.Value || colorSpaceKey.Value == PdfNames.DeviceGray.Value)

                {

                    colorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpaceKey);

                }

                else

                {

                    PdfCosDictionary resourcesDictionary = this.Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;



                    if (resourcesDictionary != null)

                    {

                        PdfCosDictionary colorSpaceDictionary = resourcesDictionary[PdfNames.ColorSpace] as PdfCosDictionary;



                        if (colorSpaceDictionary != null)

                        {

                            PdfCosObject colorSpaceObject = colorSpaceDictionary[colorSpaceKey];



                            if (colorSpaceObject != null)

                            {

                                colorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpaceObject);

                            }

                        }

                    }

                }



                // Pattern spaces are not recorded and their operator is not replaced, so pattern
                // painting passes through as it is.
                if (colorSpace != null && colorSpace.Type != PdfColorSpaceType.Pattern)

                {

                    // Init is called here for indexed spaces, before any color value is converted
                    // through them.
                    if (colorSpace.Type == PdfColorSpaceType.Indexed)

                    {

                        colorSpace.Init();

                    }



                    // The stack keeps the real source space, while the emitted operator selects
                    // DeviceGray. Later sc or scn values are converted from the source space into
                    // one gray value that matches the gray space now in effect.
                    if (input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace)

                    {

                        m_strokeColorSpaceStack[m_strokeColorSpaceStack.Count - 1] = colorSpace;



                        input = new PdfSetStrokeColorSpaceOperator(PdfNames.DeviceGray);

                    }

                    else

                    {

                        m_fillColorSpaceStack[m_fillColorSpaceStack.Count - 1] = colorSpace;



                        input = new PdfSetFillColorSpaceOperator(PdfNames.DeviceGray);

                    }



                    // The resolved space is cached after use, so a later cs or CS with the same
                    // name in this container skips the resource lookup.
                    contextColorSpaces[colorSpaceKey] = colorSpace;

                }

            }

            else if (input.Type == PdfContentStreamOperatorType.SetStrokeColor)

            {

                PdfSetStrokeColorOperator setStrokeColorOperator = input as PdfSetStrokeColorOperator;



                // The current stroke space converts the operator's components to device RGB, CMYK
                // or gray in m_colorComponents. The luma weights are then applied. For example,
                // RGB (1, 0, 0) gives 0.21 and (1, 1, 1) gives 1.0.
                PdfColorSpace colorSpace = m_strokeColorSpaceStack[m_strokeColorSpaceStack.Count - 1];

                colorSpace.ConvertToDeviceColor(setStrokeColorOperator.ColorComponents, 0, m_colorComponents, 0);



                double[] gray = new double[1];



                if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)

                {

                    gray[0] = (0.21 * m_colorComponents[0] + 0.72 * m_colorComponents[1] + 0.07 * m_colorComponents[2]);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)

                {

                    // CMYK results are first turned into RGB by PdfColorUtility and then weighted
                    // like RGB.
                    double r = 0;

                    double g = 0;

                    double b = 0;



                    PdfColorUtility.ConvertCmykToRgb(m_colorComponents, 0, ref r, ref g, ref b);

                    gray[0] = (0.21 * r + 0.72 * g + 0.07 * b);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)

                {

                    gray[0] = (m_colorComponents[0]);

                }



                // If the device type is none of the three handled types, gray[0] keeps its default
                // of 0.
                input = new PdfSetStrokeColorOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetFillColor)

            {

                PdfSetFillColorOperator setFillColorOperator = input as PdfSetFillColorOperator;



                // Same conversion as the stroke branch, but it reads the fill stack and emits a
                // one-component fill color.
                PdfColorSpace colorSpace = m_fillColorSpaceStack[m_fillColorSpaceStack.Count - 1];

                colorSpace.ConvertToDeviceColor(setFillColorOperator.ColorComponents, 0, m_colorComponents, 0);



                double[] gray = new double[1];



                if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)

                {

                    gray[0] = (0.21 * m_colorComponents[0] + 0.72 * m_colorComponents[1] + 0.07 * m_colorComponents[2]);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)

                {

                    double r = 0;

                    double g = 0;

                    double b = 0;



                    PdfColorUtility.ConvertCmykToRgb(m_colorComponents, 0, ref r, ref g, ref b);

                    gray[0] = (0.21 * r + 0.72 * g + 0.07 * b);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)

                {

                    gray[0] = (m_colorComponents[0]);

                }



                input = new PdfSetFillColorOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetStrokeColorN && (object)((PdfSetStrokeColorNOperator)input).PatternID == null)

            {

                PdfSetStrokeColorNOperator setStrokeColorNOperator = input as PdfSetStrokeColorNOperator;



                PdfColorSpace colorSpace = m_strokeColorSpaceStack[m_strokeColorSpaceStack.Count - 1];

                colorSpace.ConvertToDeviceColor(setStrokeColorNOperator.ColorComponents, 0, m_colorComponents, 0);



                double[] gray = new double[1];



                if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)

                {

                    gray[0] = (0.21 * m_colorComponents[0] + 0.72 * m_colorComponents[1] + 0.07 * m_colorComponents[2]);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)

                {

                    double r = 0;

                    double g = 0;

                    double b = 0;



                    PdfColorUtility.ConvertCmykToRgb(m_colorComponents, 0, ref r, ref g, ref b);

                    gray[0] = (0.21 * r + 0.72 * g + 0.07 * b);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)

                {

                    gray[0] = (m_colorComponents[0]);

                }



                // A non-pattern SCN is emitted as a plain stroke color operator with one gray
                // component, which fits the DeviceGray space set earlier.
                input = new PdfSetStrokeColorOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetFillColorN && (object)((PdfSetFillColorNOperator)input).PatternID == null)

            {

                PdfSetFillColorNOperator setFillColorNOperator = input as PdfSetFillColorNOperator;



                PdfColorSpace colorSpace = m_fillColorSpaceStack[m_fillColorSpaceStack.Count - 1];

                colorSpace.ConvertToDeviceColor(setFillColorNOperator.ColorComponents, 0, m_colorComponents, 0);



                double[] gray = new double[1];



                if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)

                {

                    gray[0] = (0.21 * m_colorComponents[0] + 0.72 * m_colorComponents[1] + 0.07 * m_colorComponents[2]);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)

                {

                    double r = 0;

                    double g = 0;

                    double b = 0;



                    PdfColorUtility.ConvertCmykToRgb(m_colorComponents, 0, ref r, ref g, ref b);

                    gray[0] = (0.21 * r + 0.72 * g + 0.07 * b);

                }

                else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)

                {

                    gray[0] = (m_colorComponents[0]);

                }



                input = new PdfSetFillColorOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetCmykStroke)

            {

                PdfSetCmykStrokeOperator setCmykStrokeOperator = input as PdfSetCmykStrokeOperator;



                // The K operator carries its own device CMYK values, so no color space stack is
                // consulted. The four values go through the CMYK-to-RGB conversion and the luma
                // weights, and the result becomes a G operator.
                double[] cmyk = new double[] { setCmykStrokeOperator.C, setCmykStrokeOperator.M, setCmykStrokeOperator.Y, setCmykStrokeOperator.K };



                double r = 0;

                double g = 0;

                double b = 0;



                PdfColorUtility.ConvertCmykToRgb(cmyk, 0, ref r, ref g, ref b);

                double gray = (0.21 * r + 0.72 * g + 0.07 * b);



                input = new PdfSetGrayStrokeOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetCmykFill)

            {

                PdfSetCmykFillOperator setCmykFillOperator = input as PdfSetCmykFillOperator;



                // The fill variant does the same for k and emits a g operator, which also sets the
                // fill space to gray without touching the fill stack.
                double[] cmyk = new double[] { setCmykFillOperator.C, setCmykFillOperator.M, setCmykFillOperator.Y, setCmykFillOperator.K };



                double r = 0;

                double g = 0;

                double b = 0;



                PdfColorUtility.ConvertCmykToRgb(cmyk, 0, ref r, ref g, ref b);

                double gray = (0.21 * r + 0.72 * g + 0.07 * b);



                input = new PdfSetGrayFillOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetRgbStroke)

            {

                PdfSetRgbStrokeOperator setRgbStrokeOperator = input as PdfSetRgbStrokeOperator;



                // RG values are weighted directly. For example, 0.5 0.5 0.5 gives 0.105 + 0.36 +
                // 0.035 = 0.5, so a neutral gray keeps its level.
                double gray = (0.21 * setRgbStrokeOperator.R + 0.72 * setRgbStrokeOperator.G + 0.07 * setRgbStrokeOperator.B);



                input = new PdfSetGrayStrokeOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.SetRgbFill)

            {

                PdfSetRgbFillOperator setRgbFillOperator = input as PdfSetRgbFillOperator;



                double gray = (0.21 * setRgbFillOperator.R + 0.72 * setRgbFillOperator.G + 0.07 * setRgbFillOperator.B);



                input = new PdfSetGrayFillOperator(gray);

            }

            else if (input.Type == PdfContentStreamOperatorType.DisplayXObject)

            {

                // Only Do operators that the parser typed as image XObjects are handled. Other Do
                // operators reach the output unchanged.
                PdfDisplayImageXObjectOperator displayImageXObjectOperator = input as PdfDisplayImageXObjectOperator;



                if (displayImageXObjectOperator != null)

                {

                    PdfCosDictionary resourcesDictionary = this.Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;



                    if (resourcesDictionary != null)

                    {

                        PdfCosDictionary xobjectDictionary = resourcesDictionary[PdfNames.XObject] as PdfCosDictionary;



                        if (xobjectDictionary != null)

                        {

                            // The image is looked up by its resource name in the current
                            // container's /Resources /XObject dictionary.
                            PdfCosStream xobjectStream = xobjectDictionary[displayImageXObjectOperator.ImageID] as PdfCosStream;



                            if (xobjectStream != null)

                            {

                                PdfColorSpace colorSpace = PdfColorSpace.CreateFromCosColorSpace(xobjectStream[PdfNames.ColorSpace]);



                                // Images whose color space is already gray, or whose color space
                                // yields null, are left untouched.
                                if (colorSpace != null && colorSpace.Type != PdfColorSpaceType.Gray)

                                {

                                    PdfCosStream grayXObjectStream = ConvertImageToGray(xobjectStream, colorSpace);



                                    // The resource entry itself is replaced, so every Do of this
                                    // name in the container now draws the gray stream. The Do
                                    // operator is emitted as it was.
                                    xobjectDictionary[displayImageXObjectOperator.ImageID] = grayXObjectStream;

                                }

                            }

                        }

                    }

                }

            }



            // Every operator leaves through this single call: either the original or the
            // replacement built in one of the branches above.
            output.Add(input);

        }



        /// <summary>

        /// Releases resources used by transformer.

        /// </summary>

        protected override void CleanUp()

        {

            // Run when the transform finishes with a page.
            KeepNamedColorSpaces();

        }



        /// <summary>

        /// Converts image resource to grayscale.

        /// </summary>

        private PdfCosStream ConvertImageToGray(PdfCosStream xobjectStream, PdfColorSpace colorSpace)

        {

            // For indexed images only the palette is converted and the sample data is kept. Any
            // other color space needs the pixels decoded and re-encoded.
            if (colorSpace.Type == PdfColorSpaceType.Indexed)

            {

                PdfIndexedColorSpace indexColorSpace = colorSpace as PdfIndexedColorSpace;



                if (indexColorSpace.BaseColorSpace.DeviceColorSpaceType != PdfColorSpaceType.Gray)

                {

                    // Init fills ColorTableCache. The loop below reads that cache as three bytes
                    // per entry.
                    indexColorSpace.Init();



                    byte[] filterTable = indexColorSpace.ColorTableCache;



                    int count = filterTable.Length / 3;



                    byte[] grayTable = new byte[count];



                    for (int i = 0; i < count; i++)

                    {

                        // Each palette entry is weighted and rounded by adding 0.5 before
                        // truncation. For example, the entry (255, 0, 0) gives 53.55 + 0.5 =
                        // 54.05, which becomes 54.
                        grayTable[i] = (byte)(0.21 * filterTable[3 * i] + 0.72 * filterTable[3 * i + 1] + 0.07 * filterTable[3 * i + 2] + 0.5);

                    }



                    // The base space becomes gray and the table holds one byte per entry, so the
                    // index values in the image data still select the same entries. The same
                    // stream object is returned.
                    indexColorSpace.BaseColorSpace = new PdfGrayColorSpace();

                    indexColorSpace.ColorTable = grayTable;

                }

            }

            else

            {

                // The image is decoded without its mask, so the rebuilt stream is built from color
                // samples alone. KeepMasks is then given both the new stream and the decoded
                // image.
                PdfVisualImage visualImage = PdfImageDecoder.DecodeWithoutMask(xobjectStream, true);



                // Only 8-bit samples can be converted; any other depth keeps the image as it is.
                if (visualImage.BitsPerComponent == 8)
                {
                    xobjectStream = CreateGrayImage(visualImage);
                    KeepMasks(xobjectStream, visualImage);
                }

            }



            return xobjectStream;

        }



        /// <summary>

        /// Creates grayscale image stream from visual image.

        /// </summary>

        private PdfCosStream CreateGrayImage(PdfVisualImage paramVisualImage)

        {

            // Gray samples collect here, one byte per pixel, row after row, so a full image
            // produces Width * Height bytes.
            PdfBlockStream bs = new PdfBlockStream();



            int colorComponentCount = paramVisualImage.ColorSpace.ColorComponentCount;

            int width = paramVisualImage.Width;

            int height = paramVisualImage.Height;



            // For RGB sources a fast path weights the 0 to 255 bytes directly. Other spaces are
            // normalized and go through ConvertToDeviceColor.
            bool isRGB = paramVisualImage.ColorSpace.Type == PdfColorSpaceType.Rgb;



            if (paramVisualImage.BitsPerComponent == 8)

            {

                double[] colorComponents = new double[colorComponentCount];

                double r = 0;

                double g = 0;

                double b = 0;

                double gray = 0;



                // One row buffer holds Width * components bytes and is reused for every row read
                // from the decoded image stream.
                byte[] pixel = new byte[paramVisualImage.Width * colorComponentCount];



                for (int h = 0; h < height; h++)

                {

                    paramVisualImage.ImageStream.Read(pixel, 0, pixel.Length);



                    for (int w = 0; w < width; w++)

                    {

                        if (isRGB)

                        {

                            // The fast path indexes three bytes per pixel, which matches an RGB
                            // source. For example, bytes (0, 128, 255) give 0 + 92.16 + 17.85 =
                            // 110.01; adding 0.5 and truncating gives 110.
                            gray = (0.21 * pixel[w * 3] + 0.72 * pixel[w * 3 + 1] + 0.07 * pixel[w * 3 + 2]);

                            bs.WriteByte((byte)(gray + 0.5));

                        }

                        else

                        {

                            for (int i = 0; i < colorComponentCount; i++)

                            {

                                // Bytes are scaled into 0 to 1 because ConvertToDeviceColor works
                                // on normalized components, the same form the color operators use.
                                colorComponents[i] = pixel[w * colorComponentCount + i] / 255.0;

                            }



                            // This writes into the shared m_colorComponents scratch buffer, as
                            // TransformOperator does.
                            paramVisualImage.ColorSpace.ConvertToDeviceColor(colorComponents, 0, m_colorComponents, 0);



                            if (paramVisualImage.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)

                            {

                                gray = (0.21 * m_colorComponents[0] + 0.72 * m_colorComponents[1] + 0.07 * m_colorComponents[2]);

                            }

                            else if (paramVisualImage.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)

                            {

                                PdfColorUtility.ConvertCmykToRgb(m_colorComponents, 0, ref r, ref g, ref b);

                                gray = (0.21 * r + 0.72 * g + 0.07 * b);

                            }

                            else if (paramVisualImage.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)

                            {

                                gray = m_colorComponents[0];

                            }



                            // The 0 to 1 gray is scaled back to a byte and rounded by adding 0.5.
                            // For example, 0.5 gives 128.
                            bs.WriteByte((byte)(gray * 255.0 + 0.5));

                        }

                    }

                }

            }



            // Writing left the position at the end, so it is rewound before the data is
            // compressed.
            bs.Position = 0;



            PdfCosStream xobjectStream = new PdfCosStream();

            xobjectStream[PdfNames.Type] = PdfNames.XObject;

            xobjectStream[PdfNames.Subtype] = PdfNames.Image;

            xobjectStream[PdfNames.Width] = new PdfCosNumber(paramVisualImage.Width);

            xobjectStream[PdfNames.Height] = new PdfCosNumber(paramVisualImage.Height);

            // The dictionary describes exactly what is produced below: Flate-compressed, 8 bits
            // per component, one DeviceGray component per pixel, at the source width and height.
            xobjectStream[PdfNames.Filter] = PdfNames.FlateDecode;

            xobjectStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;

            xobjectStream[PdfNames.BitsPerComponent] = new PdfCosNumber(8);



            xobjectStream.InternalStream = ClientList.CompressFlate(bs);



            return xobjectStream;

        }



        /// <summary>
        /// Outer key is the content stream container and inner key is the color space resource
        /// name. Entries are never removed while the transform instance is used.
        /// </summary>
        private Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>> m_colorSpaces;



        /// <summary>
        /// Parallel to the graphics state stack: the last entry is the source color space used to
        /// convert fill color values.
        /// </summary>
        private List<PdfColorSpace> m_fillColorSpaceStack;

        /// <summary>
        /// Same as the fill stack, but it holds the source space for stroke color values.
        /// </summary>
        private List<PdfColorSpace> m_strokeColorSpaceStack;



        private double[] m_colorComponents;

    }

}
