using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents PdfSignatureField field.
	/// </summary>
	public class PdfSignatureField : PdfField
	{
		PdfDigitalSignature m_signature = null;
		PdfSignatureLockFieldAction m_lockAction;
	#region Constructor/Destructor

		/// <summary>
		/// Initializes new instance of the <see cref="PdfSignatureField"/> class.
		/// </summary>
		public PdfSignatureField(string name) : base(name)
		{
			// This constructor validates the name; the internal one takes the name and dictionary
			// as they are.
			this.ListPath(name);
			

            this.Type = PdfFieldType.Signature;

			FieldDictionary[PdfNames.FT] = PdfNames.Sig;
			FieldDictionary[PdfNames.T] = new PdfCosString(name);
			FieldDictionary[PdfNames.Type] = PdfNames.Annot;
			FieldDictionary[PdfNames.Subtype] = PdfNames.Widget;			
			FieldDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
			FieldDictionary[PdfNames.F] = new PdfCosNumber(4);

			PdfCosDictionary _bsDictionary = new PdfCosDictionary();
			_bsDictionary[PdfNames.S] = PdfNames.S;
			_bsDictionary[PdfNames.W] = new PdfCosNumber(1);

			FieldDictionary[PdfNames.BS] = _bsDictionary;

			// The dictionary is registered before CreateWidgets builds the widget that CreateAppearance
			// later reads as Widgets[0].
			this.RootDictionary = MenuProvider.BuildParentChain(this.FieldDictionary);

			this.CreateWidgets();
		}

		/// <summary>
		/// Loads an existing signature field, keeping its Lock and V dictionaries as they are
		/// instead of creating new ones.
		/// </summary>
		internal PdfSignatureField(string name, PdfCosDictionary annotDictionary, bool isReadOnMerge) : base(name)
		{
			this.Type = PdfFieldType.Signature;

			this.FieldDictionary = annotDictionary;

			PdfCosDictionary lockDictionary = this.FieldDictionary[PdfNames.Lock] as PdfCosDictionary;
			if (lockDictionary != null)
			{
				this.m_lockAction = new PdfSignatureLockFieldAction(lockDictionary);
			}

			// The widget is rebuilt from the dictionary only when the field is read on merge.
			if (isReadOnMerge)
			{
				this.RootDictionary = MenuProvider.BuildParentChain(this.FieldDictionary);
			}


			PdfCosDictionary vDictionary = FieldDictionary[PdfNames.V] as PdfCosDictionary;
			if (vDictionary != null)
			{
				this.m_signature = new PdfDigitalSignature(vDictionary); 
			}

			this.CreateWidgets();
		}

	#endregion Constructor/Destructor
		
		/// <summary>
		/// Gets or sets the digital signature of this field.
		/// </summary>
		public PdfDigitalSignature Signature
		{
			get {return m_signature;}
			set 
			{
				this.m_signature = value;
				if (this.m_signature == null)
				{
					// Setting null removes the signature value and also clears the appearance
					// through CreateAppearance.
					this.FieldDictionary[PdfNames.V] = null;
				}
				else
				{
					this.FieldDictionary[PdfNames.V] = this.m_signature.AssignedDictionary;
				}

				CreateAppearance();
			}
		}

		/// <summary>
		/// Gets or sets a value which specifies any lock that shall be applied once this field's associated signature has been applied.
		/// </summary>
		public PdfSignatureLockFieldAction LockFieldAction
		{
			get {return m_lockAction;}
			set
			{
				m_lockAction = value;
				if (this.m_lockAction == null)
				{
					// Changes to the lock action update only the dictionary; the appearance is not
					// rebuilt.
					this.FieldDictionary[PdfNames.Lock] = null;
				}
				else
				{
					this.FieldDictionary[PdfNames.Lock] = this.m_lockAction.Dictionary ;
				}

				
			}
		}



		/// <summary>
		/// Creates field widget appearance;
		/// </summary>
		protected internal override void CreateAppearance()
		{
			// Assumes at least one widget and that the first one is a PdfSignatureWidget.
			PdfSignatureWidget signWidget = this.Widgets[0] as PdfSignatureWidget;

			if (this.m_signature == null)
			{
				// A field with no signature has no normal appearance at all.
				signWidget.NormalAppearance = null;
				return;
			}

			signWidget.BuildAppearance();
		}

	}
}
