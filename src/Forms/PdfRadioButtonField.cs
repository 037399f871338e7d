/*
 * Models a radio-button group as a PDF button field whose widgets are radio-button widgets. No
 * selection is stored on the field; SelectedIndex, SelectedValue, Checked and the field-value
 * overrides scan Widgets in order and act on the first widget whose Checked state or export value
 * matches. The flag properties read and write single bits of SplitCommand. The FDF and XFDF import
 * paths set the selection through SelectedValue, with ReadOnly lifted for the assignment and
 * restored afterwards.
 */
using System;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System.Diagnostics.CodeAnalysis;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents a group of mutually exclusive radio buttons.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506")]
	public class PdfRadioButtonField : PdfField
	{
		/// <summary>
		/// Initializes a new instance of the PdfRadioButtonField type with the specified field name.
		/// </summary>
		/// <param name="name">Field name.</param>
		public PdfRadioButtonField(string name)
			:
			base(name)
		{
			ListPath(name);
			Type = PdfFieldType.RadioButton;

			// A new group starts with no selection (V is Off) and no kids; Ff bit 15, value 32768,
			// marks a Btn field as radio buttons in PDF.
			FieldDictionary[PdfNames.FT] = PdfNames.Btn;
			FieldDictionary[PdfNames.T] = new PdfCosString(name);
			FieldDictionary[PdfNames.V] = PdfNames.Off;
			FieldDictionary[PdfNames.Kids] = new PdfCosArray();
			FieldDictionary[PdfNames.Ff] = new PdfCosNumber(1 << 15);
			RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
		}

		internal PdfRadioButtonField(string name, PdfCosDictionary dictionary, bool initializeWidgets)
			:
			base(name)
		{
			ListPath(name);
			Type = PdfFieldType.RadioButton;
			FieldDictionary = dictionary;

			// Only when initializeWidgets is set are the name stored and the root chain built;
			// CreateWidgets runs in both cases.
			if (initializeWidgets)
			{
				this.name = name;
				RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
			}

			this.CreateWidgets();
		}

		/// <summary>
		/// Gets or sets the NoToggleToOff flag of the field.
		/// </summary>
		public bool NoToggleToOff
		{
			get
			{
				int fieldFlags = SplitCommand;
				// Bit 14 has the value 16384, the mask that FDF import also tests.
				return (fieldFlags & (1 << 14)) == 1 << 14;
			}
			set
			{
				int fieldFlags = SplitCommand;

				if (value)
				{
					fieldFlags |= (1 << 14);
				}
				else
				{
					fieldFlags &= ~(1 << 14);
				}
				SplitCommand = fieldFlags;
			}
		}

		public bool RadiosInUnison
		{
			get
			{
				int fieldFlags = SplitCommand;
				// Bit 25 has the value 33554432.
				return (fieldFlags & (1 << 25)) == 1 << 25;
			}
			set
			{
				int fieldFlags = SplitCommand;

				if (value)
				{
					fieldFlags |= (1 << 25);
				}
				else
				{
					fieldFlags &= ~(1 << 25);
				}

				SplitCommand = fieldFlags;
			}
		}

		public int SelectedIndex
		{
			get
			{
				// Gives the index of the first checked widget, or -1 when none is checked.
				int selectedIndex = -1;

				for (int i = 0; i < Widgets.Count; i++)
				{
					PdfRadioButtonWidget rb = Widgets[i] as PdfRadioButtonWidget;
					if (rb.Checked)
					{
						selectedIndex = i;
						break;
					}
				}

				return selectedIndex;
			}
			set
			{
				// With n widgets, only -1 through n - 1 are accepted; -1 unchecks every widget.
				if (value < -1 || value >= Widgets.Count)
					throw new ArgumentOutOfRangeException("value", "Index can not be lower then -1 or bigger then radio buttons ExportValues count - 1.");

				if (value == -1)
				{
					Checked = false;
					return;
				}

				// Only the indexed widget's Checked is set here.
				PdfRadioButtonWidget rb = Widgets[value] as PdfRadioButtonWidget;
				rb.Checked = true;
			}
		}

		internal string SelectedValue
		{
			get
			{
				if (SelectedIndex != -1)
				{
					// The export value of the first checked widget, or null when none is checked.
					string value = (Widgets[SelectedIndex] as PdfCheckWidget).ExportValue;
					return value;
				}

				return null;
			}
			set
			{
				// Null and "Off" both clear the selection.
				if (value == null || value == "Off")
				{
					SelectedIndex = -1;
					return;
				}

				bool found = false;

				for (int i = 0; i < Widgets.Count; i++)
				{
					if ((Widgets[i] as PdfCheckWidget).ExportValue == value)
					{
						SelectedIndex = i;
						found = true;
						break;
					}
				}

				if (!found)
				{
					// An unmatched empty string clears the selection instead of throwing.
					if (value != string.Empty)
						throw new ArgumentOutOfRangeException("value", "No radio button, associated with field '" + this.Name + "', having export value equal to '" + value + "'.");

					//empty export value
					SelectedIndex = -1;
				}
			}
		}

		public bool Checked
		{
			get
			{
				bool val = false;

				for (int i = 0; i < Widgets.Count; i++)
				{
					PdfRadioButtonWidget rb = Widgets[i] as PdfRadioButtonWidget;
					// True when any widget is checked.
					val = val || rb.Checked;
				}

				return val;
			}
			set
			{
				for (int i = 0; i < Widgets.Count; i++)
				{
					PdfRadioButtonWidget rb = Widgets[i] as PdfRadioButtonWidget;
					rb.Checked = value;
				}
			}
		}

		protected override object GetFieldValue()
		{
			for (int i = 0; i < Widgets.Count; i++)
			{
				PdfRadioButtonWidget rb = Widgets[i] as PdfRadioButtonWidget;
				if (rb.Checked)
				{
					return rb.ExportValue;
				}
			}

			// Returns "" when no widget is checked.
			return "";
		}

		protected override void SetFieldValue(object value)
		{
			if (value == null)
			{
				Checked = false;
				return;
			}

			// A bool checks or unchecks every widget at once.
			if (value.GetType() == typeof(bool))
			{
				Checked = (bool)value;
				return;
			}

			string checkValue = value.ToString();
			// The group is cleared first and then the first widget with a matching export value is
			// checked; with no match, the group is left unchecked.
			Checked = false;

			for (int i = 0; i < Widgets.Count; i++)
			{
				PdfRadioButtonWidget rb = Widgets[i] as PdfRadioButtonWidget;
				if (rb.ExportValue == checkValue)
				{
					rb.Checked = true;
					return;
				}
			}
		}

		#region private

		internal override void ImportFdfField(StubManager formValues)
		{
			#region set value
			// ReadOnly is lifted for the assignment and the original value is restored afterwards.
			bool readOnly = this.ReadOnly;
			this.ReadOnly = false;
			if (formValues.ListResource.Length > 0)
			{
				// A leading slash is dropped, so "/Yes" selects "Yes"; an empty value leaves the
				// selection unchanged.
				int skip = formValues.ListResource.StartsWith("/") ? 1 : 0;
				this.SelectedValue = formValues.ListResource.Substring(skip);
			}
			this.ReadOnly = readOnly;
			#endregion set value

			base.ImportFdfField(formValues);

			// A full flags value overrides the set and clear masks, which are only read when
			// EditBuilder is absent, marked by long.MaxValue.
			if (formValues.EditBuilder != long.MaxValue)
			{
				// 16384 is the same bit 14 used by NoToggleToOff.
				this.NoToggleToOff = (formValues.EditBuilder & 16384) == 16384;
				return;
			}

			if (formValues.SetFieldFlags != long.MaxValue || formValues.ClearFieldFlags != long.MaxValue)
			{
				this.NoToggleToOff = MaskFlag(this.NoToggleToOff, 16384, formValues.SetFieldFlags, formValues.ClearFieldFlags);
			}
		}

		internal override void ImportXfdfField(XfaFieldValue environment)
		{
			bool readOnly = this.ReadOnly;
			this.ReadOnly = false;
			this.SelectedValue = environment.Value;
			this.ReadOnly = readOnly;
		}

		#endregion private
	}
}
