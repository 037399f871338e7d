namespace Mivoza.Pdf.Graphics
{
	using Mivoza.Pdf;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.PdfFunctions;
	using System;

	///<summary>
	///Radial shadings which are also called simple shadings interpolate between 2 circles which are defined with center points and r 
	///adius. Shadings blend color from start 
	///circle to end circle along connecting line.
	///</summary>
	public class PdfRadialShading: PdfShading
	{		
		private PdfFunction function;

		private PdfColor startColor;

		private PdfColor endColor;

		///<summary>
		///PdfObject constructor.
		///</summary>
		public PdfRadialShading()
			: base()
		{			
			//ShadingType is always equal 3
			this.ShadingDictionary[PdfNames.ShadingType] = new PdfCosNumber(3);

			//initialize with default values
			PdfExponentialFunction exponentialFunction = new PdfExponentialFunction();
			// The default is a linear blend over 0..1 (exponent 1), so StartColor and EndColor
			// below have an exponential function to write C0 and C1 into.
			exponentialFunction.Domain = new double[2] {0, 1};
			exponentialFunction.Exponent = 1;
			// Function must be set before the colours, because their setters throw when Function
			// is not exponential.
			this.Function = exponentialFunction;
			// Each colour setter also replaces ColorSpace, so both colours must share one colour
			// space; the last one set decides it.
			this.StartColor = new PdfRgbColor(0, 0, 0);
			this.EndColor = new PdfRgbColor(1, 1, 1);

			//inicialize Coords array to 6 zeros
			this.ShadingDictionary[PdfNames.Coords] = new PdfCosArray(new double[6]);
		}

		///<summary>
		///PdfObject constructor.
		///</summary>
		///<param name='optionsSet'>Parent dictionary container.</param>
		internal PdfRadialShading(PdfCosDictionaryContainer optionsSet)
			: base(optionsSet)
		{
			// Missing or non-dictionary Function entry leaves function null, and then the colours
			// stay null as well.
			PdfCosDictionary fnDict = optionsSet[PdfNames.Function] as PdfCosDictionary;

				if (fnDict != null)
				{
					function = PdfFunction.CreateFromCosFunction(fnDict);
				}

			//build a starting and ending color from function
			if (this.ColorSpace != null)
			{
				// Start and end colours are rebuilt only when a colour space exists and the
				// function is exponential; for any other function both properties return null.
				if (this.function != null)
				{
					PdfExponentialFunction exHandler = this.function as PdfExponentialFunction;

					if (exHandler != null)
					{
						this.startColor = this.ColorSpace.CreateColor(exHandler.C0);
						this.endColor = this.ColorSpace.CreateColor(exHandler.C1);
					}
				}
			}
		}

		#region Properties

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

				this.ShadingDictionary[PdfNames.Function] = this.function.CosDictionary;
			}
		}

		///<summary>
		///property of radial shadings, center point of start circle
		///</summary>
		public PdfPoint StartCircleCenter
		{
			get
			{
				PdfPoint item0 = null;

				// Coords holds six numbers: x0 y0 r0 x1 y1 r1. Index 0 and 1 are the start centre.
				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				if (array0 != null)
				{
					double[] display = array0.ListCommand();

					item0 = new PdfPoint(display[0], display[1]);
				}

				return item0;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// The setter assumes Coords exists; the public constructor always creates it with
				// six zeros, but a loaded dictionary without it makes the indexer fail on null.
				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				array0[0] = new PdfCosNumber(value.X);

				array0[1] = new PdfCosNumber(value.Y);
			}
		}

		///<summary>
		///property of radial shadings, radius of start circle
		///</summary>
		public double StartCircleRadius
		{
			get
			{
				double item0 = 0;

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				if (array0 != null)
				{
					double[] display = array0.ListCommand();

					// Index 2 is the start radius; 0 when Coords is absent.
					item0 = display[2];
				}

				return item0;
			}

			set
			{
				// A negative radius is stored as 0, so -3 becomes 0.
				if (value < 0)
					value = 0;

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				array0[2] = new PdfCosNumber(value);

			}
		}

		///<summary>
		///property of radial shadings, center point of end circle
		///</summary>
		public PdfPoint EndCircleCenter
		{
			get
			{
				PdfPoint item0 = null;

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				if (array0 != null)
				{
					double[] display = array0.ListCommand();

					// Indices 3 and 4 are the end centre.
					item0 = new PdfPoint(display[3], display[4]);
				}

				return item0;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				array0[3] = new PdfCosNumber(value.X);

				array0[4] = new PdfCosNumber(value.Y);
			}
		}

		///<summary>
		///property of radial shadings, radius of end circle
		///</summary>
		public double EndCircleRadius
		{
			get
			{
				double item0 = 0;

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				if (array0 != null)
				{
					double[] display = array0.ListCommand();

					// Index 5 is the end radius.
					item0 = display[5];
				}

				return item0;
			}

			set
			{
				// A negative radius is stored as 0, as for the start circle.
				if (value < 0)
					value = 0;

				PdfCosArray array0 = this.ShadingDictionary[PdfNames.Coords] as PdfCosArray;

				array0[5] = new PdfCosNumber(value);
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
					// One input range [t0 t1] for the single-input function.
					if (value.Length != 2)
						throw new ArgumentOutOfRangeException("value", "Length of array describing domain must be equal 2.");

					// Both bounds are clamped into 0..1 in place, changing the caller's array;
					// {-1, 2} becomes {0, 1}.
					if (value[0] < 0)
						value[0] = 0;

					if (value[0] > 1)
						value[0] = 1;

					if (value[1] < 0)
						value[1] = 0;

					if (value[1] > 1)
						value[1] = 1;

					this.ShadingDictionary[PdfNames.Domain] = new PdfCosArray(value);
				}

				else
				{
					this.ShadingDictionary[PdfNames.Domain] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets C0 of exponential function.
		/// </summary>
		public PdfColor StartColor
		{
			get { return this.startColor; }

			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "StartColor cannot be null!");

				this.startColor = value;

				// Setting a colour replaces the shading's colour space with that colour's.
				this.ColorSpace = this.startColor.ColorSpace;

				PdfExponentialFunction exHandler = this.Function as PdfExponentialFunction;

				// The field and ColorSpace have already been changed when this throws, so a failed
				// call leaves the shading partly updated.
				if (exHandler == null)
					throw new ArgumentException("Function is not exponential function can't set start and end colors.");

				// C0 is the colour at the start of the domain.
				exHandler.C0 = this.startColor.SplitCommand;
			}
		}

		/// <summary>
		/// Gets or sets C1 of exponential function.
		/// </summary>
		public PdfColor EndColor
		{
			get { return this.endColor ; }

			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "EndColor cannot be null!");

				this.endColor = value;

				this.ColorSpace = this.endColor.ColorSpace;

				PdfExponentialFunction exHandler = this.Function as PdfExponentialFunction;

				if (exHandler == null)
					throw new ArgumentException("Function is not exponential function can't set start and end colors.");

				// C1 is the colour at the end of the domain.
				exHandler.C1 = this.endColor.SplitCommand;
			}
		}

		/// <summary>
		///Gets or sets a value indicating whether to extend start of shading with last color.
		/// </summary>
		public bool ExtendStart
		{
			get
			{
				bool extendStart = false;

				PdfCosArray extendArray = this.ShadingDictionary[PdfNames.Extend] as PdfCosArray;

				if (extendArray != null)
				{
					// Fewer than two entries, or a non-boolean entry, reads as false.
					if (extendArray.Length >= 2)
					{
						PdfCosBoolean extendStartBoolean = extendArray[0] as PdfCosBoolean;

						if (extendStartBoolean != null)
						{
							extendStart = extendStartBoolean.Value;
						}
					}
				}
				return extendStart;
			}

			set
			{
				PdfCosArray extendArray = this.ShadingDictionary[PdfNames.Extend] as PdfCosArray;

				// A missing Extend array is created as [false false], so setting one flag leaves
				// the other false.
				if (extendArray == null)
				{
					extendArray = new PdfCosArray();

					extendArray.Add(new PdfCosBoolean(false));

					extendArray.Add(new PdfCosBoolean(false));

					this.ShadingDictionary[PdfNames.Extend] = extendArray;
				}

				// A one-element array is padded to two so index 1 exists; an empty array is not
				// padded, and writing index 0 depends on how the indexer treats it.
				if (extendArray.Length == 1)
					extendArray.Add(new PdfCosBoolean(false));

				if (extendArray != null)
				{
					extendArray[0] = new PdfCosBoolean(value);
				}
			}
		}

		/// <summary>
		///Gets or sets a value indicating whether to extend end of shading with last color.
		/// </summary>
		public bool ExtendEnd
		{
			get
			{
				bool extendEnd = false;

				PdfCosArray extendArray = this.ShadingDictionary[PdfNames.Extend] as PdfCosArray;

				if (extendArray != null)
				{
					if (extendArray.Length >= 2)
					{
						PdfCosBoolean extendEndBoolean = extendArray[1] as PdfCosBoolean;

						if (extendEndBoolean != null)
						{
							extendEnd = extendEndBoolean.Value;
						}
					}
				}

				return extendEnd;
			}

			set
			{
				PdfCosArray extendArray = this.ShadingDictionary[PdfNames.Extend] as PdfCosArray;

				if (extendArray == null)
				{
					extendArray = new PdfCosArray();

					extendArray.Add(new PdfCosBoolean(false));

					extendArray.Add(new PdfCosBoolean(false));

					this.ShadingDictionary[PdfNames.Extend] = extendArray;
				}

				// Same padding as ExtendStart, so index 1 can be written.
				if (extendArray.Length == 1)
					extendArray.Add(new PdfCosBoolean(false));

				if (extendArray != null)
				{
					extendArray[1] = new PdfCosBoolean(value);
				}
			}
		}
		#endregion
	}
}
