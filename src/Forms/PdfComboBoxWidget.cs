/*
 * Draws the normal appearance stream of a combo box widget, showing the field's selected item as
 * one line of text. BuildAppearance sizes the appearance to the widget rectangle, swapping width
 * and height for quarter-turn rotations, then draws background and border and limits drawing to
 * the area inside the border padding. When a font and a selection exist, it registers the font in
 * both the form's default resources and the stream's own resources before writing the text.
 * ComboBoxField gives the owning field, from which SelectedIndex and SelectedItem are read.
 */
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfComboBoxWidget : PdfFieldWidget
	{
		#region Constructors

		public PdfComboBoxWidget() : base()
		{
		}

		internal PdfComboBoxWidget(PdfCosDictionary dictionary) : base(dictionary)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Null when the widget has no field or its field is not a PdfComboBoxField.
		/// </summary>
		internal PdfComboBoxField ComboBoxField
		{
			get
			{
				return Field as PdfComboBoxField;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Regenerates the normal appearance. When Rectangle.IsEmpty is set, the method
		/// returns and nothing is drawn.
		/// </summary>
		internal override void BuildAppearance()
		{
			if (Rectangle.IsEmpty)
			{
				return;
			}

			PdfStandardRectangle bounds = Rectangle;
			int rotation = Rotation;
			double width = bounds.Width;
			double height = bounds.Height;

			// The appearance is built upright and turned by the matrix set below, so for 90 or 270
			// degrees either way a 100 by 20 rectangle gets a 20 by 100 appearance.
			if (rotation == 90 || rotation == 270 || rotation == -90 || rotation == -270)
			{
				double temp = width;
				width = height;
				height = temp;
			}

			NormalAppearance = new PdfAnnotationAppearance(width, height);

			NormalAppearance.Graphics.ClearContent();
			PdfCosArray matrix = GetRotationMatrix();
			appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

			DrawBackground(appearance);

			// padding holds the left, bottom, right and top insets returned by DrawBorder.
			double[] padding = DrawBorder(appearance, false);

			// Passes the box inside the insets: a 100 by 20 area with insets of 1 gives origin 1,1
			// and size 98 by 18; ClipNonZero then acts on the same stream.
			PaneAttribute.ExtractProcess(appearance.Graphics.ContentStream.InternalStream, padding[0], padding[1], width - padding[0] - padding[2], height - padding[1] - padding[3], 0);
			PaneAttribute.ClipNonZero(appearance.Graphics.ContentStream.InternalStream);

			// Only background and border are drawn when there is no font or no selected item,
			// which includes unlisted text typed into an editable combo box.
			if (Font != null && ComboBoxField.SelectedIndex != -1)
			{
				PdfCosDictionary defaultResources = AddPackage[PdfNames.DR] as PdfCosDictionary;

				if (defaultResources == null)
				{
					defaultResources = new PdfCosDictionary();
					AddPackage[PdfNames.DR] = defaultResources;
				}

				// The DR Font entry is replaced by a new dictionary holding only this font, keyed
				// by its ProcessDomain, and DA is rewritten to match.
				PdfCosDictionary fonts = new PdfCosDictionary();
				defaultResources[PdfNames.Font] = fonts;
				fonts[Font.ProcessDomain] = Font.FontDictionary;
				string defaultAppearance = BuildDefaultAppearance(Font, TextColor);
				AddPackage[PdfNames.DA] = new PdfCosString(defaultAppearance);

				// The stream's own resources get the same font entry, added beside any fonts
				// already listed there.
				PdfCosDictionary resources = appearance.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;

				if (resources == null)
				{
					resources = new PdfCosDictionary();
					appearance.ContentStreamContainer[PdfNames.Resources] = resources;
				}

				PdfCosDictionary resourceFonts = resources[PdfNames.Font] as PdfCosDictionary;

				if (resourceFonts == null)
				{
					resourceFonts = new PdfCosDictionary();
					resources[PdfNames.Font] = resourceFonts;
				}

				resourceFonts[Font.ProcessDomain] = Font.FontDictionary;

				PdfCosArray procSet = new PdfCosArray();
				procSet.Add(PdfNames.PDF);
				procSet.Add(PdfNames.Text);
				procSet.Add(PdfNames.ImageC);
				procSet.Add(PdfNames.ImageB);
				procSet.Add(PdfNames.ImageI);
				resources[PdfNames.ProcSet] = procSet;

				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11630));
				string fontAppearance = BuildDefaultAppearance(Font, TextColor);

				// A size of 0 stays in the stored DA, but the written text needs a concrete size,
				// so 10 is used for it and 0 is restored afterwards.
				if (Font.Size == 0)
				{
					Font.Size = 10;
					fontAppearance = BuildDefaultAppearance(Font, TextColor);
					Font.Size = 0;
				}

				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, fontAppearance);
				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(3233));

				// Centres the cap height: height 20 and CapHeight 7 give y = 6.5; a font taller
				// than the box gives a negative result, which is replaced by 1.
				double y = (height - Font.CapHeight) / 2;

				if (y < 0)
				{
					y = 1;
				}

				// Left offset is twice the left inset but at least 2: inset 1 gives 2, inset 3
				// gives 6.
				double x = System.Math.Max(padding[0] * 2, 2);
				TreeNodeSerializer.WriteNumbers(appearance.Graphics.ContentStream.InternalStream, new double[] { x, y });
				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11653));

				// The display Name of the selected item is encoded by the font and written as raw
				// bytes between the surrounding operators.
				byte[] textBytes = Font.EncodeStringOperand(ComboBoxField.SelectedItem.Name);
				appearance.Graphics.ContentStream.InternalStream.Write(textBytes, 0, textBytes.Length);

				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11660));
				TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, XmlFileSite.SaveToolbox(11669));
			}

			// Runs on every path past the empty-rectangle check, including when no text was drawn.
			appearance.Graphics.CompressAndClose();
		}

		#endregion
	}
}
