/*
 * Creates and wraps checkbox form fields whose state lives in their checkbox widgets. The public
 * constructor builds a new field dictionary that also holds widget entries (button type, off
 * state, border, appearance). It then registers that dictionary through
 * MenuProvider.BuildParentChain, creates the widgets and gives the first one a default font,
 * colour and appearances. The internal constructor wraps an existing dictionary instead. Value
 * reads and writes map onto each widget's Checked flag and ExportValue.
 */
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfCheckBoxField : PdfField
	{
		public PdfCheckBoxField(string name)
            : base(name)
		{
			ListPath(name);

			// set properties
			Type = PdfFieldType.CheckBox;

			FieldDictionary[PdfNames.FT] = PdfNames.Btn;
			
				// create widget dictionary
				FieldDictionary[PdfNames.Type] = PdfNames.Annot;
				FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;
				FieldDictionary[PdfNames.H] = PdfNames.I;
				FieldDictionary[PdfNames.AS] = PdfNames.Off;
				FieldDictionary[PdfNames.V] = PdfNames.Off;
				// A 1 by 1 point rectangle at the origin, matching the 1 by 1 appearances set at
				// the end of the constructor.
				FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
				// 4 is the PDF Print annotation flag.
				FieldDictionary[PdfNames.F] = new PdfCosNumber(4);
				FieldDictionary[PdfNames.T] = new PdfCosString(name);

				// add border
				var bs = new PdfCosDictionary();
				bs[PdfNames.S] = PdfNames.S; // Style: Solid
				bs[PdfNames.W] = new PdfCosNumber(1); // Width: 1 point
				FieldDictionary[PdfNames.BS] = bs;

			// add appearance
			var n = new PdfCosDictionary();
			// Lists Yes as the on-state name in the normal appearance dictionary.
			n[PdfNames.Yes] = PdfCosNull.Instance;
			var ap = new PdfCosDictionary();
			ap[PdfNames.N] = n;
			FieldDictionary[PdfNames.AP] = ap;

			// save field dictionary
			RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);

			// quote form
			CreateWidgets();

            // Relies on CreateWidgets having produced at least one widget, and the casts below
            // need it to be a PdfCheckBoxWidget.
            Widgets[0].Font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10); // default font
            Widgets[0].TextColor = new PdfRgbColor(0, 0, 0); // black

            ((PdfCheckBoxWidget)Widgets[0]).CheckedStateNormalAppearance = new PdfAnnotationAppearance(1, 1);
            ((PdfCheckBoxWidget)Widgets[0]).UncheckedStateNormalAppearance = new PdfAnnotationAppearance(1, 1);
		}

		/// <summary>
		/// With register false, name and RootDictionary are left unset.
		/// </summary>
		internal PdfCheckBoxField(string fieldName, PdfCosDictionary fieldDictionary, bool register)
			: base(fieldName)
		{

			// set properties
			Type = PdfFieldType.CheckBox;

			// cos dictionary
			FieldDictionary			= fieldDictionary;

			// add field to documents field dictionary
			if(register)
			{
				name = fieldName;

				// save field dictionary
				RootDictionary			= MenuProvider.BuildParentChain(FieldDictionary);
			}

            // quote form
            CreateWidgets();

		}

		public bool Checked
		{
			get
			{
				// True if any widget is checked; false when there are no widgets.
				var retVal = false;

				for(int i = 0; i < Widgets.Count; i++)
				{
					var checkBoxWidget = Widgets[i] as PdfCheckBoxWidget;
					retVal = retVal || checkBoxWidget.Checked;
				}

				return retVal;
			}
			set
			{
				for(int i = 0; i < Widgets.Count; i++)
				{
					var checkBoxWidget = Widgets[i] as PdfCheckBoxWidget;
					checkBoxWidget.Checked = value;
				}
			}
		}

		/// <summary>
		/// Returns the export value of the first checked widget, or an empty string if none is
		/// checked.
		/// </summary>
		protected override object GetFieldValue()
		{
			for(int i = 0; i < Widgets.Count; i++)
			{
				var checkBoxWidget = Widgets[i] as PdfCheckBoxWidget;
				if (checkBoxWidget.Checked)
					return checkBoxWidget.ExportValue;
			}

			return "";
		}

		protected override void SetFieldValue(object value)
		{
			if (value == null)
			{
				Checked = false;
				return;
			}

			// Only an exact bool is taken as a flag; any other type is matched by its ToString
			// text.
			if (value.GetType() == typeof(bool))
			{
				Checked = (bool)value;
				return;
			}

			string v = value.ToString();

			// Clears every widget first, so only the first widget whose export value matches ends
			// up checked. For example, with export values "A" and "B", the value "B" checks only
			// the second widget. A value that matches nothing leaves all of them unchecked.
			Checked = false;

			for(int i = 0; i < Widgets.Count; i++)
			{
				var checkBoxWidget = Widgets[i] as PdfCheckBoxWidget;
				if (checkBoxWidget.ExportValue == v)
				{
					checkBoxWidget.Checked = true;
					break;
				}
			}
		}

		internal override void ImportFdfField(StubManager field)
		{
			// Read-only is lifted so the Value setter can apply the imported value, then restored.
			var readOnly = ReadOnly;
			ReadOnly = false;

			string selectedOption = field.ListResource;

			if (selectedOption.Length > 0)
			{
				// Drops one leading character when the value starts with the string from
				// SaveToolbox(330).
				int startIndex = selectedOption.StartsWith(XmlFileSite.SaveToolbox(330)) ? 1 : 0;
				Value = selectedOption.Substring(startIndex);
			}

			ReadOnly = readOnly;

			base.ImportFdfField(field);
		}

		internal override void ImportXfdfField(XfaFieldValue fdfTemplate1)
		{
			var readOnly = ReadOnly;
			ReadOnly = false;

			// Unlike FDF import, this does not call the base import.
			Value = fdfTemplate1.Value;
			
			ReadOnly = readOnly;
		}
	}
}
