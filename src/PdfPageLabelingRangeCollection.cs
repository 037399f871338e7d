/*
 * Exposes the page label ranges under PageLabels of the given dictionary as a list kept in step
 * with the root Nums array. Loading visits the Kids tree depth first, then each node's own Nums
 * pairs. Each insert or replace writes a page number and dictionary pair per item into the root
 * Nums, creating PageLabels and Nums if needed; if Nums is too short, as after loading from Kids,
 * the whole array is rebuilt flat.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf
{
	/// <summary>
	/// Contains collection of page labeling ranges.
	/// </summary>
	public class PdfPageLabelingRangeCollection : Collection<PdfPageLabelingRange>
	{
		#region Private fields

		private PdfCosDictionary cosDictionary;

		#endregion

		#region Constructor

		internal PdfPageLabelingRangeCollection(PdfCosDictionary cosDictionary)
		{
			this.cosDictionary = cosDictionary;

			PdfCosDictionary
				pageLabels = cosDictionary[PdfNames.PageLabels] as PdfCosDictionary;

			if (pageLabels != null)
			{
				LoadRanges(pageLabels);
			}
		}

		#endregion

		#region Private Methods

		private void LoadRanges(PdfCosDictionary node)
		{
			PdfCosArray
				kids = node[PdfNames.Kids] as PdfCosArray;

			if (kids != null)
			{
				for (int i = 0; i < kids.Length; i++)
				{
					PdfCosDictionary
						kid = kids[i] as PdfCosDictionary;

					if (kid != null)
					{
						LoadRanges(kid);
					}
				}
			}

			PdfCosArray
				nums = node[PdfNames.Nums] as PdfCosArray;

			if (nums != null)
			{
				// An odd trailing element is skipped: a length of 5 reads pairs at 0 and 2 only.
				for (int i = 0; i < nums.Length - 1; i += 2)
				{
					int
						pageIndex = nums.GetElementAsInteger(i);

					PdfCosDictionary
						rangeDictionary = nums[i + 1] as PdfCosDictionary;

					PdfPageLabelingRange
						labelingRange = new PdfPageLabelingRange(rangeDictionary);

					labelingRange.DocumentPageNumber = pageIndex;

					// Base call, so loading does not write pairs back into Nums.
					base.InsertItem(base.Count, labelingRange);
				}
			}
		}

		/// <summary>
		/// With create false, returns null rather than adding a missing PageLabels or Nums.
		/// </summary>
		private PdfCosArray GetNumsArray(bool create)
		{
			PdfCosArray
				nums = null;

			PdfCosDictionary
				pageLabels = cosDictionary[PdfNames.PageLabels] as PdfCosDictionary;

			if (pageLabels == null)
			{
				if (create)
				{
					pageLabels = new PdfCosDictionaryContainer();
					cosDictionary[PdfNames.PageLabels] = pageLabels;
				}
			}

			if (pageLabels != null)
			{
				nums = pageLabels[PdfNames.Nums] as PdfCosArray;

				if (nums == null)
				{
					if (create)
					{
						nums = new PdfCosArray();
						pageLabels[PdfNames.Nums] = nums;
					}
				}
			}

			return nums;
		}

		// Writes every item into the root Nums and drops Kids, so a tree loaded from Kids gets the
		// flat layout that the item positions assume.
		private void FlattenNums(PdfCosArray nums)
		{
			PdfCosDictionary
				pageLabels = cosDictionary[PdfNames.PageLabels] as PdfCosDictionary;

			// Callers run GetNumsArray(true) first, so PageLabels exists here.
			pageLabels[PdfNames.Kids] = null;

			nums.Clear();

			for (int i = 0; i < Count; i++)
			{
				nums.Insert(2 * i, new PdfCosNumber(this[i].DocumentPageNumber));
				nums.Insert(2 * i + 1, this[i].CosDictionary);
			}
		}

		#endregion

		#region Protected Methods

		protected override void InsertItem(int index, PdfPageLabelingRange newItem)
		{
			if (newItem == null)
			{
				throw new ArgumentNullException(Pcl.XmlFileSite.SaveToolbox(212207));
			}

			base.InsertItem(index, newItem);

			PdfCosArray
				nums = GetNumsArray(true);

			// Item i sits at positions 2i and 2i+1; for example, item 3 uses positions 6 and 7. A
			// nested tree loaded from Kids is first moved into the root Nums so these positions
			// match.
			if (nums.Length < 2 * (Count - 1))
			{
				// Count already includes the new item: three items loaded from Kids with an empty
				// root Nums give 0 < 6 on the fourth insert, and all eight entries are written.
				FlattenNums(nums);
			}
			else
			{
				// The page number is copied now; a later change on the item reaches Nums when
				// SetItem or a rebuild writes it again.
				nums.Insert(2 * index, new PdfCosNumber(newItem.DocumentPageNumber));
				nums.Insert(2 * index + 1, newItem.CosDictionary);
			}
		}

		protected override void SetItem(int index, PdfPageLabelingRange newItem)
		{
			if (newItem == null)
			{
				throw new ArgumentNullException(Pcl.XmlFileSite.SaveToolbox(212207));
			}

			base.SetItem(index, newItem);

			PdfCosArray
				nums = GetNumsArray(true);

			if (nums.Length < 2 * Count)
			{
				FlattenNums(nums);
			}
			else
			{
				nums[2 * index] = new PdfCosNumber(newItem.DocumentPageNumber);
				nums[2 * index + 1] = newItem.CosDictionary;
			}
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);

			PdfCosArray
				nums = GetNumsArray(false);

			if (nums != null)
			{
				nums.RemoveAt(2 * index);
				// The dictionary shifts into the freed position, so both removals hit 2*index;
				// index 1 drops positions 2 and 3.
				nums.RemoveAt(2 * index);
			}
		}

		protected override void ClearItems()
		{
			base.ClearItems();

			PdfCosArray
				nums = GetNumsArray(false);

			// Only the root Nums is cleared, and nothing is created when it is missing.
			if (nums != null)
			{
				nums.Clear();
			}
		}

		#endregion
	}
}
