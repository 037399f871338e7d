/*
 * Reads a document's named destinations into a list and keeps a flat array of name/value pairs in
 * step with it. The constructor takes the pairs from a top-level Dests dictionary or, failing
 * that, by walking the Dests name tree under Names. It then builds one item for each pair whose
 * value is a dictionary or an array. The insert, set, remove and clear overrides mirror every list
 * change into the pair array at twice the item's index, and SortByName reorders both by name.
 * Lookup by name uses a dictionary when one was requested at construction, else a linear search.
 */
namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class PdfNamedDestinationCollection : Collection<PdfNamedDestination> {
        private Dictionary<string, PdfNamedDestination> nameLookup;

        private PdfCosArray namesArray;

        internal PdfNamedDestinationCollection(PdfCosDictionary document, bool useLookup) {
            PdfCosDictionary dests = document[PdfNames.Dests] as PdfCosDictionary;

            if (dests != null) {
                namesArray = new PdfCosArray();

                // A Dests dictionary is turned into the same flat string/value layout a name tree
                // gives. Each name key becomes a string of the name's text, without its "/".
                foreach (KeyValuePair<PdfCosName, PdfCosObject> kvp in dests.DisposeMemory) {
                    namesArray.Add(new PdfCosString(kvp.Key.Value.Substring(1)));
                    namesArray.Add(kvp.Value);
                }
            }
            else {
                // The Names route is tried only when there is no top-level Dests dictionary.
                PdfCosDictionary names = document[PdfNames.Names] as PdfCosDictionary;

                if (names != null) {
                    dests = names[PdfNames.Dests] as PdfCosDictionary;

                    if (dests != null) {
                        namesArray = FlattenNameTree(dests);
                    }
                }
            }

            // With neither source present, the list starts empty but still owns an array, which
            // the overrides below write into.
            if (namesArray == null) {
                namesArray = new PdfCosArray();
            }

            int pos = 0;

            // Pairs are read in steps of two. A value that is a bare array is wrapped in a new
            // dictionary under D, and values of any other type make no item.
            for (int i = 0; i < namesArray.Length; i += 2) {
                PdfCosDictionary dictionary = namesArray[i + 1] as PdfCosDictionary;

                if (dictionary == null) {
                    PdfCosArray array = namesArray[i + 1] as PdfCosArray;

                    if (array != null) {
                        dictionary = new PdfCosDictionary();
                        dictionary[PdfNames.D] = array;
                    }
                }

                if (dictionary != null) {
                    PdfNamedDestination dest = new PdfNamedDestination(dictionary);
                    dest.NameString = namesArray[i] as PdfCosString;

                    // Items go in through base.InsertItem, which bypasses this class's override,
                    // because their pairs are already in namesArray.
                    base.InsertItem(pos, dest);

                    pos++;
                }
            }

            if (useLookup) {
                nameLookup = new Dictionary<string, PdfNamedDestination>();

                for (int i = 0; i < base.Count; i++) {
                    // When two items share a name, the later one wins here, whereas the linear
                    // search in the indexer returns the first.
                    nameLookup[base[i].Name] = base[i];
                }
            }
        }

        internal PdfCosArray NamesArray { get { return namesArray; } }

        private PdfCosArray FlattenNameTree(PdfCosDictionary namesSubTree) {
            PdfCosArray array = new PdfCosArray();

            CollectNames(array, namesSubTree);

            return array;
        }

        private void CollectNames(PdfCosArray namesArray, PdfCosDictionary namesSubTree) {
            CollectNames(namesArray, namesSubTree, new List<PdfCosDictionary>());
        }

        /// <summary>
        /// Ancestors holds the subtrees on the current path, and a subtree already on it is
        /// skipped, so a Kids chain that loops back stops instead of recursing forever. The entry
        /// is popped on return, so a subtree reached by two separate paths is read each time.
        /// </summary>
        private void CollectNames(PdfCosArray namesArray, PdfCosDictionary namesSubTree, List<PdfCosDictionary> ancestors) {
            for (int a = 0; a < ancestors.Count; a++) {
                if (object.ReferenceEquals(ancestors[a], namesSubTree)) {
                    return;
                }
            }

            ancestors.Add(namesSubTree);

            PdfCosArray names = namesSubTree[PdfNames.Names] as PdfCosArray;

            if (names != null) {
                // Names holds alternating keys and values, and halving drops an unpaired last
                // element, so 5 elements give 2 pairs.
                int nameCount = names.Length / 2;

                for (int i = 0; i < nameCount; i++) {
                    PdfCosString key = names[2 * i] as PdfCosString;
                    PdfCosObject val = names[2 * i + 1] as PdfCosDictionary;

                    if (val == null) {
                        val = names[2 * i + 1] as PdfCosArray;
                    }

                    // Pairs whose value is neither a dictionary nor an array are left out.
                    if (val != null) {
                        namesArray.Add(key);
                        namesArray.Add(val);
                    }
                }
            }

            PdfCosArray kids = namesSubTree[PdfNames.Kids] as PdfCosArray;

            if (kids != null) {
                for (int i = 0; i < kids.Length; i++) {
                    PdfCosDictionary kidsSubTree = kids[i] as PdfCosDictionary;
                    CollectNames(namesArray, kidsSubTree, ancestors);
                }
            }

            ancestors.RemoveAt(ancestors.Count - 1);
        }

        protected override void InsertItem(int index, PdfNamedDestination newItem) {
            // An item already in the list is ignored, so adding the same instance a second time
            // does nothing.
            if (base.IndexOf(newItem) == -1) {
                base.InsertItem(index, newItem);

                // An unnamed item gets a key made from the tick count plus the new item count,
                // while the item's own name is left as it is.
                if (string.IsNullOrEmpty(newItem.Name)) {
                    namesArray.Insert(index * 2, new PdfCosString(DateTime.Now.Ticks.ToString() + base.Count.ToString()));
                }
                else {
                    namesArray.Insert(index * 2, newItem.NameString);
                }

                // The key goes in at index*2 and the value right after it; inserting at index 1
                // puts the key at slot 2 and the value at slot 3.
                namesArray.Insert(index * 2 + 1, newItem.DestinationDictionary);
            }
        }

        protected override void SetItem(int index, PdfNamedDestination newItem) {
            base.SetItem(index, newItem);

            namesArray[index * 2] = newItem.NameString;
            namesArray[index * 2 + 1] = newItem.DestinationDictionary;
        }

        protected override void RemoveItem(int index) {
            base.RemoveItem(index);

            // The value is removed before the key, so that index*2 still points at the key when
            // the key is removed.
            namesArray.RemoveAt(index * 2 + 1);
            namesArray.RemoveAt(index * 2);
        }

        protected override void ClearItems() {
            namesArray.Clear();

            base.ClearItems();
        }

        /// <summary>
        /// This is a bubble sort using ordinal comparison, the byte order a name tree needs. It swaps through the base indexer,
        /// so SetItem runs on each swap and namesArray is reordered in step with the items. Passes
        /// repeat until one pass makes no swap.
        /// </summary>
        internal void SortByName() {
            bool finish = false;

            while (!finish) {
                finish = true;

                for (int i = 0; i < base.Count - 1; i++) {
                    if (string.CompareOrdinal(base[i].Name, base[i + 1].Name) > 0) {
                        PdfNamedDestination nd = base[i];
                        base[i] = base[i + 1];
                        base[i + 1] = nd;

                        finish = false;
                    }
                }
            }
        }

        public PdfNamedDestination this[string name] {
            get {
                PdfNamedDestination dest = null;

                if (nameLookup != null) {
                    if (nameLookup.ContainsKey(name)) {
                        dest = nameLookup[name];
                    }
                }
                else {
                    for (int i = 0; i < base.Count; i++) {
                        if (base[i].Name == name) {
                            dest = base[i];
                            break;
                        }
                    }
                }

                return dest;
            }
        }
    }
}
