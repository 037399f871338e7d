using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents collection of Type 3 font glyphs
	/// </summary>
	public class PdfType3GlyphCollection : Collection<PdfType3Glyph>
	{
		private PdfType3Font type3Font;
		private PdfCosDictionary glyphsDictionary;

		/// <summary>
		/// Instantiate new instance of PdfType3GlyphCollection class
		/// </summary>
		internal PdfType3GlyphCollection(PdfType3Font type3Font)
		{
			// The font dictionary must already hold a CharProcs dictionary; otherwise the field is
			// null and every later insert or remove throws.
			this.type3Font = type3Font;
			this.glyphsDictionary = this.type3Font.FontDictionary[PdfNames.CharProcs] as PdfCosDictionary;
		}

		/// <summary>
		/// Inserts an element into the System.Collections.ObjectModel.Collection`1 at the specified index
		/// </summary>
		protected override void InsertItem(int index, PdfType3Glyph newItem)
		{
			// The list is updated before the dictionary, so if the dictionary write throws the two
			// are out of step.
			base.InsertItem(index, newItem);

			// The glyph code formatted as a number is the CharProcs key; code 65 gives the key
			// "65".
			var glyphName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "/{0}", newItem.Code);
			glyphsDictionary[glyphName] = (PdfCosObject)newItem.ContentStreamContainer;
		}

		/// <summary>
		/// Replaces the element at the specified index.
		/// </summary>
		protected override void SetItem(int index, PdfType3Glyph newItem)
		{
			// The entry of the replaced glyph is left in place unless the new glyph has the same
			// code.
			base.SetItem(index, newItem);

			var glyphName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "/{0}", newItem.Code);
			glyphsDictionary[glyphName] = (PdfCosObject)newItem.ContentStreamContainer;
		}

		/// <summary>
		/// Removes the element at the specified index of the System.Collections.ObjectModel.Collection`1
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index)
		{
			// The item is read before removal because its code is needed to find the dictionary
			// key afterwards.
			var oldItem = this[index];

			base.RemoveItem(index);

			var glyphName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "/{0}", oldItem.Code);
			// Removing one of two glyphs with the same code deletes the shared entry, leaving the
			// other glyph with no dictionary entry.
			glyphsDictionary.RemoveKey(glyphName);
		}

		/// <summary>
		/// Removes all elements from the System.Collections.ObjectModel.Collection`1
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();

			// Empties the whole CharProcs dictionary, including entries that no glyph in this
			// collection added.
			glyphsDictionary.DisposeMemory.Clear();
		}
	}
}
