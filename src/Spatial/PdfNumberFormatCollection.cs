/*
 * Keeps a list of number-format wrappers and a COS array of their dictionaries in step. Each
 * insert, replace, remove or clear on the list is repeated on the array. Loading from an existing
 * array builds one wrapper per dictionary entry.
 */
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Spatial
{
    public class PdfNumberFormatCollection : Collection<PdfNumberFormat>
    {
        private PdfCosArray cosArray;

        public PdfNumberFormatCollection() { cosArray = new PdfCosArray(); }

        internal PdfNumberFormatCollection(PdfCosArray numberFormatsArray)
        {
            cosArray = numberFormatsArray;
            // Entries that are not dictionaries are skipped, so they stay in the array but have no
            // list item.
            for (int i = 0; i < numberFormatsArray.Length; i++)
            {
                PdfCosDictionary numberFormatDictionary = numberFormatsArray[i] as PdfCosDictionary;
                if (numberFormatDictionary != null)
                {
                    PdfNumberFormat numberFormat = new PdfNumberFormat(numberFormatDictionary);
                    // Calls the base method directly, so the loaded dictionaries are not inserted
                    // into the array a second time.
                    base.InsertItem(Count, numberFormat);
                }
            }
        }

        internal PdfCosArray CosArray { get { return cosArray; } }

        protected override void InsertItem(int index, PdfNumberFormat numberFormat)
        {
            base.InsertItem(index, numberFormat);

            // A dictionary already in the array is not added again, which keeps the array free of
            // duplicates.
            if (cosArray.IndexOf(numberFormat.CosDictionary) == -1)
                cosArray.Insert(index, numberFormat.CosDictionary);
        }

        /// <summary>
        /// The array position of the replaced dictionary takes the new dictionary.
        /// </summary>
        protected override void SetItem(int index, PdfNumberFormat viewport)
        {
            PdfNumberFormat oldNumberFormat = base[index];
            base.SetItem(index, viewport);
            int arrayIndex = cosArray.IndexOf(oldNumberFormat.CosDictionary);
            // If the old dictionary is not found in the array, the new one is not added either.
            if (arrayIndex != -1)
            {
                cosArray.Remove(oldNumberFormat.CosDictionary);
                if (cosArray.IndexOf(viewport.CosDictionary) == -1)
                    cosArray.Insert(arrayIndex, viewport.CosDictionary);
            }
        }

        protected override void RemoveItem(int index)
        {
            PdfNumberFormat numberFormat = base[index];
            base.RemoveItem(index);
            // Removes the dictionary from the array by lookup, not by the list index.
            cosArray.Remove(numberFormat.CosDictionary);
        }

        protected override void ClearItems()
        {
            // Both stores are emptied together, so the list and the array stay matched.
            base.ClearItems();
            cosArray.Clear();
        }
    }
}
