using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Base class for custom brush implementation.
	/// </summary>
	public class PdfBrush
	{
		#region Members

		/// <summary>
		/// Stores brush's color for descendants.
		/// </summary>
		protected PdfColor color;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfBrush"/> class. 
		/// </summary>
		public PdfBrush()
			: this(new PdfRgbColor(0, 0, 0))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfBrush"/> class. 
		/// </summary>
		/// <param name="color">Brush's color.</param>
		public PdfBrush(PdfColor color)
		{
			// The assignment goes through the property setter, so the pattern-colour check applies
			// to constructor arguments too.
			Color = color;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets brush's color.
		/// </summary>
		public virtual PdfColor Color
		{
			get { return color; }
			set
			{
				// Pattern colours are refused here; a null colour passes the check and is stored
				// as is.
				PdfPatternColor patternColor = value as PdfPatternColor;
				if (patternColor != null)
				{
					throw new ArgumentException(XmlFileSite.SaveToolbox(274792));
				}

				color = value;
			}
		}
		#endregion
	}
}
