using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.PdfFunctions
{
	/// <summary>
	/// Represents PdfFunction.
	/// </summary>
	public abstract class PdfFunction
	{
		private PdfCosDictionary cosDictionary;

		internal PdfFunction(PdfCosDictionary cosDictionary)
		{
			this.cosDictionary = cosDictionary;
		}

		/// <summary>
		/// Initializes new instance of PdfFunction class.
		/// </summary>
		public PdfFunction()
		{
			cosDictionary = new PdfCosDictionaryContainer();
		}

		internal PdfCosDictionary CosDictionary
		{
			get
			{
				return cosDictionary;
			}

			set
			{
				cosDictionary = value;
			}
		}

		/// <summary>
		/// Domain and Range store one min/max pair per dimension, so the count is the length
		/// divided by 2.
		/// </summary>
		internal int InputCount
		{
			get
			{
				if (Domain == null)
				{
					return 0;
				}

				return Domain.Length / 2;
			}
		}

		internal virtual int OutputCount
		{
			get
			{
				if (Range == null)
				{
					return 0;
				}

				return Range.Length / 2;
			}
		}

		/// <summary>
		/// Gets or sets domain of function. Domain can not be null.
		/// </summary>
		public double[] Domain
		{
			get
			{
				double[] domain = null;

				PdfCosArray cosDomain = CosDictionary[PdfNames.Domain] as PdfCosArray;

				if (cosDomain != null)
				{
					domain = cosDomain.ListCommand();
				}

				return domain;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(226631));
				}

				CosDictionary[PdfNames.Domain] = new PdfCosArray(value);
			}
		}

		/// <summary>
		/// Gets or sets range of function. Range can be null.
		/// </summary>
		public double[] Range
		{
			get
			{
				double[] range = null;

				PdfCosArray cosRange = CosDictionary[PdfNames.Range] as PdfCosArray;

				if (cosRange != null)
				{
					range = cosRange.ListCommand();
				}

				return range;
			}

			set
			{
				if (value != null)
				{
					CosDictionary[PdfNames.Range] = new PdfCosArray(value);
				}
				else
				{
					CosDictionary[PdfNames.Range] = null;
				}
			}
		}

		/// <summary>
		/// Creates new instance of PdfFunction class based on supplied parameters.
		/// </summary>
		/// <param name="cosFunction">Raw function data as PdfCosDictionary.</param>
		/// <returns>New instance of PdfFunction.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static PdfFunction CreateFromCosFunction(PdfCosDictionary cosFunction)
		{
			PdfFunction function = null;

			// The type number chooses the subclass. Type 1 and unknown or missing types return
			// null, so callers must check for null.
			int functionType = cosFunction.GetIntegerOrDefault(XmlFileSite.SaveToolbox(179481), -1);

			switch (functionType)
			{
				case 0:
					{
						function = new PdfSampleFunction(cosFunction);
						break;
					}

				case 2:
					{
						function = new PdfExponentialFunction(cosFunction);
						break;
					}

				case 3:
					{
						function = new PdfStitchingFunction(cosFunction);
						break;
					}

				case 4:
					{
						function = new PdfPostScriptFunction(cosFunction);
						break;
					}
			}

			return function;
		}

		/// <summary>
		/// Calculates value of function for given input.
		/// </summary>
		/// <param name="input">Input of function value as double array.</param>
		/// <returns>Value of function.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract double[] Calculate(double[] input);

		/// <summary>
		/// Maps x linearly from the interval xmin..xmax onto ymin..ymax, the interpolation that the
		/// sampled and stitching functions apply to their Domain, Encode and Decode pairs.
		/// </summary>
		/// <param name="x">The value to map.</param>
		/// <param name="xmin">Start of the source interval.</param>
		/// <param name="xmax">End of the source interval.</param>
		/// <param name="ymin">Start of the target interval.</param>
		/// <param name="ymax">End of the target interval.</param>
		/// <returns>The mapped value.</returns>
		internal static double Interpolate(double x, double xmin, double xmax, double ymin, double ymax)
		{
			return ymin + ((x - xmin) * (ymax - ymin) / (xmax - xmin));
		}
	}
}
