using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents widget for PdfRadioButtonField.
	/// </summary>
	public class PdfRadioButtonWidget : PdfCheckWidget
	{

	#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfRadioButtonWidget"/> class.
		/// </summary>
		public PdfRadioButtonWidget()
		{
			AddPackage[PdfNames.Type] = PdfNames.Annot;
			AddPackage[PdfNames.Subtype] = PdfNames.Widget;
			AddPackage[PdfNames.H] = PdfNames.I;
			// The widget starts in the Off state, and the normal appearance dictionary below holds
			// only a Yes entry.
			AddPackage[PdfNames.AS] = PdfNames.Off;                       
			AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			AddPackage[PdfNames.F] = new PdfCosNumber(4);

			PdfCosDictionary optionsDictionary = new PdfCosDictionary();
			optionsDictionary[PdfNames.Yes] = PdfCosNull.Instance;

			PdfCosDictionary appearanceDictionary = new PdfCosDictionary();
			appearanceDictionary[PdfNames.N] = optionsDictionary;
			AddPackage[PdfNames.AP] = appearanceDictionary;
	
			this.Font = new PdfStandardFont(PdfStandardFontFace.ZapfDingbats, 1);
			this.TextColor = new PdfRgbColor(0, 0, 0);

			CheckedStateNormalAppearance = new PdfAnnotationAppearance(1, 1);
			UncheckedStateNormalAppearance = new PdfAnnotationAppearance(1, 1);
		}

		internal PdfRadioButtonWidget(PdfCosDictionary annotDictionary) : base(annotDictionary)
		{
		}
		
	#endregion

		internal override void DrawBackground(PdfAnnotationAppearance appearance)
		{
			PdfColor bgColor = this.BackgroundColor;
			// With no background colour, nothing is painted here.
			if (bgColor != null)
			{
				PdfBrush fillBrush = new PdfBrush(bgColor);
				if (this.CheckStyle == PdfCheckStyle.Circle)
				{
					appearance.Graphics.DrawEllipse(fillBrush, 0, 0, appearance.Width, appearance.Height);
				}
				else
				{
					appearance.Graphics.DrawRectangle(fillBrush, 0, 0, appearance.Width, appearance.Height);
				}
			}
			

		}

		internal override double[] DrawBorder(PdfAnnotationAppearance appearance, bool isChecked)
		{
			PdfColor borderColor = this.BorderColor;
			double borderWidth = this.BorderWidth;

			// A colour without a width gets a 1-point border, and a width without a colour gets
			// black. After these two steps a border is drawn exactly when borderColor is non-null.
			if (borderWidth == 0 && borderColor != null)
                borderWidth = 1;
			
			if (borderWidth != 0 && borderColor == null)
				borderColor = new PdfRgbColor(0, 0, 0);

			double top = 0;
			double right = 0;
			double bottom = 0;
			double left = 0;

			if (borderColor != null)
			{
				PdfPen borderPen = new PdfPen(borderColor, borderWidth);

				if (this.CheckStyle == PdfCheckStyle.Circle)
				{
					// The stroke is centred on its path, so moving it in by half the width keeps
					// it inside the box. For example, width 2 on a 20x20 appearance draws at 1,1
					// with size 18x18 and covers 0 to 20.
					appearance.Graphics.DrawEllipse(borderPen, borderWidth / 2, borderWidth / 2, appearance.Width - borderWidth, appearance.Height - borderWidth);
				}
				else
				{
					appearance.Graphics.DrawRectangle(borderPen, borderWidth / 2, borderWidth / 2, appearance.Width - borderWidth, appearance.Height - borderWidth);
				}

				top = borderWidth;
				right = borderWidth;
				bottom = borderWidth;
				left = borderWidth;
			}
			// Returns the insets in top, right, bottom, left order: all equal to the border width,
			// or all zero when no border is drawn.
			return new double[] { top, right, bottom, left };
		}



	
	
	}
}
