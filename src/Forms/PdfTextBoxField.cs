using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Graphics;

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
			
			this.ValidateName(name);
	
            this.Type = PdfFieldType.TextBox;

			m_annotDictionary[PdfNames.FT] = PdfNames.Tx;
			m_annotDictionary[PdfNames.Type] = PdfNames.Annot;
			m_annotDictionary[PdfNames.Subtype] = PdfNames.Widget;			
			m_annotDictionary[PdfNames.Rect] = new PdfCosArray(0, 0, 1, 1);
			m_annotDictionary[PdfNames.F] = new PdfCosNumber(4);
			m_annotDictionary[PdfNames.T] = new PdfCosString(name);

			PdfCosDictionary _bsDictionary = new PdfCosDictionary();
			_bsDictionary[PdfNames.S] = PdfNames.S;
			_bsDictionary[PdfNames.W] = new PdfCosNumber(1);

			m_annotDictionary[PdfNames.BS] = _bsDictionary;


			// New text boxes scroll by default.
			this.Scroll = true;

			this.ReadOnly = false;

			// The widget is created before LoadWidgets so that Widgets[0] exists for the font and
			// colour defaults below.
			this.m_widgetAsField = PdfFieldToolbox.CreateFormWidget(m_annotDictionary);

			this.LoadWidgets();
			
			this.Widgets[0].Font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
			this.Widgets[0].TextColor = new PdfRgbColor(0, 0, 0);
		}

		internal PdfTextBoxField(string name, PdfCosDictionary annotDictionary, bool isReadOnMerge) : base(name)
		{
			
            this.Type = PdfFieldType.TextBox;

			this.m_annotDictionary = annotDictionary;
			// The widget and name are set from the dictionary only when the field is read on
			// merge.
			if (isReadOnMerge)
			{
				this.name = name;
				this.m_widgetAsField = PdfFieldToolbox.CreateFormWidget(m_annotDictionary);
			}

			this.LoadWidgets();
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
				return m_annotDictionary.GetStringOrUtf16(PdfNames.V);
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
                int ff = this.FieldFlags;
                return (ff & PdfFieldFlags.Multiline) == PdfFieldFlags.Multiline;
            }
            set
            {
                int ff = this.FieldFlags;
                if (value)
                {
                    ff |= PdfFieldFlags.Multiline;
                }
                else
                {
                    ff &= ~(PdfFieldFlags.Multiline);
                }

				// a multiline field cannot be a password or comb field
                this.FieldFlags = ff;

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
				int ff = this.FieldFlags;
				return !((ff & PdfFieldFlags.DoNotScroll) == PdfFieldFlags.DoNotScroll);
			}
			set
			{
				int ff = this.FieldFlags;
				if (value)
				{
					ff &= ~(PdfFieldFlags.DoNotScroll);
				}
				else
				{
					ff |= PdfFieldFlags.DoNotScroll;
				}
				this.FieldFlags = ff;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text entered in the field will be spell-checked.
		/// </summary>
		public bool SpellCheck
		{
			get
			{
				int ff = this.FieldFlags;
				return !((ff & PdfFieldFlags.DoNotSpellCheck) == PdfFieldFlags.DoNotSpellCheck); 
			}
			set
			{
				int ff = this.FieldFlags;
				if (value)
				{
					ff &= ~(PdfFieldFlags.DoNotSpellCheck);
				}
				else
				{
					ff |= PdfFieldFlags.DoNotSpellCheck;
				}
				this.FieldFlags = ff;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the text entered should be obscured as the user types or otherwise enters it.
        /// </summary>
        public bool Password
        {
            get
            {
				int ff = this.FieldFlags;
				return (ff & PdfFieldFlags.Password) == PdfFieldFlags.Password;
            }
            set
            {
				int ff = this.FieldFlags;
				if (value)
				{
					ff |= PdfFieldFlags.Password;
				}
				else
				{
					ff &= ~(PdfFieldFlags.Password);
				}

				// a password field cannot be a multiline or comb field
				this.FieldFlags = ff;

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
				int ff = this.FieldFlags;
               return (ff & PdfFieldFlags.Comb) == PdfFieldFlags.Comb;
            }
            set
            {
				int ff = this.FieldFlags;
				if (value)
				{
					ff |= PdfFieldFlags.Comb;
				}
				else
				{
					ff &= ~(PdfFieldFlags.Comb);
				}
				this.FieldFlags = ff;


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
				int ff = this.FieldFlags;
                return (ff & PdfFieldFlags.FileSelect) == PdfFieldFlags.FileSelect;
            }
            set
            {
				int ff = this.FieldFlags;
				if (value)
				{
					ff |= PdfFieldFlags.FileSelect;
				}
				else
				{
					ff &= ~(PdfFieldFlags.FileSelect);
				}
				this.FieldFlags = ff;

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
				return m_annotDictionary.GetStringOrUtf16(PdfNames.DV);
			}
			set
			{
				if (value == null)
				{
					m_annotDictionary[PdfNames.DV] = (PdfCosObject) null;
					return;
				}
				m_annotDictionary[PdfNames.DV] = new PdfCosString(value);
			}
		}

		internal bool RichText
		{
			get
			{
				int ff = this.FieldFlags;
				return (ff & PdfFieldFlags.RichText) == PdfFieldFlags.RichText;
			}
			set
			{
				int ff = this.FieldFlags;
				if (value)
				{
					ff |= PdfFieldFlags.RichText;
				}
				else
				{
					ff &= ~(PdfFieldFlags.RichText);
				}
				this.FieldFlags = ff;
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
				return (int)m_annotDictionary.GetNumberAsDouble(PdfNames.MaxLen, 0);
			}
			set
			{
				// Writes MaxLen only when the value changes, so setting 0 on a field without
				// MaxLen adds no entry.
				if (MaxLength != value)
				{
					m_annotDictionary[PdfNames.MaxLen] = new PdfCosNumber(value);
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
					m_annotDictionary[PdfNames.V] = new PdfCosString(value.ToString());
				}
				else
				{
					m_annotDictionary[PdfNames.V] = null;
				}

				// Every widget rebuilds its appearance so that all of them show the new value.
				for (int i = 0; i < this.Widgets.Count; i++)
				{
					this.Widgets[i].BuildAppearance();
				}

			}
		}

		internal override void ImportFieldState(FieldState fieldState)
		{
			

			bool readOnly = this.ReadOnly;
			// ReadOnly is cleared temporarily so the value can be written, then restored
			// afterwards.
			this.ReadOnly = false;

			this.Value = fieldState.Value;
			this.Text = fieldState.Value;

			this.ReadOnly = readOnly;

			base.ImportFieldState(fieldState);

			
			// Int64.MaxValue means the flags are not present. A full Flags value overrides
			// SetFlags and ClearFlags, which are then ignored.
			if (fieldState.Flags != Int64.MaxValue)
            {
				// These setters clear each other, so the result depends on the order: Comb is
				// applied last and wins over Multiline and Password.
				this.Multiline = (fieldState.Flags & PdfFieldFlags.Multiline) == PdfFieldFlags.Multiline;
				this.Password = (fieldState.Flags & PdfFieldFlags.Password) == PdfFieldFlags.Password;
				this.SpellCheck = !((fieldState.Flags & PdfFieldFlags.DoNotSpellCheck) == PdfFieldFlags.DoNotSpellCheck);
				this.Scroll = !((fieldState.Flags & PdfFieldFlags.DoNotScroll) == PdfFieldFlags.DoNotScroll);
				this.Comb = (fieldState.Flags & PdfFieldFlags.Comb) == PdfFieldFlags.Comb;
				return;
			}

			if (fieldState.SetFlags != Int64.MaxValue)
			{
				this.Multiline = (fieldState.SetFlags & PdfFieldFlags.Multiline) == PdfFieldFlags.Multiline;
				this.Password = (fieldState.SetFlags & PdfFieldFlags.Password) == PdfFieldFlags.Password;
				this.SpellCheck = !((fieldState.SetFlags & PdfFieldFlags.DoNotSpellCheck) == PdfFieldFlags.DoNotSpellCheck);
				this.Scroll = !((fieldState.SetFlags & PdfFieldFlags.DoNotScroll) == PdfFieldFlags.DoNotScroll);
				this.Comb = (fieldState.SetFlags & PdfFieldFlags.Comb) == PdfFieldFlags.Comb; 
			}

			// This branch tests fieldState.Flags and not ClearFlags.
			if (fieldState.ClearFlags != Int64.MaxValue)
			{
				this.Multiline = !((fieldState.Flags & PdfFieldFlags.Multiline) == PdfFieldFlags.Multiline);
				this.Password = !((fieldState.Flags & PdfFieldFlags.Password) == PdfFieldFlags.Password);
				this.SpellCheck = (fieldState.Flags & PdfFieldFlags.DoNotSpellCheck) == PdfFieldFlags.DoNotSpellCheck;
				this.Scroll = (fieldState.Flags & PdfFieldFlags.DoNotScroll) == PdfFieldFlags.DoNotScroll;
				this.Comb = !((fieldState.Flags & PdfFieldFlags.Comb) == PdfFieldFlags.Comb);
			}
		}

		internal override void ImportFieldValue(FieldValueState fieldState)
		{

			bool readOnly = this.ReadOnly;
			// Same as ImportFieldState: the value is written with ReadOnly off, then ReadOnly is
			// restored.
			this.ReadOnly = false;

			this.Value = fieldState.ControlValue;
            this.Text = fieldState.ControlValue;

			this.ReadOnly = readOnly;
		}
	}
}
