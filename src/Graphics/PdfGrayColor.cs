/*
 * Represents a single gray level in a new DeviceGray color space, compared and hashed by its
 * value.
 */
using System;

namespace Mivoza.Pdf.Graphics {
	public class PdfGrayColor : PdfColor {
		private double color;

		public PdfGrayColor()
			: base(new PdfGrayColorSpace()) {
			color = 0;
		}

		/// <summary>
		/// Unlike the G setter, this constructor stores g without checking that it lies between 0
		/// and 1.
		/// </summary>
		public PdfGrayColor(double g)
			: this() {
			color = g;
		}

		public double G {
			get { return color; }

			set {
				if (value < 0 || value > 1) throw new ArgumentOutOfRangeException("value", "Color component value is out of range.");

				color = value;
			}
		}

		public override bool Equals(object obj) {
			PdfGrayColor color = obj as PdfGrayColor;

			if (color == null) return false;

			return (color.color == this.color);
		}

		public override int GetHashCode() {
			return color.GetHashCode();
		}

		public override PdfColor Copy() {
			PdfGrayColor cloneColor = new PdfGrayColor(this.color);

			return cloneColor;
		}

		/// <summary>
		/// Writes the one gray value at offset and returns 1, the number of entries written.
		/// </summary>
		internal override int CopyComponents(double[] buffer, int offset) {
			buffer[offset] = color;

			return 1;
		}
	}
}
