/*
 * Models an ICC-based color space as a COS array whose slot 1 is a profile stream. The component
 * count, range and alternate space are all kept in that stream's dictionary. Every conversion is
 * delegated to the alternate space, which receives the same components and offset.
 */
using System;
using System.ComponentModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics {
	public class PdfIccColorSpace : PdfColorSpace {
		private PdfColorSpace alternateColorSpace;

		internal PdfIccColorSpace(PdfCosArray costArray)
			: base(costArray) {
			PdfCosStream costStream = costArray[1] as PdfCosStream;

			// An explicit Alternate entry takes precedence.
			PdfCosObject costAlternate = costStream[PdfNames.Alternate];

			if (costAlternate != null) {
				alternateColorSpace = PdfColorSpace.CreateFromCosColorSpace(costAlternate);
			}

			if (alternateColorSpace == null) {
				// Without an alternate, one is chosen from N: 1 gives gray, 3 gives RGB and 4
				// gives CMYK. Any other N leaves alternateColorSpace null.
				int n = costStream.GetIntegerOrDefault(PdfNames.N, 0);
				switch (n) {
					case 1:
						alternateColorSpace = new PdfGrayColorSpace();
						break;
					case 3:
						alternateColorSpace = new PdfRgbColorSpace();
						break;
					case 4:
						alternateColorSpace = new PdfCmykColorSpace();
						break;
				}
			}

			type = PdfColorSpaceType.IccBased;

			strokeOperator = "SCN";

			fillOperator = "scn";
		}

		public PdfIccColorSpace()
			: base(new PdfCosArray()) {
			costArray.Add(PdfNames.ICCBased);

			// The stream must be in slot 1 before the two setters below run, because both of them
			// read costArray[1].
			PdfCosStream defaultICCProfile = new PdfCosStream();

			costArray.Add(defaultICCProfile);

			AlternateColorSpace = new PdfRgbColorSpace();

			ColorComponents = 3;

			type = PdfColorSpaceType.IccBased;

			strokeOperator = "SCN";

			fillOperator = "scn";
		}

		internal PdfCosArray costArray {
			get { return CosObject as PdfCosArray; }
		}

		public byte[] IccProfile {
			get {
				PdfCosStream costStream = costArray[1] as PdfCosStream;

				return costStream.Stream;
			}

			set {
				PdfCosStream costStream = costArray[1] as PdfCosStream;

				costStream.Stream = value;
			}
		}

		public PdfColorSpace AlternateColorSpace {
			get {
				return alternateColorSpace;
			}

			set {
				PdfCosStream costStream = costArray[1] as PdfCosStream;

				// A null value removes the Alternate entry, and alternateColorSpace becomes null.
				if (value == null) {
					costStream[PdfNames.Alternate] = null;
				}

				alternateColorSpace = value;

				if (alternateColorSpace != null) {
					costStream[PdfNames.Alternate] = alternateColorSpace.CosObject;
				}
			}
		}

		public int ColorComponents {
			get {
				PdfCosStream costStream = costArray[1] as PdfCosStream;

				// Returns 0 when N is missing.
				return costStream.GetIntegerOrDefault(PdfNames.N, 0);
			}

			set {
				// Only 1, 3 and 4 are accepted.
				switch (value) {
					case 1:
					case 3:
					case 4:
						break;
					default: throw new ArgumentOutOfRangeException("value", "Number of color components must be 1, 3 or 4.");
				}

				PdfCosStream costStream = costArray[1] as PdfCosStream;

				costStream[PdfNames.N] = new PdfCosNumber(value);
			}
		}

		public double[] Range {
			get {
				double[] range = null;

				PdfCosStream costStream = costArray[1] as PdfCosStream;

				PdfCosArray costRange = costStream[PdfNames.Range] as PdfCosArray;

				if (costRange != null) {
					// Returns null when the stream has no Range array.
					range = costRange.ListCommand();
				}

				return range;
			}

			set {
				PdfCosStream costStream = costArray[1] as PdfCosStream;

				if (value != null) {
					costStream[PdfNames.Range] = new PdfCosArray(value);
				}
				else {
					// A null value clears the Range entry.
					costStream[PdfNames.Range] = null;
				}
			}
		}

		public override int ColorComponentCount {
			get {
				return ColorComponents;
			}
		}

		internal override PdfColorSpaceType DeviceColorSpaceType {
			get {
				return alternateColorSpace.DeviceColorSpaceType;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset) {
			// The components are passed on unchanged, so they must follow the alternate space's
			// layout.
			alternateColorSpace.ConvertToRgb(color, colorOffset, rgb, rgbOffset);
		}

		internal override void ConvertToDeviceColor(double[] components, int componentsOffset, double[] gray, int grayOffset) {
			alternateColorSpace.ConvertToDeviceColor(components, componentsOffset, gray, grayOffset);
		}

		internal override PdfColor CreateColor(double[] buffer) {
			PdfIccColor color = new PdfIccColor(this);

			// The length comes from N, and the first N values of buffer are copied.
			color.ColorComponents = new double[ColorComponents];

			Array.Copy(buffer, color.ColorComponents, color.ColorComponents.Length);

			return color;
		}
	}
}
