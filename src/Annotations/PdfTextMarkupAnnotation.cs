/*
 * Models a highlight, underline, strike-out or squiggly annotation. It reads its kind, rectangle
 * and color from the annotation dictionary and writes them back there. Setters for kind, rectangle
 * and color each rewrite the dictionary entry and then call BuildAppearance. BuildAppearance reads
 * those entries back through the getters and regenerates a Flate-compressed form XObject stored as
 * the normal appearance. An annotation loaded from an existing dictionary keeps its stored
 * appearance until one of these setters runs.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Text markup annotation whose appearance stream is rebuilt by BuildAppearance whenever subtype,
	/// rectangle or color changes, so the stored appearance always matches the current values.
	/// </summary>
	public class PdfTextMarkupAnnotation : PdfMarkupAnnotation
	{
		public PdfTextMarkupAnnotation()
		{
			AddPackage[PdfNames.Subtype] = PdfNames.Highlight;
			// A unit rectangle and a yellow RGB color are set before BuildAppearance, which reads both
			// to size and paint the appearance.
			AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			AddPackage[PdfNames.C] = new PdfCosArray(new double[] { 1, 1, 0 });
            annotationType = PdfAnnotationType.TextMarkup;
			BuildAppearance();
		}

		internal PdfTextMarkupAnnotation(PdfCosDictionary optionsSet) : base(optionsSet)
		{
			annotationType = PdfAnnotationType.TextMarkup;
		}

		public PdfTextMarkupAnnotationType TextMarkupType
		{
			get
			{
				// Highlight is the default, so a missing key or an unrecognised value reads as
				// Highlight.
				var item = PdfTextMarkupAnnotationType.Highlight;
				var txt = AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(471), string.Empty);
				if (txt == XmlFileSite.SaveToolbox(931))
				{
					item = PdfTextMarkupAnnotationType.Highlight;
				}
				else if (txt == XmlFileSite.SaveToolbox(994))
				{
					item = PdfTextMarkupAnnotationType.Squiggly;
				}
				else if (txt == XmlFileSite.SaveToolbox(973))
				{
					item = PdfTextMarkupAnnotationType.StrikeOut;
				}
				else if (txt == XmlFileSite.SaveToolbox(952))
				{
					item = PdfTextMarkupAnnotationType.Underline;
				}
				return item;
			}
			set
			{
				// Assigning the current kind is a no-op, so no appearance rebuild happens.
				// Otherwise the subtype name is built from a prefix string plus the enum member's
				// name.
				if (value != TextMarkupType)
				{
					AddPackage[PdfNames.Subtype] = new PdfCosName(XmlFileSite.SaveToolbox(330) + value.ToString());
					BuildAppearance();
				}
			}
		}

		internal override PdfStandardRectangle Rectangle
		{
			get {return base.Rectangle; }
			set
			{
				base.Rectangle = value;
				// QuadPoints lists the corners in the order upper-left, upper-right, lower-left,
				// lower-right. A rectangle 10,20 to 110,40 gives 10 40 110 40 10 20 110 20.
				AddPackage[PdfNames.QuadPoints] = new PdfCosArray(new double[] { value.LLX, value.URY, value.URX, value.URY, value.LLX, value.LLY, value.URX, value.LLY });

				BuildAppearance();
			}
		}

		public PdfColor TextMarkupColor
		{
			get 
			{
				PdfColor textMarkupColor = null;
				PdfCosArray colorArray = AddPackage[PdfNames.C] as PdfCosArray;
				if (colorArray != null)
				{
					double[] colors = colorArray.ListCommand();
					// The component count selects the color space. Any count other than 1, 3 or 4
					// yields null, as does a missing C entry.
					switch (colors.Length)
					{
						case 1:
							textMarkupColor = new PdfGrayColor(colors[0]);
							break;
						case 3:
							// RGB components in 0..1 are scaled to bytes with rounding: 0.5
							// becomes 0.5*255+0.5 = 128 after truncation.
							textMarkupColor = new PdfRgbColor((byte)(colors[0] * 255 + 0.5), (byte)(colors[1] * 255 + 0.5), (byte)(colors[2] * 255 + 0.5));
							break;
						case 4:
							textMarkupColor = new PdfCmykColor(colors[0], colors[1], colors[2], colors[3]);
							break;
					}
				}
				return textMarkupColor; 
			}
			set 
			{
				if (value != null)
				{
					// Only gray, RGB and CMYK colors are accepted; any other color space throws
					// ArgumentOutOfRangeException before anything is written.
					if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
					{
						throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(31941), XmlFileSite.SaveToolbox(31972));
					}

					double[] color = value.SplitCommand;
					AddPackage[PdfNames.C] = new PdfCosArray(color);
				}
				else
				{
					// A null color assigns null to C. The rebuilt appearance then holds only the
					// prefix data and draws no markup.
					AddPackage[PdfNames.C] = null;
				}

				BuildAppearance();
			}
		}

		internal override void BuildAppearance()
		{
			PdfCosStream appearanceStream = new PdfCosStream();
			appearanceStream[PdfNames.Type] = PdfNames.XObject;
			appearanceStream[PdfNames.Subtype] = PdfNames.Form;
			appearanceStream[PdfNames.FormType] = new PdfCosNumber(1);

			PdfCosArray procSetArray = new PdfCosArray();
			procSetArray.Add(PdfNames.PDF);

			PdfCosDictionary resourceDictinary = new PdfCosDictionary();
			resourceDictinary[PdfNames.ProcSet] = procSetArray;

			string appearanceData = string.Empty;

			// A highlight always gets a graphics state with Multiply blending and ignores Opacity.
			// Other kinds get one only when Opacity is in [0, 1), with CA and ca both set to that
			// value. At opacity 1 or above, no ExtGState is added and appearanceData stays empty.
			if (TextMarkupType == PdfTextMarkupAnnotationType.Highlight)
			{
				PdfCosDictionaryContainer extGStateDictionary = new PdfCosDictionaryContainer();
				extGStateDictionary[PdfNames.Type] = PdfNames.ExtGState;
				extGStateDictionary[PdfNames.BM] = PdfNames.Multiply;

				PdfCosDictionary extGStateDictionaryContainer = new PdfCosDictionary();
				extGStateDictionaryContainer[XmlFileSite.SaveToolbox(32057)] = extGStateDictionary;
				resourceDictinary[PdfNames.ExtGState] = extGStateDictionaryContainer;

				appearanceData = XmlFileSite.SaveToolbox(32094);
			}
			else if ((Opacity < 1) && (Opacity >= 0))
			{
				PdfCosDictionaryContainer extGStateDictionary = new PdfCosDictionaryContainer();
				extGStateDictionary[PdfNames.Type] = PdfNames.ExtGState;
				extGStateDictionary[PdfNames.CA] = new PdfCosNumber(Opacity);
				extGStateDictionary[PdfNames.ca] = new PdfCosNumber(Opacity);
				extGStateDictionary[PdfNames.BM] = PdfNames.Multiply;

				PdfCosDictionary extGStateDictionaryContainer = new PdfCosDictionary();
				extGStateDictionaryContainer[XmlFileSite.SaveToolbox(3165)] = extGStateDictionary;
				resourceDictinary[PdfNames.ExtGState] = extGStateDictionaryContainer;

				appearanceData = XmlFileSite.SaveToolbox(3182);
			}

			appearanceStream[PdfNames.Resources] = resourceDictinary;

			PdfStandardRectangle rect = Rectangle;
			double w = rect.Width;
			double h = rect.Height;
			int rotation = Rotation;
			// For quarter-turn rotations the box width and height are swapped. A 100 by 20
			// rectangle rotated 90 gets BBox 0 0 20 100, and the rotation matrix maps it back onto
			// the rectangle.
			if ((rotation == 90) || (rotation == -90) || (rotation == 270) || (rotation == -270))
			{
				w = rect.Height;
				h = rect.Width;
			}
			double[] b = new double[] { 0, 0, w, h };
			appearanceStream[PdfNames.BBox] = new PdfCosArray(b);
			double[] m = PaneAttribute.CreateRotationMatrix(b, rotation);
            appearanceStream[PdfNames.Matrix] = new PdfCosArray(m); 
			appearanceStream.InternalStream = new PdfBlockStream();
			// The graphics-state prefix chosen above is written before any drawing commands.
			TreeNodeSerializer.WriteString(appearanceStream.InternalStream, appearanceData);
			PdfColor textMarkupColor = TextMarkupColor;
			if (textMarkupColor != null)
			{
				// Color components are copied into the shared doubleBuffer, and the returned count
				// tells WriteColor how many to emit.
				int colorComponentCount = textMarkupColor.CopyComponents(doubleBuffer, 0);
				switch (TextMarkupType)
				{
					case PdfTextMarkupAnnotationType.Highlight:
						// Highlight passes false as WriteColor's last argument, while the other
						// three kinds pass true. The highlight then writes the full box size w, h.
						TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, colorComponentCount, false);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32141));
						TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, w, h);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32150));
						break;
					case PdfTextMarkupAnnotationType.Underline:
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32159));
						TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, colorComponentCount, true);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32168));
						TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, w);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32185));
						break;
					case PdfTextMarkupAnnotationType.StrikeOut:
						TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, colorComponentCount, true);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32200));
						// Strike-out coordinates sit at half the box height: with h = 20 and w =
						// 100 the numbers written are 10, then 100 10.
						TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, h / 2);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(12754));
						TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, w, h / 2);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32205));
						break;
					case PdfTextMarkupAnnotationType.Squiggly:
						TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, colorComponentCount, true);
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(32214));
						bool isUp = true;
						// Squiggly emits a zigzag in 2-unit steps while x stays below w,
						// alternating y between 2 and 0. For w = 7 the points are 2 2, 4 0, 6 2.
						// For w of 2 or less no points are written.
						double delta = 2;
						for (double x = delta; x < w; x += delta)
						{
							TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, x, isUp ? delta : 0);
							TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(12749));
							isUp = !isUp;
						}
						TreeNodeSerializer.WriteString(appearanceStream.InternalStream, XmlFileSite.SaveToolbox(3212));
						break;
				}
			}
			// Compression happens after all content is written, and the Filter entry is set to
			// match.
			appearanceStream.InternalStream = ClientList.CompressFlate(appearanceStream.InternalStream);
			appearanceStream[PdfNames.Filter] = PdfNames.FlateDecode;

			PdfCosDictionary container = new PdfCosDictionary();
			container[PdfNames.N] = appearanceStream;
			// A fresh appearance dictionary holding only N replaces any previous AP entry.
			AddPackage[PdfNames.AP] = container;
		}
	}
}
