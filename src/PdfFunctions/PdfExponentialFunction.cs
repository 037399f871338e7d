using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.PdfFunctions
{
	/// <summary>
	/// Represents type 2 (exponential) PdfFunction.
	/// </summary>
	public class PdfExponentialFunction : PdfFunction
	{
		internal PdfExponentialFunction(PdfCosDictionary cosDictionary)
			: base(cosDictionary)
		{
		}

		/// <summary>
		/// Initializes new instance of PdfExponentialFunction class.
		/// </summary>
		public PdfExponentialFunction()
			: base()
		{
			CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(2);
		}

		internal PdfExponentialFunction(bool useDefaults)
			: this()
		{
			Domain = new double[] { 0, 1 };
			Range = new double[] { 0, 1, 0, 1, 0, 1, 0, 1 };

			Exponent = 1;

			double[] tempC0 = new double[4];
			C0 = tempC0;

			CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(2);
		}

		/// <summary>
		/// Initializes new instance of PdfExponentialFunction class.
		/// </summary>
		/// <param name="c0">C0 value of function.</param>
		/// <param name="c1">C1 value of function.</param>
		/// <param name="exponent">Exponent value of function.</param>
		public PdfExponentialFunction(double[] c0, double[] c1, int exponent)
		{
			C0 = c0;
			C1 = c1;
			Exponent = exponent;

			CosDictionary[PdfNames.FunctionType] = new PdfCosNumber(2);
		}

		/// <summary>
		/// Gets or sets C0 value of function. C0 can be null.
		/// </summary>
		public double[] C0
		{
			get
			{
				double[] c0 = null;

				PdfCosArray cosC0 = CosDictionary[PdfNames.C0] as PdfCosArray;

				if (cosC0 != null)
				{
					c0 = cosC0.ListCommand();
				}

				return c0;
			}

			set
			{
				if (value != null)
				{
					CosDictionary[PdfNames.C0] = new PdfCosArray(value);
				}
				else
				{
					CosDictionary[PdfNames.C0] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets C1 value of function. C1 can be null.
		/// </summary>
		public double[] C1
		{
			get
			{
				double[] c1 = null;

				PdfCosArray cosC1 = CosDictionary[PdfNames.C1] as PdfCosArray;

				if (cosC1 != null)
				{
					c1 = cosC1.ListCommand();
				}

				return c1;
			}

			set
			{
				if (value != null)
				{
					CosDictionary[PdfNames.C1] = new PdfCosArray(value);
				}
				else
				{
					CosDictionary[PdfNames.C1] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets exponent value of function.
		/// </summary>
		public double Exponent
		{
			get
			{
				return CosDictionary.GetNumberOrDefault(XmlFileSite.SaveToolbox(183), 0);
			}

			set
			{
				CosDictionary[PdfNames.N] = new PdfCosNumber(value);
			}
		}

		/// <summary>
		/// Without a Range, the count is inferred from C0, then from C1, then defaults to 1.
		/// </summary>
		internal override int OutputCount
		{
			get
			{
				int count = base.OutputCount;

				if (count == 0)
				{
					double[] c0 = C0;
					if (c0 != null)
					{
						count = c0.Length;
					}
					else
					{
						double[] c1 = C1;
						if (c1 != null)
						{
							count = c1.Length;
						}
						else
						{
							count = 1;
						}
					}
				}

				return count;
			}
		}

		/// <summary>
		/// Calculates value of exponential function for given input.
		/// </summary>
		/// <param name="input">Input of exponential function value as double array.</param>
		/// <returns>Value of exponential function.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override double[] Calculate(double[] input)
		{
			int count = OutputCount;

			double[] c0 = C0;

			if (c0 == null)
			{
				// A missing C0 is all zeros and a missing C1 all ones, the PDF defaults.
				c0 = new double[count];
			}

			double[] c1 = C1;

			if (c1 == null)
			{
				c1 = new double[count];

				for (int i = 0; i < count; i++)
				{
					c1[i] = 1;
				}
			}

			double[] range = Range;

			if (range == null)
			{
				// The default clamp range is [0, 1] for every output.
				range = new double[2 * count];

				for (int i = 0; i < range.Length; i += 2)
				{
					range[i] = 0;
					range[i + 1] = 1;
				}
			}

			double[] domain = Domain;

			double exponent = Exponent;

			// Only the first input is used, and it is clamped into the domain. With a null Domain
			// this throws. A negative x with a fractional exponent gives NaN.
			double x = input[0];
			x = (x > domain[1]) ? domain[1] : ((x < domain[0]) ? domain[0] : x);

			double term = Math.Pow(x, exponent);

			double[] results = new double[count];

			for (int i = 0; i < count; i++)
			{
				// Interpolates between C0 and C1. With C0 = 0.2, C1 = 1, N = 2 and x = 0.5, the
				// result is 0.2 + 0.25 * 0.8 = 0.4, then it is clamped to that output's range.
				results[i] = c0[i] + term * (c1[i] - c0[i]);
				results[i] = results[i] > range[2 * i + 1] ? range[2 * i + 1] : (results[i] < range[2 * i] ? range[2 * i] : results[i]);
			}

			return results;
		}
	}
}
