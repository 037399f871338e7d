using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents raw (decoded) image in PDF document.
	/// </summary>
	public class PdfRawImage : PdfImage
	{
		// ----------------------------------------------------------

		#region Constructor
		// ----------------------------------------------------------

		/// <summary>
		/// Initializes new instance of PdfRawImage class with the specified image stream.
		/// </summary>
		public PdfRawImage(Stream stream)
		{
			Init(stream);
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------


		// ----------------------------------------------------------
		#region Constructor helpers
		// ----------------------------------------------------------

		/// <summary>
		/// Constructor helper.
		/// </summary>
		private void Init(Stream stream)
		{
			// The image keeps its own copy of the stream returned by ClientList.CompressFlate, not
			// the caller's stream.
			CosStream.InternalStream = ClientList.CompressFlate(stream);
			// The stream is marked as FlateDecode, so the data written out is expected to be
			// Flate-compressed.
			CosStream[PdfNames.Filter] = PdfNames.FlateDecode;
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------


		// ----------------------------------------------------------
		#region Properties
		// ----------------------------------------------------------

		/// <summary>
		/// Gets pdf image width.
		/// </summary>
		public override int Width
		{
			get
			{
				// Reads the Width entry from the image dictionary and returns 0 when it is absent.
				return CosStream.GetIntegerOrDefault(PdfNames.Width, 0);
			}
			set
			{
				// Zero and negative widths are rejected, so a width that has been set is always at
				// least 1.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("Width", "Image width cannot be less or equal to zero.");
				}
				CosStream[PdfNames.Width] = new PdfCosNumber((double)value);
			}
		}
		
		/// <summary>
		/// Gets pdf image height.
		/// </summary>
		public override int Height
		{
			get
			{
				// Reads the Height entry and returns 0 when it is absent.
				return CosStream.GetIntegerOrDefault(PdfNames.Height, 0);
			}
			set
			{
				// The same rule as for Width applies: only positive heights are stored.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("Height", "Image height cannot be less or equal to zero.");
				}
				CosStream[PdfNames.Height] = new PdfCosNumber((double)value);
			}
		}
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------
	}
}
