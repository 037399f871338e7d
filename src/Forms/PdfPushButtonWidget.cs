/*
 * Handles a PDF push-button widget whose state lives in its widget dictionary, reached through
 * AddPackage. The AP subdictionary holds the normal, rollover and down appearance streams. MK
 * holds the caption, icon and icon layout, H holds the highlight mode and Q holds the alignment.
 * The caption, icon, icon size, layout and alignment setters redraw the normal appearance through
 * BuildAppearance, which sizes it to the rectangle, swapping sides for quarter turns, sets the
 * rotation matrix and passes it to DrawButton. DrawButton draws background and border, clips to
 * the inner box, then places icon and caption by IconLayout and Align, and WriteCaption emits the
 * text object; LoadAppearance reads the same keys back into the cached fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents a push button.
	/// </summary>
	public class PdfPushButtonWidget : PdfFieldWidget
	{
		/// <summary>
		/// Initializes a new instance of the PdfPushButtonWidget type.
		/// </summary>
		public PdfPushButtonWidget()
		{
		}

		/// <summary>
		/// Wraps an existing widget dictionary; the cached appearances and icon stay null until
		/// LoadAppearance fills them from it.
		/// </summary>
		internal PdfPushButtonWidget(PdfCosDictionary dictionary)
			:
			base(dictionary)
		{
		}

		internal PdfPushButtonField PushButtonField
		{
			get
			{
				// Null when the owning field is not a push-button field.
				return Field as PdfPushButtonField;
			}
		}

		/// <summary>
		/// A non-null value puts its stream under /R in the AP dictionary, creating AP if absent;
		/// null clears /R and drops AP once it has no entries left. The normal appearance is not
		/// redrawn here.
		/// </summary>
		public PdfAnnotationAppearance RolloverAppearance
		{
			get
			{
				return rolloverAppearance;
			}
			set
			{
				if (rolloverAppearance != value)
				{
					rolloverAppearance = value;
					if (rolloverAppearance != null)
					{
						PdfCosDictionary APDictionary = AddPackage[PdfNames.AP] as PdfCosDictionary;
						if (APDictionary == null)
						{
							APDictionary = new PdfCosDictionary();
							AddPackage[PdfNames.AP] = APDictionary;
						}
						APDictionary[PdfNames.R] = rolloverAppearance.ContentStreamContainer;
					}
					else
					{
						PdfCosDictionary APDictionary = AddPackage[PdfNames.AP] as PdfCosDictionary;
						if (APDictionary != null)
						{
							APDictionary[PdfNames.R] = null;
							if (APDictionary.Count == 0)
								AddPackage[PdfNames.AP] = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as RolloverAppearance, but for the /D entry of AP; nothing is redrawn.
		/// </summary>
		public PdfAnnotationAppearance DownAppearance
		{
			get
			{
				return downAppearance;
			}
			set
			{
				if (downAppearance != value)
				{
					downAppearance = value;
					if (downAppearance != null)
					{
						PdfCosDictionary APDictionary = AddPackage[PdfNames.AP] as PdfCosDictionary;
						if (APDictionary == null)
						{
							APDictionary = new PdfCosDictionary();
							AddPackage[PdfNames.AP] = APDictionary;
						}
						APDictionary[PdfNames.D] = downAppearance.ContentStreamContainer;
					}
					else
					{
						PdfCosDictionary APDictionary = AddPackage[PdfNames.AP] as PdfCosDictionary;
						if (APDictionary != null)
						{
							APDictionary[PdfNames.D] = null;
							if (APDictionary.Count == 0)
								AddPackage[PdfNames.AP] = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// The getter maps /I, /O and /P, and any other or missing value, "/N" included, reads as
		/// None. The setter writes "/" plus the first letter of the enum name, so Outline becomes
		/// "/O" and None becomes "/N".
		/// </summary>
		public PdfPushButtonHighlightMode HighlightMode
		{
			get
			{
				PdfPushButtonHighlightMode highlightMode = PdfPushButtonHighlightMode.None;

				string mode = AddPackage.GetKeyValueAsString(PdfNames.H, "");
				switch (mode)
				{
					case "/I":
						highlightMode = PdfPushButtonHighlightMode.Invert;
						break;

					case "/O":
						highlightMode = PdfPushButtonHighlightMode.Outline;
						break;

					case "/P":
						highlightMode = PdfPushButtonHighlightMode.Push;
						break;
				}

				return highlightMode;
			}
			set
			{
				AddPackage[PdfNames.H] = new PdfCosName("/" + value.ToString().Substring(0, 1));
			}
		}

		/// <summary>
		/// The caption is kept as /CA in MK; an empty or null value clears /CA and drops MK when it
		/// empties. The setter redraws the appearance every time, even when the text is unchanged.
		/// </summary>
		public string Caption
		{
			get
			{
				string caption = "";

				PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
				if (MKDictionary != null)
				{
					caption = MKDictionary.GetKeyValueAsString(PdfNames.CA, "");
				}

				return caption;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
					if (MKDictionary == null)
					{
						MKDictionary = new PdfCosDictionary();
						AddPackage[PdfNames.MK] = MKDictionary;
					}

					MKDictionary[PdfNames.CA] = new PdfCosString(value);
				}
				else
				{
					PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
					if (MKDictionary != null)
					{
						MKDictionary[PdfNames.CA] = null;
						if (MKDictionary.Count == 0)
							AddPackage[PdfNames.MK] = null;
					}
				}

				BuildAppearance();
			}
		}

		public PdfFormXObject Icon
		{
			get
			{
				return icon;
			}
			// With a new icon, the drawing size is taken from the icon only when no size is set or
			// it is 0 by 0. For example, an IconSize of 20 by 20 set earlier keeps a 64 by 64 icon
			// drawn at 20 by 20.
			set
			{
				if (icon != value)
				{
					icon = value;
					if (icon != null)
					{
						if (iconSize == null || (iconSize.Height == 0d && iconSize.Width == 0d))
						{
							iconSize = new PdfSize(icon.Width, icon.Height);
						}
						PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
						if (MKDictionary == null)
						{
							MKDictionary = new PdfCosDictionary();
							AddPackage[PdfNames.MK] = MKDictionary;
						}
						MKDictionary[PdfNames.I] = value.ContentStreamContainer;
					}
					else
					{
						PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
						if (MKDictionary != null)
						{
							MKDictionary[PdfNames.I] = null;
							if (MKDictionary.Count == 0)
								AddPackage[PdfNames.MK] = null;
						}
					}

					BuildAppearance();
				}
			}
		}

		public PdfSize IconSize
		{
			get
			{
				return iconSize;
			}
			set
			{
				if (iconSize != value)
				{
					iconSize = value;
					BuildAppearance();
				}
			}
		}

		/// <summary>
		/// TP in MK holds the layout as an integer; with no MK the result is NoIcon, and a missing
		/// TP reads as 0 cast to the enum. The setter creates MK if needed and redraws only when
		/// the value differs from the getter.
		/// </summary>
		public PdfPushButtonIconLayout IconLayout
		{
			get
			{
				PdfPushButtonIconLayout iconLayout = PdfPushButtonIconLayout.NoIcon;

				PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
				if (MKDictionary != null)
				{
					iconLayout = (PdfPushButtonIconLayout)MKDictionary.GetIntegerOrDefault(PdfNames.TP, 0);
				}

				return iconLayout;
			}
			set
			{
				if (IconLayout != value)
				{
					PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
					if (MKDictionary == null)
					{
						MKDictionary = new PdfCosDictionary();
						AddPackage[PdfNames.MK] = MKDictionary;
					}
					MKDictionary[PdfNames.TP] = new PdfCosNumber((int)value);

					BuildAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the horizontal align.
		/// </summary>
		public PdfStringHorizontalAlign Align
		{
			get
			{
				// A missing Q entry reads as 1, cast to the alignment enum.
				return (PdfStringHorizontalAlign)AddPackage.GetIntegerOrDefault(PdfNames.Q, 1);
			}
			set
			{
				if (value != Align)
				{
					AddPackage[PdfNames.Q] = new PdfCosNumber((int)value);
					BuildAppearance();
				}
			}
		}

		#region private

		/// <summary>
		/// Cached wrappers mirroring the AP /R, AP /D and MK /I entries; iconSize is the drawing
		/// size used by DrawButton.
		/// </summary>
		private PdfAnnotationAppearance rolloverAppearance = null;
		private PdfAnnotationAppearance downAppearance = null;
		private PdfFormXObject icon = null;
		private PdfSize iconSize = null;

		internal override void LoadAppearance()
		{
			base.LoadAppearance();

			// Only stream entries are wrapped; a missing or non-stream /N, /R or /D leaves the
			// matching cache unchanged.
			PdfCosDictionary APDictionary = AddPackage[PdfNames.AP] as PdfCosDictionary;
			if (APDictionary != null)
			{
				PdfCosStream normalAP = APDictionary[PdfNames.N] as PdfCosStream;
				if (normalAP != null)
				{
					appearance = new PdfAnnotationAppearance(normalAP);
				}

				PdfCosStream rolloverAP = APDictionary[PdfNames.R] as PdfCosStream;
				if (rolloverAP != null)
				{
					rolloverAppearance = new PdfAnnotationAppearance(rolloverAP);
				}

				PdfCosStream downAP = APDictionary[PdfNames.D] as PdfCosStream;
				if (downAP != null)
				{
					downAppearance = new PdfAnnotationAppearance(downAP);
				}
			}

			PdfCosDictionary MKDictionary = AddPackage[PdfNames.MK] as PdfCosDictionary;
			if (MKDictionary != null)
			{
				PdfCosStream icon = MKDictionary[PdfNames.I] as PdfCosStream;
				if (icon != null)
				{
					this.icon = new PdfFormXObject(icon);
					// As the Icon setter does, the size is taken from the icon, so a redraw keeps it.
					this.iconSize = new PdfSize(this.icon.Width, this.icon.Height);
				}
			}
		}

		internal override void BuildAppearance()
		{
			// A widget with an empty rectangle gets no appearance; property setters then change
			// only the dictionary.
			if (Rectangle.IsEmpty) return;

			PdfStandardRectangle controlRectangle = Rectangle;

			int rotation = Rotation;
			double controlWidth = controlRectangle.Width;
			double controlHeight = controlRectangle.Height;

			// A quarter-turn rotation swaps the sides, so a 100 by 20 rectangle at 90 degrees gets
			// a 20 by 100 appearance drawn unrotated.
			if (rotation == 90 || rotation == 270 || rotation == -90 || rotation == -270)
			{
				double tmp = controlWidth;
				controlWidth = controlHeight;
				controlHeight = tmp;
			}

			NormalAppearance = new PdfAnnotationAppearance(controlWidth, controlHeight);
			NormalAppearance.Graphics.ClearContent();

			PdfCosArray matrix = GetRotationMatrix();
			// The rotation matrix is stored as the stream's /Matrix, so viewers turn the unrotated
			// drawing to fit the rotated rectangle.
			appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

			// Only the normal /N appearance is regenerated; rollover and down appearances are left
			// as set.
			DrawButton(appearance, PdfNames.N);
		}

		/// <summary>
		/// Draws background, border, icon and caption into the given appearance and closes its
		/// graphics. When the font size is 0, it is set to 10 while drawing and reset afterwards.
		/// </summary>
		private void DrawButton(PdfAnnotationAppearance destination, string context)
		{
			double appearanceWidth = destination.Width;
			double appearanceHeight = destination.Height;

			this.DrawBackground(destination);

			// The four border widths are used below as left, bottom, right and top.
			double[] borders = DrawBorder(destination, false);

			// The clip path is the box inside the borders, so an icon or caption overflowing it is
			// cut at the border edge.
			PaneAttribute.ExtractProcess(destination.Graphics.ContentStream.InternalStream, borders[0], borders[1], appearanceWidth - borders[0] - borders[2], appearanceHeight - borders[1] - borders[3], 0d);
			PaneAttribute.ClipNonZero(destination.Graphics.ContentStream.InternalStream);

			string caption = this.Caption;
			// Without a font or caption no text is written: the icon, if any, is centred in the box
			// and the graphics are closed.
			if (Font == null || string.IsNullOrEmpty(caption))
			{
				if (icon != null && iconSize != null && iconSize.Width > 0 && iconSize.Height > 0)
				{
					destination.Graphics.DrawFormXObject(icon, (destination.Width - iconSize.Width) / 2d, (destination.Height - iconSize.Height) / 2d, iconSize.Width, iconSize.Height);
				}
				destination.Graphics.CompressAndClose();
				return;
			}

			Dictionary<string, object> formatInformation = null;
			if (Field.Form != null)
			{
				formatInformation = Field.Form.Resources;
			}

			// A substitute font may be returned for characters the field font cannot show; only a
			// different font object has its subset updated with the caption's characters.
			PdfFont font = MenuProvider.GetSubstituteFont(Font, caption, formatInformation);

			if (!object.ReferenceEquals(font, this.Font))
			{
				font.UpdateTextSubset(caption);
			}

			PdfCosDictionary resources = destination.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
			if (resources == null)
			{
				resources = new PdfCosDictionary();
				destination.ContentStreamContainer[PdfNames.Resources] = resources;
			}

			PdfCosDictionary fonts = resources[PdfNames.Font] as PdfCosDictionary;
			if (fonts == null)
			{
				fonts = new PdfCosDictionary();
				resources[PdfNames.Font] = fonts;
			}

			// Registers the font dictionary under its resource name so the font command in the
			// content can refer to it.
			fonts[font.ProcessDomain] = font.FontDictionary;

			PdfCosArray procSet = new PdfCosArray();
			procSet.Add(PdfNames.PDF);
			procSet.Add(PdfNames.Text);
			procSet.Add(PdfNames.ImageC);
			procSet.Add(PdfNames.ImageB);
			procSet.Add(PdfNames.ImageI);

			resources[PdfNames.ProcSet] = procSet;

			TreeNodeSerializer.WriteString(destination.Graphics.ContentStream.InternalStream, "q\n");

			string content = BuildDefaultAppearance(font, this.TextColor);
			// A font size of 0 marks auto size; 10 is used for drawing and the default appearance
			// string is rebuilt with it.
			bool autoSize = font.Size == 0;
			if (font.Size == 0)
			{
				font.Size = 10;
				content = BuildDefaultAppearance(font, TextColor);
			}

			// draw text

			double y = (appearanceHeight - Font.CapHeight) / 2d;
			// The baseline centres the cap height, so a box 20 high with cap height 7 gives y =
			// 6.5; a cap height taller than the box would give a negative value, which is clamped
			// to 1.
			if (y < 0) y = 1;

			// This centred estimate inside the borders stays only when Align is none of the cases
			// handled below.
			double x = (appearanceWidth - (borders[0] + 2d) - (borders[1] + 2d) - Font.GetTextWidth(caption)) / 2d;

			switch (this.Align)
			{
				case PdfStringHorizontalAlign.Left:
				case PdfStringHorizontalAlign.Justified:
					// Left and Justified start at twice the left border but at least 2, so a
					// border of 1 gives 2 and a border of 3 gives 6.
					x = Math.Max((borders[0] * 2d), 2d);
					break;

				case PdfStringHorizontalAlign.Center:
					// Centred over the full width: a width of 100 and text 40 wide give x = 30.
					x = (appearanceWidth - Font.GetTextWidth(caption)) / 2d;
					break;

				case PdfStringHorizontalAlign.Right:
					// Right aligned: a width of 100, right border 1 and text 40 wide give x = 100
					// - 3 - 40 = 57.
					x = appearanceWidth - (borders[2] + 2d) - Font.GetTextWidth(caption);
					break;
			}

			// The icon is placed only when it has a positive size; otherwise the caption is drawn
			// alone with the x and y from above.
			if (icon != null && iconSize != null && iconSize.Width > 0 && iconSize.Height > 0)
			{
				switch (IconLayout)
				{
					case PdfPushButtonIconLayout.IconTop:
						// The icon and the cap height are centred together: a height of 60, cap
						// height 7 and icon 30 give iconTopY = 11.5 and a text y of 11.5 + 30 + 7
						// + 1 = 49.5.
						double iconTopY = (appearanceHeight - Font.CapHeight - iconSize.Height) / 2d;
						destination.Graphics.DrawFormXObject(icon, (destination.Width - iconSize.Width) / 2d, iconTopY, iconSize.Width, iconSize.Height);

						y = iconTopY + iconSize.Height + Font.CapHeight + 1d;
						break;

					case PdfPushButtonIconLayout.IconBottom:
						// With the same numbers, the icon starts at 11.5 + 7 + 1 = 19.5 and the
						// text y becomes 12.5.
						double iconBottomY = (appearanceHeight - Font.CapHeight - iconSize.Height) / 2d + Font.CapHeight + 1d;
						destination.Graphics.DrawFormXObject(icon, (destination.Width - iconSize.Width) / 2d, iconBottomY, iconSize.Width, iconSize.Height);

						y = iconBottomY - Font.CapHeight;
						break;

					case PdfPushButtonIconLayout.IconLeft:
					
						// The icon is vertically centred. For Left, with x = 2 and an icon 16
						// wide, the icon sits at 2 and the text moves to 19; for Right, the icon
						// is drawn just before the text and x is kept.
						double iconY = (appearanceHeight - iconSize.Height) / 2d;
						switch (this.Align)
						{
							case PdfStringHorizontalAlign.Left:
							case PdfStringHorizontalAlign.Justified:		
								destination.Graphics.DrawFormXObject(icon, x, iconY, iconSize.Width, iconSize.Height);
								x = x + iconSize.Width + 1d;
								break;

							case PdfStringHorizontalAlign.Center:
								destination.Graphics.DrawFormXObject(icon, x - iconSize.Width / 2d, iconY, iconSize.Width, iconSize.Height);
								x = x + iconSize.Width / 2d + 1d;
								break;

							case PdfStringHorizontalAlign.Right:
								destination.Graphics.DrawFormXObject(icon, x - iconSize.Width - 1d, iconY, iconSize.Width, iconSize.Height);
								break;
						}
						break;

					case PdfPushButtonIconLayout.IconRight:
						// The icon follows the text end plus 1. Center moves the text left by half
						// the icon width and Right by the full width, so the pair keeps its
						// alignment.
						iconY = (appearanceHeight - iconSize.Height) / 2d;
						switch (this.Align)
						{
							case PdfStringHorizontalAlign.Left:
							case PdfStringHorizontalAlign.Justified:
								destination.Graphics.DrawFormXObject(icon, x + Font.GetTextWidth(caption) + 1d, iconY, iconSize.Width, iconSize.Height);
								break;

							case PdfStringHorizontalAlign.Center:
								x -= iconSize.Width / 2d;
								destination.Graphics.DrawFormXObject(icon, x + Font.GetTextWidth(caption) + 1d, iconY, iconSize.Width, iconSize.Height);
								break;

							case PdfStringHorizontalAlign.Right:
								x -= iconSize.Width;
								destination.Graphics.DrawFormXObject(icon, x + Font.GetTextWidth(caption) + 1d, iconY, iconSize.Width, iconSize.Height);
								break;
						}
						break;

					case PdfPushButtonIconLayout.IconOnly:
					case PdfPushButtonIconLayout.IconOverlay:
						// The icon is centred in the box for both layouts; the caption is still
						// written over it unless the layout is IconOnly.
						destination.Graphics.DrawFormXObject(icon, (destination.Width - iconSize.Width) / 2d, (destination.Height - iconSize.Height) / 2d, iconSize.Width, iconSize.Height);
						break;
				}
			}

			if (IconLayout != PdfPushButtonIconLayout.IconOnly)
			{
				WriteCaption(destination.Graphics.ContentStream.InternalStream, content, x, y, font.EncodeStringOperand(caption));
				// This Q closes the q written before the icon and the caption.
				TreeNodeSerializer.WriteString(destination.Graphics.ContentStream.InternalStream, "Q");
			}
			destination.Graphics.CompressAndClose();
			// The auto size is restored after drawing, as the text and combo boxes do, so other
			// fields sharing the font still size their text to fit.
			if (autoSize)
			{
				font.Size = 0;
			}
		}

		/// <summary>
		/// Writes the caption as one text object: the font and colour command, the move to the
		/// baseline start (x, y) and the encoded string with its delimiters, between BT and ET.
		/// </summary>
		internal static void WriteCaption(Stream stream, string fontCommand, double x, double y, byte[] encodedCaption)
		{
			TreeNodeSerializer.WriteString(stream, "BT " + fontCommand + "\n");
			// Writes the x and y operands that the Td operator consumes.
			TreeNodeSerializer.WriteNumbers(stream, x, y);
			TreeNodeSerializer.WriteString(stream, "Td ");
			stream.Write(encodedCaption, 0, encodedCaption.Length);
			TreeNodeSerializer.WriteString(stream, " Tj ET\n");
		}

		#endregion private
	}
}
