using System.Collections.ObjectModel;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.PdfFunctions
{
	/// <summary>
	/// Represents PdfFunction items collection.
	/// </summary>
	public class PdfFunctionCollection : Collection<PdfFunction>
	{
		private PdfCosArray cosFunctions;

		internal PdfFunctionCollection(PdfCosArray cosFunctions)
		{
			this.cosFunctions = cosFunctions;

			// Entries that are neither a dictionary container nor resolvable to a dictionary are
			// skipped. That leaves later items at shifted indexes compared with cosFunctions.
			for (int i = 0; i < cosFunctions.Length; i++)
			{
				PdfCosDictionaryContainer functionDict = cosFunctions[i] as PdfCosDictionaryContainer;

				if (functionDict == null)
				{
					PdfCosDictionary functionDictandSomething = cosFunctions.PublishPane(i) as PdfCosDictionary;

					if (functionDictandSomething != null)
					{
						functionDict = functionDictandSomething.ToDictionaryContainer();
					}
				}

				if (functionDict != null)
				{
					PdfFunction function = PdfFunction.CreateFromCosFunction(functionDict);

					// Calls the base method so the loading pass does not write entries back into
					// the array being read.
					base.InsertItem(Count, function);
				}
			}
		}

		/// <summary>
		/// Inserts new PdfFunction item into collection.
		/// </summary>
		/// <param name="index">Location in collection.</param>
		/// <param name="newItem">Item to insert.</param>
		protected override void InsertItem(int index, PdfFunction newItem)
		{
			base.InsertItem(index, newItem);

			// Skips items already present so that re-adding a dictionary does not duplicate it in
			// the array.
			if (cosFunctions.IndexOf(newItem.CosDictionary) == -1)
			{
				cosFunctions.Insert(index, newItem.CosDictionary);
			}
		}

		/// <summary>
		/// Sets PdfFunction item in collection.
		/// </summary>
		/// <param name="index">Location in collection.</param>
		/// <param name="newItem">Item to insert.</param>
		protected override void SetItem(int index, PdfFunction newItem)
		{
			base.SetItem(index, newItem);

			cosFunctions[index] = newItem.CosDictionary;
		}

		/// <summary>
		/// Removes PdfFunction item.
		/// </summary>
		/// <param name="index">Location in collection.</param>
		protected override void RemoveItem(int index)
		{
			PdfFunction removedItem = this[index];

			base.RemoveItem(index);

			// Removal is by value, not index, so the first equal entry is removed even if the
			// indexes have drifted.
			cosFunctions.Remove(removedItem.CosDictionary);
		}

		/// <summary>
		/// Removes all PdfFunction items.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			cosFunctions.Clear();
		}
	}
}
