/*
 * Holds form fields in one of two modes chosen by page: with page null it is the document form's
 * list, filled through AddToForm and the list helpers, and with a page set it is that page's list,
 * filled through the ordinary Collection methods. Adding to a page list puts the field's widgets
 * into the page annotations and, when the page belongs to a document, joins the field to the
 * document form so each name maps to one field. Removing from a page list detaches the widgets on
 * that page and drops the field from the form once it has no widgets left; removing from the form
 * list detaches every widget from its page.
 */
using System;
using System.Collections.ObjectModel;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfFieldCollection : Collection<PdfField>
	{
		#region Members

		private PdfForm form;
		private bool flag;
		private PdfPage page;

		#endregion

		#region Constructors

		/// <summary>
		/// Ensures the AcroForm dictionary has a Fields array, creating an empty one when it is
		/// missing; a null form skips this.
		/// </summary>
		internal PdfFieldCollection(PdfForm form)
		{
			this.form = form;

			if (form != null)
			{
				PdfCosArray fields = form.AcroFormDictionary[PdfNames.Fields] as PdfCosArray;

				if (fields == null)
				{
					fields = new PdfCosArray();
					form.AcroFormDictionary[PdfNames.Fields] = fields;
				}
			}
		}

		#endregion

		#region Properties

		internal bool OrderPlugin
		{
			get
			{
				return flag;
			}
			set
			{
				flag = value;
			}
		}

		internal PdfPage Page
		{
			get
			{
				return page;
			}
			set
			{
				page = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only the form-level collection accepts this; a field whose name is already listed is
		/// registered with the form but not listed twice.
		/// </summary>
		internal void AddToForm(PdfField field)
		{
			if (page != null)
			{
				throw new InvalidOperationException(XmlFileSite.SaveToolbox(224589));
			}

			field.Form = form;
			form.AddField(field, field.Name);

			if (this[field.Name] == null)
			{
				base.InsertItem(Count, field);
			}
		}

		protected override void InsertItem(int index, PdfField newItem)
		{
			// Page-level only, so the public Add and Insert of the form list throw here.
			if (page == null)
			{
				throw new ArgumentException(XmlFileSite.SaveToolbox(224692));
			}

			int i = 0;

			for (i = 0; i < newItem.Widgets.Count; i++)
			{
				// A widget with rotation 0 takes the page rotation, e.g. 90 on a turned page.
				if (newItem.Widgets[i].Rotation == 0)
				{
					newItem.Widgets[i].Rotation = page.Rotation;
				}

				page.Annotations.Add(newItem.Widgets[i]);
			}

			bool merged = false;

			// A same-named field already on this page takes the new widgets, and the new field
			// itself is not listed.
			if (this[newItem.Name] != null)
			{
				newItem.SplitMergedWidget();
				this[newItem.Name].SplitMergedWidget();

				for (int j = 0; j < newItem.Widgets.Count; j++)
				{
					newItem.Widgets[j].Field = null;
					this[newItem.Name].Widgets.Add(newItem.Widgets[j]);
				}

				merged = true;
			}

			if (page.Document != null && !merged)
			{
				// JoinForm may return the form's existing field of that name, which is then listed
				// here in place of newItem.
				newItem = JoinForm(newItem);
			}

			if (!merged && IndexOf(newItem) == -1)
			{
				base.InsertItem(index, newItem);
			}
		}

		/// <summary>
		/// Joins a field of this page to the document's form, so one name maps to one field
		/// document-wide: a field whose name the form already holds gives its widgets to that
		/// field, which is returned to stand in its place; any other field is registered with the
		/// form and returned.
		/// </summary>
		internal PdfField JoinForm(PdfField newItem)
		{
			PdfField existing = page.Document.Form.Fields[newItem.Name];

			if (existing != null)
			{
				newItem.SplitMergedWidget();
				existing.SplitMergedWidget();

				for (int j = 0; j < newItem.Widgets.Count; j++)
				{
					newItem.Widgets[j].Field = null;
					existing.Widgets.Add(newItem.Widgets[j]);
				}

				return existing;
			}

			page.Document.Form.Fields.AddToForm(newItem);
			return newItem;
		}

		protected override void RemoveItem(int index)
		{
			PdfField field = this[index];

			if (page != null)
			{
				for (int i = field.Widgets.Count - 1; i >= 0; i--)
				{
					// Comparing as object avoids any overloaded equality; the reverse loop keeps
					// indexes valid as widgets are removed.
					if ((object)field.Widgets[i].Page == (object)page)
					{
						field.Widgets.Remove(field.Widgets[i]);
					}
				}

				if (field.Widgets.Count == 0 && page.Document != null)
				{
					page.Document.Form.Fields.Remove(field);
				}
			}
			else
			{
				for (int i = field.Widgets.Count - 1; i >= 0; i--)
				{
					field.Widgets[i].Page.Annotations.Remove(field.Widgets[i]);
				}

				form.UpdateAcroForm(field);
			}

			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			int count = Count;

			if (page != null)
			{
				for (int i = count - 1; i >= 0; i--)
				{
					RemoveAt(i);
				}
			}
			else
			{
				// Clearing the form list clears every page list, whose removals detach widgets and
				// drop emptied fields from the form.
				for (int i = 0; i < form.Document.Pages.Count; i++)
				{
					if (form.Document.Pages[i].Fields != null)
					{
						form.Document.Pages[i].Fields.Clear();
					}
				}
			}

			base.ClearItems();
		}

		/// <summary>
		/// These three list helpers change only membership, through the base methods, without the
		/// widget and page work of the overrides.
		/// </summary>
		internal void RemoveFromList(PdfField field)
		{
			int index = IndexOf(field);

			if (index != -1)
			{
				base.RemoveItem(index);
			}
		}

		internal void AddToList(PdfField field)
		{
			int index = IndexOf(field);

			if (index == -1)
			{
				base.InsertItem(Count, field);
			}
		}

		internal void InsertIntoList(int index, PdfField field)
		{
			if (IndexOf(field) == -1)
			{
				base.InsertItem(index, field);
			}
		}

		/// <summary>
		/// Returns the first widget of any listed field whose AddPackage equals dictionary by ==,
		/// or null when none does.
		/// </summary>
		internal PdfFieldWidget FindWidget(PdfCosDictionary dictionary)
		{
			for (int i = 0; i < Count; i++)
			{
				PdfFieldWidgetCollection widgets = this[i].Widgets;

				for (int j = 0; j < widgets.Count; j++)
				{
					if (widgets[j].AddPackage == dictionary)
					{
						return widgets[j];
					}
				}
			}

			return null;
		}

		#endregion

		#region Indexers

		public PdfField this[string name]
		{
			get
			{
				// Linear search with string ==, so matching is case-sensitive and the first of any
				// duplicate names wins; null when none matches.
				for (int i = 0; i < Count; i++)
				{
					if (this[i].Name == name)
					{
						return this[i];
					}
				}

				return null;
			}
		}

		#endregion

		#region Methods

		public void Remove(string name)
		{
			PdfField field = this[name];

			if (field != null)
			{
				Remove(field);
			}
		}

		#endregion
	}
}
