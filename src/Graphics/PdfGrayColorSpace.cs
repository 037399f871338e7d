/*
 * Describes the DeviceGray color space. Every instance is treated as the same space, and it
 * converts a single gray value to RGB or returns it unchanged as the device color.
 */
using System.ComponentModel;
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Graphics {
	public class PdfGrayColorSpace : PdfColorSpace {
		public PdfGrayColorSpace()
			: base(PdfNames.DeviceGray) {
			type = PdfColorSpaceType.Gray;
		}

		/// <summary>
		/// Any two gray spaces are equal. Hashing by the type keeps GetHashCode consistent with
		/// that rule.
		/// </summary>
		public override bool Equals(object obj) {
			return (obj as PdfGrayColorSpace != null);
		}

		public override int GetHashCode() {
			return typeof(PdfGrayColorSpace).GetHashCode();
		}

		internal string ClrFunctionName {
			get { return "SCGray"; }
		}

		public override int ColorComponentCount {
			get { return 1; }
		}

		internal override PdfColorSpaceType DeviceColorSpaceType {
			get {
				return PdfColorSpaceType.Gray;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset) {
			// Scales the value to 0..255 and rounds half up. For example, 0.5 gives 127.5 + 0.5 =
			// 128, which is written to all three channels.
			rgb[rgbOffset] = rgb[rgbOffset + 1] = rgb[rgbOffset + 2] = (byte)((color[colorOffset] * byte.MaxValue) + 0.5);
		}

		internal override void ConvertToDeviceColor(double[] components, int componentsOffset, double[] gray, int grayOffset) {
			gray[grayOffset] = components[componentsOffset];
		}

		internal override PdfColor CreateColor(double[] buffer) {
			// A null or empty buffer yields gray 0.
			if (buffer == null || buffer.Length == 0)
				buffer = new double[1];

			PdfGrayColor color = new PdfGrayColor(buffer[0]);

			return color;
		}
	}
}
