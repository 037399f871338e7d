/*
 * Holds the widgets of one field and keeps the COS tree in step with the list. Inserting a widget
 * sets its Field, adds its dictionary to the field's Kids and sets its Parent; removing undoes all
 * three and takes the widget off its page. Insertion rejects a widget that already belongs to a
 * field and one whose widget type does not match the field type. A widget whose dictionary is the
 * field dictionary itself is listed without touching Kids.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfFieldWidgetCollection : Collection<PdfFieldWidget>
	{
		#region Members

		private PdfField field;

		#endregion

		#region Constructors

		internal PdfFieldWidgetCollection(PdfField field)
		{
			this.field = field;
		}

		#endregion

		#region Methods

		protected override void InsertItem(int index, PdfFieldWidget newItem)
		{
			// A widget must have Field null before it is added, so moving one between fields means
			// clearing Field first.
			if (newItem.Field != null)
			{
				if (newItem.Field == field)
				{
					throw new ArgumentException(XmlFileSite.SaveToolbox(224832));
				}

				throw new ArgumentException(XmlFileSite.SaveToolbox(224945));
			}

			if (field.Type != PdfFieldType.Signature && newItem is PdfSignatureWidget)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225199));
			}

			if (field.Type != PdfFieldType.TextBox && newItem is PdfTextBoxWidget)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225324));
			}

			if (field.Type != PdfFieldType.PushButton && newItem is PdfPushButtonWidget)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225441));
			}

			if (field.Type != PdfFieldType.ComboBox && newItem is PdfComboBoxWidget)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225571));
			}

			if (field.Type != PdfFieldType.CheckBox && newItem is PdfCheckBoxWidget)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(225709));
			}

			if (newItem is PdfRadioButtonWidget)
			{
				if (field.Type != PdfFieldType.RadioButton)
				{
					throw new ArgumentException(XmlFileSite.SaveToolbox(225830));
				}

				// Radio widgets join Kids at this point only when the field already has a Kids
				// array.
				PdfCosArray kids = field.FieldDictionary[PdfNames.Kids] as PdfCosArray;

				if (kids != null && kids.IndexOf(newItem.AddPackage) == -1)
				{
					kids.Add(newItem.AddPackage);
					newItem.AddPackage[PdfNames.Parent] = field.FieldDictionary;
				}
			}

			if (IndexOf(newItem) == -1)
			{
				if (newItem.AddPackage != field.FieldDictionary)
				{
					// The field is split first, so a dictionary serving as both field and widget
					// is separated before its Kids array is read.
					field.SplitMergedWidget();
					PdfCosArray kids = field.FieldDictionary[PdfNames.Kids] as PdfCosArray;

					if (kids.IndexOf(newItem.AddPackage) == -1)
					{
						kids.Add(newItem.AddPackage);
						newItem.AddPackage[PdfNames.Parent] = field.FieldDictionary;
					}
				}

				base.InsertItem(index, newItem);
				// Field is set only after the base insert, so the Field check above also stops a
				// widget from being listed twice.
				newItem.Field = field;

				PdfAnnotationAppearance appearance = newItem.NormalAppearance;
			}
		}

		protected override void SetItem(int index, PdfFieldWidget newItem)
		{
			PdfFieldWidget oldItem = Items[index];
			if (oldItem == newItem)
			{
				return;
			}

			// Inserting first shifts the old widget to index + 1, which is why it is removed
			// there.
			InsertItem(index, newItem);
			RemoveItem(index + 1);
		}

		protected override void RemoveItem(int index)
		{
			PdfFieldWidget widget = Items[index];
			widget.Field.SplitMergedWidget();
			widget.Field = null;

			PdfCosArray kids = field.FieldDictionary[PdfNames.Kids] as PdfCosArray;
			kids.Remove(widget.AddPackage);
			widget.AddPackage[PdfNames.Parent] = null;

			if (widget.Page != null)
			{
				widget.Page.Annotations.Remove(widget);
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// Clearing unlinks every widget from its Field, Kids, Parent and page, as RemoveItem does.
		/// </summary>
		protected override void ClearItems()
		{
			while (Count > 0)
			{
				RemoveItem(Count - 1);
			}

			base.ClearItems();
		}

		#endregion
	}
}
