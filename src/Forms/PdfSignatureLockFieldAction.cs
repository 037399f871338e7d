using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Forms
{
	/// <summary>
	/// Represents signature lock field value.
	/// </summary>
	public class PdfSignatureLockFieldAction
	{
		private PdfCosDictionary m_dictionary;
		/// <summary>
		/// Initializes a new instance of the <see cref="PdfSignatureLockFieldAction"/> class.
		/// </summary>
		public PdfSignatureLockFieldAction()
            : this((PdfCosDictionary)new PdfCosDictionaryContainer())
		{
			// Defaults to locking all fields.
			m_dictionary[PdfNames.Type] = PdfNames.SigFieldLock;
			m_dictionary[PdfNames.Action] = PdfNames.All;
		}

		internal PdfSignatureLockFieldAction(PdfCosDictionary lockDictionary)
		{
			this.m_dictionary = lockDictionary;
		}

		#region Properties

		internal PdfCosDictionary Dictionary
		{
			get { return m_dictionary; }
		}

		/// <summary>
		/// Gets or sets which fields are locked: all fields, only the listed fields or all but the listed fields.
		/// </summary>
		public PdfSignatureLockType SignatureLockType
		{
			get
			{
				PdfSignatureLockType act = PdfSignatureLockType.All;
				// A missing Action reads as All, and an unknown name also falls back to All.
				string a = m_dictionary.GetKeyValueAsString(PdfNames.Action, PdfNames.All.Value);
				if (a == PdfNames.All)
				{
					act = PdfSignatureLockType.All;
				}
				else if (a == PdfNames.Exclude)
				{
					act = PdfSignatureLockType.Exclude;
				}
				else if (a == PdfNames.Include)
				{
					act = PdfSignatureLockType.Include;
				}
				
				return act;
			}
			set
			{
				// Writes the enum member name as a PDF name, so the member names have to match the
				// Action names All, Include and Exclude.
				m_dictionary[PdfNames.Action] = new PdfCosName("/" + value.ToString());
			}
		}

		/// <summary>
		/// Gets or sets the names of the fields the lock type applies to.
		/// </summary>
		public string[] Fields
		{
			get
			{
				List<string> fields = new List<string>();

				PdfCosArray fieldsArray = m_dictionary[PdfNames.Fields] as PdfCosArray;

				if (fieldsArray != null)
				{
					for (int i = 0; i < fieldsArray.Length; i++)
					{
						fields.Add(fieldsArray.GetElementAsString(i));
					}
				}

				return fields.ToArray();
			}
			set
			{
				// A null value removes the Fields entry, while an empty array writes an empty
				// Fields array.
				if (value == null)
				{
					m_dictionary[PdfNames.Fields] = null;
					return;
				}

				PdfCosArray fieldsArray = new PdfCosArray();

				for (int i = 0; i < value.Length; i++)
				{
					fieldsArray.Add(new PdfCosString(value[i]));
				}

				m_dictionary[PdfNames.Fields] = fieldsArray;
			}
		}

		#endregion properties

	}
}
