/*
 * Represents a color as an index into an indexed color space's palette. It is checked against the
 * palette size and is compared by space and index.
 */
using System;

namespace Mivoza.Pdf.Graphics {
	public class PdfIndexedColor : PdfColor {
		/// <summary>
		/// Starts at 0 and is never range-checked in the constructor.
		/// </summary>
		private int index;

		public PdfIndexedColor(PdfIndexedColorSpace colorSpace)
			: base(colorSpace) {
			if (colorSpace == null) throw new ArgumentNullException("colorSpace", "Value cannot be null.");
		}

		public int ColorIndex {
			get { return index; }

			set {
				PdfIndexedColorSpace indexedColorSpace = ColorSpace as PdfIndexedColorSpace;

				// Valid indices run from 0 to ColorCount - 1. For example, a palette of 4 colors
				// accepts 0 to 3.
				if (value < 0 || value >= indexedColorSpace.ColorCount)
					throw new ArgumentOutOfRangeException("value", "Color index is out of range.");

				index = value;
			}
		}

		public override bool Equals(object obj) {
			PdfIndexedColor color = obj as PdfIndexedColor;

			if (color == null) return false;

			if (!color.ColorSpace.Equals(ColorSpace)) return false;

			return (color.ColorIndex == index);
		}

		/// <summary>
		/// Hashes only the index. Colors with equal indices in different spaces share a hash but
		/// are not equal.
		/// </summary>
		public override int GetHashCode() {
			return index.GetHashCode();
		}

		public override PdfColor Copy() {
			PdfIndexedColor color = new PdfIndexedColor(this.ColorSpace as PdfIndexedColorSpace);

			color.ColorIndex = ColorIndex;

			return color;
		}

		internal override int CopyComponents(double[] buffer, int offset) {
			// Writes the index as a double at offset and returns 1.
			buffer[offset] = index;

			return 1;
		}
	}
}
