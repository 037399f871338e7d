/*
 * Wraps the COS dictionary holding a DeviceN attributes entry. The public constructor starts from
 * a new PdfCosDictionaryContainer.
 */
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics {
	public class PdfDeviceNAttributes {
		private PdfCosDictionary dictionary;

		internal PdfDeviceNAttributes(PdfCosDictionary dictionary) {
			this.dictionary = dictionary;
		}

		public PdfDeviceNAttributes()
			: this(new PdfCosDictionaryContainer()) {
		}

		internal PdfCosDictionary CosObject {
			get { return dictionary; }
			set { dictionary = value; }
		}
	}
}
