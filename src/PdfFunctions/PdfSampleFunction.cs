using System;
using System.Linq;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.PdfFunctions
{
    /// <summary>
    /// Represents the PDF sample function.
    /// </summary>
    public class PdfSampleFunction : PdfFunction
    {
        /// <summary>
        /// Holds every sample normalised to 0..1. It is filled on the first Calculate and reused
        /// afterwards.
        /// </summary>
        private double[] m_sampleValues; // Sample values.

        /// <summary>
        /// Initializes a new instance of the PdfSampleFunction class using <see cref="PdfCosDictionary"/> object.
        /// </summary>
        /// <param name="cosDictionary">The cosDictionary.</param>
        internal PdfSampleFunction(PdfCosDictionary cosDictionary) : base(cosDictionary)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSampleFunction"/> class.
        /// </summary>
        public PdfSampleFunction()
            : base(new PdfCosStream())
        {
            // FunctionType 0 marks a sampled function.
            CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSampleFunction"/> class.
        /// </summary>
        public PdfSampleFunction(int[] size, int bitsPerSample, PdfFunctionInterpolationMode interpolationMode, double[] encode, double[] decode, byte[] samples)
            : this()
        {
            // Each setter writes straight into the dictionary. A null size or samples throws
            // ArgumentNullException; a null encode or decode clears that entry.
            Size = size;
            BitsPerSample = bitsPerSample;
            InterpolationMode = interpolationMode;
            Encode = encode;
            Decode = decode;
            Samples = samples;
        }

        /// <summary>
        /// Gets or sets the array of bytes containing a sequence of bytes representing the sample values.
        /// </summary>
        public byte[] Samples
        {
            get { return (CosDictionary as PdfCosStream).Stream; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(227027));

                (CosDictionary as PdfCosStream).Stream = value;
            }
        }

        /// <summary>
        /// Gets or sets the array of integers each of whose values is a positive integer representing the number of sample values.
        /// </summary>
        public int[] Size
        {
            get
            {
                int[] value = null;
                PdfCosArray pdfArray = CosDictionary[PdfNames.Size] as PdfCosArray;
                if (pdfArray != null)
                    value = pdfArray.ToIntegerArray();

                return value;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(227042));

                CosDictionary[PdfNames.Size] = new PdfCosArray(value);
            }
        }

        /// <summary>
        /// Gets or sets the array of pairs of numbers that invert the linear interpolation of input values for each input parameter.
        /// </summary>
        public double[] Encode
        {
            get
            {
                double[] value = null;
                PdfCosArray pdfArray = CosDictionary[PdfNames.Encode] as PdfCosArray;
                if (pdfArray != null)
                    value = pdfArray.ListCommand();

                return value;
            }
            set
            {
                // A null value clears the entry, and Calculate then uses the default mapping.
                if (value != null)
                    CosDictionary[PdfNames.Encode] = new PdfCosArray(value);
                else
                    CosDictionary[PdfNames.Encode] = null;
            }
        }

        /// <summary>
        /// Gets or sets the array of pairs of numbers specifying the linear mapping from sample values to output values for each function's output parameter. 
        /// </summary>
        public double[] Decode
        {
            get
            {
                double[] value = null;
                PdfCosArray pdfArray = CosDictionary[PdfNames.Decode] as PdfCosArray;
                if (pdfArray != null)
                    value = pdfArray.ListCommand();

                return value;
            }
            set
            {
                if (value != null)
                    CosDictionary[PdfNames.Decode] = new PdfCosArray(value);
                else
                    CosDictionary[PdfNames.Decode] = null;
            }
        }

        /// <summary>
        /// Gets or sets the number of bits used to represent each sample.
        /// </summary>
        public int BitsPerSample
        {
            get
            {
                // A missing entry reads as 0. ParseSampleValues has no case for 0, so every sample
                // is then 0.
                return CosDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(176974), 0);
            }
            set
            {
                CosDictionary[PdfNames.BitsPerSample] = new PdfCosNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the interpolation method specifying the order of interpolation to be used.
        /// </summary>
        public PdfFunctionInterpolationMode InterpolationMode
        {
            get
            {
                // A missing entry reads as 1.
                return (PdfFunctionInterpolationMode)CosDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(181309), 1);
            }
            set
            {
                CosDictionary[PdfNames.Order] = new PdfCosNumber((int)value);
            }
        }

        /// <summary>
        /// Calculates the values of this instance of PdfFunction with specified arguments.
        /// </summary>
        /// <param name="input">Input array values.</param>
        /// <returns>An array of type Double representing calculated values.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override double[] Calculate(double[] input)
        {
            if (m_sampleValues == null)
                ParseSampleValues();

            int[] size = Size;
            int m = InputCount;
            int n = OutputCount;

            // At least one slot is needed because step[0] is always written, even with no inputs.
            int dimensions = Math.Max(m, 1);
            int[] index0 = new int[dimensions];
            int[] index1 = new int[dimensions];
            int[] step = new int[dimensions];
            double[] gamma = new double[dimensions];
            double index;
            int i;
            double[] result = new double[n];

            double[] encode = Encode;
            if (encode == null)
            {
                // By default each input's domain maps onto the whole index range 0 to size - 1.
                encode = new double[2 * m];
                for (i = 0; i < m; i++)
                {
                    encode[2 * i] = 0;
                    encode[2 * i + 1] = size[i] - 1;
                }
            }

            double[] decode = Decode;
            if (decode == null)
            {
                // By default outputs are mapped onto Range.
                decode = new double[2 * n];
                for (i = 0; i < n; i++)
                {
                    decode[2 * i] = Range[2 * i];
                    decode[2 * i + 1] = Range[2 * i + 1];
                }
            }

            // step 1, 2, Clamp the inputs and map the inputs according to domain (prescribed range) and encode
            for (i = 0; i < m; i++)
            {
                index = (input[i] > Domain[2 * i + 1]) ? Domain[2 * i + 1] : (input[i] < Domain[2 * i]) ? Domain[2 * i] : input[i];
                // step 2, map the inputs according to domain and encode.
                index = Interpolate(index, Domain[2 * i], Domain[2 * i + 1], encode[2 * i], encode[2 * i + 1]);
                // check if calculated index within [0, size[i] - 1]
                index = (index > size[i] - 1) ? size[i] - 1 : (index < 0) ? 0 : index;

                index0[i] = (int)System.Math.Floor(index);
                index1[i] = (int)System.Math.Ceiling(index);
                gamma[i] = index - index0[i];
            }

            // A table, containing the values of the specified amount of input for each dimension. (input list for multi variable function)
            step[0] = n;
            for (i = 1; i < m; i++)
                step[i] = step[i - 1] * size[i - 1];

            // step 3, interpolate and clamp the result according to Range and decode
            for (i = 0; i < n; i++)
            {
                if (m == 1)
                {
                    double smallerIndex = m_sampleValues[index0[0] * n + i];
                    double largerIndex = m_sampleValues[index1[0] * n + i];

                    // determine x axis coordinate where to put y - closer to which end - low index corresponds to 0.0, high index to 1.0
                    double rate = smallerIndex + ((largerIndex - smallerIndex) * gamma[0]);
                    // Samples are normalised to 0..1, so the blend is mapped from [0, 1] onto the
                    // decode pair.
                    result[i] = Interpolate(rate, 0.0, 1.0, decode[2 * i], decode[2 * i + 1]);

                    // clamp the result
                    result[i] = (result[i] > Range[2 * i + 1]) ? Range[2 * i + 1] : (result[i] < Range[2 * i]) ? Range[2 * i] : result[i];
                }
                else if (m == 2)
                {
                    // easy to follow bilinear interpolation
                    int rowLength = n;
                    // One step in the second input skips a whole row of size[0] samples, each n
                    // values wide.
                    int columnLength = rowLength * size[0];

                    // Locate the 4 sample table entries surrounding the point
                    double minx_miny = m_sampleValues[index0[0] * rowLength + index0[1] * columnLength + i];
                    double maxx_miny = m_sampleValues[index1[0] * rowLength + index0[1] * columnLength + i];
                    double minx_maxy = m_sampleValues[index0[0] * rowLength + index1[1] * columnLength + i];
                    double maxx_maxy = m_sampleValues[index1[0] * rowLength + index1[1] * columnLength + i];

                    // First off, interpolate in the x direction, between minx_miny - maxx_miny, and minx_maxy - maxx_maxy
                    double x1 = minx_miny + ((maxx_miny - minx_miny) * gamma[0]);
                    double x2 = minx_maxy + ((maxx_maxy - minx_maxy) * gamma[0]);

                    // next, interpolate above the results from the x interpolations to get our y
                    double y = x1 + ((x2 - x1) * gamma[1]);

                    // determine x axis coordinate where to put y - closer to which end - low index corresponds to 0.0, high index to 1.0
                    result[i] = Interpolate(y, 0.0, 1.0, decode[2 * i], decode[2 * i + 1]);

                    // clamp the result
                    result[i] = (result[i] > Range[2 * i + 1]) ? Range[2 * i + 1] : (result[i] < Range[2 * i]) ? Range[2 * i] : result[i];
                }
                else
                {
                    // With more than two inputs, InterpolateN recurses from the last dimension
                    // down to the first.
                    index = InterpolateN(m_sampleValues, step, index0, index1, gamma, m - 1, i);

                    result[i] = Interpolate(index, 0.0, 1.0, decode[2 * i], decode[2 * i + 1]);

                    // clamp the result
                    result[i] = (result[i] > Range[2 * i + 1]) ? Range[2 * i + 1] : (result[i] < Range[2 * i]) ? Range[2 * i] : result[i];
                }
            }

            return result;
        }

        /// <summary>
        /// Blends along curDim, then recurses on lower dimensions. dimIndex carries the offset
        /// built so far. At dimension 0 it reads the two samples, so 2^(curDim+1) samples are read
        /// in all.
        /// </summary>
        private double InterpolateN(double[] sampleValue, int[] step, int[] index0, int[] index1, double[] gamma, int curDim, int dimIndex)
        {
            double x0, x1;


            int minStep = index0[curDim] * step[curDim] + dimIndex;
            int maxStep = index1[curDim] * step[curDim] + dimIndex;

            if (curDim == 0)
            {
                x0 = sampleValue[minStep];
                x1 = sampleValue[maxStep];
            }
            else
            {
                x0 = InterpolateN(sampleValue, step, index0, index1, gamma, curDim - 1, minStep);
                x1 = InterpolateN(sampleValue, step, index0, index1, gamma, curDim - 1, maxStep);
            }

            return x0 + (x1 - x0) * gamma[curDim];
        }

        /// <summary>
        /// The sample count is outputs times the product of the first InputCount sizes. It is
        /// computed in long so that anything above int.MaxValue throws FormatException instead of
        /// overflowing. Sizes must be positive, and Size must have at least InputCount entries.
        /// </summary>
        private void ParseSampleValues()
        {
            int i = 0;
            int total = OutputCount;
            int n = InputCount;
            int[] size = Size;
            if (total < 0 || n < 0 || size == null || size.Length < n)
                throw new FormatException();

            long count = total;
            for (i = 0; i < n; i++)
            {
                if (size[i] <= 0)
                    throw new FormatException();

                count *= size[i];
                if (count > int.MaxValue)
                    throw new FormatException();
            }
            total = (int)count;

            Stream imageStream = (CosDictionary as PdfCosStream).DecodedStream;
            // On a seekable stream, too few bits left for every sample throws before anything is
            // read. Max(..., 1) still demands one bit per sample when BitsPerSample is 0.
            // Non-seekable streams are not checked.
            if (imageStream.CanSeek && (long)total * Math.Max(BitsPerSample, 1) > (imageStream.Length - imageStream.Position) * 8)
                throw new FormatException();

            m_sampleValues = new double[total];
            // PDF reference V1.7, page 173. 
            BitStreamReader bStream = new BitStreamReader(imageStream);

            int bitsPerSample = BitsPerSample;
            double param = 0;
            uint intParam = 0;

            // Each sample is divided by 2^bits - 1, so all values fall in 0..1.
            for (i = 0; i < total; i++)
            {
                switch (bitsPerSample)
                {
                    case 1:
                        param = bStream.ReadBits(1);
                        break;
                    case 2:
                        param = bStream.ReadBits(2) / 3.0;
                        break;
                    case 4:
                        param = bStream.ReadBits(4) / 15.0;
                        break;
                    case 8:
                        // Whole-byte widths read the stream directly, and only 1, 2, 4 and 12 go
                        // through the bit reader. This works because one call uses a single width.
                        param = imageStream.ReadByte() / 255.0;
                        break;
                    case 12:
                        param = bStream.ReadBits(12) / 4095.0;
                        break;
                    case 16:
                        // Multi-byte samples are big-endian.
                        intParam = (uint)(imageStream.ReadByte() << 8);
                        intParam |= (uint)imageStream.ReadByte();
                        param = intParam / 65535.0;
                        break;
                    case 24:
                        intParam = (uint)(imageStream.ReadByte() << 16);
                        intParam |= (uint)(imageStream.ReadByte() << 8);
                        intParam |= (uint)(imageStream.ReadByte());
                        param = intParam / 16777215.0;
                        break;
                    case 32:
                        // The int shift of the top byte can go negative; the uint cast keeps its
                        // bit pattern.
                        intParam = (uint)(imageStream.ReadByte() << 24);
                        intParam |= (uint)(imageStream.ReadByte() << 16);
                        intParam |= (uint)(imageStream.ReadByte() << 8);
                        intParam |= (uint)(imageStream.ReadByte());
                        param = intParam / 4294967295.0;
                        break;
                }

                m_sampleValues[i] = param;
            }
        }
    }
}
