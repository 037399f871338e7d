using System;
using System.Collections.ObjectModel;

using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics.OptionalContent
{
    /// <summary>
    /// Represents a display tree.
    /// </summary>
    public class PdfOptionalContentDisplayTree
    {
        private PdfOptionalContentDisplayTreeNodeCollection nodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOptionalContentDisplayTree"/> class.
        /// </summary>
        public PdfOptionalContentDisplayTree()
        {
            this.nodes = new PdfOptionalContentDisplayTreeNodeCollection();
        }

        /// <summary>
        /// Reads a flat order array. A group or string entry adds a node. An array that follows a
        /// node becomes that node's children and replaces any children set earlier, unless it starts
        /// with a string. An array starting with a string, or with no node before it, adds only its
        /// first node.
        /// </summary>
        internal PdfOptionalContentDisplayTree(PdfCosArray array, TemplateCollection groups)
            : this()
        {
            PdfOptionalContentDisplayTreeNode node = null;

            for (int i = 0; i < array.Length; i++)
            {
                PdfCosDictionaryContainer dictCont = array[i] as PdfCosDictionaryContainer;

                if (dictCont != null)
                {
                    // Dictionaries that are not among the known groups are ignored.
                    PdfOptionalContentGroup group = groups.FindGroup(dictCont);

                    if (group != null)
                    {
                        node = new PdfOptionalContentDisplayTreeNode(group);
                        this.nodes.Add(node);
                    }
                }

                PdfCosString str = array[i] as PdfCosString;

                if (str != null)
                {
                    node = new PdfOptionalContentDisplayTreeNode(str.Value);
                    this.nodes.Add(node);
                }

                PdfCosArray arr = array[i] as PdfCosArray;

                if (arr != null)
                {
                    if (node != null && !(arr.Length > 0 && arr[0] is PdfCosString))
                    {
                        // The node here is the most recent one added, even if other entries came
                        // in between.
                        node.Nodes = new PdfOptionalContentDisplayTreeNodeCollection(arr, groups);
                    }
                    else
                    {
                        PdfOptionalContentDisplayTreeNodeCollection tree = new PdfOptionalContentDisplayTreeNodeCollection(arr, groups);

                        if (tree.Count > 0)
                        {
                            this.nodes.Add(tree[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of child nodes.
        /// </summary>
        public PdfOptionalContentDisplayTreeNodeCollection Nodes
        {
            get
            {
                return nodes;
            }
        }

        internal PdfCosArray ToOrderArray()
        {
            return nodes.ToOrderArray();
        }
    }

    /// <summary>
    /// Represent a display tree node or group.
    /// </summary>
    public class PdfOptionalContentDisplayTreeNode
    {
        private string label;
        private PdfOptionalContentGroup group;
        private PdfOptionalContentDisplayTreeNodeCollection nodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOptionalContentDisplayTreeNode"/> class.
        /// </summary>
        /// <param name="group">The group to initialize the node with.</param>
        public PdfOptionalContentDisplayTreeNode(PdfOptionalContentGroup group)
        {
            this.Group = group;
            this.label = null;
            this.nodes = new PdfOptionalContentDisplayTreeNodeCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOptionalContentDisplayTreeNode" /> class.
        /// </summary>
        /// <param name="label">The label to initialize the node with.</param>
        public PdfOptionalContentDisplayTreeNode(String label)
        {
            this.Label = label;
            this.group = null;
            this.nodes = new PdfOptionalContentDisplayTreeNodeCollection();
        }

        /// <summary>
        /// Gets or sets a node label.
        /// </summary>
        public String Label
        {
            get
            {
                return label;
            }
            // Setting a label removes the group, so a node holds exactly one of the two.
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(XmlFileSite.SaveToolbox(274496));
                }

                label = value;
                group = null;
            }
        }

        /// <summary>
        /// Gets or sets a the optional content group associated with this node.
        /// </summary>
        public PdfOptionalContentGroup Group
        {
            get
            {
                return group;
            }
            // Setting a group removes the label, so the node is never both.
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(XmlFileSite.SaveToolbox(274507));
                }

                group = value;
                label = null;
            }
        }

        /// <summary>
        /// Gets a collection of child nodes.
        /// </summary>
        public PdfOptionalContentDisplayTreeNodeCollection Nodes
        {
            get
            {
                return nodes;
            }
            internal set
            {
                nodes = value;
            }
        }

        /// <summary>
        /// Returns the entries this node adds to its parent's array. For example, a group with
        /// children gives [group, [children]], and a label with children gives one nested array
        /// [label, child...].
        /// </summary>
        internal PdfCosArray ToOrderEntries()
        {
            PdfCosArray cosArray = new PdfCosArray();

            // The group's own dictionary is added, not a copy, so it shares identity with the
            // document's group list.
            if (group != null)
            {
                cosArray.Add(group.CosDictionary);

                if (nodes.Count > 0)
                {
                    cosArray.Add(nodes.ToOrderArray());
                }
            }
            else
            {
                if (nodes.Count > 0)
                {
                    PdfCosArray innerArray = new PdfCosArray();
                    innerArray.Add(new PdfCosString(label));

                    PdfCosArray inner = nodes.ToOrderArray();

                    for (int i = 0; i < inner.Length; i++)
                    {
                        innerArray.Add(inner[i]);
                    }

                    cosArray.Add(innerArray);
                }
                else
                {
                    cosArray.Add(new PdfCosString(label));
                }
            }

            return cosArray;
        }
    }

    /// <summary>
    /// Represents a collection of <see cref="PdfOptionalContentDisplayTreeNode"/> class.
    /// </summary>
    public class PdfOptionalContentDisplayTreeNodeCollection : Collection<PdfOptionalContentDisplayTreeNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOptionalContentDisplayTreeNodeCollection"/> class.
        /// </summary>
        public PdfOptionalContentDisplayTreeNodeCollection()
            : base()
        {
        }

        /// <summary>
        /// When the array starts with a string, that string becomes a label node and every later
        /// entry goes under it. This reverses what ToOrderEntries writes for a labelled node.
        /// </summary>
        internal PdfOptionalContentDisplayTreeNodeCollection(PdfCosArray array, TemplateCollection groups)
            : this()
        {

            PdfOptionalContentDisplayTreeNodeCollection colViewRef = this;
            PdfOptionalContentDisplayTreeNode node = null;

            for (int i = 0; i < array.Length; i++)
            {
                PdfCosDictionaryContainer dictCont = array[i] as PdfCosDictionaryContainer;

                if (dictCont != null)
                {
                    PdfOptionalContentGroup group = groups.FindGroup(dictCont);

                    if (group != null)
                    {
                        node = new PdfOptionalContentDisplayTreeNode(group);
                        colViewRef.Add(node);
                    }
                }

                PdfCosString str = array[i] as PdfCosString;

                if (str != null)
                {
                    node = new PdfOptionalContentDisplayTreeNode(str.Value);
                    colViewRef.Add(node);

                    // Only a leading string starts a labelled subtree. A string anywhere else is a
                    // plain sibling.
                    if (i == 0)
                    {
                        colViewRef = node.Nodes;
                    }
                }

                PdfCosArray arr = array[i] as PdfCosArray;

                if (arr != null)
                {
                    if (arr.Length > 0 && arr[0] is PdfCosString)
                    {
                        // An array starting with a string is a labelled sibling, not children.
                        colViewRef.Add(new PdfOptionalContentDisplayTreeNodeCollection(arr, groups)[0]);
                    }
                    else if (node != null)
                    {
                        node.Nodes = new PdfOptionalContentDisplayTreeNodeCollection(arr, groups);
                    }
                }
            }
        }

        #region Collection

        /// <summary>
        /// Inserts the specified <paramref name="newItem"/> to the collection at the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index to insert the item at.</param>
        /// <param name="newItem">The <see cref="PdfOptionalContentDisplayTreeNode"/> to insert. </param>
        protected override void InsertItem(int index, PdfOptionalContentDisplayTreeNode newItem)
        {
            // The same node instance is never added twice, and a repeated Add does nothing.
            // Separate nodes with equal values are still allowed.
            if (base.IndexOf(newItem) == -1)
            {
                base.InsertItem(index, newItem);
            }
        }

        /// <summary>
        /// Sets the <paramref name="newItem"/> in the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index to set the item at.</param>
        /// <param name="newItem">The <see cref="PdfOptionalContentDisplayTreeNode"/> to set. </param>
        protected override void SetItem(int index, PdfOptionalContentDisplayTreeNode newItem)
        {
            base.SetItem(index, newItem);
        }

        /// <summary>
        /// Removes the <see cref="PdfOptionalContentDisplayTreeNode"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="PdfOptionalContentDisplayTreeNode"/> to remove. </param>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
        }
        #endregion

        /// <summary>
        /// Joins the entry lists of all nodes into one array, so a group node and its child array
        /// sit side by side.
        /// </summary>
        internal PdfCosArray ToOrderArray()
        {
            PdfCosArray cosArray = new PdfCosArray();

            for (int i = 0; i < this.Count; i++)
            {
                PdfCosArray innerArray = this[i].ToOrderEntries();

                for (int j = 0; j < innerArray.Length; j++)
                {
                    cosArray.Add(innerArray[j]);
                }
            }

            return cosArray;
        }
    }
}
