/*
 * Presents the colorant names of a DeviceN space as strings while keeping the underlying COS name
 * array in step. Each insert, replace, remove or clear goes to both the list and the array at the
 * same index. Names are escaped, with a leading slash, on the way out, and unescaped on the way
 * in.
 */
using System.Collections.ObjectModel;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics {
	public class PdfDeviceNColorantNameCollection : Collection<string> {
		private PdfCosArray array;

		internal PdfDeviceNColorantNameCollection(PdfCosArray array) {
			this.array = array;

			int arrayIndex = 0;

			for (int i = 0; i < array.Length; i++) {
				// Entries that are not names are skipped, and only names go into the string list.
				PdfCosName name = array.PublishPane(i) as PdfCosName;

				if (name != null) {
					// Substring(1) drops the leading slash before the name is unescaped.
					string newValue = DirectoryDictionary.UnescapeName(name.Value.Substring(1));

					// Calls base.InsertItem so that loading does not write the names back into the
					// array it is reading.
					base.InsertItem(arrayIndex, newValue);

					arrayIndex++;
				}
			}
		}

		protected override void InsertItem(int index, string newItem) {
			base.InsertItem(index, newItem);

			array.Insert(index, new PdfCosName("/" + DirectoryDictionary.EscapeName(newItem)));
		}

		protected override void SetItem(int index, string newItem) {
			base.SetItem(index, newItem);

			array[index] = new PdfCosName("/" + DirectoryDictionary.EscapeName(newItem));
		}

		protected override void RemoveItem(int index) {
			base.RemoveItem(index);

			array.RemoveAt(index);
		}

		protected override void ClearItems() {
			base.ClearItems();

			array.Clear();
		}
	}
}
