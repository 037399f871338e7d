/*
 * Defines a combo box form field: a list field whose options live in the Opt array and whose
 * type-specific settings are bits of the integer SplitCommand. The public constructor builds a new
 * dictionary that serves as both field and widget, links it into a parent chain and creates its
 * widget. The internal constructor wraps a dictionary read from a document and loads its options
 * and selection through PopulateField. ImportFdfField applies an imported value, then either
 * replaces the flag bits outright or sets and clears them by mask.
 */
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	public class PdfComboBoxField : PdfListField
	{
		#region Constructors

		/// <summary>
		/// The dictionary acts as both field and widget annotation (Type Annot, Subtype Widget),
		/// with Ff starting as 131072, F as 4, Rect [0 0 1 1], an empty Opt and a border width of
		/// 1.
		/// </summary>
		public PdfComboBoxField(string name) : base(name)
		{
			ListPath(name);
			Type = PdfFieldType.ComboBox;

			ListPath(name);
			Type = PdfFieldType.ComboBox;

			FieldDictionary[PdfNames.FT] = PdfNames.Ch;
			FieldDictionary[PdfNames.Ff] = new PdfCosNumber(131072);
			FieldDictionary[PdfNames.Type] = PdfNames.Annot;
			FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;
			FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			FieldDictionary[PdfNames.F] = new PdfCosNumber(4);
			FieldDictionary[PdfNames.T] = new PdfCosString(name);
			FieldDictionary[PdfNames.Opt] = new PdfCosArray();

			PdfCosDictionary borderStyle = new PdfCosDictionary();
			borderStyle[PdfNames.S] = PdfNames.S;
			borderStyle[PdfNames.W] = new PdfCosNumber(1);

			FieldDictionary[PdfNames.BS] = borderStyle;

			RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);

			CreateWidgets();

			// Widgets[0] requires CreateWidgets to have produced at least one widget; that first
			// widget gets Helvetica 10 in black.
			Widgets[0].Font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
			Widgets[0].TextColor = new PdfRgbColor(0, 0, 0);
		}

		internal PdfComboBoxField(string fieldName, PdfCosDictionary dictionary, bool assignName) : base(fieldName)
		{
			Type = PdfFieldType.ComboBox;

			// A missing or non-array Opt is replaced by an empty array written back into the
			// dictionary, so the field always has an Opt array.
			PdfCosArray options = dictionary[PdfNames.Opt] as PdfCosArray;

			if (options == null)
			{
				options = new PdfCosArray();
				dictionary[PdfNames.Opt] = options;
			}

			FieldDictionary = dictionary;

			// Only when assignName is set does the field take fieldName and build its parent
			// chain; otherwise neither is set here.
			if (assignName)
			{
				name = fieldName;
				RootDictionary = MenuProvider.BuildParentChain(FieldDictionary);
			}

			CreateWidgets();

			PopulateField();
		}

		#endregion

		#region Properties

		public bool Editable
		{
			get
			{
				int flags = SplitCommand;
				return (flags & 262144) == 262144;
			}
			set
			{
				int flags = SplitCommand;

				if (value)
				{
					flags |= 262144;
				}
				else
				{
					flags &= ~262144;
				}

				SplitCommand = flags;
				// Keeps the cached edit flag, which TextValue consults before keeping unlisted
				// text, in step with the bit just written.
				edit = Editable;
			}
		}

		public bool EnableSpellCheck
		{
			get
			{
				int flags = SplitCommand;
				// The bit means spell checking is off, so the getter inverts it: flags containing
				// 4194304 give false.
				return !((flags & 4194304) == 4194304);
			}
			set
			{
				int flags = SplitCommand;

				if (value)
				{
					flags &= ~4194304;
				}
				else
				{
					flags |= 4194304;
				}

				SplitCommand = flags;
			}
		}

		#endregion

		#region Methods

		internal override void ImportFdfField(StubManager source)
		{
			// TextValue's setter ignores writes while ReadOnly is true, so the flag is cleared for
			// this one assignment and then restored.
			bool readOnly = ReadOnly;
			ReadOnly = false;
			TextValue = source.ListResource;
			ReadOnly = readOnly;

			base.ImportFdfField(source);

			// long.MaxValue marks an absent value; a present EditBuilder replaces all four bits,
			// e.g. 262144 | 524288 gives Editable and Sort true, spell check on and
			// CommitOnSelectionChange false.
			if (source.EditBuilder != long.MaxValue)
			{
				Editable = (source.EditBuilder & 262144L) == 262144L;
				Sort = (source.EditBuilder & 524288L) == 524288L;
				EnableSpellCheck = !((source.EditBuilder & 4194304L) == 4194304L);
				CommitOnSelectionChange = (source.EditBuilder & 67108864L) == 67108864L;
				return;
			}
			else if (source.SetFieldFlags != long.MaxValue || source.ClearFieldFlags != long.MaxValue)
			{
				// Each bit keeps its state unless SetFieldFlags or ClearFieldFlags names it, as
				// MaskFlag decides; spell check is passed in and read back inverted so the mask
				// acts on the stored bit.
				Editable = MaskFlag(Editable, 262144L, source.SetFieldFlags, source.ClearFieldFlags);
				Sort = MaskFlag(Sort, 524288L, source.SetFieldFlags, source.ClearFieldFlags);
				EnableSpellCheck = !MaskFlag(!EnableSpellCheck, 4194304L, source.SetFieldFlags, source.ClearFieldFlags);
				CommitOnSelectionChange = MaskFlag(CommitOnSelectionChange, 67108864L, source.SetFieldFlags, source.ClearFieldFlags);
			}
		}

		#endregion
	}
}
