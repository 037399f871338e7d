/*
 * Models a DeviceN color space backed by a COS array laid out as the DeviceN name, a colorant-name
 * array, the alternate space, the tint transform and optional attributes. Property setters write
 * straight into those slots, so the array always reflects the current state. Color conversion runs
 * the tint transform on the colorant values, then hands its output to the alternate space.
 */
using System;
using System.ComponentModel;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.PdfFunctions;

namespace Mivoza.Pdf.Graphics {
	public class PdfDeviceNColorSpace : PdfColorSpace {
		private PdfFunction function;
		private PdfDeviceNColorantNameCollection collection;
		private PdfColorSpace alternate;
		private PdfDeviceNAttributes attributes;

		internal PdfDeviceNColorSpace(PdfCosArray costArray)
			: base(costArray) {
			// Slot 1 is expected to hold the colorant-name array. The collection wraps it, so
			// later edits to the names change this same array.
			PdfCosArray array = costArray[1] as PdfCosArray;

			collection = new PdfDeviceNColorantNameCollection(array);

			PdfCosObject costAlternate = costArray.PublishPane(2);

			alternate = CreateFromCosColorSpace(costAlternate);

			// The tint transform is read only when slot 3 is a dictionary. Otherwise, function
			// stays null.
			PdfCosDictionary tfDict = costArray[3] as PdfCosDictionary;

			if (tfDict != null) {
				function = PdfFunction.CreateFromCosFunction(tfDict);
			}

			// Attributes are optional. They are read only when a fifth entry exists and is a
			// dictionary.
			if (costArray.Length > 4) {
				PdfCosDictionary dnDict = costArray[4] as PdfCosDictionary;

				if (dnDict != null)
					attributes = new PdfDeviceNAttributes(dnDict);
			}

			type = PdfColorSpaceType.DeviceN;

			strokeOperator = "SCN";

			fillOperator = "scn";
		}

		/// <summary>
		/// Builds a one-colorant space with no names yet and a CMYK alternate. Entries are added in
		/// slot order 0 to 3, which the indexers in the setters rely on.
		/// </summary>
		public PdfDeviceNColorSpace()
			: base(new PdfCosArray()) {
			costArray.Add(PdfNames.DeviceN);

			PdfCosArray array = new PdfCosArray();

			costArray.Add(array);

			collection = new PdfDeviceNColorantNameCollection(array);

			alternate = new PdfCmykColorSpace();

			costArray.Add(alternate.CosObject);

			function = new PdfPostScriptFunction();

			// One input in 0 to 1 and four outputs in 0 to 1, matching the four CMYK components.
			function.Domain = new double[] { 0, 1 };
			function.Range = new double[] { 0, 1, 0, 1, 0, 1, 0, 1 };

			(function as PdfPostScriptFunction).PostScript = Encoding.UTF8.GetBytes("{dup dup dup}");

			// In PostScript, "dup dup dup" turns one tint t into t, t, t, t, so the tint is
			// applied equally to C, M, Y and K.
			costArray.Add(function.CosDictionary);

			type = PdfColorSpaceType.DeviceN;

			strokeOperator = "SCN";

			fillOperator = "scn";
		}

		internal PdfCosArray costArray {
			get { return CosObject as PdfCosArray; }
		}

		public PdfFunction TintTransform {
			get {
				return function;
			}

			set {
				if (value == null) throw new ArgumentNullException("value", "Value cannot be null.");

				function = value;

				// Slot 3 must already exist. Both constructors make sure it does.
				costArray[3] = function.CosDictionary;
			}
		}

		public PdfDeviceNColorantNameCollection ColorantNames {
			get { return collection; }
		}

		public PdfColorSpace AlternateColorSpace {
			get {
				return alternate;
			}

			set {
				if (value == null) throw new ArgumentNullException("value", "Value cannot be null.");

				alternate = value;

				// Slot 2 is replaced in place, so the COS array keeps its length and order.
				costArray[2] = alternate.CosObject;
			}
		}

		public PdfDeviceNAttributes Attributes {
			get { return attributes; }

			set {
				// Removes entry 4 only when it is the last entry. Setting a non-null value writes
				// that same slot, appending it when the array has only four entries.
				if (value == null && costArray.Length == 5) {
					costArray.RemoveAt(4);
				}

				attributes = value;

				if (attributes != null) {
					if (costArray.Length > 4)
						costArray[4] = attributes.CosObject;
					else
						costArray.Add(attributes.CosObject);
				}
			}
		}

		/// <summary>
		/// The count follows the colorant names, so adding or removing names changes how many
		/// components a color needs.
		/// </summary>
		public override int ColorComponentCount {
			get {
				return collection.Count;
			}
		}

		internal override PdfColorSpaceType DeviceColorSpaceType {
			get {
				return alternate.DeviceColorSpaceType;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConvertToRgb(double[] color, int colorOffset, byte[] rgb, int rgbOffset) {
			// The tint transform reads the components starting at colorOffset.
			double[] input = color;

			// The tint transform takes a whole array from index 0. A nonzero offset therefore
			// copies just this space's slice, for example color[2..4] for offset 2 with three
			// colorants.
			if (colorOffset != 0) {
				input = new double[ColorComponentCount];
				Array.Copy(color, colorOffset, input, 0, input.Length);
			}

			double[] newColor = function.Calculate(input);		
			
			// The transform output is passed at offset 0 and follows the alternate space's
			// component layout.
			alternate.ConvertToRgb(newColor, 0, rgb, rgbOffset);
		}

		internal override void ConvertToDeviceColor(double[] components, int componentsOffset, double[] gray, int grayOffset) {
			// The components array goes to the transform as given, and the result is written at
			// grayOffset through the alternate space.
			double[] newComponents = function.Calculate(components);

			alternate.ConvertToDeviceColor(newComponents, 0, gray, grayOffset);
		}

		/// <summary>
		/// Takes the first ColorComponentCount values of buffer. The buffer must be at least that
		/// long.
		/// </summary>
		internal override PdfColor CreateColor(double[] buffer) {
			PdfDeviceNColor color = new PdfDeviceNColor(this);

			color.ColorComponents = new double[ColorComponentCount];

			Array.Copy(buffer, color.ColorComponents, color.ColorComponents.Length);

			return color;
		}
	}
}
