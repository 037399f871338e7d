using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents a transparency group xobject. Transparency groups are used to create alpha transparency effects in PDF documents.
	/// </summary>
	public class PdfTransparencyGroup : PdfGroupXObject
	{
		/// <summary>
		/// Initializes new instance of PdfTransparencyGroup class.
		/// </summary>
		public PdfTransparencyGroup()
		{
			// The base constructor has already set Type to Group. Here only the subtype is added.
			cosGroup[PdfNames.S] = PdfNames.Transparency;
		}

		internal PdfTransparencyGroup(PdfCosDictionary dictionary) : base(dictionary)
		{
			// A CS entry in the existing dictionary is read into a color space object. When CS is
			// missing, the color space stays null and the parent color space applies.
			PdfCosObject cosColorSpace = dictionary[PdfNames.CS];
			if (cosColorSpace != null)
			{
				this.colorSpace = PdfColorSpace.CreateFromCosColorSpace(cosColorSpace);
			}
		}
		
		// ----------------------------------------------------------
		#region Data
		// ----------------------------------------------------------
		
		PdfColorSpace colorSpace;
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
		
		
		// ----------------------------------------------------------		
		#region Properties
		// ----------------------------------------------------------
		
		/// <summary>
		/// Gets or sets a color space with that is used for a blending operation. If no color space is specified parent colorspace is used.
		/// </summary>
		public PdfColorSpace ColorSpace
		{
			get
			{
				return colorSpace;
			}
			set
			{
				// The cached object and the CS entry in the dictionary are updated together.
				// Assigning null writes null into the CS key.
				colorSpace = value;
				if (colorSpace != null)
				{
					cosGroup[PdfNames.CS] = colorSpace.ColorSpaceObject;
				}
				else
				{
					cosGroup[PdfNames.CS] = null;
				}
			}
		}
		
		/// <summary>
		/// Gets or sets isolated flag. If it is set to false then the group is not isolated.
		/// </summary>
		public bool Isolated
		{
			get
			{
				return cosGroup.GetKeyValueAsBool(PdfNames.I, false);
			}
			set
			{
				cosGroup[PdfNames.I] = new PdfCosBoolean(value);
			}
		}
		
		/// <summary>
		/// Gets or sets knockout flag. If it is set to false then the group is not knockout.
		/// </summary>
		public bool Knockout
		{
			get
			{
				// When the K entry is missing, Knockout reads as false, which is the PDF default.
				return cosGroup.GetKeyValueAsBool(PdfNames.K, false);
			}
			set
			{
				cosGroup[PdfNames.K] = new PdfCosBoolean(value);
			}
		}
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
	}
}
