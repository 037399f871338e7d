/*
 * Implements a CID font whose dictionaries are either built from fixed tables in SymbolScope,
 * selected by a face number, or taken from an existing dictionary. The face constructors build a
 * Type0 font dictionary with one CIDFontType2 descendant and its descriptor. LoadFontMetrics then
 * reads that descriptor back into fontMetrics, so the dictionary must exist first. Characters
 * measure 500 or 1000 units by code, each is written as two bytes, and line fitting may break
 * after any character.
 */
namespace Mivoza.Pdf.Pcl
{
	using System;
	using System.Globalization;
	using System.Text;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Graphics;
	using Mivoza.Pdf.Core.Cos;

	internal class PdfStandardCidFont : PdfFont
	{
		/// <summary>
		/// Indexes SymbolScope.optionsSet directly, while each group of four faces shares one
		/// metrics row, face / 4. The dictionary constructor leaves it at its default value, and
		/// CapHeight then uses that value.
		/// </summary>
		StreamType fontFace;

		/// <summary>
		/// Standard font constructor.
		/// </summary>
		/// <param name="standardFontFace">Font face.</param>
		/// <param name="size">Font size.</param>
		internal PdfStandardCidFont(PdfStandardFontFace standardFontFace, double size)
			: base()
		{
			int i = (int)standardFontFace;
			// PdfStandardFontFace values sit 100 above the matching StreamType values, so 105 maps
			// to 5.
			fontFace = (StreamType)(i - 100);

			Size = size;

			// The dictionary must be set before LoadFontMetrics runs, because that method reads
			// its descriptor.
			FontDictionary = CreateFontDictionary();

			LoadFontMetrics();
		}

		internal PdfStandardCidFont(StreamType face, double size)
			: base()
		{
			fontFace = face;

			Size = size;

			FontDictionary = CreateFontDictionary();

			LoadFontMetrics();
		}

		internal PdfStandardCidFont(PdfCosDictionary dictionary)
			: base()
		{
			FontDictionary = dictionary;

			LoadFontMetrics();
		}

		internal StreamType CidFontFace
		{
			get
			{
				return fontFace;
			}
			set
			{
				// Only a changed face rebuilds the dictionary. fontMetrics is not reloaded here,
				// so Metrics keeps the values loaded at construction.
				if (value != fontFace)
				{
					fontFace = value;
					FontDictionary = CreateFontDictionary();
				}
			}
		}

		internal override double GetCharacterWidth(char ch)
		{
			return GetCidWidth(ch);
		}

		/// <summary>
		/// Codes below 256 count 500 units and all others 1000, which at Size 12 is 6 and 12 wide.
		/// </summary>
		internal double GetCidWidth(char ch)
		{
			if (ch < 256)
			{
				return 500.0;
			}
			else
			{
				return 1000.0;
			}
		}

		/// <summary>
		/// Faces 0 to 3 use metrics row 0, faces 4 to 7 use row 1, and so on, while the names come
		/// from optionsSet at the face itself. The result nests the Type0 font, one CIDFontType2
		/// descendant, and its FontDescriptor.
		/// </summary>
		PdfCosDictionaryContainer CreateFontDictionary()
		{
			int i = (int)fontFace;
			int metricIndex = i / 4;

			#region default font descriptor
			PdfCosDictionary styleDictionary = new PdfCosDictionary();
			// Entry 3 of the managerInstance row feeds Panose, and entries 0 to 2 feed
			// CIDSystemInfo below.
			styleDictionary[PdfNames.Panose] = new PdfCosString(SymbolScope.managerInstance[metricIndex][3]);

			PdfCosDictionaryContainer fontDescriptor = new PdfCosDictionaryContainer();
			fontDescriptor[PdfNames.Type] = PdfNames.FontDescriptor;
			fontDescriptor[PdfNames.FontName] = new PdfCosName(SymbolScope.optionsSet[i]);
			fontDescriptor[PdfNames.Flags] = new PdfCosNumber(SymbolScope.namesList[metricIndex]);
			// FontBBox is stored as a QueueSite rather than as an array, and LoadFontMetrics
			// parses that form back into four numbers.
			fontDescriptor[PdfNames.FontBBox] = new QueueSite(SymbolScope.previousManager[metricIndex]);
			fontDescriptor[PdfNames.ItalicAngle] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][0]);
			fontDescriptor[PdfNames.Ascent] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][1]);
			fontDescriptor[PdfNames.Descent] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][2]);
			fontDescriptor[PdfNames.Leading] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][3]);
			fontDescriptor[PdfNames.CapHeight] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][4]);
			fontDescriptor[PdfNames.XHeight] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][5]);
			fontDescriptor[PdfNames.StemV] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][6]);
			fontDescriptor[PdfNames.StemH] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][7]);
			fontDescriptor[PdfNames.AvgWidth] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][8]);
			fontDescriptor[PdfNames.MaxWidth] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][9]);
			fontDescriptor[PdfNames.MissingWidth] = new PdfCosNumber(SymbolScope.currentLine[metricIndex][10]);
			fontDescriptor[PdfNames.Style] = styleDictionary;
			#endregion

			PdfCosDictionary csDictionary = new PdfCosDictionary();
			csDictionary[PdfNames.Registry] = new PdfCosString(SymbolScope.managerInstance[metricIndex][0]);
			csDictionary[PdfNames.Ordering] = new PdfCosString(SymbolScope.managerInstance[metricIndex][1]);
			csDictionary[PdfNames.Supplement] = new QueueSite(SymbolScope.managerInstance[metricIndex][2]);

			#region cid font dictionary
			PdfCosDictionaryContainer dictionary2 = new PdfCosDictionaryContainer();
			dictionary2[PdfNames.Type] = PdfNames.Font;
			dictionary2[PdfNames.Subtype] = PdfNames.CIDFontType2;
			dictionary2[PdfNames.BaseFont] = new PdfCosName(SymbolScope.optionsSet[i]);
			dictionary2[PdfNames.CIDSystemInfo] = csDictionary;
			dictionary2[PdfNames.FontDescriptor] = fontDescriptor;
			dictionary2[PdfNames.W] = new QueueSite(SymbolScope.handlerSet[metricIndex]);
			// DW gives width 1000 to any CID not listed in W.
			dictionary2[PdfNames.DW] = new PdfCosNumber(1000.0);
			#endregion

			#region font dictionary
			PdfCosDictionaryContainer fontDictionary = new PdfCosDictionaryContainer();
			fontDictionary[PdfNames.Type] = PdfNames.Font;
			fontDictionary[PdfNames.Subtype] = PdfNames.Type0;
			fontDictionary[PdfNames.Encoding] = new PdfCosName(SymbolScope.timerCount[metricIndex]);
			fontDictionary[PdfNames.BaseFont] = new PdfCosName(SymbolScope.optionsSet[i]);
			PdfCosArray descendantFonts = new PdfCosArray();
			descendantFonts.Add(dictionary2);
			fontDictionary[PdfNames.DescendantFonts] = descendantFonts;
			#endregion

			return fontDictionary;
		}

		void LoadFontMetrics()
		{
			// Follows DescendantFonts[0] to its FontDescriptor. A dictionary missing either step
			// fails here with a null reference.
			PdfCosArray descendantFontsArr = FontDictionary[PdfNames.DescendantFonts] as PdfCosArray;
			PdfCosDictionary descendantFont = descendantFontsArr[0] as PdfCosDictionary;
			PdfCosDictionary fontDescriptor = descendantFont[PdfNames.FontDescriptor] as PdfCosDictionary;

			// The descriptor's name entry, or a fixed default, has its first character dropped and
			// is then unescaped.
			string name = DirectoryDictionary.UnescapeName(fontDescriptor.GetStringOrDefault(XmlFileSite.SaveToolbox(179334), XmlFileSite.SaveToolbox(330)).Substring(1));
			PdfCosArray fontBBox = fontDescriptor[PdfNames.FontBBox] as PdfCosArray;
			// A QueueSite box is split on spaces and brackets and must give exactly four parts, as
			// "[-100 -200 1100 900]" does. A part that fails to parse becomes 0.
			if (fontBBox == null)
			{
				QueueSite bboxValue = fontDescriptor[PdfNames.FontBBox] as QueueSite;
				if (bboxValue != null)
				{
					string[] coords = bboxValue.Text.Split(new char[] { ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
					if (coords.Length == 4)
					{
						fontBBox = new PdfCosArray();
						double parseResult = 0.0;
						for (int i = 0; i < coords.Length; i++)
						{
							Double.TryParse(coords[i], NumberStyles.Float, CultureInfo.InvariantCulture, out parseResult);
							fontBBox.Add(new PdfCosNumber(parseResult));
						}
					}
				}
			}

			if (fontBBox == null)
			{
				// Without a usable box, a 1000 by 1000 box at the origin is used.
				fontBBox = new PdfCosArray(new double[] { 0.0, 0.0, 1000.0, 1000.0 });
			}

			#region set inner parameters
			// Each missing entry reads as 0.0. Cap height is not read here; CapHeight takes it
			// from the table instead.
			double defaultWidth = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176640), 0.0);
			double ascent = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(178324), 0.0);
			double descent = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180382), 0.0);
			double leading = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(177235), 0.0);
			double xHeight = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(184714), 0.0);
			double stemV = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183263), 0.0);
			double stemH = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(183250), 0.0);
			double avgWidth = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(176698), 0.0);
			double maxWidth = fontDescriptor.GetNumberOrDefault(XmlFileSite.SaveToolbox(180675), 0.0);
			#endregion

			fontMetrics = new PdfFontMetrics(name, defaultWidth, ascent, descent, leading, xHeight, stemV, stemH, avgWidth, maxWidth, fontBBox.ListCommand());
		}

		internal override double CapHeight
		{
			get
			{
				int i = (int)fontFace;
				// Locate metrics.
				int metricIndex = i / 4;
				// Entry 4 is the same value written as the descriptor's CapHeight, scaled by Size
				// / 1000, so 700 at Size 10 gives 7.
				return Size * SymbolScope.currentLine[metricIndex][4] / 1000.0;
			}
		}

		internal override double LineHeight
		{
			get
			{
				return Size;
			}
		}

		/// <summary>
		/// Every character is encoded as two bytes.
		/// </summary>
		internal override bool IsSingleByteEncoding
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets fitted text length.
		/// </summary>
		/// <param name="text">Input text.</param>
		/// <param name="width">Width.</param>
		/// <param name="slo">Text string layout options.</param>
		/// <returns>Fitted text length.</returns>
		protected internal override int GetFittedTextLength(string text, double width, Mivoza.Pdf.Graphics.PdfStringLayoutOptions slo)
		{
			// Adds characters one by one until it meets a CR or LF, or a character that would push
			// the total past width. Unlike the base, it can split words and never returns a
			// negative length.
			int textLength = text.Length;
			int i = 0;
			int gIndex = 0;
			int lastSIndex = 0;
			int endLineIndex = -1;

			double gWidth;
			double fittedW = 0.0;
			int returnLength = 0;
			char[] endChars = new char[] { ' ', '\r', '\n' };

			while (true)
			{
				if (i >= textLength)
				{
					break;
				}

				gIndex = i;
				if (text[i] == ' ')
				{
					lastSIndex = i;
				}
				if (text[i] == '\r' || text[i] == '\n')
				{
					endLineIndex = i;
					break;
				}

				gWidth = GetCharacterWidth(text[i]) * Size / 1000.0;
				if (fittedW + gWidth > width)
				{
					break; // new line.
				}

				fittedW += gWidth;
				i++;
			}

			// Stopping at a line break counts the break character too; of a CR LF pair, only the
			// CR is included.
			if (endLineIndex == i)
			{
				returnLength = endLineIndex + 1;
			}
			else if (gIndex == i || i == textLength)
			{
				// Example: Size 10, width 12 and "abc" add 5 and 10, then 15 would exceed 12, so 2
				// is returned. A first character wider than width gives 0, and empty text gives 0.
				returnLength = i;
			}
			else if (gIndex == 0)
			{
				if (lastSIndex == 0)
				{
					int strIndex = text.IndexOfAny(endChars, lastSIndex);
					if (strIndex == -1)
					{
						returnLength = text.Length;
					}
					else
					{
						returnLength = strIndex + 1;
					}
				}
				else
				{
					returnLength = lastSIndex + 1;
				}
			}
			else
			{
				returnLength = gIndex + 1;
			}

			return returnLength;
		}

		internal override byte[] EncodeStringOperand(string text)
		{
			// Each UTF-16 code unit is formatted as its high and low byte between fixed opening
			// and closing strings, so 'A' gives 0 and 65. EncodeString in the base drops the first
			// and last byte of the result.
			StringBuilder textArray = new StringBuilder(XmlFileSite.SaveToolbox(35826));
			int charCode;
			for (int i = 0; i < text.Length; i++)
			{
				charCode = text[i];

				textArray.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267784), (charCode >> 8) & 0xFF, charCode & 0xFF);
			}

			textArray.Append(XmlFileSite.SaveToolbox(35829));
			byte[] returnData = PageService.Instance.Encode(textArray.ToString());
			return returnData;
		}

		/// <summary>
		/// No escaping is done here, and spaces stay in the output: the spacing operator goes
		/// before each space's code. Example: width 100, Size 10 and "a b", which measures 15, give
		/// 1000 * 85 / 1 / 10 = 8500. With no spaces, twOp stays empty and nothing is inserted.
		/// </summary>
		internal override byte[] EncodeJustifiedText(string text, double width)
		{
			byte[] returnData = null;

			// Calculate Tw for justified text.
			int spaceLength = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ' ')
				{
					spaceLength++;
				}
			}

			string twOp = string.Empty;
			double cursSpaceLen;
			if (spaceLength > 0)
			{
				cursSpaceLen = 1000.0 * (width - GetTextWidth(text)) / spaceLength / Size;
				twOp = string.Format(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267813), cursSpaceLen);
			}

			System.Text.StringBuilder textArray = new System.Text.StringBuilder(XmlFileSite.SaveToolbox(35826));
			int charCode;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ' ')
				{
					textArray.Append(twOp);
				}

				charCode = text[i];
				textArray.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267784), (charCode >> 8) & 0xFF, charCode & 0xFF);
			}

			textArray.Append(XmlFileSite.SaveToolbox(35829));
			returnData = PageService.Instance.Encode(textArray.ToString());
			return returnData;
		}
	}
}
