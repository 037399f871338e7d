using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents a TextBox field.
	/// </summary>
	public class PdfTextBoxField : PdfField
	{
	#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfTextBoxField"/> class.
		/// </summary>
		public PdfTextBoxField(string name) : base(name)
		{
			
			this.ListPath(name);
	
            this.Type = PdfFieldType.TextBox;

			FieldDictionary[PdfNames.FT] = PdfNames.Tx;
			FieldDictionary[PdfNames.Type] = PdfNames.Annot;
			FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;			
			FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			FieldDictionary[PdfNames.F] = new PdfCosNumber(4);
			FieldDictionary[PdfNames.T] = new PdfCosString(name);

			PdfCosDictionary _bsDictionary = new PdfCosDictionary();
			_bsDictionary[PdfNames.S] = PdfNames.S;
			_bsDictionary[PdfNames.W] = new PdfCosNumber(1);

			FieldDictionary[PdfNames.BS] = _bsDictionary;


			// New text boxes scroll by default.
			this.Scroll = true;

			this.ReadOnly = false;

			// The dictionary is registered before CreateWidgets builds Widgets[0], which takes the font
			// and colour defaults below.
			this.RootDictionary = MenuProvider.BuildParentChain(this.FieldDictionary);

			this.CreateWidgets();
			
			this.Widgets[0].Font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
			this.Widgets[0].TextColor = new PdfRgbColor(0, 0, 0);
		}

		internal PdfTextBoxField(string name, PdfCosDictionary annotDictionary, bool isReadOnMerge) : base(name)
		{
			
            this.Type = PdfFieldType.TextBox;

			this.FieldDictionary = annotDictionary;
			// The widget and name are set from the dictionary only when the field is read on
			// merge.
			if (isReadOnMerge)
			{
				this.name = name;
				this.RootDictionary = MenuProvider.BuildParentChain(this.FieldDictionary);
			}

			this.CreateWidgets();
		}

	#endregion Constructor/Destructor

	#region Properties

		/// <summary>
		/// Gets or sets a value which is displayed in a field.
		/// </summary>
		public string Text
		{
			get
			{
				return FieldDictionary.GetKeyValueAsString(PdfNames.V, null);
			}
			set
			{
				SetFieldValue(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the field can have multiple lines of text.
		/// </summary>
        public bool Multiline 
        {
            get
            {
                int ff = this.SplitCommand;
                return (ff & (int)LineCollection.queryID) == (int)LineCollection.queryID;
            }
            set
            {
                int ff = this.SplitCommand;
                if (value)
                {
                    ff |= (int)LineCollection.queryID;
                }
                else
                {
                    ff &= ~((int)LineCollection.queryID);
                }

				// a multiline field cannot be a password or comb field
                this.SplitCommand = ff;

				// Turning Multiline on clears Password and Comb; the setters clear each other, and
				// that recursion ends because each setter clears only when its own flag ends up
				// set.
				if (this.Multiline)
				{
					this.Password = false;
					this.Comb = false; 
				}
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether a field can contain more text than will fit within its bounding rectangle.
		/// </summary>
		public bool Scroll
		{
			get
			{
				int ff = this.SplitCommand;
				return !((ff & (int)LineCollection.logAvailable) == (int)LineCollection.logAvailable);
			}
			set
			{
				int ff = this.SplitCommand;
				if (value)
				{
					ff &= ~((int)LineCollection.logAvailable);
				}
				else
				{
					ff |= (int)LineCollection.logAvailable;
				}
				this.SplitCommand = ff;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text entered in the field will be spell-checked.
		/// </summary>
		public bool SpellCheck
		{
			get
			{
				int ff = this.SplitCommand;
				return !((ff & (int)LineCollection.node) == (int)LineCollection.node); 
			}
			set
			{
				int ff = this.SplitCommand;
				if (value)
				{
					ff &= ~((int)LineCollection.node);
				}
				else
				{
					ff |= (int)LineCollection.node;
				}
				this.SplitCommand = ff;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the text entered should be obscured as the user types or otherwise enters it.
        /// </summary>
        public bool Password
        {
            get
            {
				int ff = this.SplitCommand;
				return (ff & (int)LineCollection.optionsToken) == (int)LineCollection.optionsToken;
            }
            set
            {
				int ff = this.SplitCommand;
				if (value)
				{
					ff |= (int)LineCollection.optionsToken;
				}
				else
				{
					ff &= ~((int)LineCollection.optionsToken);
				}

				// a password field cannot be a multiline or comb field
				this.SplitCommand = ff;

				// Turning Password on clears Multiline and Comb.
				if (this.Password)
				{
					this.Multiline = false;
					this.Comb = false; 
				}
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the field is divided into as many equally spaced positions as its maximum length.
        /// </summary>
        public bool Comb
        {
            get
            {
				int ff = this.SplitCommand;
               return (ff & (int)LineCollection.windowInstance) == (int)LineCollection.windowInstance;
            }
            set
            {
				int ff = this.SplitCommand;
				if (value)
				{
					ff |= (int)LineCollection.windowInstance;
				}
				else
				{
					ff &= ~((int)LineCollection.windowInstance);
				}
				this.SplitCommand = ff;


				// a comb field cannot be a multiline or password field

				if (value)
				{
					this.Multiline = false;
					this.Password = false; 
				}
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether field is intended for submitting the file to be selected by the user.
        /// </summary>
        public bool FileSelect
        {
            get
            {
				int ff = this.SplitCommand;
                return (ff & (int)LineCollection.variableMap) == (int)LineCollection.variableMap;
            }
            set
            {
				int ff = this.SplitCommand;
				if (value)
				{
					ff |= (int)LineCollection.variableMap;
				}
				else
				{
					ff &= ~((int)LineCollection.variableMap);
				}
				this.SplitCommand = ff;

				// a file select field is not spell-checked, scrolls and cannot be a password or multiline field
				if (this.FileSelect)
				{
					this.SpellCheck = false;
                    this.Scroll = true;
					this.Password = false;
					this.Multiline = false;
				}
            }
        }

		/// <summary>
		/// Gets or sets a value for reset fields.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				return FieldDictionary.GetKeyValueAsString(PdfNames.DV, null);
			}
			set
			{
				if (value == null)
				{
					FieldDictionary[PdfNames.DV] = (PdfCosObject) null;
					return;
				}
				FieldDictionary[PdfNames.DV] = new PdfCosString(value);
			}
		}

		internal bool RichText
		{
			get
			{
				int ff = this.SplitCommand;
				return (ff & (int)LineCollection.windowCount) == (int)LineCollection.windowCount;
			}
			set
			{
				int ff = this.SplitCommand;
				if (value)
				{
					ff |= (int)LineCollection.windowCount;
				}
				else
				{
					ff &= ~((int)LineCollection.windowCount);
				}
				this.SplitCommand = ff;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the maximum length of the field’s text, in characters.
		/// </summary>
		public int MaxLength
		{
			get
			{
				// A missing MaxLen reads as 0, and any fractional value is truncated.
				return (int)FieldDictionary.GetKeyValueAsNumber(PdfNames.MaxLen, 0);
			}
			set
			{
				// Writes MaxLen only when the value changes, so setting 0 on a field without
				// MaxLen adds no entry.
				if (MaxLength != value)
				{
					FieldDictionary[PdfNames.MaxLen] = new PdfCosNumber(value);
				}
			}

		}

		#endregion

		protected override void SetFieldValue(object value)
		{
			// Compares references, not string contents, so an equal string held in a different
			// instance still rewrites the value and rebuilds the widgets.
			if (value != this.Value)
			{
				if (value != null)
				{
					FieldDictionary[PdfNames.V] = new PdfCosString(value.ToString());
				}
				else
				{
					FieldDictionary[PdfNames.V] = null;
				}

				// Every widget rebuilds its appearance so that all of them show the new value.
				for (int i = 0; i < this.Widgets.Count; i++)
				{
					this.Widgets[i].BuildAppearance();
				}

			}
		}

		internal override void ImportFdfField(StubManager fieldState)
		{
			

			bool readOnly = this.ReadOnly;
			// ReadOnly is cleared temporarily so the value can be written, then restored
			// afterwards.
			this.ReadOnly = false;

			this.Value = fieldState.ListResource;
			this.Text = fieldState.ListResource;

			this.ReadOnly = readOnly;

			base.ImportFdfField(fieldState);

			
			// Int64.MaxValue means the flags are not present. A full EditBuilder value overrides
			// SetFieldFlags and ClearFieldFlags, which are then ignored.
			if (fieldState.EditBuilder != Int64.MaxValue)
            {
				// These setters clear each other, so the result depends on the order: Comb is
				// applied last and wins over Multiline and Password.
				this.Multiline = (fieldState.EditBuilder & (int)LineCollection.queryID) == (int)LineCollection.queryID;
				this.Password = (fieldState.EditBuilder & (int)LineCollection.optionsToken) == (int)LineCollection.optionsToken;
				this.SpellCheck = !((fieldState.EditBuilder & (int)LineCollection.node) == (int)LineCollection.node);
				this.Scroll = !((fieldState.EditBuilder & (int)LineCollection.logAvailable) == (int)LineCollection.logAvailable);
				this.Comb = (fieldState.EditBuilder & (int)LineCollection.windowInstance) == (int)LineCollection.windowInstance;
				return;
			}

			if (fieldState.SetFieldFlags != Int64.MaxValue || fieldState.ClearFieldFlags != Int64.MaxValue)
			{
				this.Multiline = MaskFlag(this.Multiline, (int)LineCollection.queryID, fieldState.SetFieldFlags, fieldState.ClearFieldFlags);
				this.Password = MaskFlag(this.Password, (int)LineCollection.optionsToken, fieldState.SetFieldFlags, fieldState.ClearFieldFlags);
				this.SpellCheck = !MaskFlag(!this.SpellCheck, (int)LineCollection.node, fieldState.SetFieldFlags, fieldState.ClearFieldFlags);
				this.Scroll = !MaskFlag(!this.Scroll, (int)LineCollection.logAvailable, fieldState.SetFieldFlags, fieldState.ClearFieldFlags);
				this.Comb = MaskFlag(this.Comb, (int)LineCollection.windowInstance, fieldState.SetFieldFlags, fieldState.ClearFieldFlags);
			}
		}

		internal override void ImportXfdfField(XfaFieldValue fieldState)
		{

			bool readOnly = this.ReadOnly;
			// Same as ImportFdfField: the value is written with ReadOnly off, then ReadOnly is
			// restored.
			this.ReadOnly = false;

			this.Value = fieldState.Value;
            this.Text = fieldState.Value;

			this.ReadOnly = readOnly;
		}
	}
}
