/*
 * Helpers for drawing strings: they classify a string's script, pick a text rendering mode from
 * the pen and brush, shift an anchor point for alignment, and split text into lines.
 * BreakIntoLines produces lines that FitLinesToHeight trims to the box height while reporting the
 * first baseline. AlignPosition applies its shift through ApplyRotatedOffset, so the offset
 * follows the text rotation.
 */
using System.Collections.Generic;
using System.Text;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal class ComponentTree
    {
        /// <summary>
        /// Returns 0 when every char is at most 255 (empty text included), 1 when any char is above
        /// 255, 2 for Hangul, 3 for CJK ideographs and 4 for kana. Hangul and kana end the scan,
        /// but 3 does not, so a later Hangul or kana char still wins. Example: two ideographs
        /// followed by kana return 4.
        /// </summary>
        internal static int ClassifyTextScript(string text)
        {
            int _encoding = 0; //	ANSI

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] > 255 && _encoding == 0)
                    _encoding = 1; //	Unicode
               

                if ((text[i] >= 0x1100 && text[i] <= 0x11FF) ||	//	Hangul Jamo
					(text[i] >= 0x3130 && text[i] <= 0x318F) ||	//	Hangul Compatibility Jamo
					(text[i] >= 0xAC00 && text[i] <= 0xD7A3))	//	Hangul Syllables
				{
					_encoding = 2; //	Korean
                    break;
				}
				
				if (text[i] >= 0x3400 && text[i] <= 0x9FFF) //	CJK Unified Ideographs (with Extension A)
					_encoding = 3; //	CJK


				if (text[i] >= 0x3040 && text[i] <= 0x30FF) //	Japanese (Hiragana + Katakana(Kana))
				{
					_encoding = 4;
					break;
                }
            }

			return _encoding;
		}

		internal static int GetTextRenderingMode(PdfPen pen, PdfBrush brush)
		{
			// The results match PDF text rendering modes: 0 fill, 1 stroke, 2 fill then stroke,
			// and 3 invisible, chosen when neither pen nor brush has a color.
			int _i = 3;

			if (pen != null && pen.Color != null && brush != null && brush.Color != null)
				_i = 2;
			else if (pen != null && pen.Color != null)
				_i = 1;
			else if (brush != null && brush.Color != null)
				_i = 0;

			return _i;
		}

		internal static void AlignPosition(string text, PdfFont font, PdfStringHorizontalAlign horizontalAlign, PdfStringVerticalAlign verticalAlign, ref double x, ref double y, double rotation)
		{
			double _width = font.GetTextWidth(text);
			AlignPosition(_width, font, horizontalAlign, verticalAlign, ref x, ref y, rotation);
		}

		/// <summary>
		/// Moves the anchor (x, y) by the offset implied by the alignment. Top shifts by
		/// CapHeight, Middle by half of it, and horizontal alignment shifts by 0, width/2 or
		/// width. The shift is rotated around the anchor.
		/// </summary>
		internal static void AlignPosition(double width, PdfFont font, PdfStringHorizontalAlign horizontalAlign, PdfStringVerticalAlign verticalAlign, ref double x, ref double y, double rotation)
		{
			double _x = 0;
			double _y = 0;

			if (verticalAlign == PdfStringVerticalAlign.Top)
				_y = font.CapHeight;

			if (verticalAlign == PdfStringVerticalAlign.Middle)
				_y = font.CapHeight / 2;

			if (verticalAlign == PdfStringVerticalAlign.Bottom)
				_y = 0;

			if (horizontalAlign == PdfStringHorizontalAlign.Left)
				_x = 0;

			if (horizontalAlign == PdfStringHorizontalAlign.Center)
				_x = width / 2;

			if (horizontalAlign == PdfStringHorizontalAlign.Right)
				_x = width;

			ApplyRotatedOffset(ref x, ref y, _x, _y, rotation);
		}

		/// <summary>
		/// Subtracts offsetX from x and adds offsetY to y, then hands the original anchor and the
		/// shifted point to PaneAttribute.RotatePoint, which writes back into x and y. Example:
		/// anchor (100,50) with Center alignment, width 80, Top alignment and CapHeight 7 gives the
		/// shifted point (60,57).
		/// </summary>
		internal static void ApplyRotatedOffset(ref double x, ref double y, double offsetX, double offsetY, double rotation)
		{
			double _x1 = x - offsetX;
			double _y1 = y + offsetY;
            PaneAttribute.RotatePoint(x, y, _x1, _y1, rotation, out x, out y);
		}

		internal static List<string> BreakIntoLines(string text, PdfFont font, PdfStringLayoutOptions layout)
		{
			List<string> _lines = new List<string>();
			int _fitLength = 0;

            StringBuilder _buffer = new StringBuilder(text);
            _buffer.Replace(XmlFileSite.SaveToolbox(267709), XmlFileSite.SaveToolbox(272909)); //	'\r' -> ' '
            string _inString = _buffer.ToString();

            while (true)
			{
				double _width = layout.Width;

				// Widens the width limit by 0.01. A zero result ends the loop, possibly with no
				// lines, and a negative result is used by its absolute value.
				_fitLength = font.GetFittedTextLength(_inString, _width + 0.01f, layout);

				if (_fitLength == 0)
					break;
				
				if (_fitLength < 0)
					_fitLength = -_fitLength;

				string _text = _inString.Substring(0, _fitLength);

				_lines.Add(_text);

				if (_fitLength == _inString.Length)
					break;
				else
					_inString = _inString.Substring(_fitLength);
			}

			return _lines;
		}

		/// <summary>
		/// Keeps the lines that fit layout.Height for the chosen vertical alignment and outputs the
		/// baseline of the first line. A height ≤0 means auto height, and every line is kept. The
		/// first step uses the font size. Steps after the second line use LineHeight plus the
		/// adjustment.
		/// </summary>
		internal static List<string> FitLinesToHeight(List<string> lines, PdfStringAppearanceOptions appearance, PdfStringLayoutOptions layout, out double firstLineY)
		{
			firstLineY = double.NaN;
			double _lineSpacing = appearance.Font.Size;
			bool _autoHeight = layout.Height <= 0.0;
			List<string> _lines = new List<string>();

			// Example with Size 10, LineHeight 12, no adjustment and Height 30: the first two
			// lines step 10 each for a total of 20, the third would need 32, so two lines are
			// kept.
			if (layout.VerticalAlign == PdfStringVerticalAlign.Top)
			{
				firstLineY = appearance.Font.CapHeight;

				double _curHeight = 0.0;

				for (int i = 0; i < lines.Count; i++)
				{
					if (_autoHeight)
						_lines.Add(lines[i]);
					else
					{
						if (_curHeight + _lineSpacing > layout.Height)
							i = lines.Count;
						else
						{
							_lines.Add(lines[i]);

							_curHeight += _lineSpacing;

							if (i > 0)
								_lineSpacing = appearance.Font.LineHeight + layout.LineSpacingAdjustment;
						}
					}
				}
			}

			if (layout.VerticalAlign == PdfStringVerticalAlign.Middle)
			{
				// The estimated block height uses the font size for every gap. Half the spare
				// height becomes the start offset, which is negative when the text is taller than
				// the box.
				double _height = appearance.Font.CapHeight + (lines.Count - 1) * (_lineSpacing + layout.LineSpacingAdjustment);
				double _curHeight = (layout.Height - _height) / 2;

				for (int i = 0; i < lines.Count; i++)
				{
					if (_autoHeight)
					{
						if (double.IsNaN(firstLineY))
							firstLineY = _curHeight + appearance.Font.CapHeight;

						_lines.Add(lines[i]);
					}
					else
					{
						if (_curHeight + _lineSpacing > appearance.Font.CapHeight)
						{
							if (double.IsNaN(firstLineY))
								firstLineY = _curHeight + appearance.Font.CapHeight;

							if (_curHeight + _lineSpacing > layout.Height)
							{
								// A first line that overflows is still kept when its cap height
								// fits.
								if (i == 0 && _curHeight + appearance.Font.CapHeight <= layout.Height)
									_lines.Add(lines[i]);

								i = lines.Count;
								continue;
							}
							else
								_lines.Add(lines[i]);
						}

						_curHeight += _lineSpacing;

						if (i > 0)
							_lineSpacing = appearance.Font.LineHeight + layout.LineSpacingAdjustment;
					}
				}
			}

			if (layout.VerticalAlign == PdfStringVerticalAlign.Bottom)
			{
				// Works upward from the last line, inserting each kept line at the front. In auto
				// height the spacing stays at the font size, because only the fixed-height branch
				// switches to LineHeight.
				double _curHeight = layout.Height;

				for (int i = lines.Count - 1; i >= 0; i--)
				{
					if (_autoHeight)
					{
						if (i == 0)
							firstLineY = _curHeight;

						_lines.Insert(0, lines[i]);

						_curHeight -= _lineSpacing;
					}
					else
					{
						if (_curHeight - appearance.Font.CapHeight > 0)
						{
							_lines.Insert(0, lines[i]);

							_curHeight -= _lineSpacing;

							if (i == 0)
								firstLineY = _curHeight + _lineSpacing;
						}
						else
						{
							// firstLineY becomes the baseline of the topmost kept line, or Height
							// plus the font size when no line was kept.
							firstLineY = _curHeight + _lineSpacing;
							i = -1;
							continue;
						}

						if (i > 0)
							_lineSpacing = appearance.Font.LineHeight + layout.LineSpacingAdjustment;
					}
				}
			}

			return _lines;
		}

        internal static int CountCharacter(string text, char value)
        {
            int _count = 0;

            if (text != null)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == value)
                        _count++;
                }
            }

            return _count;
        }
    }
}
