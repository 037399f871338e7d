using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public abstract class PdfListField : PdfField
	{
		#region Members

		/// <summary>
		/// True when the value is free text that matches no item; selectedIndex is then -1.
		/// </summary>
		protected bool isUnlistedValue;
		/// <summary>
		/// Cached edit bit (262144) of SplitCommand, read by TextValue to decide whether unmatched
		/// text is kept.
		/// </summary>
		protected bool edit;
		protected int selectedIndex = -1;

		internal PdfListItemCollection variableMap;

		#endregion

		#region Constructors

		internal PdfListField(string name) : base(name)
		{
			edit = false;
			isUnlistedValue = false;

			variableMap = new PdfListItemCollection(this);
		}

		#endregion

		#region Properties

		public PdfListItemCollection Items
		{
			get
			{
				return variableMap;
			}
		}

		public bool Sort
		{
			get
			{
				int flags = SplitCommand;
				return (flags & 524288) == 524288;
			}
			set
			{
				int flags = SplitCommand;

				if (value)
				{
					flags |= 524288;
				}
				else
				{
					flags &= ~524288;
				}

				SplitCommand = flags;
			}
		}

		public bool CommitOnSelectionChange
		{
			get
			{
				int flags = SplitCommand;
				return (flags & 67108864) == 67108864;
			}
			set
			{
				int flags = SplitCommand;

				if (value)
				{
					flags |= 67108864;
				}
				else
				{
					flags &= ~67108864;
				}

				SplitCommand = flags;
			}
		}

		private int SelectedIndexCore
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// Assigning the current index does nothing: no value write and no appearance
				// rebuild.
				if (selectedIndex != value)
				{
					selectedIndex = value;
					base.SetFieldValue(selectedIndex != -1 ? SelectedItem.Value : null);

					for (int i = 0; i < Widgets.Count; i++)
					{
						Widgets[i].BuildAppearance();
					}
				}
			}
		}

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				if (value < -1 || value >= variableMap.Count)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(224304), XmlFileSite.SaveToolbox(224331));
				}

				isUnlistedValue = false;
				SelectedIndexCore = value;

				PdfCosArray indexArray = null;

				if (selectedIndex >= 0)
				{
					double[] indices = new double[1];
					indices[0] = selectedIndex;
					indexArray = new PdfCosArray(indices);
				}

				FieldDictionary[PdfNames.I] = indexArray;
			}
		}

		public PdfListItem SelectedItem
		{
			get
			{
				if (selectedIndex == -1)
				{
					return null;
				}

				return variableMap[selectedIndex];
			}
			set
			{
				// Null gives index -1 and clears the selection; an item not in Items throws.
				int index = variableMap.IndexOf(value);

				if (index == -1 && value != null)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(224489), XmlFileSite.SaveToolbox(224514));
				}

				isUnlistedValue = false;
				SelectedIndex = index;
			}
		}

		internal string TextValue
		{
			get
			{
				if (isUnlistedValue)
				{
					if (value == null)
					{
						return "";
					}

					return value.ToString();
				}

				if (selectedIndex == -1)
				{
					return null;
				}

				return variableMap[selectedIndex].Value;
			}
			set
			{
				if (ReadOnly)
					return;

				if (value == null)
				{
					isUnlistedValue = false;
					SelectedIndexCore = -1;
					base.SetFieldValue(null);
					return;
				}

				bool found = false;

				for (int i = 0; i < variableMap.Count; i++)
				{
					if (variableMap[i].Value == value)
					{
						SelectedIndex = i;
						found = true;
						break;
					}
				}

				if (!found)
				{
					// Unmatched text clears the selection; only an editable field keeps the text
					// as its value.
					SelectedIndexCore = -1;

					if (edit)
					{
						isUnlistedValue = true;
						base.SetFieldValue(value);
					}
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds Items from the Opt array. DisableFieldUpdate is set for the duration of the load and
		/// cleared at the end.
		/// </summary>
		protected internal void PopulateField()
		{
			// The selected export value is read as a string from FieldDictionary before any items
			// are built.
			string selectedValue = FieldDictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(168), null);
			edit = (SplitCommand & 262144) == 262144;

			variableMap.DisableFieldUpdate = true;

			PdfCosArray options = FieldDictionary[PdfNames.Opt] as PdfCosArray;

			if (options != null)
			{
				for (int i = 0; i < options.Length; i++)
				{
					PdfListItem item = null;
					PdfCosArray pair = options.PublishPane(i) as PdfCosArray;

					if (pair != null)
					{
						string exportValue = null;
						string displayName = null;

						PdfCosString exportString = pair.PublishPane(0) as PdfCosString;

						if (exportString != null)
						{
							exportValue = exportString.Value;
						}

						PdfCosString displayString = pair.PublishPane(1) as PdfCosString;

						if (displayString != null)
						{
							displayName = displayString.Value;
						}

						// A pair holding only one string uses it for both name and value; a pair
						// with neither yields no item.
						if (exportValue == null)
						{
							exportValue = displayName;
						}

						if (displayName == null)
						{
							displayName = exportValue;
						}

						if (exportValue != null && displayName != null)
						{
							item = new PdfListItem(displayName, exportValue);
						}
					}
					else
					{
						PdfCosString singleString = options.PublishPane(i) as PdfCosString;

						if (singleString != null)
						{
							item = new PdfListItem(singleString.Value, singleString.Value);

							pair = new PdfCosArray();
							pair.Add(new PdfCosString(singleString.Value));
							pair.Add(new PdfCosString(singleString.Value));

							// A bare string becomes an item with equal name and value, and its Opt
							// entry is rewritten as a two-string pair.
							options[i] = pair;
						}
					}

					if (item != null)
					{
						variableMap.Add(item);

						if (item.Value == selectedValue)
						{
							selectedIndex = variableMap.Count - 1;
						}
					}
				}
			}

			variableMap.DisableFieldUpdate = false;
		}

		protected override void SetFieldValue(object value)
		{
			if (value == null)
			{
				SelectedIndexCore = -1;
				base.SetFieldValue(null);
				return;
			}
			else if (value is int)
			{
				SelectedIndexCore = (int)value;
				return;
			}

			TextValue = value.ToString();
		}

		/// <summary>
		/// ReadOnly is lifted temporarily because the TextValue setter ignores writes while the
		/// field is read-only.
		/// </summary>
		internal override void ImportXfdfField(XfaFieldValue source)
		{
			bool readOnly = ReadOnly;
			ReadOnly = false;
			TextValue = source.Value;
			ReadOnly = readOnly;
		}

		#endregion
	}
}
