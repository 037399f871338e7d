/*
 * Keeps a list of Pdf3DCrossSection wrappers in step with the SA array of a parent dictionary, so
 * edits to the list change the PDF objects directly. The constructor fills the list from an
 * existing array. Each override then mirrors its change into the array, which is created on the
 * first insert or replace. The SA key is removed once the array becomes empty or the list is
 * cleared.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// A collection class for Pdf3DCrossSection.
    /// </summary>
    public class Pdf3DCrossSectionCollection : Collection<Pdf3DCrossSection>
    {
        #region Private Fields

        PdfCosDictionary dictionary;

        #endregion

        #region Internal Constructors

        internal Pdf3DCrossSectionCollection(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
            // Non-dictionary elements are skipped. base.InsertItem is called directly because the
            // override would find each dictionary already in the array and add nothing.
            PdfCosArray crossSections = dictionary.GetArrayOrDefault("/SA", null);
            if (crossSections != null)
            {
                for (int i1 = 0; i1 < crossSections.Length; i1++)
                {
                    PdfCosDictionary cosDictionary = crossSections[i1] as PdfCosDictionary;
                    if (cosDictionary != null)
                    {
                        Pdf3DCrossSection _pdf3DCrossSection = new Pdf3DCrossSection(cosDictionary);
                        // The dictionary is already in the array, so only the list is filled here.
                        base.InsertItem(Count, _pdf3DCrossSection);
                    }
                }
            }
        }

        #endregion

        #region Protected Implementation

        protected override void InsertItem(int index, Pdf3DCrossSection newItem)
        {
            // The array is created on demand, so inserting into a collection that has no SA key
            // works.
            PdfCosArray crossSections = dictionary.GetArrayOrDefault("/SA", null);
            if (crossSections == null)
            {
                crossSections = new PdfCosArray();
                dictionary[PdfNames.SA] = crossSections;
            }

            // An item whose dictionary is already in the array is ignored in both the list and the
            // array, so adding the same cross section twice keeps one entry.
            if (crossSections.IndexOf(newItem.CosDictionary) == -1)
            {
                base.InsertItem(index, newItem);
                crossSections.Insert(index, newItem.CosDictionary);
            }
        }

        protected override void SetItem(int index, Pdf3DCrossSection newItem)
        {
            PdfCosArray crossSections = dictionary.GetArrayOrDefault("/SA", null);
            if (crossSections == null)
            {
                crossSections = new PdfCosArray();
                dictionary[PdfNames.SA] = crossSections;
            }

            // Replaces the entry at the same index in both the list and the array, with no
            // duplicate check here.
            base.SetItem(index, newItem);
            crossSections[index] = newItem.CosDictionary;

        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal because its dictionary is needed to find the array
            // element afterwards.
            Pdf3DCrossSection removedItem = this[index];
            base.RemoveItem(index);

            PdfCosArray crossSections = dictionary[PdfNames.SA] as PdfCosArray;
            if (crossSections != null)
            {
                // Removes by value; when the last element goes, the SA key is removed so no empty
                // array is written.
                crossSections.Remove(removedItem.CosDictionary);
                if (crossSections.Length == 0)
                {
                    dictionary[PdfNames.SA] = null;
                }
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Removing the key drops the array together with the cleared list.
            dictionary[PdfNames.SA] = null;
        }

        #endregion
    }

}
