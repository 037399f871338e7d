namespace Mivoza.Pdf.Portfolios
{
	using System;
	using System.Collections.ObjectModel;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.Pcl;

	/// <summary>
	/// Represents a collection of items associated with PDF portfolio.
	/// </summary>
	public class PdfPortfolioItemCollection : Collection<PdfPortfolioItem>
	{
		/// <summary>
		/// A flat list of pairs. Entry 2i holds the item's name string and entry 2i+1 holds its
		/// dictionary. Every list change below must keep this array in step with the item list.
		/// </summary>
		PdfCosArray itemsArray;

		/// <summary>
		/// Represents a collection of items associated with PDF portfolio.
		/// </summary>
		internal PdfPortfolioItemCollection(PdfCosDictionary catalog)
		{
			PdfCosDictionary names = catalog[PdfNames.Names] as PdfCosDictionary;

			if (names != null)
			{
				PdfCosDictionary embeddedFiles = names[PdfNames.EmbeddedFiles] as PdfCosDictionary;

				if (embeddedFiles != null)
				{
					// The leaves of the name tree are gathered into one flat pair array, in tree
					// order.
					this.itemsArray = this.FlattenNameTree(embeddedFiles);
				}
			}

			if (this.itemsArray == null)
			{
				this.itemsArray = new PdfCosArray();
			}

			for (int i = 0; i < this.itemsArray.Length; i += 2)
			{
				PdfCosDictionary itemDictionary = this.itemsArray[i + 1] as PdfCosDictionary;
				PdfPortfolioItem item = new PdfPortfolioItem(itemDictionary);
				item.EmbeddedFileName = this.itemsArray[i] as PdfCosString;

				// Calls the base method so the override does not insert the pair into itemsArray a
				// second time.
				base.InsertItem(i / 2, item);
			}
		}

		/// <summary>
		/// Gets the collection items array.
		/// </summary>
		internal PdfCosArray NamesArray
		{
			get { return this.itemsArray; }
		}

		private PdfCosArray FlattenNameTree(PdfCosDictionary nameTree)
		{
			PdfCosArray savedArray = new PdfCosArray();

			this.CollectNameTreeItems(savedArray, nameTree);

			return savedArray;
		}

		private void CollectNameTreeItems(PdfCosArray items, PdfCosDictionary node)
		{
			PdfCosArray names = node[PdfNames.Names] as PdfCosArray;

			if (names != null)
			{
				for (int i = 0; i < names.Length; i += 2)
				{
					PdfCosString fileName = names[i] as PdfCosString;
					PdfCosDictionary item = names[i + 1] as PdfCosDictionary;

					// Pairs whose value is not a dictionary are skipped, which keeps the array
					// strictly in pairs.
					if (item != null)
					{
						items.Add(fileName);
						items.Add(item);
					}
				}
			}

			PdfCosArray kids = node[PdfNames.Kids] as PdfCosArray;

			if (kids != null)
			{
				for (int i = 0; i < kids.Length; i++)
				{
					PdfCosDictionary kid = kids[i] as PdfCosDictionary;

					this.CollectNameTreeItems(items, kid);
				}
			}
		}

		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// </summary>
		protected override void InsertItem(int index, PdfPortfolioItem newItem)
		{
			// An item already in the collection is ignored, so duplicates never enter either list.
			if (this.IndexOf(newItem) == -1)
			{
				base.InsertItem(index, newItem);

				// An empty name is replaced by the current ticks plus the count, so two items
				// added within the same tick still get different names.
				if (string.IsNullOrEmpty(newItem.EmbeddedFileName.Value))
				{
					newItem.EmbeddedFileName.Value = DateTime.Now.Ticks.ToString() + this.Count.ToString();
				}

				// The name goes at 2*index and the dictionary at 2*index+1, matching the item's
				// position in the list.
				this.itemsArray.Insert(index * 2, newItem.EmbeddedFileName);
				this.itemsArray.Insert((index * 2) + 1, newItem.Container.CosDictionary);
			}
		}

		/// <summary>
		/// Replaces the item at the specified index.
		/// </summary>
		protected override void SetItem(int index, PdfPortfolioItem newItem)
		{
			base.SetItem(index, newItem);

			this.itemsArray[index * 2] = newItem.EmbeddedFileName;
			this.itemsArray[(index * 2) + 1] = newItem.Container.CosDictionary;
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);

			// The value is removed before the name. Removing index*2 first would shift the value
			// into that slot.
			this.itemsArray.RemoveAt((index * 2) + 1);
			this.itemsArray.RemoveAt(index * 2);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		protected override void ClearItems()
		{
			this.itemsArray.Clear();
			base.ClearItems();
		}

		internal void SortByName()
		{
			int i;
			for (i = 0; i < this.Count; i++)
			{
				// Every name is rewritten as a PDF text string (EncodeString, then DecodeString)
				// before sorting.
				byte[] name = VectorDictionary.EncodeString(this[i].EmbeddedFileName.Value);
				this[i].EmbeddedFileName.Value = VectorDictionary.DecodeString(name, 0, name.Length);
			}

			bool sorted = false;

			// Bubble sort by ordinal name order. Swaps go through the indexer, so SetItem reorders
			// itemsArray in the same way.
			while (!sorted)
			{
				sorted = true;

				for (i = 0; i < this.Count - 1; i++)
				{
					if (string.CompareOrdinal(this[i].EmbeddedFileName.Value, this[i + 1].EmbeddedFileName.Value) > 0)
					{
						PdfPortfolioItem temp = this[i];
						this[i] = this[i + 1];
						this[i + 1] = temp;
						sorted = false;
					}
				}
			}
		}

		/// <summary>
		/// Gets the item with the specified name.
		/// </summary>
		/// <param name="name">The item name.</param>
		public PdfPortfolioItem this[string name]
		{
			get
			{
				PdfPortfolioItem item = null;

				for (int i = 0; i < this.Count; i++)
				{
					// Returns the first item whose name matches, or null if none does.
					if (this[i].EmbeddedFileName.Value == name)
					{
						item = this[i];
						break;
					}
				}

				return item;
			}
		}
	}
}
