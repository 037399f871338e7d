/*
 * Keeps a list of Pdf3DNode wrappers in step with the NA array of a parent dictionary. The
 * constructor loads the existing node dictionaries, and each override mirrors list changes into
 * the array. The array is created on the first insert or replace. The NA key is removed once the
 * array empties or the list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// A collection class for Pdf3DNode.
    /// </summary>
    public class Pdf3DNodeCollection : Collection<Pdf3DNode>
    {
        #region Private Fields

        PdfCosDictionary dictionary;

        #endregion

        #region Internal Constructors

        internal Pdf3DNodeCollection(PdfCosDictionary dictionary)
        {
            this.dictionary = dictionary;
            // Only dictionary elements become nodes. base.InsertItem bypasses the override, which
            // would otherwise see each dictionary already present and skip it.
            PdfCosArray nodes = dictionary.GetArrayOrDefault("/NA", null);
            if (nodes != null)
            {
                for (int i1 = 0; i1 < nodes.Length; i1++)
                {
                    PdfCosDictionary cosDictionary = nodes[i1] as PdfCosDictionary;
                    if (cosDictionary != null)
                    {
                        Pdf3DNode _pdf3DNode = new Pdf3DNode(cosDictionary);
                        // The dictionary is already in the array, so only the list is filled here.
                        base.InsertItem(Count, _pdf3DNode);
                    }
                }
            }
        }

        #endregion

        #region Protected Implementation

        protected override void InsertItem(int index, Pdf3DNode newItem)
        {
            PdfCosArray nodes = dictionary.GetArrayOrDefault("/NA", null);
            if (nodes == null)
            {
                nodes = new PdfCosArray();
                dictionary[PdfNames.NA] = nodes;
            }

            // A node whose dictionary is already in the array is silently ignored, so Add or
            // Insert never gives the list or the array a second copy of it.
            if (nodes.IndexOf(newItem.CosDictionary) == -1)
            {
                base.InsertItem(index, newItem);
                nodes.Insert(index, newItem.CosDictionary);
            }
        }

        protected override void SetItem(int index, Pdf3DNode newItem)
        {
            PdfCosArray nodes = dictionary.GetArrayOrDefault("/NA", null);
            if (nodes == null)
            {
                nodes = new PdfCosArray();
                dictionary[PdfNames.NA] = nodes;
            }

            // Overwrites both the list slot and the array slot at the same index, with no
            // duplicate check.
            base.SetItem(index, newItem);
            nodes[index] = newItem.CosDictionary;

        }

        protected override void RemoveItem(int index)
        {
            // Read first because the node's dictionary is needed to remove the matching array
            // element by value.
            Pdf3DNode removedItem = this[index];
            base.RemoveItem(index);

            PdfCosArray nodes = dictionary.GetArrayOrDefault("/NA", null);
            if (nodes != null)
            {
                nodes.Remove(removedItem.CosDictionary);
                // Removing the key when the array is empty keeps an empty NA array out of the
                // output.
                if (nodes.Length == 0)
                {
                    dictionary[PdfNames.NA] = null;
                }
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            dictionary[PdfNames.NA] = null;
        }

        #endregion
    }
}
