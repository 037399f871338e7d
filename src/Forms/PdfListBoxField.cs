/*
 * Builds a list-box choice field. The public constructor creates a new field dictionary with an
 * empty Opt array and a border style dictionary, then gives its first widget 10-point Helvetica in
 * black. The internal constructor wraps an existing dictionary, ensures it has an Opt array and
 * populates the field from it. ImportFdfField applies an FDF value and then the Sort and
 * CommitOnSelectionChange flag bits.
 */
using System;
using Mivoza.Pdf;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfListBoxField : PdfListField
	{
		
		#region Public Constructors

		public PdfListBoxField (string name) : base (name)
		{
			ListPath(name);
			
			Type = PdfFieldType.ListBox;
			
			FieldDictionary[PdfNames.FT] = PdfNames.Ch;
			FieldDictionary[PdfNames.Type] = PdfNames.Annot;
			FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;
			FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[]{0, 0, 1, 1});
			FieldDictionary[PdfNames.F] = new PdfCosNumber(4);
			FieldDictionary[PdfNames.T] = new PdfCosString(name);
			FieldDictionary[PdfNames.Opt] = new PdfCosArray();
			
			PdfCosDictionary dict = new PdfCosDictionary();
			dict[PdfNames.S] = PdfNames.S;
			dict[PdfNames.W] = new PdfCosNumber(1);
			FieldDictionary[PdfNames.BS] = dict;
			
			RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
			
			CreateWidgets();
			
			Widgets[0].Font = new Mivoza.Pdf.Graphics.PdfStandardFont(Graphics.PdfStandardFontFace.Helvetica, 10);
			Widgets[0].TextColor = new Graphics.PdfRgbColor(0, 0, 0);
		}
		#endregion
		
		#region Internal Constructors
		
		internal PdfListBoxField(string fieldFullName, PdfCosDictionary fieldDictionary, bool createFormObject):base(fieldFullName)
		{
			Type = PdfFieldType.ListBox;
			
			PdfCosArray Opt = fieldDictionary[PdfNames.Opt] as PdfCosArray;
			
			// A missing Opt array is stored in the dictionary before it is assigned, so
			// PopulateField always finds one.
			if (Opt == null)
			{
				Opt = new PdfCosArray();
				fieldDictionary[PdfNames.Opt] = Opt;
			}

			FieldDictionary = fieldDictionary;
			
			if (createFormObject)
			{
				name = fieldFullName;
				RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
			}
			
			CreateWidgets();
			
			PopulateField();
		}
		#endregion
		
		#region Internal Methods
		
		internal override void ImportFdfField(StubManager fdfField)
		{
			// ReadOnly is cleared only while TextValue is assigned, then restored.
			bool existingReadOnlyValue = ReadOnly;
			ReadOnly = false;

			TextValue = fdfField.ListResource;

			ReadOnly = existingReadOnlyValue;

			base.ImportFdfField(fdfField);

			// Int64.MaxValue means no value here. When EditBuilder is present, its bits set both
			// flags outright; for example, 0x80000 gives Sort true and CommitOnSelectionChange
			// false. Otherwise, MaskFlag combines the set and clear masks with the current values.
			if (fdfField.EditBuilder != Int64.MaxValue)
			{
				Sort =  (fdfField.EditBuilder & 0x80000) == 0x80000;
				CommitOnSelectionChange = (fdfField.EditBuilder & 0x4000000) == 0x4000000;
			}
			else if (fdfField.SetFieldFlags != Int64.MaxValue || fdfField.ClearFieldFlags != Int64.MaxValue)
			{
				Sort = MaskFlag(Sort, 0x80000, fdfField.SetFieldFlags, fdfField.ClearFieldFlags);
				CommitOnSelectionChange = MaskFlag(CommitOnSelectionChange, 0x4000000, fdfField.SetFieldFlags, fdfField.ClearFieldFlags);
			}
		}

		#endregion
	}
}
