using Mivoza.Pdf.Core.Cos;
using System.Collections.ObjectModel;


namespace Mivoza.Pdf.Spatial
{
	/// <summary>
	/// Represents the collection of <see cref="PdfViewport"/> objects.
	/// </summary>
	public class PdfViewportCollection : Collection<PdfViewport>
	{
		private PdfCosArray m_CosViewports;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfViewportCollection"/> class.
		/// </summary>
		public PdfViewportCollection()
		{
			m_CosViewports = new PdfCosArray();
		}

		internal PdfViewportCollection(PdfCosArray optionsSet)
		{
			m_CosViewports = optionsSet;

			// Elements that are not dictionaries are skipped, so list positions can drift from
			// array positions after a skipped entry.
			for (int i = 0; i < optionsSet.Length; i++)
			{
				PdfCosDictionary viewport = optionsSet[i] as PdfCosDictionary;
				if (viewport != null)
				{
					PdfViewport newViewport = new PdfViewport(viewport);

					// Calls the base insert directly so the parsed array, which already holds
					// these dictionaries, is not added to again.
					base.InsertItem(Count, newViewport);
				}
			}
		}

		#region Internal properties

		internal PdfCosArray CosArray
		{
			get
			{
				return m_CosViewports;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Inserts the new item.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="newViewport">The new item.</param>
		protected override void InsertItem(int index, PdfViewport newViewport)
		{
			base.InsertItem(index, newViewport);

			// add viewport only if not already exists
			if (m_CosViewports.IndexOf(newViewport.CosDictionary) == -1)
			{
				m_CosViewports.Insert(index, newViewport.CosDictionary);
			}
		}

		/// <summary>
		/// Sets the item.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="viewport">The viewport.</param>
		protected override void SetItem(int index, PdfViewport viewport)
		{
			// Replacing an item also replaces the old viewport's dictionary in the array.
			PdfViewport oldViewport = base[index];
			base.SetItem(index, viewport);
			int cosIndex = m_CosViewports.IndexOf(oldViewport.CosDictionary);
			if (cosIndex != -1)
			{
				m_CosViewports.Remove(oldViewport.CosDictionary);
				m_CosViewports.Insert(cosIndex, viewport.CosDictionary);
			}
		}

		/// <summary>
		/// Removes the item at specified index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			// The item is read before removal because it is no longer reachable by index
			// afterwards.
			PdfViewport viewport = base[index];
			base.RemoveItem(index);
			m_CosViewports.Remove(viewport.CosDictionary);
		}

		/// <summary>
		/// Clears the items.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			m_CosViewports.Clear();
		}

		#endregion
	}
}
