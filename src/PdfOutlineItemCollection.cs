/*
 * Keeps a list of sibling outline items in step with the linked-list entries of their PDF
 * dictionaries. Each insert, replace and removal goes through the Collection<T> overrides. These
 * set each item's Parent, rewrite Prev and Next on the item and its neighbours through LinkItem,
 * update First and Last on the parent dictionary, and adjust the parent's Count. The parent
 * dictionary is the parent item's dictionary. For the top level, where parentItem is null, it is
 * the Outlines entry of document.NativeFile.ListResource, so a top-level collection needs Document
 * set before it is changed. AddLoaded skips the Count update for items read from a file.
 */
using System;
using System.Linq;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents collection of subordinated bookmarks (out line items).
    /// </summary>
    public class PdfOutlineItemCollection : System.Collections.ObjectModel.Collection<PdfOutlineItem>
    {

        /// <summary>
        /// Null for the top-level collection; in that case the document's outlines dictionary takes
        /// the parent's role.
        /// </summary>
        private PdfOutlineItem parentItem;
        private PdfFixedDocument document;
        /// <summary>
        /// True only while AddLoaded runs, telling InsertItem to leave the parent's Count as
        /// loaded.
        /// </summary>
        private bool loading;

        internal PdfOutlineItemCollection(PdfOutlineItem parentItem)
        {
            this.parentItem = parentItem;

        }

        internal PdfOutlineItem ParentItem
        {

            get
            {

                return parentItem;
            }

            set
            {

                parentItem = value;
            }
        }

        internal PdfFixedDocument Document
        {

            get
            {

                return document;
            }

            set
            {
                document = value;
            }
        }


        /// <summary>
        /// Adds an item read from the file; the parent's Count stays as loaded.
        /// </summary>
        internal void AddLoaded(PdfOutlineItem item)
        {
            // The flag is set around Add because Add reaches the InsertItem override, which checks
            // the flag after linking the item.
            this.loading = true;
            this.Add(item);
            this.loading = false;
        }

        protected override void InsertItem(int index, PdfOutlineItem newItem)
        {

            if (newItem == null)
            {
                throw new ArgumentNullException(Pcl.XmlFileSite.SaveToolbox(212034));
            }

            // The base insert runs first so that base.Count and base.Items already include the new
            // item when LinkItem works out its neighbours.
            base.InsertItem(index, newItem);

            newItem.Parent = parentItem;
            Core.Cos.PdfCosDictionary outlines;

            if (parentItem == null)
            {

                // For top-level items Parent is null, so the outlines dictionary, when present, is
                // written as the Parent entry instead.
                outlines = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;

                // Link top level items to the document outlines dictionary if present.
                if (outlines != null)
                {
                    newItem.Dictionary[Core.PdfNames.Parent] = outlines;
                }
            }

            LinkItem(index, newItem);


            Core.Cos.PdfCosDictionary parentDict = null;

            if (parentItem != null)
            {

                parentDict = parentItem.Dictionary;

            }
            else
            {
                parentDict = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
            }

            // Count keeps its sign: a positive count grows by one; otherwise it moves one further
            // negative. For example, 2 becomes 3 and -2 becomes -3. The root's Count may not be
            // negative, so it always grows. A loaded item leaves the loaded Count as it is.
            if (this.loading)
            {
                return;
            }

            // Reads the key that SaveToolbox returns. A missing Count starts at 0, which becomes
            // -1 under an item parent and 1 under the root.
            int counter = parentDict.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(156672), 0);

            if (counter > 0 || parentItem == null)
            {

                counter++;
            }
            else
            {
                counter--;
            }

            parentDict[Core.PdfNames.Count] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(counter);

        }

        protected override void SetItem(int index, PdfOutlineItem newItem)
        {

            if (newItem == null)
            {
                throw new ArgumentNullException(Pcl.XmlFileSite.SaveToolbox(212034));
            }

            // The replaced item loses its sibling links and its parent before the new item is
            // linked at the same index. Count is left alone because the number of items does not
            // change.
            PdfOutlineItem origItem = base.Items[index];
            origItem.Dictionary[Core.PdfNames.Prev] = null;
            origItem.Dictionary[Core.PdfNames.Next] = null;
            origItem.Parent = null;

            base.SetItem(index, newItem);

            newItem.Parent = parentItem;

            LinkItem(index, newItem);


        }

        protected override void RemoveItem(int index)
        {

            // The item is captured before the base removal because its Prev and Next entries are
            // needed to join its neighbours.
            PdfOutlineItem origItem = base.Items[index];

            base.RemoveItem(index);


            // Each neighbour's link to the removed item is cleared first, and when both neighbours
            // exist they are joined to each other. For items A, B, C, removing B sets A's Next to
            // C and C's Prev to A, while removing A only clears B's Prev.
            Core.Cos.PdfCosDictionary prev = origItem.Dictionary[Core.PdfNames.Prev] as Core.Cos.PdfCosDictionary;
            if (prev != null)
            {

                prev[Core.PdfNames.Next] = null;
            }

            Core.Cos.PdfCosDictionary next = origItem.Dictionary[Core.PdfNames.Next] as Core.Cos.PdfCosDictionary;

            if (next != null)
            {

                next[Core.PdfNames.Prev] = null;
            }

            if (prev != null && next != null)
            {

                prev[Core.PdfNames.Next] = origItem.Dictionary[Core.PdfNames.Next];
                next[Core.PdfNames.Prev] = origItem.Dictionary[Core.PdfNames.Prev];

            }
            origItem.Dictionary[Core.PdfNames.Prev] = null;
            origItem.Dictionary[Core.PdfNames.Next] = null;


            //Update outline dictioanry.
            Core.Cos.PdfCosDictionary parentDict = null;

            if (parentItem != null)
            {
                parentDict = parentItem.Dictionary;

            }
            else
            {

                parentDict = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
            }


            // After removal, index 0 means the first item went, so First moves to the new first
            // item, or stays null when the list is empty.
            if (index == 0)
            {
                parentDict[Core.PdfNames.First] = null;
                if (base.Count > 0)
                {
                    parentDict[Core.PdfNames.First] = base.Items[0].Dictionary;
                }
            }

            // An index equal to the new Count means the removed item was last. For example,
            // removing index 2 of three leaves Count 2, so Last moves to item 1.
            if (index == base.Count)
            {
                parentDict[Core.PdfNames.Last] = null;
                if (base.Count > 0)
                {
                    parentDict[Core.PdfNames.Last] = base.Items[base.Count - 1].Dictionary;
                }
            }

            // Count moves one step toward zero: 3 becomes 2 and -3 becomes -2.
            int counter = parentDict.GetIntegerOrDefault(Pcl.XmlFileSite.SaveToolbox(156672), 0);

            if (counter > 0)
            {
                counter--;

            }
            else
            {
                counter++;
            }

            parentDict[Core.PdfNames.Count] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(counter);


            // Parent is cleared last, after the item's dictionary links have been read and reset.
            origItem.Parent = null;

        }

        protected override void ClearItems()
        {

            Core.Cos.PdfCosDictionary parentDict;

            if (parentItem != null)
            {

                parentDict = parentItem.Dictionary;
            }
            else
            {

                parentDict = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
            }

            // The parent's entries are reset before the children are visited. Each child
            // collection's own Clear then resets that child's First, Last and Count, so the whole
            // subtree is emptied depth first.
            parentDict[Core.PdfNames.First] = null;
            parentDict[Core.PdfNames.Last] = null;
            parentDict[Core.PdfNames.Count] = new Mivoza.Pdf.Core.Cos.PdfCosNumber(0);


            // Clear the children of every item.
            foreach (PdfOutlineItem outline in base.Items)
            {

                outline.Items.Clear();
            }

            base.ClearItems();

        }


        // Links the item with its neighbours in both directions and updates the parent's First and Last entries.

        private void LinkItem(int index, PdfOutlineItem objItem)
        {

            Core.Cos.PdfCosDictionary parentDict = null;
            // Three cases by position, using base.Count after the insert: index 0 links forward,
            // the last index links backward, and a middle index links both ways. With a single
            // item both the first and last branches run, so it becomes both First and Last with no
            // siblings.
            if (index == 0)
            {

                objItem.Dictionary[Core.PdfNames.Prev] = null;

                if (base.Count > 1)
                {

                    objItem.Dictionary[Core.PdfNames.Next] = base.Items[1].Dictionary;
                    base.Items[1].Dictionary[Core.PdfNames.Prev] = objItem.Dictionary;
                    // Clears IsModified on every neighbour whose link is rewritten here.
                    base.Items[1].Dictionary.IsModified = false;

                }
                else
                {
                    objItem.Dictionary[Core.PdfNames.Next] = null;
                }

                if (parentItem != null)
                {

                    parentDict = parentItem.Dictionary;

                }
                else
                {

                    parentDict = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
                }

                parentDict[Core.PdfNames.First] = objItem.Dictionary;

            }

            if (index == base.Count - 1)
            {

                objItem.Dictionary[Core.PdfNames.Next] = null;

                if (base.Count > 1)
                {

                    objItem.Dictionary[Core.PdfNames.Prev] = base.Items[index - 1].Dictionary;
                    base.Items[index - 1].Dictionary[Core.PdfNames.Next] = objItem.Dictionary;
                    base.Items[index - 1].Dictionary.IsModified = false;
                }
                else
                {

                    objItem.Dictionary[Core.PdfNames.Prev] = null;
                }

                if (parentItem != null)
                {

                    parentDict = parentItem.Dictionary;

                }
                else
                {

                    parentDict = document.NativeFile.ListResource[Core.PdfNames.Outlines] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
                }

                parentDict[Core.PdfNames.Last] = objItem.Dictionary;
            }

            // For example, inserting at index 1 into a list that now has three items points items
            // 0 and 2 at the new item, replacing their direct link to each other.
            if (index > 0 && index < base.Count - 1)
            {

                objItem.Dictionary[Core.PdfNames.Prev] = base.Items[index - 1].Dictionary;
                base.Items[index - 1].Dictionary[Core.PdfNames.Next] = objItem.Dictionary;
                base.Items[index - 1].Dictionary.IsModified = false;

                objItem.Dictionary[Core.PdfNames.Next] = base.Items[index + 1].Dictionary;
                base.Items[index + 1].Dictionary[Core.PdfNames.Prev] = objItem.Dictionary;
                base.Items[index + 1].Dictionary.IsModified = false;
            }


        }

    }

}
