/*
 * Wraps a PDF group dictionary, either a new one typed /Group or an existing one held by
 * reference, and exposes it through CosDictionary. CreateFromDictionary picks the concrete wrapper
 * by reading /S: a "/Transparency" subtype yields a PdfTransparencyGroup and any other value
 * yields a plain group.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents group xobject.
	/// </summary>
	public class PdfGroupXObject
	{
		// ----------------------------------------------------------

		#region Constructors
		// ----------------------------------------------------------

		internal PdfGroupXObject()
		{
			cosGroup = new PdfCosDictionaryContainer();
			// Only /Type is set here; PdfTransparencyGroup's public constructor adds /S after this
			// base constructor has run.
			cosGroup[PdfNames.Type] = PdfNames.Group;
		}

		internal PdfGroupXObject(PdfCosDictionary dictionary)
		{
			// The dictionary is stored by reference, so changes made through this object go into
			// the caller's dictionary.
			cosGroup = dictionary;
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------


		// ----------------------------------------------------------
		#region Data
		// ----------------------------------------------------------

		/// <summary>
		/// Reference to dictionary that represents group xobject.
		/// </summary>
		protected PdfCosDictionary cosGroup;

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------

		internal PdfCosDictionary CosDictionary
		{
			get
			{
				return cosGroup;
			}
		}

		internal static PdfGroupXObject CreateFromDictionary(PdfCosDictionary dictionary)
		{
			PdfGroupXObject group = null;

			// A missing /S reads as "" and so gives a plain group; the comparison includes the
			// leading slash of the name's string form.
			if (dictionary.GetKeyValueAsString(PdfNames.S, "") == "/Transparency")
			{
				group = new PdfTransparencyGroup(dictionary);
			}
			else
			{
				group = new PdfGroupXObject(dictionary);
			}
			return group;
		}
	}
}
