using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.PdfFunctions
{
    /// <summary>
    /// Represents the PDF stitching function.
    /// </summary>
    public class PdfStitchingFunction : PdfFunction
    {
        /// <summary>
        /// The functions.
        /// </summary>
        protected PdfFunctionCollection functions;

        /// <summary>
        /// Initializes a new instance of the PdfStitchingFunction class using <see cref="PdfCosDictionary"/> object.
        /// </summary>
        /// <param name="cosDictionary">The cosDictionary.</param>
        internal PdfStitchingFunction(PdfCosDictionary cosDictionary)
            : base(cosDictionary)
        {
            // A missing Functions array is created and stored, so edits through the collection
            // land in the dictionary.
            PdfCosArray functionsArray = CosDictionary[PdfNames.Functions] as PdfCosArray;
            if (functionsArray == null)
            {
                functionsArray = new PdfCosArray();
                CosDictionary[PdfNames.Functions] = functionsArray;
            }

            functions = new PdfFunctionCollection(functionsArray);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfStitchingFunction"/> class.
        /// </summary>
        public PdfStitchingFunction()
        {
            PdfCosArray functionsArray = new PdfCosArray();
            CosDictionary[PdfNames.Functions] = functionsArray;
            functions = new PdfFunctionCollection(functionsArray);
            // FunctionType 3 marks a stitching function.
            CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(3);
        }

        /// <summary>
        /// Gets the PdfFunctionCollection representing functions.
        /// </summary>
        public PdfFunctionCollection Functions
        {
            get { return functions; }
        }

        /// <summary>
        /// Gets or sets the array of numbers defining the subdomains of the domain to which each of the functions belongs.
        /// </summary>
        public double[] Bounds
        {
            get
            {
                double[] value = null;
                PdfCosArray pdfArray = CosDictionary[PdfNames.Bounds] as PdfCosArray;
                if (pdfArray != null)
                    value = pdfArray.ListCommand();

                return value;
            }
            set
            {
                // Unlike Encode on a sampled function, null is rejected here; the same holds for
                // Encode below.
                if (value == null)
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(227051));

                CosDictionary[PdfNames.Bounds] = new PdfCosArray(value);
            }
        }

        /// <summary>
        /// Gets or sets the array of pairs of numbers that specifies how to map the intervals determined by 'Domain' and 'Bounds' into the domain of the functions to which each of them belongs.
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
                if (value == null)
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(227064));

                CosDictionary[PdfNames.Encode] = new PdfCosArray(value);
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
            int i;
            double subDomainStart, subDomainEnd;

            int k = functions.Count;
            double[] bounds = Bounds;

            double[] domain = Domain;

            double[] encode = Encode;
            if (encode == null)
            {
                // By default every function gets the encode pair [0, 1].
                encode = new double[2 * k];
                for (i = 0; i < k; i++)
                {
                    encode[2 * i] = 0;
                    encode[2 * i + 1] = 1;
                }
            }

            // if not in domain, clamp to min or max.
            input[0] = (input[0] > domain[1]) ? domain[1] : (input[0] < domain[0]) ? domain[0] : input[0];

            // find the proper function based on where t lies in the Domain partitioned by Bounds
            for (i = 0; i < k - 1; i++)
            {
                if (input[0] < bounds[i])
                    break;
            }

            // decide bracket according to domain and bounds
            if (i == 0 && k == 1)
            {
                subDomainStart = domain[0];
                subDomainEnd = domain[1];
            }
            else if (i == 0)
            {
                subDomainStart = domain[0];
                subDomainEnd = bounds[0];
            }
            else if (i == k - 1)
            {
                // The last function runs from the last bound to the end of the domain.
                subDomainStart = bounds[k - 2];
                subDomainEnd = domain[1];
            }
            else
            {
                subDomainStart = bounds[i - 1];
                subDomainEnd = bounds[i];
            }

            // map the value into that of the appropriate function's domain 
            input[0] = Interpolate(input[0], subDomainStart, subDomainEnd, encode[2 * i], encode[2 * i + 1]);

            return functions[i].Calculate(input);
        }
    }
}
