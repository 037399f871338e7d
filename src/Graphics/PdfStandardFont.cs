/*
 * Builds font metrics for the standard PDF fonts and for fonts read from existing PDF font
 * dictionaries, and lets PdfStandardFont switch between faces.
 * PdfFontMetrics.CreateFromFontDictionary picks one of three paths: a font with descendants yields
 * a ContextStack whose widths sit in a dictionary keyed by CID, a font with a descriptor yields a
 * ReferenceToken with a 256-entry width array, and a bare name is resolved against the MemoryScope
 * tables. PdfStandardFont keeps fontFace, FontDictionary, encoding and fontMetrics in step; the
 * FontFace setter and the public constructors go through CreateFontDictionary, which sets or
 * clears internalFont before LoadMetrics reads it. When internalFont is set, widths, heights and
 * string encoding are handed to it.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents class that stores information about FontMetrics
	/// </summary>
	public class PdfFontMetrics
	{
		#region Construction
		/// <summary>
		/// Stores each metric as given, with no range checks; sequence supplies the bounding box
		/// from its first four entries, so it must hold at least four values.
		/// </summary>
		internal PdfFontMetrics(string name, double ascent, double descent, double leading, double capHeight, double xHeight, double stemV, double stemH, double averageWidth, double maxWidth, double[] sequence)
		{
			this.name = name;
			this.ascent = ascent;
			this.descent = descent;
			this.leading = leading;
			this.capHeight = capHeight;
			this.xHeight = xHeight;
			this.stemV = stemV;
			this.stemH = stemH;
			this.averageWidth = averageWidth;
			this.maxWidth = maxWidth;
			this.boundingBox = new PdfStandardRectangle(sequence[0], sequence[1], sequence[2], sequence[3]);
		}

		/// <summary>
		/// Copies every metric field of another instance, bounding box included, so the new object
		/// starts out equal to metrics.
		/// </summary>
		internal PdfFontMetrics(PdfFontMetrics metrics)
		{
			this.name = metrics.name;
			ascent = metrics.ascent;
			descent = metrics.descent;
			leading = metrics.leading;
			capHeight = metrics.capHeight;
			xHeight = metrics.xHeight;
			stemV = metrics.stemV;
			stemH = metrics.stemH;
			averageWidth = metrics.averageWidth;
			maxWidth = metrics.maxWidth;
			boundingBox = metrics.boundingBox;
		}
		#endregion

		#region Public members
		/// <summary>
		/// Gets name of font.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets ascent of font.
		/// </summary>
		public double Ascent
		{
			get { return ascent; }
		}

		/// <summary>
		/// Gets descent of font.
		/// </summary>
		public double Descent
		{
			get { return descent; }
		}

		/// <summary>
		/// Gets leading of font.
		/// </summary>
		public double Leading
		{
			get { return leading; }
		}

		/// <summary>
		/// Gets capHeight of font.
		/// </summary>
		public double CapHeight
		{
			get { return capHeight; }
		}

		/// <summary>
		/// Gets xHeight of font.
		/// </summary>
		public double XHeight
		{
			get { return xHeight; }
		}

		/// <summary>
		/// Gets stemV of font.
		/// </summary>
		public double StemV
		{
			get { return stemV; }
		}

		/// <summary>
		/// Gets stemH of font.
		/// </summary>
		public double StemH
		{
			get { return stemH; }
		}

		/// <summary>
		/// Gets averageWidth of font.
		/// </summary>
		public double AverageWidth
		{
			get { return averageWidth; }
		}
		/// <summary>
		/// Gets maxWidth of font.
		/// </summary>
		public double MaxWidth
		{
			get { return maxWidth; }
		}

		/// <summary>
		/// Gets boundingBox of font.
		/// </summary>
		public PdfStandardRectangle BoundingBox
		{
			get { return boundingBox; }
		}
		#endregion

		#region Protected and internal members
		/// <summary>
		/// Base metrics hold no per-glyph widths and report 0 for any code; ContextStack and
		/// ReferenceToken override this with their own width tables.
		/// </summary>
		internal virtual int GetGlyphWidth(int code)
		{
			return 0;
		}

		/// <summary>
		/// Builds metrics from a PDF font dictionary by checking, in order, for a DescendantFonts
		/// array, then a FontDescriptor, then neither. Returns null only when there are no
		/// descendants, no descriptor, and the font name matches no table entry.
		/// </summary>
		internal static PdfFontMetrics CreateFromFontDictionary(PdfCosDictionary attrs)
		{
			PdfFontMetrics toReturn = null;

			// Font name used for the table lookup and stored as the metrics name on every path.
			string fontname = attrs.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), "");

			PdfCosDictionary descriptor = null;

			// A present DescendantFonts array sends control to the final else branch.
			PdfCosArray descArray = attrs[PdfNames.DescendantFonts] as PdfCosArray;
			if (descArray == null)
			{
				// A font with a descriptor takes the descriptor's vertical metrics and the font
				// dictionary's own widths.
				descriptor = attrs[PdfNames.FontDescriptor] as PdfCosDictionary;
				if (descriptor == null)
				{
					// Without a descriptor only the name identifies the font; its index in
					// MemoryScope.optionsSet selects the row in every MemoryScope table read
					// below.
					int index = Array.IndexOf<string>(MemoryScope.optionsSet, fontname);
					// Two names absent from the table are mapped onto rows 0 and 4, so those fonts
					// borrow the metrics of existing rows.
					if (index == -1)
					{
						if (fontname == XmlFileSite.SaveToolbox(269878))
						{
							index = 0;
						}
						if (fontname == XmlFileSite.SaveToolbox(269891))
						{
							index = 4;
						}
					}

					// An unmatched name leaves toReturn null.
					if (index != -1)
					{
						// Leading, stemV, stemH and maxWidth are zero; the remaining metrics and
						// the bounding box come from the table row at the matched index.
						var metrics = new ReferenceToken(fontname, MemoryScope.timerCount[index], MemoryScope.handlerSet[index], 0, MemoryScope.namesList[index], MemoryScope.previousManager[index], 0, 0, MemoryScope.currentLine[index], 0,
							MemoryScope.queryID[index]);
						// Replaces the constructor's 256-entry array with the table's width row;
						// arrays are reference types, so this instance shares that row with the
						// table.
						metrics.Widths = MemoryScope.managerInstance[index];

						toReturn = metrics;
					}
				}
				else
				{
					// Missing descriptor entries fall back to 750, -250 and 750 for ascent,
					// descent and cap height.
					double ascent = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), 750);
					double descent = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(178324), -250);
					double capHeight = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), 750);

					// The four-entry array is all zeros, so the bounding box has four zero values.
					var metrics = new ReferenceToken(fontname, ascent, descent, 0, capHeight, 0, 0, 0, 0, 0, new double[4]);
					metrics.Widths = new Int32[256];

					// With no Widths array, the first table width row stands in for every code in
					// range.
					int[] toFill = MemoryScope.managerInstance[0];
					PdfCosArray widthsArray = attrs[PdfNames.Widths] as PdfCosArray;
					if (widthsArray != null)
						toFill = widthsArray.ToIntegerArray();

					// Character range covered by the widths array, 0 to 255 when the keys are
					// absent.
					int firstChar = attrs.GetIntegerOrDefault(XmlFileSite.SaveToolbox(179048), 0);
					int lastChar = attrs.GetIntegerOrDefault(XmlFileSite.SaveToolbox(180363), 255);

					// Each of the 256 codes gets a width: codes outside firstChar..lastChar get
					// 500, codes inside take toFill[i - firstChar], and past the end of toFill the
					// last entry repeats. Example: firstChar 32 with a 10-entry array gives code
					// 32 toFill[0], code 41 toFill[9], code 50 toFill[9] again, and code 20 gets
					// 500.
					for (int i = 0; i < metrics.Widths.Length; i++)
					{
						if (i < firstChar || i > lastChar)
						{
							metrics.Widths[i] = 500;
						}
						else
						{
							metrics.Widths[i] = (i - firstChar) < toFill.Length ? toFill[i - firstChar] : toFill[toFill.Length - 1];
						}
					}

					toReturn = metrics;
				}
			}
			else
			{
				// Only the first descendant font is used; its dictionary replaces attrs for every
				// read below.
				attrs = descArray[0] as PdfCosDictionary;
				// The descriptor is read from the descendant, not from the outer dictionary.
				descriptor = attrs[PdfNames.FontDescriptor] as PdfCosDictionary;

				double ascent = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), 750);
				double descent = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(178324), -250);
				double capHeight = descriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), 750);

				// Fonts with descendants keep widths in a CID-keyed dictionary rather than a
				// 256-entry array.
				var metrics = new ContextStack(fontname, ascent, descent, 0, capHeight, 0, 0, 0, 0, 0, new double[4]);
				// Width for any CID the W array leaves out, 1000 when the descendant gives none.
				metrics.DefaultWidth = attrs.GetNumberOrDefault(XmlFileSite.SaveToolbox(178685), 1000);

				// The W array mixes two forms: a start CID followed by an array of consecutive
				// widths, or a first CID, last CID and one width shared by that range. Example: [1
				// [500 600] 10 12 250] sets CID 1 to 500, CID 2 to 600, and CIDs 10, 11 and 12 to
				// 250.
				PdfCosArray widthsArray = attrs[PdfNames.W] as PdfCosArray;
				if (widthsArray != null)
				{
					for (int i = 0; i < widthsArray.Length; i++)
					{
						PdfCosNumber first = widthsArray[i] as PdfCosNumber;
						// An element that is not a number where a start CID is expected is skipped
						// on its own.
						if (first != null)
						{
							int key = (int)first.Value;
							if (i + 1 < widthsArray.Length)
							{
								PdfCosArray val = widthsArray[i + 1] as PdfCosArray;
								if (val != null)
								{
									// A CID set twice keeps its later width, since the dictionary
									// indexer replaces an existing key.
									double[] array = val.ListCommand();
									for (int j = 0; j < array.Length; j++)
									{
										metrics.Widths[key + j] = array[j];
									}
									// Skips the consumed width array so the loop's own increment
									// lands on the next start CID.
									i++;
								}
								else
								{
									PdfCosNumber last = widthsArray[i + 1] as PdfCosNumber;
									// A range needs two more numbers after the start; if either is
									// missing or not a number, only the start element is consumed
									// and parsing resumes at the next one.
									if (last != null && (i + 2 < widthsArray.Length))
									{
										PdfCosNumber widthNumber = widthsArray[i + 2] as PdfCosNumber;
										if (widthNumber != null)
										{
											// CIDs lie in the range 0..65535
											int firstKey = Math.Max(key, 0);
											// A last CID below the first leaves the loop empty, so
											// nothing is written.
											int lastKey = (int)Math.Min(last.Value, 0xFFFF);
											double value = widthNumber.Value;
											for (int j = firstKey; j <= lastKey; j++)
											{
												metrics.Widths[j] = value;
											}
											// Skips the last CID and the width so the loop
											// continues after the triple.
											i += 2;
										}
									}
								}
							}
						}
					}
				}
				toReturn = metrics;
			}

			return toReturn;
		}
		#endregion

		//Fields
		private string name;
		private double ascent;
		private double descent;
		private double leading;
		private double capHeight;
		private double xHeight;
		private double stemV;
		private double stemH;
		private double averageWidth;
		private double maxWidth;
		private PdfStandardRectangle boundingBox;
	}
}

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Represents FontMetrics that was created from widths glyphs was defined in source
	/// </summary>
	internal class ContextStack : Mivoza.Pdf.Graphics.PdfFontMetrics
	{
		#region Construction
		/// <summary>
		/// Starts with an empty width dictionary; CreateFromFontDictionary fills it and sets
		/// DefaultWidth afterwards.
		/// </summary>
		internal ContextStack(string name, double ascent, double descent, double leading, double capHeight, double xHeight, double stemV, double stemH, double averageWidth, double maxWidth, double[] sequence)
			: base(name, ascent, descent, leading, capHeight, xHeight, stemV, stemH, averageWidth, maxWidth, sequence)
		{
			widths = new System.Collections.Generic.Dictionary<int, double>();
		}
		#endregion

		#region Internal members
		internal System.Collections.Generic.Dictionary<int, double> Widths
		{
			get { return widths; }
			set { widths = value; }
		}

		internal double DefaultWidth
		{
			get { return defaultWidth; }
			set { defaultWidth = value; }
		}

		/// <summary>
		/// Returns the stored width for code, or DefaultWidth when code is absent, truncated toward
		/// zero, so 333.6 becomes 333.
		/// </summary>
		internal override int GetGlyphWidth(int code)
		{
			double value = 0;
			if (!widths.TryGetValue(code, out value))
			{
				value = defaultWidth;
			}
			return (int)value;
		}
		#endregion

		//Fields
		private System.Collections.Generic.Dictionary<int, double> widths;
		private double defaultWidth;
	}

	/// <summary>
	/// Represents FontMetrics that was created from widths glyphs was defined in source
	/// </summary>
	internal class ReferenceToken : Mivoza.Pdf.Graphics.PdfFontMetrics
	{
		#region Construction
		internal ReferenceToken(string name, double ascent, double descent, double leading, double capHeight, double xHeight, double stemV, double stemH, double averageWidth, double maxWidth, double[] sequence)
			: base(name, ascent, descent, leading, capHeight, xHeight, stemV, stemH, averageWidth, maxWidth, sequence)
		{
			// Allocates a zero-filled 256-entry width array; the Widths setter may replace it with
			// an array of any length.
			widths = new Int32[256];
		}
		#endregion

		#region Internal members
		internal int[] Widths
		{
			get { return widths; }
			set { widths = value; }
		}

		/// <summary>
		/// Codes outside the array's bounds yield 0, so with 256 entries code 300 or -1 gives 0.
		/// </summary>
		internal override int GetGlyphWidth(int code)
		{
			if (code >= 0 && code < widths.Length)
				return widths[code];
			else
				return 0;
		}
		#endregion

		//Fields
		private int[] widths;
	}
}

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents standard PDF font (Helvetica, Helvetica-Bold, Helvetica-Oblique, Helvetica-BoldOblique, Courier, Courier-Bold, Courier-Oblique, Courier-BoldOblique, Times-Roman, 
	/// Times-Bold, Times-Italic, Times-BoldItalic, Symbol, ZapfDingbats)
	/// </summary>
	public class PdfStandardFont : PdfFont
	{
		#region Construction
		/// <summary>
		/// Reads an existing font dictionary and maps its base font name to a face through a chain
		/// of string comparisons; a name that matches none leaves fontFace at its default enum
		/// value. The given dictionary is kept instead of rebuilt, and because internalFont is
		/// still null, LoadMetrics takes the table path.
		/// </summary>
		internal PdfStandardFont(PdfCosDictionary fontAttributes) : base()
		{
			FontDictionary = fontAttributes;
			// A null default lets a missing name fall through every comparison.
			string baseFont = fontAttributes.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), null);
			if(baseFont == XmlFileSite.SaveToolbox(179707))
			{
				fontFace = PdfStandardFontFace.Helvetica;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(179728))
			{
				fontFace = PdfStandardFontFace.HelveticaBold;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(179759))
			{
				fontFace = PdfStandardFontFace.HelveticaItalic;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(179796))
			{
				fontFace = PdfStandardFontFace.HelveticaBoldItalic;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(183580))
			{
				fontFace = PdfStandardFontFace.TimesRoman;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(183605))
			{
				fontFace = PdfStandardFontFace.TimesRomanBold;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(183628))
			{
				fontFace = PdfStandardFontFace.TimesRomanItalic;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(183655))
			{
				fontFace = PdfStandardFontFace.TimesRomanBoldItalic;
			}
			else if (baseFont == XmlFileSite.SaveToolbox(177822))
			{
				fontFace = PdfStandardFontFace.Courier;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(177839))
			{
				fontFace = PdfStandardFontFace.CourierBold;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(177866))
			{
				fontFace = PdfStandardFontFace.CourierItalic;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(177899))
			{
				fontFace = PdfStandardFontFace.CourierBoldItalic;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(183420))
			{
				fontFace = PdfStandardFontFace.Symbol;
			}
			else if(baseFont == XmlFileSite.SaveToolbox(184831))
			{
				fontFace = PdfStandardFontFace.ZapfDingbats;
			}
			// Metrics depend on fontFace, so they load only after the face is chosen.
			LoadMetrics();
		}

		/// <summary>
		/// Initializes new instance of the <see cref="PdfStandardFont"/> class with specified font.
		/// </summary>
		public PdfStandardFont() : this(PdfStandardFontFace.Helvetica, 10)
		{}

		/// <summary>
		/// Initializes new instance of PdfStandardFont class with specified font face and size. 
		/// </summary>
		/// <param name="fontFace">
		/// Font face.
		/// </param>
		/// <param name="size">
		/// Font size in points.
		/// </param>
		public PdfStandardFont(PdfStandardFontFace fontFace, double size) : base()
		{
			// Size is set before CreateFontDictionary because that method's non-Type1 branch
			// passes it to DialogResolver.
			Size = size;
			this.fontFace = fontFace;
			Underline = false;
			Strikethrough = false;

			// The public constructors build their own dictionary, unlike the internal one, which
			// keeps the dictionary it is given.
			FontDictionary = CreateFontDictionary();
		}

		/// <summary>
		/// Initializes new instance of PdfStandardFont class from other instance.
		/// </summary>
		/// <param name="font">PdfStandardFont object.</param>
		public PdfStandardFont(PdfStandardFont font) : base()
		{
			// Size and fontFace come first; the Italic and Bold setters below may switch the face
			// through FontFace, each time rebuilding the dictionary, and the final call rebuilds
			// it once more for the settled face.
			Size = font.Size;
			fontFace = font.FontFace;
			Italic = font.Italic;
			Bold = font.Bold;
			Underline = font.Underline;
			Strikethrough = font.Strikethrough;

			FontDictionary = CreateFontDictionary();
		}
		#endregion

		/// <summary>
		/// Gets or sets the PdfStandardFontFace value.
		/// </summary>
		/// <value>The PdfStandardFontFace value.</value>
		public PdfStandardFontFace FontFace
		{
			get { return fontFace; }
			set
			{				
				// Rebuilds dictionary, encoding and metrics only when the face changes, so
				// assigning the current face does nothing.
				if(fontFace != value)
				{
					fontFace = value;									
					FontDictionary = CreateFontDictionary();
				}
			}
		}

		/// <summary>
		/// Gets or sets font's bold format.
		/// </summary>
		public override bool Bold
		{
			// Boldness comes from the face, not the stored base flag: it starts true and the
			// switch clears it for the listed faces, so HelveticaBold reads true and Symbol reads
			// false, and any face not listed reads true.
			get
			{
				bool bold = true;
				switch(fontFace)
				{
					case PdfStandardFontFace.Helvetica:
						bold = false;
						break;
					case PdfStandardFontFace.HelveticaItalic:
						bold = false;
						break;
					case PdfStandardFontFace.TimesRoman:
						bold = false;
						break;
					case PdfStandardFontFace.TimesRomanItalic:
						bold = false;
						break;
					case PdfStandardFontFace.Courier:
						bold = false;
						break;
					case PdfStandardFontFace.CourierItalic:
						bold = false;
						break;
					case PdfStandardFontFace.Symbol:
						bold = false;
						break;
					case PdfStandardFontFace.ZapfDingbats:
						bold = false;
						break;
				}
				return bold;
			}
			set
			{
				// The base flag is stored first, then the face is swapped for its bold or non-bold
				// twin; Symbol, ZapfDingbats and any unlisted face keep their face, as does a
				// value the face already has.
				base.Bold = value;
				PdfStandardFontFace face = fontFace;
				switch(fontFace)
				{
					case PdfStandardFontFace.Helvetica:
						if(value)
							face = PdfStandardFontFace.HelveticaBold;
						break;
					case PdfStandardFontFace.HelveticaBold:
						if(!value)
							face = PdfStandardFontFace.Helvetica;
						break;
					case PdfStandardFontFace.HelveticaItalic:
						if(value)
							face = PdfStandardFontFace.HelveticaBoldItalic;
						break;
					case PdfStandardFontFace.HelveticaBoldItalic:
						if(!value)
							face = PdfStandardFontFace.HelveticaItalic;
						break;
					case PdfStandardFontFace.Courier:
						if(value)
							face = PdfStandardFontFace.CourierBold;
						break;
					case PdfStandardFontFace.CourierBold:
						if(!value)
							face = PdfStandardFontFace.Courier;
						break;
					case PdfStandardFontFace.CourierItalic:
						if(value)
							face = PdfStandardFontFace.CourierBoldItalic;
						break;
					case PdfStandardFontFace.CourierBoldItalic:
						if(!value)
							face = PdfStandardFontFace.CourierItalic;
						break;
					case PdfStandardFontFace.TimesRoman:
						if(value)
							face = PdfStandardFontFace.TimesRomanBold;
						break;
					case PdfStandardFontFace.TimesRomanBold:
						if(!value)
							face = PdfStandardFontFace.TimesRoman;
						break;
					case PdfStandardFontFace.TimesRomanItalic:
						if(value)
							face = PdfStandardFontFace.TimesRomanBoldItalic;
						break;
					case PdfStandardFontFace.TimesRomanBoldItalic:
						if(!value)
							face = PdfStandardFontFace.TimesRomanItalic;
						break;
					case PdfStandardFontFace.Symbol:
						face = fontFace;
						break;
					case PdfStandardFontFace.ZapfDingbats:
						face = fontFace;
						break;
				}
				// Going through FontFace rather than the field rebuilds the dictionary and metrics
				// for the new face.
				if(face != fontFace)
				{
					FontFace = face;
				}
			}
		}

		/// <summary>
		/// Gets or sets font's italic format.
		/// </summary>
		public override bool Italic
		{
			// Same scheme as Bold: true unless the face is one of the listed upright faces, so
			// TimesRomanItalic reads true and Courier reads false.
			get
			{
				bool italic = true;
				switch(fontFace)
				{
					case PdfStandardFontFace.Helvetica:
						italic = false;
						break;
					case PdfStandardFontFace.HelveticaBold:
						italic = false;
						break;
					case PdfStandardFontFace.TimesRoman:
						italic = false;
						break;
					case PdfStandardFontFace.TimesRomanBold:
						italic = false;
						break;
					case PdfStandardFontFace.Courier:
						italic = false;
						break;
					case PdfStandardFontFace.CourierBold:
						italic = false;
						break;
					case PdfStandardFontFace.Symbol:
						italic = false;
						break;
					case PdfStandardFontFace.ZapfDingbats:
						italic = false;
						break;
				}
				return italic;
			}
			set
			{
				// Pairs each face with its italic or upright twin while keeping its weight; for
				// example HelveticaBold with true becomes HelveticaBoldItalic.
				base.Italic = value;
				PdfStandardFontFace face = fontFace;
				switch (fontFace)
				{
					case PdfStandardFontFace.Helvetica:
						if(value)
							face = PdfStandardFontFace.HelveticaItalic;
						break;
					case PdfStandardFontFace.HelveticaBold:
						if(value)
							face = PdfStandardFontFace.HelveticaBoldItalic;
						break;
					case PdfStandardFontFace.HelveticaItalic:
						if(!value)
							face = PdfStandardFontFace.Helvetica;
						break;
					case PdfStandardFontFace.HelveticaBoldItalic:
						if(!value)
							face = PdfStandardFontFace.HelveticaBold;
						break;
					case PdfStandardFontFace.Courier:
						if(value)
							face = PdfStandardFontFace.CourierItalic;
						break;
					case PdfStandardFontFace.CourierBold:
						if(value)
							face = PdfStandardFontFace.CourierBoldItalic;
						break;
					case PdfStandardFontFace.CourierItalic:
						if(!value)
							face = PdfStandardFontFace.Courier;
						break;
					case PdfStandardFontFace.CourierBoldItalic:
						if(!value)
							face = PdfStandardFontFace.CourierBold;
						break;
					case PdfStandardFontFace.TimesRoman:
						if(value)
							face = PdfStandardFontFace.TimesRomanItalic;
						break;
					case PdfStandardFontFace.TimesRomanBold:
						if(value)
							face = PdfStandardFontFace.TimesRomanBoldItalic;
						break;
					case PdfStandardFontFace.TimesRomanItalic:
						if(!value)
							face = PdfStandardFontFace.TimesRoman;
						break;
					case PdfStandardFontFace.TimesRomanBoldItalic:
						if(!value)
							face = PdfStandardFontFace.TimesRomanBold;
						break;
					case PdfStandardFontFace.Symbol:
						face = fontFace;
						break;
					case PdfStandardFontFace.ZapfDingbats:
						face = fontFace;
						break;
				}
				if(face != fontFace)
				{
					FontFace = face;
				}
			}

		}

		#region Protected and internal members
		/// <summary>
		/// Without internalFont the symbol is encoded to bytes and only the first byte indexes this
		/// face's width row; the width is returned without scaling by Size.
		/// </summary>
		internal override double GetCharacterWidth(char symbol)
		{
			if(internalFont == null)
			{
				byte[] c = PageService.Instance.Encode(symbol.ToString());
				return MemoryScope.managerInstance[(int)fontFace][c[0]];
			}
			return internalFont.GetCharacterWidth(symbol);
		}

		internal override double CapHeight
		{
			get
			{
				if(internalFont == null)
				{
					// Table value is read in thousandths of the font size: a value of 700 at Size
					// 12 gives 8.4.
					return Size * MemoryScope.namesList[(int)fontFace] / 1000.0;
				}
				// Size may have changed since internalFont was built, so it is pushed down before
				// each read.
				internalFont.Size = Size;
				return internalFont.CapHeight;
			}
		}
	
		internal override double LineHeight
		{
			get
			{
				if(internalFont == null)
				{
					// Without internalFont, the line height equals the font size.
					return Size;
				}
				internalFont.Size = Size;
				return internalFont.LineHeight;
			}
		}

		internal override bool IsSingleByteEncoding
		{
			get
			{
				if(internalFont == null)
				{
					// Fonts without internalFont are encoded one byte per character.
					return true;
				}
				return internalFont.IsSingleByteEncoding;
			}
		}
		#endregion

		#region Private members
		/// <summary>
		/// Face codes below 100 get a fresh Type1 dictionary and a PageService encoding; larger
		/// codes go to a DialogResolver, whose own dictionary is returned, with a DockingPaneTree
		/// encoding. Setting or clearing internalFont must come before LoadMetrics, which branches
		/// on it.
		/// </summary>
		private PdfCosDictionaryContainer CreateFontDictionary()
		{
			PdfCosDictionaryContainer toReturn = null;
			int codeFont = (int)FontFace;
			if(codeFont < 100)
			{
				toReturn = new PdfCosDictionaryContainer();
				internalFont = null;

				toReturn[PdfNames.Type] = PdfNames.Font;
				toReturn[PdfNames.Subtype] = PdfNames.Type1;
				// Only face codes below 12 get a WinAnsiEncoding entry; codes 12 to 99 carry no
				// Encoding entry.
				if(codeFont < 12)
				{
					toReturn[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
				}
				// The face code doubles as the index into MemoryScope.optionsSet for the BaseFont
				// name.
				toReturn[PdfNames.BaseFont] = new PdfCosName(MemoryScope.optionsSet[codeFont]);
				encoding = new PageService();
			}
			else
			{
				// The current Size is passed in here; later Size changes reach internalFont
				// through the CapHeight and LineHeight getters.
				internalFont = new DialogResolver(fontFace, Size);
				toReturn = internalFont.FontDictionary as PdfCosDictionaryContainer;

				encoding = new DockingPaneTree();
			}
			// Reloads metrics on every rebuild so fontMetrics matches the current face.
			LoadMetrics();
			return toReturn;
		}

		private void LoadMetrics()
		{
			if(internalFont == null)
			{
				int indexFont = (int)fontFace;
				// The table name with its first character dropped becomes the metrics name.
				string fontName = MemoryScope.optionsSet[indexFont].Substring(1);
				// This row supplies the bounding box and must hold at least four values.
				double[] positions = MemoryScope.queryID[indexFont];
				double ascent = MemoryScope.timerCount[indexFont];
				double descent = MemoryScope.handlerSet[indexFont];
				// Leading, maxWidth and both stem values have no table source and are zero.
				double leading = 0.0;
				double capHeight = MemoryScope.namesList[indexFont];
				double xHeight = MemoryScope.previousManager[indexFont];
				double averageWidth = MemoryScope.currentLine[indexFont];
				double maxWidth = 0.0;
				double stemV = 0.0;
				double stemH = 0.0;
				fontMetrics = new PdfFontMetrics(fontName, ascent, descent, leading, capHeight, xHeight, stemV, stemH, averageWidth, maxWidth, positions);
			}
			else
			{
				// The delegate supplies its own metrics object.
				fontMetrics = internalFont.Metrics;
			}
		}

		internal override byte[] EncodeStringOperand(string symbol)
		{
			if(internalFont == null)
			{
				// Escapes the text and wraps it between two fixed strings before encoding it with
				// the shared PageService instance; with internalFont the whole operand is encoded
				// by the delegate.
				symbol = XmlFileSite.SaveToolbox(146731) + EscapeString(symbol) + XmlFileSite.SaveToolbox(146734);
				return PageService.Instance.Encode(symbol);
			}
			return internalFont.EncodeStringOperand(symbol);
		}
		#endregion

		//Fields
		private DialogResolver internalFont;
		/// <summary>
		/// Its integer value indexes the MemoryScope tables and picks the Type1 or the delegated
		/// path in CreateFontDictionary.
		/// </summary>
		private PdfStandardFontFace fontFace;
	}
}
