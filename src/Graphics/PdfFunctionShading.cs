/*
 * Wraps a type 1 (function-based) shading dictionary, where colour comes from a function of two
 * inputs. The public constructor only sets ShadingType to 1, so Function stays null until
 * assigned. The internal constructor rebuilds the function from an existing dictionary. Domain and
 * Matrix read and write arrays directly in the dictionary.
 */
namespace Mivoza.Pdf.Graphics
{
	using Mivoza.Pdf;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.PdfFunctions;
	using System;


	///<summary>
	///Function based shadings functions colors which are defined by 2-in, 1-out PDF function.
	///</summary>
	public class PdfFunctionShading: PdfShading
	{
		/// <summary>
		/// Kept in step with the dictionary's Function entry only through the Function setter.
		/// </summary>
		private PdfFunction function;

		///<summary>
		///PdfObject constructor.
		///</summary>
		public PdfFunctionShading()
			: base()
		{
			//ShadingType is always equal to 1
			this.ShadingDictionary[PdfNames.ShadingType] = new PdfCosNumber(1);
		}

		///<summary>
		///PdfObject constructor.
		///</summary>
		///<param name='optionsSet'>Parent dictionary container.</param>
		internal PdfFunctionShading(PdfCosDictionaryContainer optionsSet)
			: base(optionsSet)
		{
			PdfCosDictionary fnDict = optionsSet[PdfNames.Function] as PdfCosDictionary;

			// A missing Function entry, or one that is not a dictionary, leaves function null.
			if (fnDict != null)
			{
				function = PdfFunction.CreateFromCosFunction(fnDict);
			}
		}
		
		/// <summary>
		/// Gets or sets function.
		/// </summary>
		public PdfFunction Function
		{
			get { return this.function; }

			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "Function cannot be null!");

				this.function = value;

				// The setter stores the function's dictionary as well as the object, so the
				// written shading refers to the new function.
				this.ShadingDictionary[PdfNames.Function] = this.function.CosDictionary;
			}
		}

		/// <summary>
		/// Gets ot sets domain.
		/// </summary>
		public double[] Domain
		{
			get
			{
				double[] domain = null;

				PdfCosArray domainArray = this.ShadingDictionary[PdfNames.Domain] as PdfCosArray;

				if (domainArray != null)
				{
					domain = domainArray.ListCommand();
				}

				return domain;
			}

			set
			{
				if (value != null)
				{
					// Domain needs four values, each clamped into [0, 1]. For example, {-0.5, 2,
					// 0.3, 1} is stored as {0, 1, 0.3, 1}.
					if (value.Length != 4)
						throw new ArgumentOutOfRangeException("value", "Length of array describing domain must be equal 4.");

					// Clamping writes into the caller's array, so the array passed in is changed
					// too.
					if (value[0] < 0)
						value[0] = 0;

					if (value[0] > 1)
						value[0] = 1;

					if (value[1] < 0)
						value[1] = 0;

					if (value[1] > 1)
						value[1] = 1;

					if (value[2] < 0)
						value[2] = 0;

					if (value[2] > 1)
						value[2] = 1;

					if (value[3] < 0)
						value[3] = 0;

					if (value[3] > 1)
						value[3] = 1;

					this.ShadingDictionary[PdfNames.Domain] = new PdfCosArray(value);
				}

				else
				{
					// A null value skips all checks and sets the Domain entry to null.
					this.ShadingDictionary[PdfNames.Domain] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets matrix.
		/// </summary>
		public double[] Matrix
		{
			get
			{
				double[] matrix = null;

				PdfCosArray matrixArray = this.ShadingDictionary[PdfNames.Matrix] as PdfCosArray;

				if (matrixArray != null)
				{
					matrix = matrixArray.ListCommand();
				}

				return matrix;
			}

			set
			{
				if (value != null)
				{
					// The length of six is the only check made on the matrix values.
					if (value.Length != 6)
						throw new ArgumentOutOfRangeException("value", "Length of array describing matrix must be equal 6.");

					this.ShadingDictionary[PdfNames.Matrix] = new PdfCosArray(value);
				}

				else
				{
					this.ShadingDictionary[PdfNames.Matrix] = null;
				}
			}
		}
	}
}
