/*
 * Keeps a list of 3D views and a COS array of their dictionaries in step. The constructor fills
 * the list from the array's dictionary elements, and every later insert, replace, remove and clear
 * is applied to both. Inserting a view whose dictionary is already in the array is ignored, so
 * adding the same view twice leaves Count unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Annotations
{
    public class Pdf3DViewCollection : Collection<Pdf3DView>
    {
        #region Private Fields

        private PdfCosArray
        _context;
        #endregion

        #region Constructors

        internal Pdf3DViewCollection(PdfCosArray context)
        {
            _context = context;
            // Elements that are not dictionaries are skipped, so list positions match array
            // positions only when every element is a dictionary.
            for (int viewindex = 0; viewindex < context.Length; viewindex++)
            {
                PdfCosDictionary p_Dictionary = context[viewindex] as PdfCosDictionary;
                if (p_Dictionary != null)
                {
                    Pdf3DView view = new Pdf3DView(p_Dictionary);
                    // Calls the base insert directly; the override would find the dictionary
                    // already in the array and skip the view.
                    base.InsertItem(this.Count, view);
                }
            }
        }
        #endregion

        #region Overrides
        protected override void InsertItem(int index, Pdf3DView newItem)
        {
            if (_context.IndexOf(newItem.CosDictionary) == -1)
            {
                base.InsertItem(index, newItem);
                _context.Insert(index, newItem.CosDictionary);
            }
        }

        protected override void SetItem(int index, Pdf3DView newItem)
        {
            base.SetItem(index, newItem);
            _context[index] = newItem.CosDictionary;
        }

        protected override void RemoveItem(int index)
        {
            // Read before the base removal, since afterwards this[index] refers to the next view.
            PdfCosDictionary removedDictionary = this[index].CosDictionary;
            base.RemoveItem(index);
            _context.Remove(removedDictionary);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _context.Clear();
        }
        #endregion
    }
}
