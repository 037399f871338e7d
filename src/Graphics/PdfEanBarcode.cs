/*
 * Turns a digit string into EAN bar patterns and draws them, with an optional two- or five-digit
 * supplement at the right. Initialize fills colorID with module patterns keyed by symbol
 * characters. GetBarcodeText appends the weighted check digit, GetDataToEncode maps each digit to
 * a pattern key using the leading digit's parity row, and GetBarcodeSymbols wraps the keys in
 * start and stop guards. For embedded text, Render draws the symbols and places the digit groups
 * itself; otherwise it hands off to the base renderer. In both cases RenderSupplement runs last.
 * Derived Initialize overrides call this Initialize first, then set the lengths, grouping and
 * split flags.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public abstract class PdfEanBarcode : Pdf1DBarcode
	{
		#region Property storage

		/// <summary>
		/// Null or empty means no supplement. Any other value has passed the setter's checks, so
		/// its length is 2 or 5.
		/// </summary>
		protected string supplement;
		protected PdfBarcodeTextPosition supplementTextPosition;
		protected double supplementYDimension;

		#endregion
	
		#region Layout

		/// <summary>
		/// The fraction of a module by which DrawSymbol changes bar and space widths for the
		/// symbols listed in its switch. Both constructors set it to 0.
		/// </summary>
		private double barWidthAdjustment;
		/// <summary>
		/// Digits per encoded half. Render multiplies it by digitModuleCount to size each text box,
		/// for example 6 × 7 = 42 modules for EAN-13.
		/// </summary>
		protected int groupEncodeCount;
		/// <summary>
		/// Number of text characters in the first printed group, counted after the leading digit.
		/// </summary>
		protected int groupDisplayCount;
		#endregion

		#region Private Vars

		/// <summary>
		/// Modules per encoded digit. Each digit pattern set up in Initialize has widths that sum
		/// to 7.
		/// </summary>
		private int digitModuleCount;
		/// <summary>
		/// When true, the check digit is printed right of the bars instead of in the second text
		/// group, and its width is added in GetActualWidth.
		/// </summary>
		protected bool separateCheckDigit;
		/// <summary>
		/// When true, Render prints the text as two groups on either side of the middle guard, and
		/// the middle guard keeps full bar height.
		/// </summary>
		protected bool splitData;
		/// <summary>
		/// Key of the centre guard pattern that GetDataToEncode inserts between the two halves.
		/// </summary>
		protected char middleSymbol;
		/// <summary>
		/// Indexed by the leading digit. Each of the six entries is 0 or 16 and is added to a
		/// left-half digit, choosing between the '\x00'-based and the '\x10'-based pattern sets.
		/// </summary>
		private byte[][] firstDigitParity;
		/// <summary>
		/// Indexed by GetSupplementParityIndex for two-digit supplements. Entries are offsets added
		/// to the digits, as in firstDigitParity.
		/// </summary>
		private byte[][] twoDigitSupplementParity;
		/// <summary>
		/// Indexed by GetSupplementParityIndex for five-digit supplements, one offset per digit.
		/// </summary>
		private byte[][] fiveDigitSupplementParity;
		/// <summary>
		/// Modules of space between the main bars and the supplement. GetSupplementWidth adds it
		/// and RenderSupplement subtracts it again.
		/// </summary>
		private double supplementGap;
		#endregion

		public PdfEanBarcode()
		{
			barWidthAdjustment = 0d;
		}

		public PdfEanBarcode(string data)
			: base(data)
		{
			barWidthAdjustment = 0d;
		}

		//EAN supplement
		public string Supplement
		{
			get
			{
				return supplement;
			}
			set
			{
				// Null or empty clears the supplement without checks. Characters are checked
				// before length, so a bad character is reported even when the length is also
				// wrong.
				if (value != null && value.Length > 0)
				{
					for (int i = 0; i < value.Length; i++)
					{
						if (allowedSymbols.IndexOf(value[i]) == -1)
						{
							throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(232503), XmlFileSite.SaveToolbox(232524));
						}
					}

					if (value.Length != 2 && value.Length != 5)
					{
						throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(232503), XmlFileSite.SaveToolbox(232599));
					}
				}

				supplement = value;
			}
		}

		public PdfBarcodeTextPosition SupplementTextPosition
		{
			get
			{
				return supplementTextPosition;
			}
			set
			{
				supplementTextPosition = value;
			}
		}

		public double SupplementYDimension
		{
			get
			{
				return supplementYDimension;
			}
			set
			{
				// Zero and negative heights are rejected; the previous value is kept.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(232674), XmlFileSite.SaveToolbox(232715));
				}

				supplementYDimension = value;
			}
		}

		protected override void Initialize()
		{
			// Sets state shared by all EAN variants. A derived class that skipped this call would
			// have empty pattern and parity tables.
			digitModuleCount = 7;
			supplementGap = 10d;
			font.Size = 8d;
			// The start, middle and stop characters serve only as colorID keys and lie outside the
			// digit key ranges used below.
			startSymbol = 'ý';
			middleSymbol = 'þ';
			stopSymbol = 'ÿ';
			allowedSymbols = XmlFileSite.SaveToolbox(232072);
			// Zero gap because the digit patterns are drawn edge to edge.
			intercharacterGapSize = 0;
			enableCheckSum = true;
			showCheckSum = true;
			barcodeTextPosition = PdfBarcodeTextPosition.BottomEmbedded;
			supplementTextPosition = PdfBarcodeTextPosition.Top;
			firstDigitParity = new byte[10][];
			// Row 0 is all zeros, so a leading 0 keeps every left-half digit in the first pattern
			// set.
			firstDigitParity[0] = new byte[6];
			firstDigitParity[1] = new byte[] { 0, 0, 16, 0, 16, 16 };
			firstDigitParity[2] = new byte[] { 0, 0, 16, 16, 0, 16 };
			firstDigitParity[3] = new byte[] { 0, 0, 16, 16, 16, 0 };
			firstDigitParity[4] = new byte[] { 0, 16, 0, 0, 16, 16 };
			firstDigitParity[5] = new byte[] { 0, 16, 16, 0, 0, 16 };
			firstDigitParity[6] = new byte[] { 0, 16, 16, 16, 0, 0 };
			firstDigitParity[7] = new byte[] { 0, 16, 0, 16, 0, 16 };
			firstDigitParity[8] = new byte[] { 0, 16, 0, 16, 16, 0 };
			firstDigitParity[9] = new byte[] { 0, 16, 16, 0, 16, 0 };

			// Four rows because GetSupplementParityIndex reduces a two-digit value modulo this
			// array's length.
			twoDigitSupplementParity = new byte[4][];
			twoDigitSupplementParity[0] = new byte[] { 0, 0 };
			twoDigitSupplementParity[1] = new byte[] { 0, 16 };
			twoDigitSupplementParity[2] = new byte[] { 16, 0 };
			twoDigitSupplementParity[3] = new byte[] { 16, 16 };

			// Ten rows, matching the 0..9 range of the five-digit weighted sum modulo 10.
			fiveDigitSupplementParity = new byte[10][];
			fiveDigitSupplementParity[0] = new byte[] { 16, 16, 0, 0, 0 };
			fiveDigitSupplementParity[1] = new byte[] { 16, 0, 16, 0, 0 };
			fiveDigitSupplementParity[2] = new byte[] { 16, 0, 0, 16, 0 };
			fiveDigitSupplementParity[3] = new byte[] { 16, 0, 0, 0, 16 };
			fiveDigitSupplementParity[4] = new byte[] { 0, 16, 16, 0, 0 };
			fiveDigitSupplementParity[5] = new byte[] { 0, 0, 16, 16, 0 };
			fiveDigitSupplementParity[6] = new byte[] { 0, 0, 0, 16, 16 };
			fiveDigitSupplementParity[7] = new byte[] { 0, 16, 0, 16, 0 };
			fiveDigitSupplementParity[8] = new byte[] { 0, 16, 0, 0, 16 };
			fiveDigitSupplementParity[9] = new byte[] { 0, 0, 16, 0, 16 };


			// Left-half patterns start with a zero-width entry, so the first drawn element is a
			// space. DrawSymbol draws even indexes as bars, and a leading 0 flips that to
			// space-first.
			colorID['\x00'] = new OptionsEditor('\x00', 0, new byte[] { 0, 3, 2, 1, 1 });
			colorID['\x01'] = new OptionsEditor('\x01', 1, new byte[] { 0, 2, 2, 2, 1 });
			colorID['\x02'] = new OptionsEditor('\x02', 2, new byte[] { 0, 2, 1, 2, 2 });
			colorID['\x03'] = new OptionsEditor('\x03', 3, new byte[] { 0, 1, 4, 1, 1 });
			colorID['\x04'] = new OptionsEditor('\x04', 4, new byte[] { 0, 1, 1, 3, 2 });
			colorID['\x05'] = new OptionsEditor('\x05', 5, new byte[] { 0, 1, 2, 3, 1 });
			colorID['\x06'] = new OptionsEditor('\x06', 6, new byte[] { 0, 1, 1, 1, 4 });
			colorID['\x07'] = new OptionsEditor('\x07', 7, new byte[] { 0, 1, 3, 1, 2 });
			colorID['\x08'] = new OptionsEditor('\x08', 8, new byte[] { 0, 1, 2, 1, 3 });
			colorID['\x09'] = new OptionsEditor('\x09', 9, new byte[] { 0, 3, 1, 1, 2 });

			// Second left-half set, reached by adding 16 to a digit value. These patterns also
			// start with a zero-width entry.
			colorID['\x10'] = new OptionsEditor('\x10', 0, new byte[] { 0, 1, 1, 2, 3 });
			colorID['\x11'] = new OptionsEditor('\x11', 1, new byte[] { 0, 1, 2, 2, 2 });
			colorID['\x12'] = new OptionsEditor('\x12', 2, new byte[] { 0, 2, 2, 1, 2 });
			colorID['\x13'] = new OptionsEditor('\x13', 3, new byte[] { 0, 1, 1, 4, 1 });
			colorID['\x14'] = new OptionsEditor('\x14', 4, new byte[] { 0, 2, 3, 1, 1 });
			colorID['\x15'] = new OptionsEditor('\x15', 5, new byte[] { 0, 1, 3, 2, 1 });
			colorID['\x16'] = new OptionsEditor('\x16', 6, new byte[] { 0, 4, 1, 1, 1 });
			colorID['\x17'] = new OptionsEditor('\x17', 7, new byte[] { 0, 2, 1, 3, 1 });
			colorID['\x18'] = new OptionsEditor('\x18', 8, new byte[] { 0, 3, 1, 2, 1 });
			colorID['\x19'] = new OptionsEditor('\x19', 9, new byte[] { 0, 2, 1, 1, 3 });

			// Right-half patterns keyed by the digit characters themselves. With no leading zero
			// entry, the first element drawn is a bar.
			colorID['0'] = new OptionsEditor('0', 0, new byte[] { 3, 2, 1, 1 });
			colorID['1'] = new OptionsEditor('1', 1, new byte[] { 2, 2, 2, 1 });
			colorID['2'] = new OptionsEditor('2', 2, new byte[] { 2, 1, 2, 2 });
			colorID['3'] = new OptionsEditor('3', 3, new byte[] { 1, 4, 1, 1 });
			colorID['4'] = new OptionsEditor('4', 4, new byte[] { 1, 1, 3, 2 });
			colorID['5'] = new OptionsEditor('5', 5, new byte[] { 1, 2, 3, 1 });
			colorID['6'] = new OptionsEditor('6', 6, new byte[] { 1, 1, 1, 4 });
			colorID['7'] = new OptionsEditor('7', 7, new byte[] { 1, 3, 1, 2 });
			colorID['8'] = new OptionsEditor('8', 8, new byte[] { 1, 2, 1, 3 });
			colorID['9'] = new OptionsEditor('9', 9, new byte[] { 3, 1, 1, 2 });

			// The supplement start and the separator between supplement digits.
			// GetSupplementSymbols writes them as 'ð' and 'ñ', which are these same characters.
			colorID['\xf0'] = new OptionsEditor('\xf0', 0, new byte[]{1,1,2});
			colorID['\xf1'] = new OptionsEditor('\xf1', 1, new byte[]{0,1,1});

			// Start and stop are bar-space-bar. The middle pattern's leading 0 makes it start with
			// a space, so it draws space, bar, space, bar, space over five modules.
			colorID['ý'] = new OptionsEditor('ý', 0, new byte[] { 1, 1, 1 });
			colorID['þ'] = new OptionsEditor('þ', 0, new byte[] { 0, 1, 1, 1, 1, 1 });
			colorID['ÿ'] = new OptionsEditor('ÿ', 0, new byte[] { 1, 1, 1 });

		}

		/// <summary>
		/// Returns the first character of the full text, which for EAN-13 is the parity-selecting
		/// digit printed left of the bars. An override returning an empty string removes that text
		/// everywhere it is measured or drawn.
		/// </summary>
		protected virtual string GetFirstDigit()
		{
			string barcodeText = GetBarcodeText();
			return barcodeText.Substring(0, 1);
		}

		protected override double GetActualWidth()
		{
			double width = base.GetActualWidth();

			// Embedded text needs room beside the bars for the leading digit and, when
			// separateCheckDigit is set, for the check digit on the right.
			if (barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded || barcodeTextPosition == PdfBarcodeTextPosition.BottomEmbedded)
			{
				string firstDigit = GetFirstDigit();
				if (firstDigit.Length > 0)
				{
					width = width + font.GetTextWidth(firstDigit);
				}

				if (separateCheckDigit)
				{
					char[] checkDigits = GetCheckSumSymbols();
					width = width + font.GetTextWidth(new string(checkDigits));
				}
				else
				{
					if (firstDigit.Length > 0)
					{
						width = width + font.GetTextWidth(firstDigit);
					}
				}
			}

			// Adds nothing when there is no supplement.
			width = width + GetSupplementWidth();
			return width;
		}

		protected override double GetActualHeight()
		{
			// Bar height plus the DetachFunction and CloseConfig spacing in modules. Render later
			// strips this same spacing off to get the content height.
			double height = yDimension + (DetachFunction + CloseConfig) * xDimension;
			if (barcodeTextPosition != PdfBarcodeTextPosition.None)
			{
				double textHeight = font.Size;
				if (barcodeTextPosition == PdfBarcodeTextPosition.Top || barcodeTextPosition == PdfBarcodeTextPosition.Bottom)
				{
					height = height + textHeight;
				}

				if (barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded || barcodeTextPosition == PdfBarcodeTextPosition.BottomEmbedded)
				{
					// Embedded text adds only half the font size, because Render shortens the data
					// bars by the other half and places the digits in that space.
					height = height + textHeight / 2;
				}
			}

			return height;
		}

		/// <summary>
		/// Computes the check digit from the current data field each time it is called.
		/// </summary>
		protected internal override char[] GetCheckSumSymbols()
		{
			return GetCheckSumSymbols(data);
		}

		protected char[] GetCheckSumSymbols(string data)
		{
			// Weights are 3, 1, 3, ... starting from the rightmost character of prefix plus data,
			// and the result is the amount needed to reach a multiple of ten. Example: "1234568"
			// gives 8·3 + 6 + 5·3 + 4 + 3·3 + 2 + 1·3 = 63, so the check digit is 10 − 3 = 7.
			char[] checkDigits = new char[1];

			int sum = 0;
			bool useTripleWeight = true;
			string text = GetDataPrefix() + data;
			for (int i = text.Length - 1; i >= 0; i--)
			{
				int weight = useTripleWeight ? 3 : 1;
				int digit = text[i] - '0';
				sum = sum + digit * weight;
				useTripleWeight = !useTripleWeight;
			}

			// A sum that is already a multiple of ten gives '0' rather than the two-character
			// value 10.
			if (sum % 10 == 0)
			{
				checkDigits[0] = '0';
			}
			else
			{
				checkDigits[0] = (char)('0' + (10 - sum % 10));
			}

			return checkDigits;
		}

		protected override string GetBarcodeText()
		{
			// Returns prefix, data and, if enableCheckSum is set, the check digit.
			// GetDataToEncode, GetFirstDigit and Render all index into this string.
			char[] checksumCharacters = null;
			string checksumText = "";
			if (enableCheckSum)
			{
				checksumCharacters = GetCheckSumSymbols();
				for (int i = 0; i < checksumCharacters.Length; i++)
				{
					checksumText = checksumText + checksumCharacters[i];
				}
			}

			return GetDataPrefix() + data + checksumText;
		}

		protected virtual string GetDataPrefix()
		{
			return "";
		}

		protected override string GetBarcodeSymbols()
		{
			// A guard is omitted when its key is the default char or when showStartStopCharacters
			// is false.
			string start = startSymbol == default(char) || !showStartStopCharacters ? "" : new string(startSymbol, 1);
			string stop = stopSymbol == default(char) || !showStartStopCharacters ? "" : new string(stopSymbol, 1);
			string barcodeText = GetBarcodeText();
			string symbols = start + GetDataToEncode(barcodeText) + stop;
			return symbols;
		}

		protected override string GetDataToEncode(string originalData)
		{
			// The first character only selects the parity row and is not itself encoded. For 13
			// characters, halfLength is 6, and the last six follow the middle guard. Example: with
			// a leading '5', the row is {0,16,16,0,0,16}, so a '1' in second place becomes '\x01'
			// and a '2' in third place becomes '\x12'.
			var builder = new System.Text.StringBuilder();
			// A non-digit first character gives an index outside 0..9, and the array lookup
			// throws.
			int firstDigit = originalData[0] - '0';
			byte[] parity = firstDigitParity[firstDigit];
			int halfLength = (originalData.Length - 1) / 2;

			for (int i = 1; i <= halfLength; i++)
			{
				int symbol = originalData[i] - '0';
				symbol += parity[i - 1];
				builder.Append((char)symbol);
			}

			builder.Append(middleSymbol);

			// Right-half digits stay as '0'..'9', the keys of the right-half patterns.
			builder.Append(originalData.Substring(halfLength + 1));

			return builder.ToString();
		}

		private int GetSupplementParityIndex()
		{
			// Two digits use the value modulo 4, for example "34" → 2. Five digits weight
			// positions 1, 3 and 5 by 3 and positions 2 and 4 by 9, then take the sum modulo 10:
			// "12345" → 27 + 54 = 81 → 1.
			int index = 0;
			if (supplement.Length == 2)
			{
				int value = int.Parse(supplement);
				index = value % twoDigitSupplementParity.Length;
			}

			if (supplement.Length == 5)
			{
				int digit1 = supplement[0] - '0';
				int digit2 = supplement[1] - '0';
				int digit3 = supplement[2] - '0';
				int digit4 = supplement[3] - '0';
				int digit5 = supplement[4] - '0';
				int oddSum = (digit1 + digit3 + digit5) * 3;
				int evenSum = (digit2 + digit4) * 9;
				index = ((oddSum + evenSum) % 10);
			}

			return index;
		}

		private string GetSupplementSymbols()
		{
			// Emits the start key, then each digit plus its parity offset, with a separator
			// between digits. A two-digit supplement yields four keys and a five-digit one yields
			// ten.
			var builder = new System.Text.StringBuilder();
			builder.Append('ð');
			int parityIndex = GetSupplementParityIndex();
			byte[] parity = supplement.Length == 2 ? twoDigitSupplementParity[parityIndex] : fiveDigitSupplementParity[parityIndex];
			for (int i = 0; i < supplement.Length; i++)
			{
				int symbol = supplement[i] - '0';
				symbol += parity[i];
				builder.Append((char)symbol);
				if (i != supplement.Length - 1)
				{
					builder.Append('ñ');
				}
			}

			return builder.ToString();
		}

		private double GetSupplementWidth()
		{
			// Each supplement pattern's ComputeWidth(1) is scaled by xDimension, then the gap and
			// the right quiet zone are added. The result is zero without a supplement.
			double width = 0;
			if (supplement != null && supplement.Length > 0)
			{
				string symbols = GetSupplementSymbols();
				for (int i = 0; i < symbols.Length; i++)
				{
					OptionsEditor pattern = colorID[symbols[i]];
					width = width +
						pattern.ComputeWidth(1) * xDimension;
				}

				width = width + supplementGap * xDimension + RightQuietZone * xDimension;
			}

			return width;
		}

		/// <summary>
		/// Text positions that are not embedded are drawn by the base renderer, followed by the
		/// supplement. For embedded text, this method draws every symbol itself, shortening the
		/// data bars to make room for the digits, then draws the leading digit, the text groups, an
		/// optional separate check digit and the supplement.
		/// </summary>
		protected internal override void Render()
		{
			double moduleWidth = xDimension;
			double barHeight = yDimension;
			double height = GetActualHeight();
			double width = Width;
			double textWidth = 0;
			double textHeight = 0;
			string barcodeText = GetBarcodeText();
			textWidth = font.GetTextWidth(barcodeText);
			textHeight = font.Size;
			if (barcodeTextPosition != PdfBarcodeTextPosition.TopEmbedded && barcodeTextPosition != PdfBarcodeTextPosition.BottomEmbedded)
			{
				base.Render();
				RenderSupplement(height - (DetachFunction + CloseConfig) * moduleWidth, textHeight);
				return;
			}

			string symbols = GetBarcodeSymbols();

			double barcodeWidth = GetBarcodeWidth();
			// Nothing at all is drawn when the width comes out as zero, not even the background.
			if (barcodeWidth == 0)
			{
				return;
			}

			double top = managerInstance + DetachFunction * moduleWidth;
			if (backgroundColor != null)
			{
				optionsSet.FillRectangle(left, managerInstance, width, height, backgroundColor);
			}

			// From here on, height is the content height without the DetachFunction and
			// CloseConfig spacing. The text boxes and the supplement centring use this value.
			height = height - (DetachFunction + CloseConfig) * moduleWidth;
			double firstDigitWidth = font.GetTextWidth(GetFirstDigit());
			double checkDigitWidth = 0;
			if (separateCheckDigit)
			{
				char[] checkDigits = GetCheckSumSymbols();
				checkDigitWidth = font.GetTextWidth(new string(checkDigits));
			}

			// x is relative to left, because DrawSymbol adds left itself. Bars begin after the
			// left quiet zone and the printed leading digit.
			double x = firstDigitWidth + LeftQuietZone * moduleWidth;
			double symbolWidth = 0;
			double barShortening = 0;
			double barOffset = 0;
			for (int i = 0; i < symbols.Length; i++)
			{
				// The start guard, stop guard and, with splitData, the symbol at index Length/2
				// keep full height. For EAN-13 with guards there are 1 + 6 + 1 + 6 + 1 = 15 keys,
				// so index 7 is the middle guard; for EAN-8 there are 11 keys and index 5 is the
				// middle guard.
				if (i == 0 || i == symbols.Length - 1 || (splitData && i == symbols.Length / 2))
				{
					barShortening = 0;
				}
				else
				{
					barShortening = textHeight / 2;
				}

				// With text on top, guards move down half a font size and data bars a full font
				// size, so all bars share one bottom edge and the digits sit above the shorter
				// bars. With bottom text, barOffset stays 0 and the tops align instead.
				if (barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded)
				{
					barOffset = barShortening + textHeight / 2;
				}

				symbolWidth = DrawSymbol(symbols[i], x, top + barOffset, barHeight - barShortening, moduleWidth);
				x = x + symbolWidth;
			}

			// The leading digit goes left-aligned inside the space reserved before the bars, in
			// the lower or upper part of the content height.
			if (firstDigitWidth > 0)
			{
				var firstDigitAlign = barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;
				
				optionsSet.DrawBarcodeText
					(GetFirstDigit(), font, left + LeftQuietZone * moduleWidth, top + textHeight / 2, firstDigitWidth, height - textHeight, firstDigitWidth, PdfStringHorizontalAlign.Left, firstDigitAlign, textColor, null);
			}


			var textAlign = barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;

			// The start guard is three modules wide, so the first text group begins three modules
			// after the bars start.
			var guardSpace = 3 * moduleWidth;

			if (splitData)
			{
				// The groups skip the leading digit only when it was printed separately, which is
				// the case when its width is greater than zero.
				int firstDigitOffset = firstDigitWidth > 0 ? 1 : 0;
				double groupWidth = digitModuleCount * moduleWidth * groupEncodeCount;
				string firstGroup = barcodeText.Substring(firstDigitOffset, groupDisplayCount);
				textWidth = font.GetTextWidth(firstGroup);

				optionsSet.
					DrawBarcodeText(firstGroup, font, left + LeftQuietZone * moduleWidth + firstDigitWidth + guardSpace, top, groupWidth, height, textWidth, textAlign, textColor, null);

				// The second group is everything after the first group. With separateCheckDigit,
				// its last character is removed, because that character is drawn on its own below.
				string secondGroup = barcodeText.Substring(groupDisplayCount + firstDigitOffset);
				if (separateCheckDigit)
				{
					secondGroup = secondGroup.Substring(0, secondGroup.Length - 1);
				}

				textWidth = font.GetTextWidth(secondGroup);

				optionsSet.
				DrawBarcodeText(secondGroup, font, left + LeftQuietZone * moduleWidth + firstDigitWidth + guardSpace + groupWidth + guardSpace + moduleWidth, top, groupWidth, height, textWidth, textAlign, textColor, null);

			}
			else
			{
				// Without splitting, a single text box spans seven modules for each required
				// digit, plus the guard space.
				textWidth = digitModuleCount * moduleWidth * requiredLength[0] + guardSpace;
				string dataText = barcodeText;
				if (firstDigitWidth > 0)
				{
					dataText = dataText.Substring(1);
				}

				if (separateCheckDigit)
				{
					dataText = dataText.Substring(0, dataText.Length - 1);
				}

				optionsSet.
				DrawBarcodeText(dataText, font, left + LeftQuietZone * moduleWidth + firstDigitWidth + 1 + guardSpace, top, textWidth, height, textWidth, textAlign, textColor, null);


			}


			if (separateCheckDigit)
			{
				var checkDigitAlign = barcodeTextPosition == PdfBarcodeTextPosition.TopEmbedded ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;
				// The base width less both quiet zones is used as the bar area width, so the check
				// digit box starts right after the bars.
				double checkDigitOffset = base.GetActualWidth() - (LeftQuietZone + RightQuietZone) * moduleWidth;
				string checkDigitText = barcodeText.Substring(barcodeText.Length - 1);
				optionsSet.
				DrawBarcodeText(checkDigitText, font, left + LeftQuietZone * moduleWidth + firstDigitWidth + checkDigitOffset, top + textHeight / 2, checkDigitWidth, height - textHeight, checkDigitWidth, PdfStringHorizontalAlign.Right, checkDigitAlign, textColor, null);
			}

			// Passes the content height so the supplement can be centred vertically against the
			// main bars.
			RenderSupplement(height, textHeight);
		}

		internal override double DrawSymbol(char symbol, double x, double y, double height, double moduleWidth)
		{
			// For the listed keys, delta = moduleWidth × barWidthAdjustment shrinks each bar, and
			// the sign of the change to the advance flips after every nonzero element. The changes
			// are 0 while barWidthAdjustment is 0.
			int direction = 1;
			double adjustment = 0;
			switch (symbol)
			{
				case '\x01':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;
				case '\x02':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;

				case '\x07':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;

				case '\x08':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;
				case '\x11':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;
				case '\x12':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;

				case '\x17':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;
				case '\x18':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;

				case '\x31':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;
				case '\x32':
					adjustment = -barWidthAdjustment;
					direction = 1;
					break;
				case '\x37':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;

				case '\x38':
					adjustment = barWidthAdjustment;
					direction = -1;
					break;
			}

			OptionsEditor pattern = colorID[symbol];
			double startX = x;
			x = left + x;
			// A null pattern draws nothing and returns 0.
			if (pattern != null)
			{
				double delta = moduleWidth * adjustment;
				for (int i = 0; i < pattern.ModuleWidths.Length; i++)
				{
					// Even indexes are bars and odd indexes are spaces. Bars no wider than
					// barWidthReduction are skipped, though x still advances past them.
					if (i % 2 == 0 && pattern.ModuleWidths[i] * moduleWidth - barWidthReduction > 0)
					{
						optionsSet.FillRectangle(x + barWidthReduction / 2, y, pattern.ModuleWidths[i] * moduleWidth - barWidthReduction - delta, height, barColor);
					}

					// Zero-width entries neither advance x nor flip direction, so {0,3,2,1,1}
					// draws a 3-module space, a 2-module bar, a 1-module space and a 1-module bar.
					if (pattern.ModuleWidths[i] > 0)
					{
						x = x + pattern.ModuleWidths[i] * moduleWidth + (direction * delta);
						direction = -direction;
					}
				}
			}

			// Returns the width advanced, measured from the x that was passed in.
			return x - left - startX;
		}

		private void RenderSupplement(double barcodeHeight, double textHeight)
		{
			// Places the supplement against the right edge at Width minus its width without the
			// gap, centred vertically in barcodeHeight. When its text goes on top, the bars move
			// down one text height.
			if (supplement != null && supplement.Length > 0)
			{
				double moduleWidth = xDimension;
				double barHeight = supplementYDimension;
				double totalHeight = barHeight;
				if (supplementTextPosition != PdfBarcodeTextPosition.None)
				{
					totalHeight = totalHeight + textHeight;
				}

				// The gap is removed here because it lies to the left of the area the supplement
				// occupies.
				double supplementWidth = GetSupplementWidth() - supplementGap * moduleWidth;
				double x = Width - supplementWidth;
				double symbolWidth = 0;
				double top = managerInstance + DetachFunction * moduleWidth + (barcodeHeight - totalHeight) / 2;
				double barTop = top;
				if (supplementTextPosition == PdfBarcodeTextPosition.Top || supplementTextPosition == PdfBarcodeTextPosition.TopEmbedded)
				{
					barTop = barTop + textHeight;
				}

				string symbols = GetSupplementSymbols();
				for (int i = 0; i < symbols.Length; i++)
				{
					symbolWidth = DrawSymbol(symbols[i], x, barTop, barHeight, moduleWidth);
					x = x + symbolWidth;
				}

				if (supplementTextPosition != PdfBarcodeTextPosition.None)
				{
					var textAlign = supplementTextPosition == PdfBarcodeTextPosition.TopEmbedded || supplementTextPosition == PdfBarcodeTextPosition.Top ? PdfStringVerticalAlign.Top : PdfStringVerticalAlign.Bottom;
					double textWidth = font.GetTextWidth(supplement);
					// The supplement text box spans exactly the supplement's width and its full
					// height including text.
					optionsSet.DrawBarcodeText
										(supplement, font, left + Width - supplementWidth, top, supplementWidth, totalHeight, textWidth, textAlign, textColor, null);
				}
			}
		}
	}
}
