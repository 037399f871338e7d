/*
 * Builds the normal appearance stream of a text-box widget. The appearance is sized to the widget
 * rectangle, with width and height swapped for quarter-turn rotations. It paints the background
 * and border, clips to the area inside the border, may draw comb separators, and then writes the
 * field text as text operators. The font is registered both in the widget's DR dictionary and in
 * the appearance's own resources, and the font actually used may be a substitute chosen for the
 * text. A font size of 0 means auto-size. Changing Align rebuilds the appearance.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents PdfTextBoxWidget which holds common data for all text boxes.
	/// </summary>
	public class PdfTextBoxWidget : PdfFieldWidget
	{
		/// <summary>
		/// Initializes new instance of PdfTextBoxWidget class.
		/// </summary>
		public PdfTextBoxWidget()
			: base()
		{
		}

		internal PdfTextBoxWidget(PdfCosDictionary widgetDictionary)
			: base(widgetDictionary)
		{
		}

		/// <summary>
		/// Null when the owning field is not a PdfTextBoxField.
		/// </summary>
		internal PdfTextBoxField TextBoxField
		{
			get
			{
				return Field as PdfTextBoxField;
			}
		}

		/// <summary>
		/// Sets or gets horizontal align of text.
		/// </summary>
		public PdfStringHorizontalAlign Align
		{
			get
			{
				// Reads the stored integer alignment, using 0 when the entry is absent, and casts
				// it to the enum.
				return (PdfStringHorizontalAlign)AddPackage.GetIntegerOrDefault(XmlFileSite.SaveToolbox(182087), 0);
			}

			set
			{
				// The entry is written and the appearance rebuilt only on a real change, so
				// assigning the current value does nothing.
				if (value != Align)
				{
					AddPackage[PdfNames.Q] = new PdfCosNumber((int)value);
					BuildAppearance();
				}
			}
		}

		/// <summary>
		/// Rebuilds the normal appearance stream from the current field state. Returns early when
		/// the rectangle reports IsEmpty, and stops after the border and comb lines when no
		/// font is set.
		/// </summary>
		internal override void BuildAppearance()
		{
			// With an empty rectangle nothing is built and any existing appearance stays as it is.
			if (Rectangle.IsEmpty)
			{
				return;
			}

			PdfStandardRectangle rect = Rectangle;

			int rotation = Rotation;

			double width = rect.Width;
			double height = rect.Height;

			// For quarter turns the form box uses rotated axes: a 100x20 rectangle at 90 degrees
			// gives a 20x100 appearance, and the matrix set below turns it back onto the page.
			switch (rotation)
			{
				case 90:
				case 270:
				case -90:
				case -270:
					{
						double temp = width;
						width = height;
						height = temp;
						break;
					}
			}

			NormalAppearance = new PdfAnnotationAppearance(width, height);
			NormalAppearance.Graphics.ClearContent();

			PdfCosArray matrix = GetRotationMatrix();
			appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

			DrawBackground(appearance);

			// The returned insets are used as left, bottom, right and top, in that order.
			double[] borderInsets = DrawBorder(appearance, false);

			// Clips to the box inside the border: with width 100 and insets of 1 on all sides, the
			// box is 1,1,98,height-2.
			PaneAttribute.ExtractProcess(appearance.Graphics.ContentStream.InternalStream, borderInsets[0], borderInsets[1],
				width - borderInsets[0] - borderInsets[2], height - borderInsets[1] - borderInsets[3], 0);
			PaneAttribute.ClipNonZero(appearance.Graphics.ContentStream.InternalStream);

			double combCellWidth = 0;

			if (TextBoxField.Comb)
			{
				// The width is split evenly, so 100 wide with MaxLength 5 gives cells of 20.
				combCellWidth = width / TextBoxField.MaxLength;

				// Separators are drawn only when this field entry exists and the left inset is
				// positive; MaxLength 5 draws 4 lines, at x = 20, 40, 60 and 80.
				if (TextBoxField.FieldDictionary[XmlFileSite.SaveToolbox(226620)] != null)
				{
					if (borderInsets[0] > 0)
					{
						PdfPen pen = new PdfPen(BorderColor, 1);

						for (int i = 1; i < TextBoxField.MaxLength; i++)
						{
							appearance.Graphics.DrawLine(pen, i * combCellWidth, 0, i * combCellWidth, height);
						}
					}
				}
			}

			// Without a font the stream ends after the background, border and comb lines.
			if (Font == null)
			{
				appearance.Graphics.CompressAndClose();
				return;
			}

			PdfCosDictionary dr = AddPackage[PdfNames.DR] as PdfCosDictionary;

			if (dr == null)
			{
				dr = new PdfCosDictionary();
				AddPackage[PdfNames.DR] = dr;
			}

			// The DR font dictionary is replaced on every rebuild, so it holds only the current
			// font.
			PdfCosDictionary fontRes = new PdfCosDictionary();
			dr[PdfNames.Font] = fontRes;
			fontRes[Font.ProcessDomain] = Font.FontDictionary;

			// DA records the chosen font, even when a substitute is used for drawing below.
			string da = BuildDefaultAppearance(Font, TextColor);

			AddPackage[PdfNames.DA] = new PdfCosString(da);

			string text = TextBoxField.Text ?? "";
			Dictionary<string, object> composition = Field.Form != null ? Field.Form.Resources : null;

			PdfFont localFont = MenuProvider.GetSubstituteFont(Font, text, composition);

			// A substitute font gets its subset extended with the text, so every character can be
			// encoded.
			if (localFont != Font)
			{
				localFont.UpdateTextSubset(text);
			}

			// The appearance's own resources reference the font actually drawn, which may differ
			// from the one in DR.
			PdfCosDictionary resources = appearance.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

			if (resources == null)
			{
				resources = new PdfCosDictionary();
				appearance.ContentStreamContainer[PdfNames.Resources] = resources;
			}

			PdfCosDictionary fonts = resources[PdfNames.Font] as PdfCosDictionary;

			if (fonts == null)
			{
				fonts = new PdfCosDictionary();
				resources[PdfNames.Font] = fonts;
			}

			fonts[localFont.ProcessDomain] = localFont.FontDictionary;

			PdfCosArray procSet = new PdfCosArray();
			procSet.Add(PdfNames.PDF);
			procSet.Add(PdfNames.Text);
			procSet.Add(PdfNames.ImageC);
			procSet.Add(PdfNames.ImageB);
			procSet.Add(PdfNames.ImageI);
			resources[PdfNames.ProcSet] = procSet;

			TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11630));

			string normalAP = BuildDefaultAppearance(localFont, TextColor);

			// Auto-size starts at 10 pt. A single line with text is scaled to fit width-4: at
			// width 104, a 50-unit text width gives a factor of 2, so 20 pt. The size never goes
			// below 4. If the bounding-box height reaches the field height, for example
			// 1200/1000*20 = 24 against 20, the size is scaled to 80% of the height: 20*16/24 =
			// 13.33. Multiline text stays at 10.
			bool adjustSize = Font.Size == 0;

			if (adjustSize)
			{
				localFont.Size = 10;

				if (!TextBoxField.Multiline)
				{
					if (text != "")
					{
						double textWidth = localFont.GetTextWidth(text);

						double newSize = (width - 4) / textWidth;
						localFont.Size = localFont.Size * newSize;
						if (localFont.Size < 4)
						{
							localFont.Size = 4;
						}

						double fontH = (localFont.Metrics.BoundingBox.URY - localFont.Metrics.BoundingBox.LLY) * localFont.Size / 1000;

						if (fontH >= height)
						{
							localFont.Size = localFont.Size * (0.8 * height) / fontH;
						}
					}
				}

				// DA operators are rebuilt so they carry the computed size.
				normalAP = BuildDefaultAppearance(localFont, TextColor);
			}

			TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, normalAP);
			TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(3233));

			// Whether the form has an XFA entry changes where the first multiline baseline sits.
			bool isXfaForm = Field.Form != null ? Field.Form.AcroFormDictionary[PdfNames.XFA] != null : false;

			List<string> lineStrings = null;

			double startY = 0;

			// Line-height factor: each following line moves down by the font size times 1.2.
			double fontSize = 1.2f;

			if (TextBoxField.Multiline)
			{
				PdfStringLayoutOptions layoutOptions = new PdfStringLayoutOptions();
				layoutOptions.Width = width - 4;
				lineStrings = ComponentTree.BreakIntoLines(text, localFont, layoutOptions);

				if (!isXfaForm)
				{
					// Height 50 at 10 pt gives a first baseline of 50-2-12 = 36.
					startY = height - 2 - localFont.Size * fontSize;
				}
				else
				{
					startY = height - 1 - localFont.CapHeight;
				}
			}
			else
			{
				lineStrings = new List<string>();
				lineStrings.Add(text);
				// The single line is centred on cap height: height 20 with cap height 7 gives 6.5.
				startY = (height - localFont.CapHeight) / 2;
			}

			if (startY < 0)
			{
				startY = 1;
			}

			// The first move is absolute from the origin, and later moves are relative, which is
			// why tdy becomes the negative line step.
			double tdy = startY;

			// Subtracting prevLineX keeps each x move relative to the previous line's start.
			double startX = borderInsets[0] * 2;
			double prevLineX = 0;

			if (!TextBoxField.Comb)
			{
				for (int i = 0; i < lineStrings.Count; i++)
				{
					switch (Align)
					{
						case PdfStringHorizontalAlign.Left:
						case PdfStringHorizontalAlign.Justified:
							{
								startX = Math.Max(borderInsets[0] * 2, 2);
								break;
							}

						case PdfStringHorizontalAlign.Center:
							{
								startX = (width - localFont.GetTextWidth(lineStrings[i])) / 2;
								break;
							}

						case PdfStringHorizontalAlign.Right:
							{
								startX = width - (borderInsets[2] + 2) - localFont.GetTextWidth(lineStrings[i]);
								break;
							}
					}

					TreeNodeSerializer.WriteNumbers(appearance.Graphics.ContentStream.InternalStream, new double[] { startX - prevLineX, tdy });
					TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11653));

					// Trailing CR and LF are stripped so line breaks are not drawn as glyphs.
					byte[] textData = localFont.EncodeStringOperand(lineStrings[i].TrimEnd(new char[] { '\r', '\n' }));
					appearance.Graphics.ContentStream.InternalStream.Write(textData, 0, textData.Length);

					TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11660));

					prevLineX = startX;
					tdy = -localFont.Size * fontSize;
				}
			}
			else
			{
				// Any alignment other than Right starts at cell 0. Right-aligned "abc" with
				// MaxLength 5 gives offset 2, so the text fills cells 2 to 4.
				int charOffset = 0;

				switch (Align)
				{
					case PdfStringHorizontalAlign.Left:
						{
							charOffset = 0;
							break;
						}

					case PdfStringHorizontalAlign.Right:
						{
							charOffset = TextBoxField.MaxLength - text.Length;
							break;
						}
				}

				double prevX = 0;

				for (int i = 0; i < text.Length; i++)
				{
					string charString = TextBoxField.Text.Substring(i, 1);

					double charWidth = localFont.GetTextWidth(charString);

					// Centres each character in its cell: offset 2, i 0, cell 20 and char width 8
					// give 40 + 6 = 46.
					double tjx = ((charOffset + i) * combCellWidth) + (combCellWidth - charWidth) / 2;

					double tx = tjx - prevX;

					TreeNodeSerializer.WriteNumbers(appearance.Graphics.ContentStream.InternalStream, new double[] { tx, tdy });
					TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11653));

					byte[] charData = localFont.EncodeStringOperand(text.Substring(i, 1));
					appearance.Graphics.ContentStream.InternalStream.Write(charData, 0, charData.Length);

					TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11660));

					prevX = tjx;
					// After the first character all moves stay on the same baseline.
					tdy = 0;
				}
			}

			if (adjustSize)
			{
				// When no substitute was used, the auto-sized value was written into Font itself,
				// so it is reset to 0 and the next rebuild auto-sizes again.
				if (Font == localFont)
				{
					Font.Size = 0;
				}
			}

			TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11669));

			appearance.Graphics.CompressAndClose();
		}
	}
}
