/*
 * Rewrites a page's content stream so its colors come out in DeviceCMYK. TransformOperator sees
 * each operator in turn. Color space operators are resolved through the current container's
 * resources, with results cached per context and name. The resolved space is recorded on a stroke
 * stack (_outputGraphicsState) or a fill stack (_inputGraphicsState), and the operator is replaced
 * by a DeviceCMYK selection. Later color value operators are converted through the recorded space,
 * while gray and RGB shorthand operators become CMYK ones. The q and Q operators push and pop both
 * stacks, and images drawn with Do are converted and swapped into the XObject resources before the
 * operator is passed on.
 */
using System;
using System.Collections.Generic;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{

    /// <summary>
    /// Represents a PDF transform that converts device independent and device dependent color spaces to DeviceCMYK color space.
    /// </summary>
    public class PdfConvertToCmykTransform : PdfPageTransform
    {

        #region constructors
    
        /// <summary>
        /// Initializes a new instance of the PdfConvertToCmykTransform class.
        /// </summary>
        public PdfConvertToCmykTransform()
        {

            // Stack of stroking color spaces, one entry per open q level, with the top as the last
            // element; it starts with DeviceGray, the initial color space of a PDF graphics state,
            // so stroke values set before any CS are read as gray.
            _outputGraphicsState = new List<PdfColorSpace>();
            _outputGraphicsState.Add(new PdfGrayColorSpace());

            // Stack of fill color spaces, kept in step with the stroke stack by q and Q and seeded
            // with DeviceGray for the same reason.
            _inputGraphicsState = new List<PdfColorSpace>();
            _inputGraphicsState.Add(new PdfGrayColorSpace());

            // Resolved color spaces, grouped by the context in which their names were looked up.
            _configurationCache = new Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>>();

            // Shared scratch array for components produced by ConvertToDeviceColor. Its eight slots
            // leave room for spaces with more than four components.
            _tmpColorComponents = new double[8];

        }

        #endregion

        #region methods of PdfPageTransform

        /// <summary>
        /// Transforms PDF content stream operator.
        /// </summary>
        /// <param name="input">PDF content stream operator.</param>
        /// <param name="output">List of PDF content stream operators.</param>
        protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
        {

            // q duplicates the top entry of each stack, so the same space stays in effect inside
            // the new level; a later CS or cs replaces only the new top slot, leaving the saved
            // entry below untouched.
            if (input.Type == PdfContentStreamOperatorType.SaveGraphicsState)
            {

                _outputGraphicsState.Add(_outputGraphicsState[_outputGraphicsState.Count - 1]);
                _inputGraphicsState.Add(_inputGraphicsState[_inputGraphicsState.Count - 1]);

            }
            else if (input.Type == PdfContentStreamOperatorType.RestoreGraphicsState)
            {

                // Q pops only while more than one entry remains, so an unbalanced Q never empties
                // a stack; without this guard the next read of the top entry at Count - 1 would
                // index -1 and throw.
                if (_outputGraphicsState.Count > 1)
                {
                    _outputGraphicsState.RemoveAt(_outputGraphicsState.Count - 1);
                }

                if (_inputGraphicsState.Count > 1)
                {
                    _inputGraphicsState.RemoveAt(_inputGraphicsState.Count - 1);
                }

            }
            else if ((input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace) ||
                     (input.Type == PdfContentStreamOperatorType.SetFillColorSpace))
            {

                // The name is resolved in three steps: the per-context cache, then the device
                // names that need no resource lookup, then the ColorSpace subdictionary of the
                // container's Resources; a miss at every step leaves colorSpace null.
                PdfColorSpace colorSpace = null;

                PdfCosName colorSpaceID = null;

                PdfSetStrokeColorSpaceOperator strokeOperator = input as PdfSetStrokeColorSpaceOperator;

                if (strokeOperator != null)
                {
                    colorSpaceID = strokeOperator.ColorSpaceID;
                }
                else
                {
                    PdfSetFillColorSpaceOperator fillOperator = input as PdfSetFillColorSpaceOperator;
                    colorSpaceID = fillOperator.ColorSpaceID;
                }

                // Each context gets its own name cache, because the same resource name can stand
                // for different spaces in different containers' Resources.
                if (!_configurationCache.ContainsKey(this.Context))
                {
                    _configurationCache[this.Context] = new Dictionary<PdfCosName, PdfColorSpace>();
                }

                Dictionary<PdfCosName, PdfColorSpace> colorSpaceCache = _configurationCache[this.Context];

                if (colorSpaceCache.ContainsKey(colorSpaceID))
                {
                    // A cached entry is reused as is, so its palette setup and resource lookup are
                    // not repeated.
                    colorSpace = colorSpaceCache[colorSpaceID];
                }
                else if ((colorSpaceID.Value == PdfNames.DeviceCMYK.Value) ||
                         (colorSpaceID.Value == PdfNames.DeviceRGB.Value) ||
                         (colorSpaceID.Value == PdfNames.DeviceGray.Value))
                {
                    // DeviceCMYK, DeviceRGB and DeviceGray are recognised by comparing the name's
                    // Value text and are built straight from the name.
                    colorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpaceID);
                }
                else
                {

                    // Only the container's own Resources are searched; if Resources or its
                    // ColorSpace entry is missing or not a dictionary, the as casts yield null and
                    // resolution fails quietly.
                    PdfCosDictionary resource = this.Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

                    if (resource != null)
                    {

                        PdfCosDictionary colorSpaceResource = resource[PdfNames.ColorSpace] as PdfCosDictionary;

                        if (colorSpaceResource != null)
                        {

                            PdfCosObject cosColorSpace = colorSpaceResource[colorSpaceID];

                            if (cosColorSpace != null)
                            {
                                colorSpace = PdfColorSpace.CreateFromCosColorSpace(cosColorSpace);
                            }

                        }

                    }

                }

                // If the name cannot be resolved or names a pattern space, the operator is
                // emitted unchanged and the tracked space stays as it was; so does an scn or SCN
                // that names a pattern.
                if (colorSpace != null && colorSpace.Type != PdfColorSpaceType.Pattern)
                {

                    if (colorSpace.Type == PdfColorSpaceType.Indexed)
                    {
                        //initialize color table.
                        colorSpace.Init();
                    }

                    // The stroke space goes on _outputGraphicsState and the fill space on
                    // _inputGraphicsState; the operator is then replaced by one selecting
                    // DeviceCMYK, so the converted values that follow are written for CMYK.
                    if (input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace)
                    {
                        _outputGraphicsState[_outputGraphicsState.Count - 1] = colorSpace;
                        input = new PdfSetStrokeColorSpaceOperator(PdfNames.DeviceCMYK);
                    }
                    else
                    {
                        _inputGraphicsState[_inputGraphicsState.Count - 1] = colorSpace;
                        input = new PdfSetFillColorSpaceOperator(PdfNames.DeviceCMYK);
                    }

                    // Only successfully resolved, non-pattern spaces are cached, so an unresolved
                    // name is looked up again on its next use.
                    colorSpaceCache[colorSpaceID] = colorSpace;

                }

            }
            else if (input.Type == PdfContentStreamOperatorType.SetStrokeColor)
            {

                // SC values are first mapped through the current stroke space to its device space
                // in the scratch array, then to CMYK; for a gray device space only K is set, so
                // gray 0.25 becomes 0, 0, 0, 0.75, with C, M and Y left at the zeros of this fresh
                // array.
                double[] components = new double[4];

                PdfSetStrokeColorOperator setStrokeColorOperator = input as PdfSetStrokeColorOperator;

                _outputGraphicsState[_outputGraphicsState.Count - 1].ConvertToDeviceColor(setStrokeColorOperator.ColorComponents, 0, _tmpColorComponents, 0);

                if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Rgb)
                {
                    PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out components[0], out components[1], out components[2], out components[3]);
                }
                else if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
                {
                    // A CMYK device space needs no further conversion; the first four scratch
                    // values are copied.
                    for (int i = 0; i < components.Length; i++)
                    {
                        components[i] = _tmpColorComponents[i];
                    }
                }
                else if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Gray)
                {
                    components[3] = 1.0 - _tmpColorComponents[0];
                }

                input = new PdfSetStrokeColorOperator(components);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetFillColor)
            {

                // sc values take the same path as SC, but through the fill space on
                // _inputGraphicsState.
                double[] components = new double[4];

                PdfSetFillColorOperator setFillColorOperator = input as PdfSetFillColorOperator;

                _inputGraphicsState[_inputGraphicsState.Count - 1].ConvertToDeviceColor(setFillColorOperator.ColorComponents, 0, _tmpColorComponents, 0);

                if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Rgb)
                {
                    PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out components[0], out components[1], out components[2], out components[3]);
                }
                else if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
                {
                    for (int i = 0; i < components.Length; i++)
                    {
                        components[i] = _tmpColorComponents[i];
                    }
                }
                else if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Gray)
                {
                    components[3] = 1.0 - _tmpColorComponents[0];
                }

                input = new PdfSetFillColorOperator(components);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetStrokeColorN && (object)((PdfSetStrokeColorNOperator)input).PatternID == null)
            {

                // SCN without a pattern name is converted like SC; casting PatternID to object
                // makes the null test a plain reference comparison, bypassing any == overload. The
                // result is emitted as an SC operator carrying the four CMYK values.
                double[] components = new double[4];

                PdfSetStrokeColorNOperator setStrokeColorNOperator = input as PdfSetStrokeColorNOperator;

                _outputGraphicsState[_outputGraphicsState.Count - 1].ConvertToDeviceColor(setStrokeColorNOperator.ColorComponents, 0, _tmpColorComponents, 0);

                if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Rgb)
                {
                    PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out components[0], out components[1], out components[2], out components[3]);
                }
                else if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
                {
                    for (int i = 0; i < components.Length; i++)
                    {
                        components[i] = _tmpColorComponents[i];
                    }
                }
                else if (_outputGraphicsState[_outputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Gray)
                {
                    components[3] = 1.0 - _tmpColorComponents[0];
                }

                input = new PdfSetStrokeColorOperator(components);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetFillColorN && (object)((PdfSetFillColorNOperator)input).PatternID == null)
            {

                // scn without a pattern name is converted through the fill space and emitted as an
                // sc operator with four CMYK values.
                double[] components = new double[4];

                PdfSetFillColorNOperator setFillColorNOperator = input as PdfSetFillColorNOperator;

                _inputGraphicsState[_inputGraphicsState.Count - 1].ConvertToDeviceColor(setFillColorNOperator.ColorComponents, 0, _tmpColorComponents, 0);

                if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Rgb)
                {
                    PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out components[0], out components[1], out components[2], out components[3]);
                }
                else if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
                {
                    for (int i = 0; i < components.Length; i++)
                    {
                        components[i] = _tmpColorComponents[i];
                    }
                }
                else if (_inputGraphicsState[_inputGraphicsState.Count - 1].DeviceColorSpaceType == PdfColorSpaceType.Gray)
                {
                    components[3] = 1.0 - _tmpColorComponents[0];
                }

                input = new PdfSetFillColorOperator(components);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetGrayStroke)
            {

                PdfSetGrayStrokeOperator setGrayStrokeOperator = input as PdfSetGrayStrokeOperator;
                // G becomes K with C, M and Y at zero and K equal to one minus the gray level, so
                // 1 (white) gives K = 0 and 0 (black) gives K = 1.
                input = new PdfSetCmykStrokeOperator(0.0, 0.0, 0.0, 1 - setGrayStrokeOperator.G);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetGrayFill)
            {

                PdfSetGrayFillOperator setGrayFillOperator = input as PdfSetGrayFillOperator;
                // g becomes k by the same rule, K = 1 - gray.
                input = new PdfSetCmykFillOperator(0.0, 0.0, 0.0, 1 - setGrayFillOperator.G);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetRgbStroke)
            {

                PdfSetRgbStrokeOperator setRgbStrokeOperator = input as PdfSetRgbStrokeOperator;
                // The RG triple goes through PdfColorUtility.ConvertRgbToCmyk, and the operator is
                // rewritten as K with the four results.
                double[] rgbComponents = new[] { setRgbStrokeOperator.R, setRgbStrokeOperator.G, setRgbStrokeOperator.B };
                double[] cmykComponents = new double[4];

                PdfColorUtility.ConvertRgbToCmyk(rgbComponents[0], rgbComponents[1], rgbComponents[2], out cmykComponents[0], out cmykComponents[1], out cmykComponents[2], out cmykComponents[3]);

                input = new PdfSetCmykStrokeOperator(cmykComponents[0], cmykComponents[1], cmykComponents[2], cmykComponents[3]);

            }
            else if (input.Type == PdfContentStreamOperatorType.SetRgbFill)
            {

                PdfSetRgbFillOperator setRgbFillOperator = input as PdfSetRgbFillOperator;
                // rg is rewritten as k in the same way.
                double[] rgbComponents = new[] { setRgbFillOperator.R, setRgbFillOperator.G, setRgbFillOperator.B };
                double[] cmykComponents = new double[4];

                PdfColorUtility.ConvertRgbToCmyk(rgbComponents[0], rgbComponents[1], rgbComponents[2], out cmykComponents[0], out cmykComponents[1], out cmykComponents[2], out cmykComponents[3]);


                input = new PdfSetCmykFillOperator(cmykComponents[0], cmykComponents[1], cmykComponents[2], cmykComponents[3]);

            }
            else if (input.Type == PdfContentStreamOperatorType.DisplayXObject)
            {

                // Only image XObjects are handled; for any other Do the cast yields null and the
                // operator passes through untouched.
                PdfDisplayImageXObjectOperator displayXobjectOperator = input as PdfDisplayImageXObjectOperator;

                if (displayXobjectOperator != null)
                {

                    PdfCosDictionary resource = this.Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

                    if (resource != null)
                    {

                        PdfCosDictionary xObjectResource = resource[PdfNames.XObject] as PdfCosDictionary;

                        if (xObjectResource != null)
                        {

                            PdfCosStream imageStream = xObjectResource[displayXobjectOperator.ImageID] as PdfCosStream;

                            if (imageStream != null)
                            {

                                PdfColorSpace colorSpace = PdfColorSpace.CreateFromCosColorSpace(imageStream[PdfNames.ColorSpace]);

                                // Gray and CMYK images are left as they are; any other resolved
                                // space, including an indexed one, is converted, and the returned
                                // stream is stored under the same name in the XObject resources.
                                if ((colorSpace != null) && (colorSpace.Type != PdfColorSpaceType.Gray) && (colorSpace.Type != PdfColorSpaceType.Cmyk))
                                {

                                    PdfCosStream result = ConvertImageToCmyk(imageStream, colorSpace);

                                    xObjectResource[displayXobjectOperator.ImageID] = result;

                                }

                            }

                        }

                    }

                }

            }

            // Every operator, rewritten or not, is added to the output exactly once.
            output.Add(input);

        }

        /// <summary>
        /// Removes temporary objects created by the transform.
        /// </summary>
        protected override void CleanUp()
        {

            KeepNamedColorSpaces();

        }

        #endregion

        #region private methods

        /// <summary>
        /// Converts an image to CMYK. An indexed image keeps its stream, and only its palette is
        /// rewritten in place. Any other image of 8 bits per component is decoded and re-encoded
        /// as an 8-bit DeviceCMYK stream; other depths are kept.
        /// </summary>
        private PdfCosStream ConvertImageToCmyk(PdfCosStream imageStream, PdfColorSpace baseColorSpace)
        {

            // An indexed image keeps its sample indices; only the palette is converted, and only
            // when its base space is neither gray nor CMYK.
            if (baseColorSpace.Type == PdfColorSpaceType.Indexed)
            {

                PdfIndexedColorSpace indexedColorSpace = baseColorSpace as PdfIndexedColorSpace;

                if ((indexedColorSpace.BaseColorSpace.Type != PdfColorSpaceType.Gray) && (indexedColorSpace.BaseColorSpace.Type != PdfColorSpaceType.Cmyk))
                {

                    indexedColorSpace.Init();

                    byte[] indexTable = indexedColorSpace.ColorTableCache;

                    // Each palette entry is read as three RGB bytes, so the entry count is the
                    // table length divided by three.
                    int count = indexTable.Length / 3;

                    double[] colorComponents = new double[4];

                    // The new table holds four bytes per entry in C, M, Y, K order, so a 768-byte
                    // table gives a count of 256 and a 1024-byte result.
                    byte[] resultIndexTable = new byte[count * 4];

                    for (int i = 0; i < count; i++)
                    {

                        // Each palette byte is scaled to the 0..1 range and converted, then scaled
                        // back with + 0.5 so the cast rounds: 0.2 gives 51.5, stored as 51, and
                        // 0.5 gives 128.
                        PdfColorUtility.ConvertRgbToCmyk(indexTable[3 * i] / 255.0, indexTable[3 * i + 1] / 255.0, indexTable[3 * i + 2] / 255.0, out colorComponents[0], out colorComponents[1], out colorComponents[2], out colorComponents[3]);

                        resultIndexTable[4 * i] = (byte)(colorComponents[0] * 255 + 0.5);
                        resultIndexTable[4 * i + 1] = (byte)(colorComponents[1] * 255 + 0.5);
                        resultIndexTable[4 * i + 2] = (byte)(colorComponents[2] * 255 + 0.5);
                        resultIndexTable[4 * i + 3] = (byte)(colorComponents[3] * 255 + 0.5);

                    }

                    // The base space becomes DeviceCMYK and the four-byte table is installed on
                    // the indexed space object; the image stream itself is returned unchanged.
                    indexedColorSpace.BaseColorSpace = new PdfCmykColorSpace();
                    indexedColorSpace.ColorTable = resultIndexTable;

                }

            }
            else
            {

                // Other images are decoded without their mask into samples that CreateCmykImage
                // re-encodes.
                PdfVisualImage image = PdfImageDecoder.DecodeWithoutMask(imageStream, true);

                // Only 8-bit samples can be converted; any other depth keeps the image as it is.
                if (image.BitsPerComponent != 8)
                {
                    return imageStream;
                }

                // From here on imageStream refers to the new CMYK stream, so KeepMasks and the
                // Matte step below act on it rather than on the original.
                imageStream = CreateCmykImage(image);
                KeepMasks(imageStream, image);

            }

            // A soft mask's Matte array holds a color in the image's space; it is replaced by its
            // four-value CMYK equivalent so it matches the converted samples.
            PdfCosDictionary smask = imageStream[PdfNames.SMask] as PdfCosDictionary;

            if (smask != null)
            {

                PdfCosArray matte = smask[PdfNames.Matte] as PdfCosArray;

                if (matte != null)
                {
                    smask[PdfNames.Matte] = CloneArray(matte, baseColorSpace);
                }

            }

            return imageStream;

        }

        /// <summary>
        /// Builds a new DeviceCMYK image XObject from decoded samples of 8 bits per component.
        /// </summary>
        private PdfCosStream CreateCmykImage(PdfVisualImage image)
        {

            // buffer and workBuffer are the same array: each pixel's bytes are read into it, and
            // the four output bytes are written back into it after the input values have been
            // copied out.
            byte[] buffer = workBuffer;

            PdfBlockStream imageStream = new PdfBlockStream();

            int colorComponentCount = image.ColorSpace.ColorComponentCount;

            if (image.BitsPerComponent == 8)
            {

                // Both arrays are allocated once and reused for every pixel.
                double[] colorComponents = new double[colorComponentCount];
                double[] resultComponents = new double[4];

                // One pixel of colorComponentCount bytes is read at a time, and the loop ends at
                // the first short read, so a trailing partial pixel is dropped; an RGB pixel of
                // 255, 0, 0 becomes 1, 0, 0 before conversion.
                while (image.ImageStream.Read(workBuffer, 0, colorComponentCount) == colorComponentCount)
                {

                    for (int i = 0; i < colorComponentCount; i++)
                    {
                        colorComponents[i] = buffer[i] / 255.0;
                    }

                    image.ColorSpace.ConvertToDeviceColor(colorComponents, 0, _tmpColorComponents, 0);

                    if (image.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)
                    {
                        PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out resultComponents[0], out resultComponents[1], out resultComponents[2], out resultComponents[3]);
                    }
                    else if (image.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
                    {
                        for (int i = 0; i < resultComponents.Length; i++)
                        {
                            resultComponents[i] = _tmpColorComponents[i];
                        }
                    }
                    else if (image.ColorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)
                    {
                        // C, M and Y are zeroed explicitly because resultComponents is reused for
                        // every pixel and would otherwise keep the previous pixel's values.
                        resultComponents[0] = resultComponents[1] = resultComponents[2] = 0;
                        resultComponents[3] = 1.0 - _tmpColorComponents[0];
                    }

                    // Values are scaled back to bytes with + 0.5 so the cast rounds, for example K
                    // = 0.75 gives 191.75, stored as 191.
                    buffer[0] = (byte)(resultComponents[0] * 255 + 0.5);
                    buffer[1] = (byte)(resultComponents[1] * 255 + 0.5);
                    buffer[2] = (byte)(resultComponents[2] * 255 + 0.5);
                    buffer[3] = (byte)(resultComponents[3] * 255 + 0.5);

                    imageStream.Write(buffer, 0, 4);

                }

            }

            // The written data is rewound so the compressor receives it from its first byte.
            imageStream.Position = 0; 

            PdfCosStream result = new PdfCosStream();

            // The dictionary describes only what was written: the same width and height, four
            // 8-bit components per pixel under DeviceCMYK, and FlateDecode to match the compressed
            // data.
            result[PdfNames.Type] = PdfNames.XObject;
            result[PdfNames.Subtype] = PdfNames.Image;
            result[PdfNames.Width] = new PdfCosNumber(image.Width);
            result[PdfNames.Height] = new PdfCosNumber(image.Height);
            result[PdfNames.Filter] = PdfNames.FlateDecode;   
            result[PdfNames.ColorSpace] = PdfNames.DeviceCMYK;
            result[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
            result.InternalStream = ClientList.CompressFlate(imageStream);

            return result;

        }

        /// <summary>
        /// Converts a color array, such as a Matte entry, into a new four-value CMYK array; the
        /// values from ListCommand go through colorSpace to device color, then through the same
        /// RGB, CMYK and gray rules as the color operators.
        /// </summary>
        private PdfCosArray CloneArray(PdfCosArray cosArray, PdfColorSpace colorSpace)
        {

            double[] components = new double[4];
            double[] source = cosArray.ListCommand();

            colorSpace.ConvertToDeviceColor(source, 0, _tmpColorComponents, 0);

            if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Rgb)
            {
                PdfColorUtility.ConvertRgbToCmyk(_tmpColorComponents[0], _tmpColorComponents[1], _tmpColorComponents[2], out components[0], out components[1], out components[2], out components[3]);
            }
            else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Cmyk)
            {
                for (int i = 0; i < components.Length; i++)
                {
                    components[i] = _tmpColorComponents[i];
                }
            }
            else if (colorSpace.DeviceColorSpaceType == PdfColorSpaceType.Gray)
            {
                // Gray 0.6 gives 0, 0, 0, 0.4.
                components[0] = components[1] = components[2] = 0;
                components[3] = 1.0 - _tmpColorComponents[0];
            }

            // The source array is left unchanged; the caller stores this new array in its place.
            return new PdfCosArray(components);

        }

        #endregion

        #region private fields

        /// <summary>
        /// Stroking color space stack, read by SC and SCN and written by CS, q and Q.
        /// </summary>
        private List<PdfColorSpace> _outputGraphicsState;

        /// <summary>
        /// Fill color space stack, read by sc and scn and written by cs, q and Q.
        /// </summary>
        private List<PdfColorSpace> _inputGraphicsState;

        /// <summary>
        /// Written by each ConvertToDeviceColor call and read right after it, so its contents carry
        /// no meaning from one call to the next.
        /// </summary>
        private double[] _tmpColorComponents;

        /// <summary>
        /// Maps each context to the spaces already resolved from its color space names, so repeated
        /// cs or CS operators skip the resource lookup.
        /// </summary>
        private Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>> _configurationCache;

        #endregion

    }

}
