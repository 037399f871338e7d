namespace Mivoza.Pdf.Pcl
{
	using System.Collections.Generic;

	/// <summary>
	/// Metrics of a Type 1 font as a PFM or AFM file gives them, in 1000ths of the font size,
	/// from which PdfType1Font writes its font dictionary and descriptor.
	/// </summary>
	internal class Type1FontMetrics
	{
		private Dictionary<int, double> charMetrics = new Dictionary<int, double>();

		/// <summary>
		/// Gets or sets the PostScript font name.
		/// </summary>
		internal string FontName { get; set; }

		/// <summary>
		/// Gets or sets the ascent.
		/// </summary>
		internal double Ascent { get; set; }

		/// <summary>
		/// Gets or sets the descent.
		/// </summary>
		internal double Descent { get; set; }

		/// <summary>
		/// Gets or sets the cap height.
		/// </summary>
		internal double CapHeight { get; set; }

		/// <summary>
		/// Gets or sets the x height.
		/// </summary>
		internal double XHeight { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the vertical stems.
		/// </summary>
		internal double StemV { get; set; }

		/// <summary>
		/// Gets or sets the italic angle in degrees, counterclockwise from the vertical.
		/// </summary>
		internal double ItalicAngle { get; set; }

		/// <summary>
		/// Gets or sets whether all glyphs have the same width.
		/// </summary>
		internal bool IsFixedPitch { get; set; }

		/// <summary>
		/// Gets or sets the first character code with a width.
		/// </summary>
		internal int FirstChar { get; set; }

		/// <summary>
		/// Gets or sets the last character code with a width.
		/// </summary>
		internal int LastChar { get; set; }

		/// <summary>
		/// Gets or sets the width of codes that have none of their own.
		/// </summary>
		internal double DefaultWidth { get; set; }

		/// <summary>
		/// Gets or sets the font bounding box: llx, lly, urx, ury.
		/// </summary>
		internal double[] FontBoundingRectange { get; set; }

		/// <summary>
		/// Gets the glyph widths by character code.
		/// </summary>
		internal Dictionary<int, double> CharMetricsDictionary
		{
			get
			{
				return this.charMetrics;
			}
		}

		/// <summary>
		/// Gets the font descriptor flags: nonsymbolic (32), with fixed pitch (1) and italic (64)
		/// where they apply, as the font is written with WinAnsiEncoding.
		/// </summary>
		internal int PdfFlags
		{
			get
			{
				return 32 | (this.IsFixedPitch ? 1 : 0) | (this.ItalicAngle != 0 ? 64 : 0);
			}
		}
	}
}
