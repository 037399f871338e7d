/*
 * Keeps a list of attachments in step with a flat array of alternating key and file specification
 * entries, in the layout of a name tree's Names array. The constructor reads the catalog's
 * embedded-file name tree and gathers the pairs from its nodes into that array. It then wraps each
 * pair as an attachment. Inserts, replacements, removals and clears each edit the list and the
 * array together, so item i sits at array positions 2i and 2i+1.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents file attachments collection.
    /// </summary>
    public class PdfDocumentFileAttachmentCollection : Collection<PdfDocumentFileAttachment>
    {
        /// <summary>
        /// An alternating array: each even index holds a key string and the odd index after it
        /// holds that key's file specification dictionary.
        /// </summary>
        private PdfCosArray namesArray;

        internal PdfDocumentFileAttachmentCollection(PdfCosDictionary catalog)
        {
            PdfCosDictionary pdfCosDictionary = catalog[PdfNames.Names] as PdfCosDictionary;
            if (pdfCosDictionary != null)
            {
                PdfCosDictionary pdfCosDictionary2 = pdfCosDictionary[PdfNames.EmbeddedFiles] as PdfCosDictionary;
                if (pdfCosDictionary2 != null)
                {
                    // Pairs from the whole tree are copied into one new array instead of reusing
                    // any single node's Names array.
                    namesArray = FlattenNameTree(pdfCosDictionary2);
                }
            }
            if (namesArray == null)
            {
                namesArray = new PdfCosArray();
            }
            // base.InsertItem is called directly because the pairs are already in namesArray, and
            // the override would insert them a second time. For example, array indexes 4 and 5
            // become item 2.
            for (int i = 0; i < namesArray.Length; i += 2)
            {
                PdfCosDictionary fileSpecificationDictionary = namesArray[i + 1] as PdfCosDictionary;
                PdfDocumentFileAttachment pdfDocumentFileAttachment = new PdfDocumentFileAttachment(fileSpecificationDictionary);
                pdfDocumentFileAttachment.Key = (namesArray[i] as PdfCosString);
                base.InsertItem(i / 2, pdfDocumentFileAttachment);
            }
        }

        internal PdfCosArray CosArray
        {
            get
            {
                return namesArray;
            }
        }

        private PdfCosArray FlattenNameTree(PdfCosDictionary root)
        {
            PdfCosArray pdfCosArray = new PdfCosArray();
            CollectNames(pdfCosArray, root);
            return pdfCosArray;
        }

        private void CollectNames(PdfCosArray names, PdfCosDictionary node)
        {
            // A node's own pairs are collected before its kids are visited, so entries keep the
            // tree's depth-first order.
            PdfCosArray pdfCosArray = node[PdfNames.Names] as PdfCosArray;
            if (pdfCosArray != null)
            {
                for (int i = 0; i < pdfCosArray.Length; i += 2)
                {
                    PdfCosString pdfCosString = pdfCosArray[i] as PdfCosString;
                    PdfCosDictionary pdfCosDictionary = pdfCosArray[i + 1] as PdfCosDictionary;
                    // Pairs whose value is not a dictionary are skipped, which keeps the output
                    // strictly in key/value pairs.
                    if (pdfCosDictionary != null)
                    {
                        names.Add(pdfCosString);
                        names.Add(pdfCosDictionary);
                    }
                }
            }
            PdfCosArray pdfCosArray2 = node[PdfNames.Kids] as PdfCosArray;
            if (pdfCosArray2 != null)
            {
                for (int j = 0; j < pdfCosArray2.Length; j++)
                {
                    PdfCosDictionary kid = pdfCosArray2[j] as PdfCosDictionary;
                    CollectNames(names, kid);
                }
            }
        }

        protected override void InsertItem(int index, PdfDocumentFileAttachment newItem)
        {
            // Adding an instance that is already in the list is ignored, and nothing is written to
            // the array.
            if (base.IndexOf(newItem) == -1)
            {
                base.InsertItem(index, newItem);
                if (string.IsNullOrEmpty(newItem.Key.Value))
                {
                    // An empty key becomes the current tick count followed by the new item count;
                    // for example, ticks 638000000000000000 with 3 items give
                    // "6380000000000000003".
                    newItem.Key.Value = DateTime.Now.Ticks.ToString() + base.Count.ToString();
                }
                // Array positions are twice the list index: inserting at index 1 puts the key at 2
                // and the dictionary at 3, and later pairs shift by two.
                namesArray.Insert(index * 2, newItem.Key);
                namesArray.Insert(index * 2 + 1, newItem.FileSpecification.CosDictionary);
            }
        }

        protected override void SetItem(int index, PdfDocumentFileAttachment newItem)
        {
            base.SetItem(index, newItem);
            namesArray[index * 2] = newItem.Key;
            namesArray[index * 2 + 1] = newItem.FileSpecification.CosDictionary;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // The value at 2i+1 is removed first, so index 2i still points at the key when that is
            // removed.
            namesArray.RemoveAt(index * 2 + 1);
            namesArray.RemoveAt(index * 2);
        }

        protected override void ClearItems()
        {
            namesArray.Clear();
            base.ClearItems();
        }

        internal void SortByKey()
        {
            bool flag = false;
            for (int i = 0; i < base.Count; i++)
            {
                // Each key is re-encoded as a PDF text string before sorting, so keys are stored
                // in the form they are written in.
                byte[] key = VectorDictionary.EncodeString(base[i].Key.Value);
                base[i].Key.Value = VectorDictionary.DecodeString(key, 0, key.Length);
            }
            // A bubble sort by ordinal key comparison. The swaps go through the indexer, which
            // calls SetItem, so namesArray is reordered along with the list.
            while (!flag)
            {
                flag = true;
                for (int j = 0; j < base.Count - 1; j++)
                {
                    if (string.CompareOrdinal(base[j].Key.Value, base[j + 1].Key.Value) > 0)
                    {
                        PdfDocumentFileAttachment value = base[j];
                        base[j] = base[j + 1];
                        base[j + 1] = value;
                        flag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Return reference to attachment file by name.
        /// </summary>
        /// <param name="name">The attachment name.</param>
        /// <returns>File attachment with given name or null reference if attachment is not found.</returns>
        public PdfDocumentFileAttachment this[string name]
        {
            get
            {
                PdfDocumentFileAttachment result = null;
                for (int i = 0; i < base.Count; i++)
                {
                    // A linear search by exact key: the first match wins, and null is returned
                    // when nothing matches.
                    if (base[i].Key.Value == name)
                    {
                        result = base[i];
                        break;
                    }
                }
                return result;
            }
        }
    }
}
