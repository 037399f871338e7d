using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents a PDF pattern.
	/// </summary>
	public abstract class PdfPattern
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfPattern"/> class. 
		/// </summary>
		protected PdfPattern()
		{
		}
		#endregion
		#region Properties

		internal virtual Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer PatternDictionary
		{
			get { return null; }
		}
		#endregion
		#region Methods

		/// <summary>
		/// Only PatternType 1 (tiling) with PaintType 1 or 2 is recognised; any other type,
		/// including a missing one read as 0, returns null.
		/// </summary>
		internal static PdfPattern CreateFromDictionary(Mivoza.Pdf.Core.Cos.PdfCosDictionary patternDictionary)
		{
			PdfPattern pattern = null;
			int patternType = patternDictionary.GetIntegerOrDefault(Mivoza.Pdf.Core.PdfNames.PatternType, 0);
			PdfFormXObject container;
			int paintType;
			switch (patternType)
			{
				case 1:
					// If the dictionary is not a stream, the cast yields null and that null is
					// passed on to the form XObject.
					container = new PdfFormXObject(patternDictionary as Mivoza.Pdf.Core.Cos.PdfCosStream);
					paintType = patternDictionary.GetIntegerOrDefault(Mivoza.Pdf.Core.PdfNames.PaintType, 0);
					switch (paintType)
					{
						case 1:
							// The 1 by 1 cell passed here is replaced at once when the container
							// is swapped for the one read from the document.
							pattern = new PdfColoredTilingPattern(1d, 1d);
							(pattern as PdfColoredTilingPattern).PatternContainer = container;
							break;

						case 2:
							pattern = new PdfUncoloredTilingPattern(1d, 1d);
							(pattern as PdfUncoloredTilingPattern).PatternContainer = container;
							break;
					}
					break;
			}

			return pattern;
		}
		#endregion
	}

	/// <summary>
	/// Represents a PDF tiling pattern.
	/// </summary>
	public abstract class PdfTilingPattern : PdfPattern
	{
		#region Members

		/// <summary>
		/// Stores the pattern container.
		/// </summary>
		protected PdfFormXObject patternContainer;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfTilingPattern"/> class. 
		/// </summary>
		public PdfTilingPattern(double width, double height)
		{
			// XStep and YStep start equal to the cell size, so by default cells are laid edge to
			// edge with no gap; a 20 by 10 cell repeats every 20 units across and 10 down.
			patternContainer = new PdfFormXObject(width, height);
			patternContainer.ContentStreamContainer[PdfNames.Type] = PdfNames.Pattern;
			// Setting Subtype to null takes the form XObject subtype out of the pattern
			// dictionary.
			patternContainer.ContentStreamContainer[PdfNames.Subtype] = null; // can be omited
			patternContainer.ContentStreamContainer[PdfNames.PatternType] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(1d);
			patternContainer.ContentStreamContainer[PdfNames.TilingType] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(1d);
			patternContainer.ContentStreamContainer[PdfNames.XStep] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(width);
			patternContainer.ContentStreamContainer[PdfNames.YStep] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(height);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets pattern container.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public PdfFormXObject PatternContainer
		{ 
			get { return patternContainer; } 
			set { patternContainer = value; }
		}

		internal override Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer PatternDictionary
		{
			// Throws a NullReferenceException if PatternContainer has been set to null.
			get { return patternContainer.ContentStreamContainer; }
		}

		/// <summary>
		/// Gets PdfGraphics object which allows to draw objects of pattern.
		/// </summary>
		public PdfGraphics Graphics
		{ 
			get { return patternContainer.Graphics; }
		}

		/// <summary>
		/// Gets pattern cell width.
		/// </summary>
		public double Width
		{ 
			get { return patternContainer.Width; }
		}

		/// <summary>
		/// Gets pattern cell height.
		/// </summary>
		public double Height
		{ 
			get { return patternContainer.Height; }
		}

		/// <summary>
		/// Gets or sets the horizontal spacing between pattern.
		/// </summary>
		public double XStep
		{
			// Reads 0 when the key is absent.
			get { return patternContainer.ContentStreamContainer.GetNumberOrDefault(XmlFileSite.SaveToolbox(184757), 0.00d); }
			set { patternContainer.ContentStreamContainer[PdfNames.XStep] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(value); }
		}

		/// <summary>
		/// Gets or sets the vertical spacing between pattern.
		/// </summary>
		public double YStep
		{
			get { return patternContainer.ContentStreamContainer.GetNumberOrDefault(XmlFileSite.SaveToolbox(184807), 0.00d); }
			set { patternContainer.ContentStreamContainer[PdfNames.YStep] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(value); }
		}

		/// <summary>
		/// Gets or set pattern matrix.
		/// </summary>
		public PdfMatrix Matrix
		{
			get
			{
				PdfMatrix matrix = null;
				// An entry that is missing or not an array gives a null matrix.
				Mivoza.Pdf.Core.Cos.PdfCosArray matrixArray = patternContainer.ContentStreamContainer[PdfNames.Matrix] as Mivoza.Pdf.Core.Cos.PdfCosArray;
				if (matrixArray != null)
				{
					double[] values = matrixArray.ListCommand();
					matrix = new PdfMatrix(values);
				}

				return matrix;
			}
			set
			{
				Mivoza.Pdf.Core.Cos.PdfCosArray matrixArray = null;
				if (value != null)
				{
					// The order a b c d e f, that is M11 M12 M21 M22 TX TY, is the six-number
					// matrix layout the pattern dictionary stores.
					double[] values = new double[] 
					{
						value.M11,
						value.M12,
						value.M21,
						value.M22,
						value.TX,
						value.TY
					};

					matrixArray = new Mivoza.Pdf.Core.Cos.PdfCosArray(values);
				}

				// Assigning null writes a null entry, which removes the matrix so the default
				// identity applies.
				patternContainer.ContentStreamContainer[PdfNames.Matrix] = matrixArray;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represents a colored tiling pattern.
	/// </summary>
	public class PdfColoredTilingPattern : PdfTilingPattern
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfColoredTilingPattern"/> class.
		/// </summary>
		/// <param name="width">Horizontal width of pattern cell.</param>
		/// <param name="height">Vertical width of pattern cell.</param>
		public PdfColoredTilingPattern(double width, double height) : base(width, height)
		{
			// PaintType 1 means the cell content supplies its own colours.
			PatternContainer.ContentStreamContainer[PdfNames.PaintType] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(1d);
		}
		#endregion
	}

	/// <summary>
	/// Represents a shading pattern.
	/// </summary>
	public class PdfShadingPattern : PdfPattern
	{
		#region Members

		private Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer patternDictionary;
		private PdfShading patternShading;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfShadingPattern"/> class. 
		/// </summary>
		public PdfShadingPattern()
		{
			// PatternType 2 marks a shading pattern; unlike tiling patterns it is a plain
			// dictionary with no content stream.
			patternDictionary = new Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer();
			patternDictionary[PdfNames.Type] = PdfNames.Pattern;
			patternDictionary[PdfNames.PatternType] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(2d);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfShadingPattern"/> class. 
		/// </summary>
		/// <param name="shading">PdfShading object.</param>
		public PdfShadingPattern(PdfShading shading)
			: this()
		{
			Shading = shading;
		}
		#endregion
		#region Properties

		internal override Mivoza.Pdf.Core.Cos.PdfCosDictionaryContainer PatternDictionary
		{
			get { return patternDictionary; }
		}

		/// <summary>
		/// Gets or sets shading of the pattern.
		/// </summary>
		public PdfShading Shading
		{
			get { return patternShading; }
			set
			{
				patternShading = value;
				if (patternShading != null)
				{
					patternDictionary[PdfNames.Shading] = patternShading.ShadingDictionary;
				}
				else
				{
					// Clearing the shading also clears the Shading entry, so the dictionary never
					// keeps a stale reference.
					patternDictionary[PdfNames.Shading] = null;
				}
			}
		}

		/// <summary>
		/// Gets or set pattern matrix.
		/// </summary>
		public PdfMatrix Matrix
		{
			get
			{
				PdfMatrix matrix = null;
				Mivoza.Pdf.Core.Cos.PdfCosArray matrixArray = patternDictionary[PdfNames.Matrix] as Mivoza.Pdf.Core.Cos.PdfCosArray;
				if (matrixArray != null)
				{
					double[] values = matrixArray.ListCommand();
					matrix = new PdfMatrix(values);
				}

				return matrix;
			}
			set
			{
				Mivoza.Pdf.Core.Cos.PdfCosArray matrixArray = null;
				if (value != null)
				{
					double[] values = new double[] 
					{
						value.M11,
						value.M12,
						value.M21,
						value.M22,
						value.TX,
						value.TY
					};

					matrixArray = new Mivoza.Pdf.Core.Cos.PdfCosArray(values);
				}

				patternDictionary[PdfNames.Matrix] = matrixArray;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represents an uncolored tiling pattern.
	/// </summary>
	public class PdfUncoloredTilingPattern : PdfTilingPattern
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfUncoloredTilingPattern"/> class.
		/// </summary>
		/// <param name="width">Horizontal width of pattern cell.</param>
		/// <param name="height">Vertical width of pattern cell.</param>
		public PdfUncoloredTilingPattern(double width, double height)
			: base(width, height)
		{
			// PaintType 2 means the cell only gives a shape, and the colour is supplied when the
			// pattern is used.
			PatternContainer.ContentStreamContainer[PdfNames.PaintType] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(2d);
		}
		#endregion
	}
}
