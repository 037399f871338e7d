/*
 * Keeps a list of output intents and a PDF array of their dictionaries in step: each replace,
 * remove or clear, and each insert not skipped as a duplicate, is applied to the list and then to
 * the array at the same index. Loading from an existing array wraps only its dictionary elements.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf
{
	/// <summary>
	/// Contains collection of output intents.
	/// </summary>
	public class PdfOutputIntentCollection : Collection<PdfOutputIntent>
	{
		#region Private fields

		private PdfCosArray cosArray;

		#endregion

		#region Constructor

		public PdfOutputIntentCollection()
		{
			cosArray = new PdfCosArray();
		}

		internal PdfOutputIntentCollection(PdfCosArray cosArray)
		{
			this.cosArray = cosArray;

			for (int i = 0; i < cosArray.Length; i++)
			{
				PdfCosDictionary
					intentDictionary = cosArray[i] as PdfCosDictionary;

				if (intentDictionary != null)
				{
					PdfOutputIntent
						outputIntent = new PdfOutputIntent(intentDictionary);

					// Base call, so the array that already holds this dictionary does not get it
					// again.
					base.InsertItem(base.Count, outputIntent);
				}
			}
		}

		#endregion

		#region Internals

		internal PdfCosArray CosArray
		{
			get
			{
				return cosArray;
			}
			set
			{
				cosArray = value;
			}
		}

		#endregion

		#region Protected Methods

		protected override void InsertItem(int index, PdfOutputIntent newItem)
		{
			// An intent already in the list is skipped, so neither the list nor the array gets a
			// duplicate.
			if (base.IndexOf(newItem) == -1)
			{
				base.InsertItem(index, newItem);
				cosArray.Insert(index, newItem.CosDictionary);
			}
		}

		protected override void SetItem(int index, PdfOutputIntent newItem)
		{
			base.SetItem(index, newItem);
			cosArray[index] = newItem.CosDictionary;
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			cosArray.RemoveAt(index);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			cosArray.Clear();
		}

		#endregion
	}
}
