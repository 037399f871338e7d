using System;
using System.Collections.ObjectModel;
using System.Linq;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.OptionalContent;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Keeps the groups in step with the document's array of group dictionaries. The two must stay
    /// index-aligned, because FindGroup maps an array position to a collection position.
    /// </summary>
    internal class TemplateCollection : Collection<PdfOptionalContentGroup>
    {
        private PdfCosArray groupsArray;

        internal TemplateCollection()
        {
            groupsArray = new PdfCosArray();
        }

        /// <summary>
        /// When the properties have no groups array, an empty one is created and stored in them.
        /// Entries that are not dictionaries are skipped, and such entries would break the index
        /// alignment.
        /// </summary>
        internal TemplateCollection(PdfCosDictionary properties)
        {
            this.groupsArray = properties[PdfNames.OCGs] as PdfCosArray;

            if (this.groupsArray == null)
            {
                this.groupsArray = new PdfCosArray();
                properties[PdfNames.OCGs] = this.groupsArray;
            }

            for (int i = 0; i < this.groupsArray.Length; i++)
            {
                PdfCosDictionary dict = this.groupsArray[i] as PdfCosDictionary;

                if (dict != null)
                {
                    PdfOptionalContentGroup ocg = new PdfOptionalContentGroup(dict);
                    // This calls the base insert directly so the array is not modified while it is
                    // being read.
                    base.InsertItem(this.Count, ocg);
                }
            }
        }

        internal PdfCosArray CosArray
        {
            get
            {
                return groupsArray;
            }
            set
            {
                groupsArray = value;
            }
        }

        /// <summary>
        /// Each half of the insert skips duplicates on its own: a group whose dictionary is already
        /// in the array, as when loading, joins the collection alone, unless a group with that
        /// dictionary is already there.
        /// </summary>
        protected override void InsertItem(int index, PdfOptionalContentGroup newItem)
        {
            if (!this.Items.Any(group => group.CosDictionary == newItem.CosDictionary))
            {
                base.InsertItem(index, newItem);
            }

            if (groupsArray.IndexOf(newItem.CosDictionary) == -1)
            {
                groupsArray.Insert(index, newItem.CosDictionary);
            }
        }

        protected override void SetItem(int index, PdfOptionalContentGroup newItem)
        {
            base.SetItem(index, newItem);
            // This replaces the array entry at the same index so the two lists stay aligned.
            groupsArray[index] = newItem.CosDictionary;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            groupsArray.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            groupsArray.Clear();
        }

        /// <summary>
        /// Returns the group whose dictionary is the given object at the same index, or null when
        /// the object is absent.
        /// </summary>
        internal PdfOptionalContentGroup FindGroup(PdfCosObject groupObject)
        {
            PdfOptionalContentGroup result = null;
            int index = this.groupsArray.IndexOf(groupObject);

            if (index != -1)
            {
                result = base[index];
            }

            return result;
        }
    }
}
