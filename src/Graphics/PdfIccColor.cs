/*
 * Holds the component values for an ICC-based color space. The number of values is tied to the
 * space's component count, and values are compared, hashed and copied element by element.
 */
using System;

namespace Mivoza.Pdf.Graphics {
	public class PdfIccColor : PdfColor {
		/// <summary>
		/// Stays null until ColorComponents is set. CreateColor and Copy set it straight away.
		/// </summary>
		private double[] components;

		public PdfIccColor(PdfIccColorSpace colorSpace)
			: base(colorSpace) {
			if (colorSpace == null) throw new ArgumentNullException("colorSpace", "Value cannot be null.");
		}

		public double[] ColorComponents {
			get { return components; }

			set {
				if (value == null) throw new ArgumentNullException("value", "Value cannot be null.");

				PdfIccColorSpace iccColorSpace = ColorSpace as PdfIccColorSpace;

				// The length must match the space's N value. The array is stored by reference.
				if (value.Length != iccColorSpace.ColorComponents)
					throw new ArgumentOutOfRangeException("value", "Number of color components must equal to number of color space color components.");

				components = value;
			}
		}

		public override bool Equals(object obj) {
			PdfIccColor color = obj as PdfIccColor;

			if (color == null) return false;

			if (!ColorSpace.Equals(color.ColorSpace)) return false;

			if (components.Length != color.ColorComponents.Length) return false;

			bool results = true;

			for (int i = 0; i < components.Length; i++) {
				if (components[i] != color.ColorComponents[i]) {
					results = false;
					break;
				}
			}

			return results;
		}

		/// <summary>
		/// Uses the same scheme as DeviceN. For example, {1, 0, 0.5} gives 1 + 0 + 50 = 51, which
		/// is then hashed.
		/// </summary>
		public override int GetHashCode() {
			int multiplier = 1;

			double result = 0;

			for (int i = 0; i < components.Length; i++) {
				result += (components[i] * multiplier);

				multiplier *= 10;
			}

			return result.GetHashCode();
		}

		internal override int CopyComponents(double[] buffer, int offset) {
			int copyLength = components.Length;

			Array.Copy(components, 0, buffer, offset, copyLength);

			return copyLength;
		}

		public override PdfColor Copy() {
			PdfIccColor color = new PdfIccColor(this.ColorSpace as PdfIccColorSpace);

			// The setter validates the length against the space's N value. Array.Copy then fills
			// that same stored array.
			color.ColorComponents = new double[this.components.Length];

			Array.Copy(this.components, color.ColorComponents, this.components.Length);

			return color;
		}
	}
}
