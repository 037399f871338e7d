using System.Collections.ObjectModel;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// The PDF list item collection class.
    /// </summary>
    public class PdfListItemCollection : Collection<PdfListItem>
    {
        /// <summary>
        /// This is the field whose Opt array mirrors this collection index for index.
        /// </summary>
        private PdfListField resourceSet;
        /// <summary>
        /// When set, changes touch only this collection and leave the field's Opt array alone. This
        /// lets items be loaded from an existing Opt without being written back.
        /// </summary>
        private bool noUpdate;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfListItemCollection"/> class.
        /// </summary>
        /// <param name="listField">The list field.</param>
        internal PdfListItemCollection(PdfListField listField)
        {
            resourceSet = listField;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disable field update].
        /// </summary>
        /// <value><c>true</c> if [disable field update]; otherwise, <c>false</c>.</value>
        internal bool DisableFieldUpdate
        {
            get { return noUpdate; }
            set { noUpdate = value; }
        }

        /// <summary>
        /// Inserts an element into the <see cref="T:System.Collections.ObjectModel.Collection`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="newItem">The object to insert.</param>
        protected override void InsertItem(int index, PdfListItem newItem)
        {
            if (!noUpdate)
            {
                // The Opt array must already exist on the field. Each entry is stored as a pair of
                // export value then display name.
                var options = resourceSet.FieldDictionary[PdfNames.Opt] as PdfCosArray;

                var item = new PdfCosArray();

                item.Add(new PdfCosString(newItem.Value));
                item.Add(new PdfCosString(newItem.Name));

                // Inserting at the same index keeps Opt aligned with the collection order.
                options.Insert(index, item);
            }

            base.InsertItem(index, newItem);
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="newItem">The new value for the element at the specified index.</param>
        protected override void SetItem(int index, PdfListItem newItem)
        {
            if (!noUpdate)
            {
                var options = resourceSet.FieldDictionary[PdfNames.Opt] as PdfCosArray;

                var item = new PdfCosArray();

                item.Add(new PdfCosString(newItem.Value));
                item.Add(new PdfCosString(newItem.Name));

                options[index] = item;
            }

            base.SetItem(index, newItem);
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="T:System.Collections.ObjectModel.Collection`1"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            if (!noUpdate)
            {
                var options = resourceSet.FieldDictionary[PdfNames.Opt] as PdfCosArray;

                options.RemoveAt(index);
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the <see cref="T:System.Collections.ObjectModel.Collection`1"/>.
        /// </summary>
        protected override void ClearItems()
        {
            // Clearing empties Opt unless DisableFieldUpdate is set.
            if (!noUpdate)
            {
                var options = resourceSet.FieldDictionary[PdfNames.Opt] as PdfCosArray;

                options.Clear();
            }

            base.ClearItems();
        }
    }
}
