/*
 * Defines the shared base for fonts. It holds the font dictionary, encoding, metrics, size and
 * style flags, while subclasses supply character widths, operand encoding, cap height and line
 * height by overriding members that throw here. GetTextWidth, GetFittedTextLength and
 * EncodeJustifiedText are built on GetCharacterWidth, so they only work in a subclass that
 * provides it. CreateFromFontDictionary inspects an existing dictionary and picks the subclass
 * that wraps it. Each instance draws a random six-letter label at construction, and ProcessDomain
 * returns it.
 */
namespace Mivoza.Pdf.Graphics
{
	using System;
	using System.Globalization;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Encodings;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.Graphics.Text;
	using Mivoza.Pdf.Pcl;

	/// <summary>
	/// Pdf font.
	/// </summary>
	public abstract class PdfFont
	{
		protected string label;
		protected PdfEncoding encoding;
		protected PdfFontMetrics fontMetrics;
		private PdfCosDictionary fontDictionary;
		private double fontSize;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool strikethrough;
		private PdfTextRenderingMode textRenderingMode = PdfTextRenderingMode.Default;

		/// <summary>
		/// Base constructor.
		/// </summary>
		internal PdfFont()
		{
			// Font label.
			byte[] gb = Guid.NewGuid().ToByteArray();
			// Folds the 16 GUID bytes into one seed part. Byte k is weighted by 2^(15-k), so the
			// first byte counts 32768 times and the last once, which keeps the sum below 2^24.
			int i = 0;
			for (int k = 0; k < gb.Length; k++)
			{
				i += gb[k] * (1 << (15 - k));
			}
			System.Random r = new Random(Environment.TickCount + i);
			// Next(26) yields 0 to 25, so adding 65 gives the codes of the uppercase ASCII letters
			// A to Z. Six of them fill the label format.
			int c1 = r.Next(26) + 65;
			int c2 = r.Next(26) + 65;
			int c3 = r.Next(26) + 65;
			int c4 = r.Next(26) + 65;
			int c5 = r.Next(26) + 65;
			int c6 = r.Next(26) + 65;
			label = string.Format(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267743), (char)c1, (char)c2, (char)c3, (char)c4, (char)c5, (char)c6);
		}

		/// <summary>
		/// Gets or sets font rendering mode.
		/// </summary>
		public PdfTextRenderingMode TextRenderingMode
		{
			get
			{
				return textRenderingMode;
			}
			set
			{
				textRenderingMode = value;
			}
		}

		internal PdfEncoding Encoding
		{
			get
			{
				return encoding;
			}
			set
			{
				encoding = value;
			}
		}

		/// <summary>
		/// Gets the name under which the font is entered in a resource dictionary.
		/// </summary>
		internal string ProcessDomain
		{
			get
			{
				return label;
			}
		}

		/// <summary>
		/// Gets font metrics.
		/// </summary>
		public PdfFontMetrics Metrics
		{
			get
			{
				return fontMetrics;
			}
		}

		internal PdfCosDictionary FontDictionary
		{
			get
			{
				return fontDictionary;
			}
			set
			{
				fontDictionary = value;
			}
		}

		/// <summary>
		/// Keeps only the part of BaseFont after the first occurrence of a fixed marker and puts
		/// another fixed string in front of it. A name without the marker is returned unchanged.
		/// </summary>
		internal string FontName
		{
			get
			{
				string name = BaseFont;
				int ch = name.IndexOf(XmlFileSite.SaveToolbox(164103));
				if (ch >= 0)
				{
					name = XmlFileSite.SaveToolbox(330) + name.Substring(ch + 1);
				}
				return name;
			}
		}

		/// <summary>
		/// Gets or sets font size.
		/// </summary>
		public double Size
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}

		/// <summary>
		/// Reads through fontDictionary, so FontDictionary must be set before this is used. A
		/// missing entry yields an empty string.
		/// </summary>
		internal string BaseFont
		{
			get
			{
				return fontDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), "");
			}
		}

		/// <summary>
		/// The base throws here, and likewise in LineHeight, IsSingleByteEncoding,
		/// EncodeStringOperand and GetCharacterWidth. A subclass must override whichever of these
		/// its callers reach.
		/// </summary>
		internal virtual double CapHeight
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the font is bold.
		/// </summary>
		public virtual bool Bold
		{
			get
			{
				return bold;
			}
			set
			{
				bold = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the font is italic.
		/// </summary>
		public virtual bool Italic
		{
			get
			{
				return italic;
			}
			set
			{
				italic = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the font underline is used.
		/// </summary>
		public bool Underline
		{
			get
			{
				return underline;
			}
			set
			{
				underline = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the font strikethrough is used.
		/// </summary>
		public bool Strikethrough
		{
			get
			{
				return strikethrough;
			}
			set
			{
				strikethrough = value;
			}
		}

		internal virtual double LineHeight
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Takes the complete operand from EncodeStringOperand and drops its first and last byte.
		/// An operand shorter than two bytes gives a negative array length and throws.
		/// </summary>
		public virtual byte[] EncodeString(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(XmlFileSite.SaveToolbox(146746));
			}

			byte[] buffer = EncodeStringOperand(text);
			byte[] ret = new byte[buffer.Length - 2];
			Array.Copy(buffer, 1, ret, 0, ret.Length);
			return ret;
		}

		internal virtual bool IsSingleByteEncoding
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		internal virtual byte[] EncodeStringOperand(string text)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Computes the extra spacing per space needed to stretch the text to width, in thousandths
		/// of Size. Example: width 100, measured width 90, two spaces and Size 10 give 1000 * 10 /
		/// 2 / 10 = 500.
		/// </summary>
		internal virtual byte[] EncodeJustifiedText(string text, double width)
		{
			// Calculate Tw for justified text.
			int spaceLength = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ' ')
				{
					spaceLength++;
				}
			}
			// Spaces are counted before escaping, but the width is measured on the escaped string.
			text = EscapeString(text);
			double tw = 0.0;
			if (spaceLength > 0)
			{
				tw = 1000.0 * (width - GetTextWidth(text)) / spaceLength / Size;
				string twOp = string.Format(System.Globalization.CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(267658), tw);
				// Every occurrence of a fixed token is replaced by the formatted spacing operator.
				// With no spaces, the text is left as it is.
				text = text.Replace(XmlFileSite.SaveToolbox(13304), twOp);
			}

			// The last two replacements in EscapeString target these same delimiter strings, so
			// the only unreplaced delimiters are the two added here.
			string textArray = XmlFileSite.SaveToolbox(146731) + text + XmlFileSite.SaveToolbox(146734);
			return PageService.Instance.Encode(textArray);
		}

		internal virtual string EscapeString(string text)
		{
			// The replacements run in order over the whole buffer, so each later one also acts on
			// whatever the earlier ones inserted. Reordering them changes the output.
			System.Text.StringBuilder builder = new System.Text.StringBuilder(text);
			builder.Replace(XmlFileSite.SaveToolbox(172321), XmlFileSite.SaveToolbox(267691));
			builder.Replace(XmlFileSite.SaveToolbox(3233), XmlFileSite.SaveToolbox(267696));
			builder.Replace(XmlFileSite.SaveToolbox(267701), XmlFileSite.SaveToolbox(267704));
			builder.Replace(XmlFileSite.SaveToolbox(267709), XmlFileSite.SaveToolbox(267712));
			builder.Replace(XmlFileSite.SaveToolbox(267717), XmlFileSite.SaveToolbox(267720));
			builder.Replace(XmlFileSite.SaveToolbox(267725), XmlFileSite.SaveToolbox(267728));
			builder.Replace(XmlFileSite.SaveToolbox(146731), XmlFileSite.SaveToolbox(267733));
			builder.Replace(XmlFileSite.SaveToolbox(146734), XmlFileSite.SaveToolbox(267738));

			return builder.ToString();
		}

		internal virtual void UpdateTextSubset(string text)
		{
		}

		/// <summary>
		/// Gets fitted text length.
		/// </summary>
		/// <param name="text">Input text.</param>
		/// <param name="width">Width.</param>
		/// <param name="slo">Text string layout options.</param>
		/// <returns>Fitted text length.</returns>
		protected internal virtual int GetFittedTextLength(string text, double width, Mivoza.Pdf.Graphics.PdfStringLayoutOptions slo)
		{
			// Walks the text in tokens: a run up to the next space, CR or LF, or a single
			// separator (CR LF counts as one token of length 2). Runs are added until one would
			// push the total past width, while separators are always added. Example with unit
			// widths and width 5: "ab cd ef" gives 2, 3, 5, 6, and then ef would reach 8, so 6 is
			// returned.
			int returnIndex;
			int retLength = 0;
			int len = 0;
			int spLen = 0;
			double retWidth = 0.0;
			char[] whiteSpaces = new char[] { ' ' };
			char[] endLineChars = new char[] { ' ', '\r', '\n' };

			bool nextLineLoop = false;
			bool first = true;

			string textTmp;
			string textLine;
			// For justified text, leading spaces are skipped while fitting, and their count is
			// added back to the result.
			if (slo.HorizontalAlign != PdfStringHorizontalAlign.Justified)
			{
				textTmp = text;
			}
			else
			{
				textTmp = text.TrimStart(whiteSpaces);
				spLen = text.Length - textTmp.Length;
			}

			do
			{
				returnIndex = textTmp.IndexOfAny(endLineChars);
				if (returnIndex >= 0)
				{
					if (returnIndex == 0)
					{
						len = 1;
						if (textTmp[0] == '\r' && textTmp.Length > 1 && textTmp[1] == '\n')
						{
							len = 2;
						}

						nextLineLoop = false;
					}
					else
					{
						len = returnIndex;
						nextLineLoop = true;
					}

					textLine = textTmp.Substring(0, len);
					textTmp = textTmp.Substring(len);
				}
				else
				{
					textLine = textTmp;
					len = textLine.Length;
					textTmp = "";
					nextLineLoop = true;
				}

				double stWidth = GetTextWidth(textLine);

				if (nextLineLoop && retWidth + stWidth > width && first == false)
				{
					break;
				}

				retWidth += stWidth;
				retLength += len;

				if (nextLineLoop)
				{
					if (first)
					{
						first = false;
						// If the first run alone is wider than width, it is still consumed and the
						// length is returned negated. For example, "abcdefg" against width 5 with
						// unit widths yields -7.
						if (stWidth > width)
						{
							retLength = -retLength;
							break;
						}
					}
				}

				// A CR or LF token ends the line, and its length is already counted.
				if (textLine != "" && (textLine[0] == '\r' || textLine[0] == '\n'))
				{
					break;
				}
			}
			while (textTmp != "");

			return retLength + spLen;
		}

		/// <summary>
		/// Character widths are in thousandths of the font size, so the sum is scaled by Size /
		/// 1000. Bold italic text gets an extra Size * 0.039, which is 0.39 at Size 10. Null text
		/// measures as 0 plus that extra.
		/// </summary>
		internal virtual double GetTextWidth(string text)
		{
			double width = 0.0;
			if (text != null)
			{
				for (int i = 0; i < text.Length; i++)
				{
					width += GetCharacterWidth(text[i]);
				}
			}

			double addWidth = 0.0;
			if (Bold && Italic)
			{
				addWidth = Size / 10.0 * 0.39;
			}

			return (width * Size / 1000.0) + addWidth;
		}

		internal virtual double GetCharacterWidth(char ch)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns null for a type that no branch matches, or when the third branch finds no
		/// descendant fonts array.
		/// </summary>
		internal static PdfFont CreateFromFontDictionary(PdfCosDictionary dictionary)
		{
			PdfFont retFont = null;
			string type = dictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
			string name = dictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(176767), "");

			if (type == XmlFileSite.SaveToolbox(184104))
			{
				PdfCosDictionary fontDescriptor = dictionary[PdfNames.FontDescriptor] as PdfCosDictionary;
				if (fontDescriptor == null)
				{
					retFont = new PdfStandardFont(dictionary);
					// A dictionary without FontDescriptor gets WinAnsiEncoding written into it if
					// it has no Encoding, so the caller's dictionary is modified.
					if (dictionary[PdfNames.Encoding] == null)
					{
						dictionary[PdfNames.Encoding] = PdfNames.WinAnsiEncoding;
					}
				}
				else
				{
					// A name found in MemoryScope.optionsSet becomes PdfStandardFont only if the
					// dictionary also lacks Widths. Otherwise it is loaded as PdfType1Font.
					int idx = Array.IndexOf<string>(MemoryScope.optionsSet, name);
					if (idx != -1 && dictionary[PdfNames.Widths] == null)
					{
						retFont = new PdfStandardFont(dictionary);
					}
					else
					{
						retFont = new PdfType1Font(dictionary);
					}
				}
			}
			else if (type == XmlFileSite.SaveToolbox(183946))
			{
				retFont = new PdfTrueTypeFont(dictionary, false);
			}
			else if (type == XmlFileSite.SaveToolbox(184091))
			{
				// This is the same table that PdfStandardCidFont writes as BaseFont, so
				// dictionaries it builds are recognised here.
				if (Array.IndexOf<string>(SymbolScope.optionsSet, name) >= 0)
				{
					retFont = new PdfStandardCidFont(dictionary);
				}
				else
				{
					PdfCosArray descendantFontsArr = dictionary.GetArrayOrDefault(XmlFileSite.SaveToolbox(178291), null) as PdfCosArray;
					if (descendantFontsArr != null)
					{
						// Only the first descendant font is examined, and its type decides between
						// PdfTrueTypeFont and ToolboxInfo.
						PdfCosDictionary descendantFont = descendantFontsArr[0] as PdfCosDictionary;
						type = descendantFont.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
						if (type == XmlFileSite.SaveToolbox(177424))
						{
							retFont = new PdfTrueTypeFont(dictionary, false);
						}
						else
						{
							retFont = new ToolboxInfo(dictionary);
						}
					}
				}
			}

			return retFont;
		}
	}
}
