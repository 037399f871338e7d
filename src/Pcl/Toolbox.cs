/*
 * Wraps a PDF dictionary that a new instance creates with S set to MCD and a P dictionary holding
 * a TF string. A file specification object is kept beside the D entry, and the Data setter writes
 * it back into D so both stay in step.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
	internal class Toolbox
	{
		#region Fields

		PdfCosDictionaryContainer m_dictionary;
		PdfCosFileSpecification m_data;
		#endregion

		#region Constructors

		internal Toolbox()
		{
			m_dictionary = new PdfCosDictionaryContainer();
			m_dictionary[PdfNames.S] = PdfNames.MCD;
			PdfCosDictionary permissions = new PdfCosDictionary();
			permissions[PdfNames.TF] = new PdfCosString("swop");
			m_dictionary[PdfNames.P] = permissions;
		}

		/// <summary>
		/// Wraps a loaded media clip data dictionary; its D entry, when a dictionary, is read as
		/// the clip's file specification.
		/// </summary>
		internal Toolbox(PdfCosDictionaryContainer dictionary)
		{
			m_dictionary = dictionary;
			PdfCosDictionary fileSpecification = dictionary[PdfNames.D] as PdfCosDictionary;
			if (fileSpecification != null)
			{
				m_data = new PdfCosFileSpecification(fileSpecification);
			}
		}
		#endregion

		#region Properties

		internal PdfCosDictionaryContainer Dictionary
		{
			get { return m_dictionary; }
			set { m_dictionary = value; }
		}

		internal string Name
		{
			// A missing N entry reads as an empty string, and setting the property replaces N with
			// a new string object.
			get { return m_dictionary.GetStringOrDefault("/N", ""); }
			set { m_dictionary[PdfNames.N] = new PdfCosString(value); }
		}

		public string ContentType
		{
			get { return m_dictionary.GetStringOrDefault("/CT", ""); }
			set { m_dictionary[PdfNames.CT] = new PdfCosString(value); }
		}

		internal PdfCosFileSpecification Data
		{
			get { return m_data; }
			set
			{
				m_data = value;
				// Clearing Data assigns null to D too, so the dictionary keeps no old file
				// specification.
				if (m_data != null)
					m_dictionary[PdfNames.D] = m_data.CosDictionary;
				else m_dictionary[PdfNames.D] = null;
			}
		}
		#endregion
	}
}
