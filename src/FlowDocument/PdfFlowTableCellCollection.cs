using System.Collections.ObjectModel;

namespace Mivoza.Pdf.FlowDocument
{
	/// <summary>
	/// Represents table cells collection.
	/// </summary>
	public class PdfFlowTableCellCollection : Collection<PdfFlowTableCell>
	{
		#region Private Fields
		/// <summary>
		///Table row that holds the cell collection.
		/// </summary>
		private PdfFlowTableRow ownerRow;
		#endregion

		#region cTors
		/// <summary>
		/// Initializes new instance of PdfFlowTableCellCollection class.
		/// </summary>
		/// <param name="ownerRow">The row that holds this collection.</param>
		internal PdfFlowTableCellCollection(PdfFlowTableRow ownerRow)
		{
			this.ownerRow = ownerRow;
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// This method is called when table cell is inserted to collection.
		/// </summary>
		protected override void InsertItem(int index, PdfFlowTableCell newItem)
		{
			
			if (newItem != null)
			{
				// Inserted cells are attached to the owning row; a null item is stored without an
				// owner.
				newItem.Row = ownerRow;
			}

			base.InsertItem(index, newItem);
		}

		/// <summary>
		/// This method is called when item is replaced.
		/// </summary>
		protected override void SetItem(int index, PdfFlowTableCell newItem)
		{
			// A replacement cell is attached to the row, while the replaced cell keeps its old row
			// reference.
			if (newItem != null) newItem.Row = ownerRow;
			base.SetItem(index, newItem);
		}

		/// <summary>
		/// This method is called when item is removed from the collection.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			// A removed cell is detached from its row before it leaves the collection.
			if (base[index] != null) base[index].Row = null;
			base.RemoveItem(index);
		}

		/// <summary>
		/// This method is called when collection is cleared.
		/// </summary>
		protected override void ClearItems()
		{
            // Clearing does not reset the Row reference on the removed cells.
            base.ClearItems();
		}
		#endregion
	}
}
