/*
 * Wraps a PDF extended graphics state dictionary and exposes its overprint, blend mode and alpha
 * entries as typed properties. Every property reads from and writes to one backing dictionary
 * container, so a change made through any property, or by replacing the container, is seen by all
 * the others. Getters fall back to defaults when an entry is absent, and setters write PDF
 * boolean, number or name objects.
 */
using System;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	public class PdfExtendedGraphicState
	{
		/// <summary>
		/// Backing store for every property, and replaceable through DictionaryContainer.
		/// </summary>
		private PdfCosDictionaryContainer optionsSet;

		/// <summary>
		/// Starts from an empty dictionary and sets its Type entry to ExtGState, unlike the
		/// internal constructor, which wraps an existing dictionary without touching its entries.
		/// </summary>
		public PdfExtendedGraphicState()
			: this(new PdfCosDictionaryContainer())
		{
			this.optionsSet[PdfNames.Type] = PdfNames.ExtGState;
		}

		internal PdfExtendedGraphicState(PdfCosDictionaryContainer optionsSet)
		{
			this.optionsSet = optionsSet;
		}

		internal PdfCosDictionaryContainer DictionaryContainer
		{
			get { return this.optionsSet; }
			set { this.optionsSet = value; }
		}

		public PdfCosDictionary CosDictionary
		{
			get { return this.optionsSet; }
		}

		public bool StrokeOverprint
		{
			get { return this.optionsSet.GetBooleanOrDefault(XmlFileSite.SaveToolbox(340), false); }
			set { this.optionsSet[PdfNames.OP] = new PdfCosBoolean(value); }
		}

		public bool FillOverprint
		{
			get { return this.optionsSet.GetBooleanOrDefault(XmlFileSite.SaveToolbox(181284), false); }
			set { this.optionsSet[PdfNames.op] = new PdfCosBoolean(value); }
		}

		/// <summary>
		/// An absent entry reads as 0, and the setter stores any integer without a range check.
		/// </summary>
		public int OverprintMode
		{
			get { return this.optionsSet.GetIntegerOrDefault(XmlFileSite.SaveToolbox(181291), 0); }
			set { this.optionsSet[PdfNames.OPM] = new PdfCosNumber(value); }
		}

		public PdfBlendMode BlendMode
		{
			get
			{
				PdfBlendMode result = PdfBlendMode.None;
				// A missing entry yields the default string, which goes through the same
				// comparisons as any stored value; a string that matches none of the branches
				// leaves the result at None.
				string blendMode = this.optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(177090), XmlFileSite.SaveToolbox(488));
				if (blendMode == XmlFileSite.SaveToolbox(35653))
				{
					result = PdfBlendMode.Normal;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(180852))
				{
					result = PdfBlendMode.Multiply;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(1032))
				{
					result = PdfBlendMode.Screen;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275485))
				{
					result = PdfBlendMode.Overlay;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275502))
				{
					result = PdfBlendMode.Darken;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275517))
				{
					result = PdfBlendMode.Lighten;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275534))
				{
					result = PdfBlendMode.ColorBurn;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275555))
				{
					result = PdfBlendMode.ColorDodge;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275578))
				{
					result = PdfBlendMode.HardLight;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275599))
				{
					result = PdfBlendMode.SoftLight;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275620))
				{
					result = PdfBlendMode.Difference;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275643))
				{
					result = PdfBlendMode.Exclusion;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275664))
				{
					result = PdfBlendMode.Hue;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(182896))
				{
					result = PdfBlendMode.Saturation;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275673))
				{
					result = PdfBlendMode.Color;
				}
				else if (blendMode == XmlFileSite.SaveToolbox(275686))
				{
					result = PdfBlendMode.Luminosity;
				}
				return result;
			}
			set
			{
				// None assigns null to the entry instead of writing a name; every other mode is
				// written as a name built from a fixed prefix plus the enum member's identifier.
				if (value == PdfBlendMode.None)
				{
					this.optionsSet[PdfNames.BM] = null;
				}
				else
				{
					this.optionsSet[PdfNames.BM] = new PdfCosName(XmlFileSite.SaveToolbox(330) + value.ToString());
				}
			}
		}

		public double StrokeAlpha
		{
			get { return this.optionsSet.GetNumberOrDefault(XmlFileSite.SaveToolbox(2916), 1.0); }
			set
			{
				// -1 acts as a sentinel that assigns null to the entry; any other value is clamped
				// to 0..1, so 1.5 stores 1 and -0.2 stores 0. An absent entry reads back as 1.0.
				if (value == -1)
				{
					this.optionsSet[PdfNames.CA] = null;
				}
				else
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value > 1)
					{
						value = 1;
					}
					this.optionsSet[PdfNames.CA] = new PdfCosNumber(value);
				}
			}
		}

		public double FillAlpha
		{
			get { return this.optionsSet.GetNumberOrDefault(XmlFileSite.SaveToolbox(177196), 1.0); }
			set
			{
				// Same sentinel and clamping rules as StrokeAlpha, applied to the fill alpha
				// entry.
				if (value == -1)
				{
					this.optionsSet[PdfNames.ca] = null;
				}
				else
				{
					if (value < 0)
					{
						value = 0;
					}
					if (value > 1)
					{
						value = 1;
					}
					this.optionsSet[PdfNames.ca] = new PdfCosNumber(value);
				}
			}
		}
	}
}
