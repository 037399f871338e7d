/// PdfPortfolioFolderCollection.cs

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Portfolios
{
    /// <summary>
    /// Holds the child folders of one folder both as a list and as a chain in the document. The
    /// parent's Child entry points at the first folder and each folder's Next entry at the one
    /// after it. Each overridden mutation relinks the chain around the positions it changes.
    /// </summary>
    public class PdfPortfolioFolderCollection : Collection<PdfPortfolioFolder>
    {
        #region Fields

        PdfPortfolioFolder parent;
        PdfPortfolio doc;

        /// <summary>
        /// One list per thread, holding the dictionaries of folders whose child collections are
        /// still being built further up the call stack. ThreadStatic fields start null on every
        /// thread, hence the lazy creation below.
        /// </summary>
        [ThreadStatic]
        static List<PdfCosDictionary> loadingContainers;

        #endregion

        #region Constructors

        internal PdfPortfolioFolderCollection(PdfPortfolioFolder parent)
        {
            this.parent = parent;
            int i = 0;
            PdfCosDictionary d = parent.Container[PdfNames.Child] as PdfCosDictionary;

            if (d == null)
                return;

            if (loadingContainers == null)
                loadingContainers = new List<PdfCosDictionary>();

            // The visited list stops a Next chain that loops back on itself. The loadingContainers
            // list stops a chain that points back to an ancestor still loading, which would
            // otherwise recurse without end, because each new folder builds its own collection.
            List<PdfCosDictionary> visited = new List<PdfCosDictionary>();
            loadingContainers.Add(parent.Container);
            try
            {
                while (d != null && !ContainsReference(visited, d) && !ContainsReference(loadingContainers, d))
                {
                    visited.Add(d);
                    PdfPortfolioFolder folder = new PdfPortfolioFolder(d);
                    // Uses the base insert so reading an existing chain does not rewrite its Next
                    // links; the loaded folder's Parent is this collection's folder.
                    base.InsertItem(i, folder);                
                    folder.Parent = this.parent;

                    ++i;
                    d = d[PdfNames.Next] as PdfCosDictionary;
                }
            }
            finally
            {
                // Popped in finally so that a failure while loading a subtree does not leave this
                // folder marked as loading on the thread.
                loadingContainers.RemoveAt(loadingContainers.Count - 1);
            }

        }

        #endregion

        #region Methods

        #endregion

        #region Properties

        public PdfPortfolioFolder Parent
        {
            get { return parent; }
        }

        internal PdfPortfolio Document
        {
            get { return doc; }
            set { doc = value; }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Null items are refused. The item is inserted into the list before DoOrdering so that its
        /// neighbours are already in their final positions.
        /// </summary>
        protected override void InsertItem(int index, PdfPortfolioFolder newItem)
        {
            if (newItem == null)
                throw new ArgumentNullException(PdfResources.GetString("PdfPortfolioItemCollection.Exception.0"));

            base.InsertItem(index, newItem);
            newItem.Parent = this.parent;           

            DoOrdering(index, newItem);
            
        }

        protected override void SetItem(int index, PdfPortfolioFolder newItem)
        {
            if (newItem == null)
                throw new ArgumentNullException(PdfResources.GetString("PdfPortfolioItemCollection.Exception.0"));

            // The old folder is taken out of the chain first: its predecessor's Next and its own
            // Next are cleared. DoOrdering then links the new folder in at the same position.
            PdfPortfolioFolder oldItem = base.Items[index];

            // remove from chain
            PdfCosDictionary d = GetPreviousContainer(oldItem.Container);
            if (d != null)
                d[PdfNames.Next] = null;
            oldItem.Container[PdfNames.Next] = null;

            oldItem.Parent = null;

            base.SetItem(index, newItem);
            newItem.Parent = this.parent;    

            DoOrdering(index, newItem);             
        }

        protected override void RemoveItem(int index)
        {
            PdfPortfolioFolder item = base.Items[index];
            // remove item
            base.RemoveItem(index);

            // maintain chain - remove old from chain
            PdfCosDictionary d = GetPreviousContainer(item.Container);
            // The document chain still contains the removed folder, so its predecessor is found by
            // walking from the parent's Child entry. The predecessor is then joined to the removed
            // folder's successor, so A→B→C becomes A→C.
            if (d != null)
                d[PdfNames.Next] = null;

            PdfCosDictionary next = item.Container[PdfNames.Next] as PdfCosDictionary;
            if (d != null && next != null)
                d[PdfNames.Next] = next;
 
            item.Container[PdfNames.Next] = null;

            // Removing the first folder moves the parent's Child entry to the new first folder, or
            // leaves it null when no folder is left.
            if (index == 0)
            {                
                parent.Container[PdfNames.Child] = null;
                if (base.Count > 0)
                    parent.Container[PdfNames.Child] = base.Items[0].Container;
            }

            item.Parent = null;
        }

        protected override void ClearItems()
        {
            // remove child of parent
            parent.Container[PdfNames.Child] = null;

            foreach (PdfPortfolioFolder item in base.Items)
            {
                // Clears each child's own subfolders first, which removes the Child entries
                // throughout the subtree before the list itself is emptied.
                item.Folders.Clear();
            }

            // clear
            base.ClearItems();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Relinks the folder at index by its position. A first folder becomes the parent's Child
        /// and points at the second. A last folder gets no Next and is linked from its predecessor.
        /// A middle folder is joined on both sides, so inserting B at 1 into [A, C] sets A.Next to
        /// B and B.Next to C.
        /// </summary>
        void DoOrdering(int index, PdfPortfolioFolder item)
        {
            if (index == 0)
            {
                if (base.Count > 1)
                    item.Container[PdfNames.Next] = base.Items[1].Container;

                this.parent.Container[PdfNames.Child] = item.Container;
            }
            else if (index == (base.Count - 1))
            {
                item.Container[PdfNames.Next] = null;
                if (base.Count > 1)
                    base.Items[index - 1].Container[PdfNames.Next] = item.Container;
            }
            else
            {
                base.Items[index - 1].Container[PdfNames.Next] = item.Container;
                item.Container[PdfNames.Next] = base.Items[index + 1].Container;
            }
        }
        /// <summary>
        /// Compares by reference, since two distinct dictionaries with equal contents are separate
        /// folders.
        /// </summary>
        static bool ContainsReference(List<PdfCosDictionary> list, PdfCosDictionary item)
        {
            for (int j = 0; j < list.Count; j++)
                if (object.ReferenceEquals(list[j], item))
                    return true;

            return false;
        }

        /// <summary>
        /// Returns the dictionary whose Next entry is the given one. It returns null when the given
        /// dictionary is first or is not in the chain.
        /// </summary>
        PdfCosDictionary GetPreviousContainer(PdfCosDictionary container)
        {
            PdfCosDictionary result = null;
            PdfCosDictionary temp = this.parent.Container[PdfNames.Child] as PdfCosDictionary;

            while (temp != null && !object.ReferenceEquals(temp, container))
            {
                result = temp;
                temp = temp[PdfNames.Next] as PdfCosDictionary;
            }

            return result;
        }

        #endregion
    }
}
