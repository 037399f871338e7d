using System;
using System.Linq;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents a collection of document level JavaScript blocks.
    /// </summary>
    public class PdfJavaScriptBlockCollection : System.Collections.ObjectModel.Collection<PdfJavaScriptBlock>
    {
        // flattened name tree: pairs of name and script dictionary
        private Mivoza.Pdf.Core.Cos.PdfCosArray namesArray;

        /// <summary>
        /// Builds the block list from the catalog's Names/JavaScript tree. namesArray is kept as
        /// flat pairs, so block k always sits at indexes 2k and 2k+1.
        /// </summary>
        internal PdfJavaScriptBlockCollection(Mivoza.Pdf.Core.Cos.PdfCosDictionary catalog)
        {

            // flatten the JavaScript name tree if the document has one

            Mivoza.Pdf.Core.Cos.PdfCosDictionary tmp1 = catalog[Mivoza.Pdf.Core.PdfNames.Names] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
            if (tmp1 != null)
            {
                Mivoza.Pdf.Core.Cos.PdfCosDictionary tmp2 = tmp1[Mivoza.Pdf.Core.PdfNames.JavaScript] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
                if (tmp2 != null)
                {

                    // If the catalog has no Names dictionary, or it has no JavaScript entry,
                    // namesArray stays null here and the next step replaces it with an empty
                    // array.
                    this.namesArray = FlattenNameTree(tmp2);
                }
            }

            if (this.namesArray == null)
            {

                this.namesArray = new Core.Cos.PdfCosArray();
            }

            for (int i = 0; i < this.namesArray.Length; i += 2)
            {

                // An entry whose value is not a dictionary gives a null scriptDict, but the
                // flattening step below only adds pairs that have a dictionary value.
                Mivoza.Pdf.Core.Cos.PdfCosDictionary scriptDict = this.namesArray[i + 1] as Mivoza.Pdf.Core.Cos.PdfCosDictionary;
                Mivoza.Pdf.PdfJavaScriptBlock pdfJavaScriptBlock = new PdfJavaScriptBlock(scriptDict);
                pdfJavaScriptBlock.Key = this.namesArray[i] as Mivoza.Pdf.Core.Cos.PdfCosString;
                // Calls base.InsertItem because the override would insert the pair into namesArray
                // a second time.
                base.InsertItem(i / 2, pdfJavaScriptBlock);
            }
        }

        internal Mivoza.Pdf.Core.Cos.PdfCosArray NamesArray
        {
            get
            {
                return namesArray;
            }
        }

        private Mivoza.Pdf.Core.Cos.PdfCosArray FlattenNameTree(Mivoza.Pdf.Core.Cos.PdfCosDictionary nameTree)
        {
            Core.Cos.PdfCosArray resultArray = new Core.Cos.PdfCosArray();
            CollectNameTreeEntries(resultArray, nameTree);
            return resultArray;
        }

        /// <summary>
        /// Walks the tree depth first with an explicit stack, so deep trees cannot overflow the
        /// call stack.
        /// </summary>
        private void CollectNameTreeEntries(Mivoza.Pdf.Core.Cos.PdfCosArray result, Mivoza.Pdf.Core.Cos.PdfCosDictionary node)
        {
            System.Collections.Generic.List<Core.Cos.PdfCosDictionary> visited = new System.Collections.Generic.List<Core.Cos.PdfCosDictionary>();
            System.Collections.Generic.Stack<Core.Cos.PdfCosDictionary> pending = new System.Collections.Generic.Stack<Core.Cos.PdfCosDictionary>();
            pending.Push(node);

            while (pending.Count > 0)
            {
                Core.Cos.PdfCosDictionary current = pending.Pop();

                // Nodes are compared by reference, so a Kids cycle or a shared node is read only
                // once and the loop still ends. Each check scans the whole list, so the cost grows
                // as the square of the node count.
                if (IsVisited(visited, current))
                {
                    continue;
                }
                visited.Add(current);

                // Collect the name/value pairs of this node.
                Core.Cos.PdfCosArray objectArray = current[Core.PdfNames.Names] as Core.Cos.PdfCosArray;
                if (objectArray != null)
                {

                    // Integer division drops a trailing unpaired name; for example, 5 entries give
                    // 2 pairs.
                    int j = objectArray.Length / 2;
                    for (int i = 0; i < j; i++)
                    {

                        Core.Cos.PdfCosString name = objectArray[2 * i] as Core.Cos.PdfCosString;
                        Core.Cos.PdfCosDictionary value = objectArray[2 * i + 1] as Core.Cos.PdfCosDictionary;

                        // Pairs whose value is not a dictionary are skipped, which keeps the
                        // result strictly in name/value pairs.
                        if (value != null)
                        {

                            result.Add(name);
                            result.Add(value);
                        }
                    }

                }

                // Visit the child nodes in order.
                Core.Cos.PdfCosArray tmp1 = current[Core.PdfNames.Kids] as Core.Cos.PdfCosArray;
                if (tmp1 != null)
                {
                    // Kids are pushed in reverse so the first kid is popped first, which keeps the
                    // names in document order.
                    for (int i = tmp1.Length - 1; i >= 0; i--)
                    {

                        Core.Cos.PdfCosDictionary tmp2 = tmp1[i] as Core.Cos.PdfCosDictionary;
                        // A kid that is not a dictionary pushes null, and the next check on a
                        // popped null node is not guarded.
                        pending.Push(tmp2);
                    }

                }
            }
        }

        private static bool IsVisited(System.Collections.Generic.List<Core.Cos.PdfCosDictionary> visited, Core.Cos.PdfCosDictionary node)
        {
            foreach (Core.Cos.PdfCosDictionary item in visited)
            {
                if (object.ReferenceEquals(item, node))
                {
                    return true;
                }
            }
            return false;
        }

        // Inserts a block and its name/value pair if the block is not already in the collection.
        protected override void InsertItem(int index, PdfJavaScriptBlock newItem)
        {
            // Adding a block that is already in the collection does nothing, so it never gets a
            // second pair in namesArray.
            if (base.IndexOf(newItem) == -1)
            {

                base.InsertItem(index, newItem);

                if (string.IsNullOrEmpty(newItem.Name))
                {

                    // An unnamed block gets a unique generated name in its own key, so the
                    // names array and the block's Name agree and SortByName can sort it.
                    newItem.Key.Value = DateTime.Now.Ticks.ToString() + base.Count.ToString();
                }

                namesArray.Insert(index * 2, newItem.Key);

                // The value goes in after the name, at index*2+1, so the pair stays in name, value
                // order.
                namesArray.Insert(index * 2 + 1, newItem.CosDictionary);

            }

        }

        protected override void SetItem(int index, PdfJavaScriptBlock newItem)
        {

            base.SetItem(index, newItem);

            // SetItem does not check for duplicates, unlike InsertItem.
            namesArray[index * 2] = newItem.Key;
            namesArray[index * 2 + 1] = newItem.CosDictionary;


        }

        protected override void RemoveItem(int index)
        {


            base.RemoveItem(index);
            // The value is removed first, at the higher index, so the name's index is still
            // correct when it is removed next.
            namesArray.RemoveAt(index * 2 + 1);
            namesArray.RemoveAt(index * 2);


        }

        protected override void ClearItems()
        {

            namesArray.Clear();

            base.ClearItems();

        }

        // Sorts the blocks by name.

        internal void SortByName()
        {

            // Bubble sort through base[i] assignments, which go through SetItem, so namesArray is
            // reordered along with the blocks. Every block has a Name, as InsertItem names the
            // unnamed ones.
            bool sorted = false;

            while (!sorted)
            {

                sorted = true;

                for (int i = 0; i < base.Count - 1; i++)
                {

                    if (string.CompareOrdinal(base[i].Name, base[i + 1].Name) > 0)
                    {

                        PdfJavaScriptBlock tmp = base[i];
                        base[i] = base[i + 1];
                        base[i + 1] = tmp;

                        sorted = false;

                    }
                }
            }

        }

        // Adds an element to the end of the Collection<T>
        public void Add(string javaScript)
        {

            PdfJavaScriptBlock newScript = new PdfJavaScriptBlock();
            newScript.SourceCode = javaScript;

            base.Add(newScript);
        }


        // Get JavaScript script in collection by name.
        // Returns the PdfJavaScriptBlock object from collection with name "name".
        // If collection does not contains block with name "name" "null" value is retured.
        public PdfJavaScriptBlock this[string name]
        {
            get
            {


                PdfJavaScriptBlock scriptObj = null;



                for (int i = 0; i < base.Count; i++)
                {
                    // Returns the first block with a matching name, or null if there is none. The
                    // match is exact and case-sensitive.
                    if (base[i].Name == name)
                    {
                        scriptObj = base[i];
                        break;
                    }
                }

                return scriptObj;

            }
        }

    }

}
