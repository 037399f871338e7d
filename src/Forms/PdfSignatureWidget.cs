/*
 * Draws the visible appearance of a signature field's widget from the field's signature data.
 * BuildAppearance does nothing until the field has a signature. Otherwise it sizes the appearance
 * to the widget rectangle, turned for quarter rotations, and writes up to four text lines into a
 * layer form. It then scales that layer and an empty background form through a 100x100 form into
 * the whole appearance.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents signature widget.
	/// </summary>
	public class PdfSignatureWidget : PdfFieldWidget
	{
	#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfSignatureWidget"/> class.
		/// </summary>
		public PdfSignatureWidget()
		{
		}

		internal PdfSignatureWidget(PdfCosDictionary annotDictionary) : base(annotDictionary)
		{
		}

	#endregion

		/// <summary>
		/// The as cast yields null when the owning field is not a PdfSignatureField.
		/// </summary>
		internal PdfSignatureField SignatureField
		{
			get { return this.Field as PdfSignatureField; }
		}

		internal override void BuildAppearance()
		{
			if (this.SignatureField.Signature == null)
			{
				 return;
			}
            
			
			PdfStandardRectangle rct = this.Rectangle;
			int rotation = this.Rotation;
			double w = rct.Width;
			double h = rct.Height;

			// Width and height swap for quarter turns, so a 200x50 rectangle rotated 90 gives a
			// 50x200 appearance.
			switch (rotation)
			{
				case 90:
				case 270:
				case -90:
				case -270:
					{
						double t = w;
						w = h;
						h = t;
					}
					break;
			}
			

			this.NormalAppearance = new PdfAnnotationAppearance(w, h);
			PdfCosArray matrix = this.GetRotationMatrix();
			this.appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;

       		PdfStandardFont font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
			PdfBrush fg = new PdfBrush(this.TextColor != null ? this.TextColor : new PdfRgbColor(0, 0, 0));
			// reason holds the contact line and info holds the reason line. A null or empty value
			// yields an empty string, which the drawing steps below skip.
			string reason = String.IsNullOrEmpty(this.SignatureField.Signature.ContactInfo) ? "" : "Contact: " + this.SignatureField.Signature.ContactInfo;
			string info = String.IsNullOrEmpty(this.SignatureField.Signature.Reason )? "" : "Reason: " + this.SignatureField.Signature.Reason;
			string location = String.IsNullOrEmpty(this.SignatureField.Signature.Location) ? "" : "Location: " + this.SignatureField.Signature.Location;
			string dt = String.Format(System.Globalization.CultureInfo.InvariantCulture,"Date: {0}", DateTime.Now);


			double rWidth = font.GetTextWidth(reason);
			double iWidth = font.GetTextWidth(info);
			double lWidth = font.GetTextWidth(location);
			double dtWidth = font.GetTextWidth(dt);


			double mx = Math.Max(rWidth, iWidth);
			mx = Math.Max(mx, lWidth);
			// The layer is as wide as the longest line plus 2: widths 80, 60, 0 and 95 give 97.
			mx = Math.Max(mx, dtWidth) + 2;

			PdfFormXObject form1 = new PdfFormXObject(mx, 40);
			form1.ContentStreamContainer[PdfNames.Name] = new PdfCosName("/Layer1");
			double h1 = 1;
			
			// y starts at 1 and grows by 10 per drawn line, matching the 10-point font. Skipped
			// lines leave no gap, and the date line is never empty.
			if (reason != "")
			{
				form1.Graphics.DrawString(reason, font, fg, 1, h1);
				h1 += 10;
			}

			if (info != "")
			{
				form1.Graphics.DrawString(info, font, fg, 1, h1);
				h1 += 10;
			}
			
			if (location != "")
			{
				form1.Graphics.DrawString(location, font, fg, 1, h1);
				h1 += 10;
			}

			if (dt != "")
			{
				form1.Graphics.DrawString(dt, font, fg, 1, h1);
				h1 += 10;
			}

			PdfFormXObject form = new PdfFormXObject(mx, 40);
			form.ContentStreamContainer[PdfNames.Name] = new PdfCosName("/BackGround");

			// Both layers are stretched to 100x100, and the last draw scales that form to w by h,
			// so the text is stretched to fill the widget.
			PdfFormXObject xForm = new PdfFormXObject(100, 100);
			xForm.Graphics.DrawFormXObject(form, 0, 0, xForm.Width, xForm.Height);
            xForm.Graphics.DrawFormXObject(form1, 0, 0, xForm.Width, xForm.Height);

			this.appearance.Graphics.DrawFormXObject(xForm, 0, 0, w, h);
			
		}
	}
}
