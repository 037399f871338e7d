/*
 * Holds one tint value per colorant of a DeviceN color space. Values are checked against the
 * space's colorant count when they are set, and they are compared, hashed and copied element by
 * element.
 */
using System;
using System.Linq;

namespace Mivoza.Pdf.Graphics {
	public class PdfDeviceNColor : PdfColor {
		private double[] components;

		public PdfDeviceNColor(PdfDeviceNColorSpace colorSpace)
			: base(colorSpace) {
			if (colorSpace == null) throw new ArgumentNullException("colorSpace", "Value cannot be null.");
			// The placeholder has one element. A space with a different colorant count needs
			// ColorComponents set before use.
			components = new double[1];
		}

		public double[] ColorComponents {
			get {
				return components;
			}

			set {
				if (value == null) throw new ArgumentNullException("value", "Value cannot be null.");

				PdfDeviceNColorSpace deviceNColorSpace = ColorSpace as PdfDeviceNColorSpace;

				// The length must equal the colorant count exactly. The array is stored by
				// reference, not copied.
				if (value.Length != deviceNColorSpace.ColorantNames.Count)
					throw new ArgumentOutOfRangeException("value", "Number of color components must be in range from 1 to 32.");

				components = value;
			}
		}

		public override bool Equals(object obj) {
			PdfDeviceNColor color = obj as PdfDeviceNColor;

			if (color == null) return false;

			if (!ColorSpace.Equals(color.ColorSpace)) return false;

			// The lengths are compared first, so the loop below never indexes past the shorter
			// array.
			if (ColorComponents.Length != color.ColorComponents.Length) return false;

			bool results = true;

			for (int i = 0; i < ColorComponents.Length; i++) {
				if (ColorComponents[i] != color.ColorComponents[i]) {
					results = false;
					break;
				}
			}

			return results;
		}

		public override int GetHashCode() {
			int multiplier = 1;

			double result = 0;

			// Each component is scaled by the next power of ten and summed. For example, {0.2,
			// 0.5} gives 0.2 + 5.0 = 5.2, which is then hashed.
			for (int i = 0; i < components.Length; i++) {
				result += (components[i] * multiplier);

				multiplier *= 10;
			}

			return result.GetHashCode();
		}

		/// <summary>
		/// Writes all components starting at offset and returns how many were written. The caller's
		/// buffer must have room for them.
		/// </summary>
		internal override int CopyComponents(double[] buffer, int offset) {
			int copyLength = components.Length;

			Array.Copy(components, 0, buffer, offset, copyLength);

			return copyLength;
		}

		public override PdfColor Copy() {
			PdfDeviceNColor color = new PdfDeviceNColor(ColorSpace as PdfDeviceNColorSpace);

			// The setter checks the length against the colorant count. Array.Copy then fills the
			// same array, because the getter returns the stored reference.
			color.ColorComponents = new double[components.Length];

			Array.Copy(components, color.ColorComponents, components.Length);

			return color;
		}
	}
}
