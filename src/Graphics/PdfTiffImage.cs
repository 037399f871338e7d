using System;
using System.IO;
using System.Linq;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Imaging.Tiff;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents image data from TIFF (Tagged Image File Format) graphics format, which is suitable for line art, images containing large areas of solid color, or images with sharp edges next to continuous tone areas which must be stored in a lossless format but do not require the large amount of disk space. With the appropriate filters, TIFF image streams can be used in PDF files.
	/// </summary>
	/// <remarks>
	/// For TIFF (Tagged Image File Format) graphics format specification refer to <a href="http://partners.adobe.com/public/developer/tiff/index.html">TIFF Revision 6.0 specification ( PDF file )</a>.
	/// </remarks>
	public class PdfTiffImage : PdfImage
	{
		// ----------------------------------------------------------

		#region Constructor
		// ----------------------------------------------------------

		/// <summary>
		/// Initializes new instance of PdfTiffImage class. Image from the first frame of the TIFF stream will be used.
		/// </summary>
		public PdfTiffImage(Stream stream) : this(stream, 0)
		{ 
		}

		/// <summary>
		/// Initializes new instance of PdfTiffImage class with the specified image stream and active frame index.
		/// </summary>
		public PdfTiffImage(Stream stream, int frameIndex)
		{
			Init(stream, frameIndex);
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------


		// ----------------------------------------------------------
		#region Data
		// ----------------------------------------------------------

		StubResolver tiffDecoder;
		int frameCount;
		int activeFrame;
		
		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------


		// ----------------------------------------------------------
		#region Constructor helpers
		// ----------------------------------------------------------

		/// <summary>
		/// Constructor helper.
		/// </summary>
		private void Init(Stream stream, int frameIndex)
		{			
			// A new decoder is created for each image, and the frame list is read once from the
			// stream.
			tiffDecoder = new StubResolver();
			tiffDecoder.Read(stream);
			// The frame count is cached here; FrameCount returns this value and does not query the
			// decoder again.
			frameCount = tiffDecoder.Directories.Count;
			// Setting -1 first makes sure the ActiveFrame setter always runs, even when frameIndex
			// is 0.
			activeFrame = -1;
			ActiveFrame = frameIndex; 
		}

		// ----------------------------------------------------------
		#endregion
		// ----------------------------------------------------------

		
		// ----------------------------------------------------------
		#region Properties
		// ----------------------------------------------------------

		/// <summary>
		/// Gets the number of frames in the image.
		/// </summary>
		public int FrameCount
		{
			get
			{
				return frameCount;
			}
		}

		/// <summary>
		/// Gets or sets the active frame index.
		/// </summary>
		public int ActiveFrame
		{
			get
			{
				return activeFrame;
			}
			set
			{
				// Setting the frame that is already active does nothing, so the frame dictionary
				// is not rebuilt.
				if (value != activeFrame)
				{
					activeFrame = value;
					// Out-of-range indexes are clamped instead of rejected. For example, with 3
					// frames an index of 7 becomes 2 and -4 becomes 0.
					if (activeFrame > tiffDecoder.Directories.Count - 1)
					{
						activeFrame = tiffDecoder.Directories.Count - 1;
					}
					// This check runs after the upper clamp. With an empty frame list, Count - 1
					// is -1, which this check raises to 0, so the indexer below receives 0.
					if (activeFrame < 0)
					{
						activeFrame = 0;
					}
					MethodSite frame = tiffDecoder.Directories[activeFrame];
					int width = frame.Width;
					int height = frame.Height;
					// A zero product means one of the dimensions is zero, or the multiplication of
					// width by height wrapped around in int arithmetic.
					if (width * height == 0)
					{
						throw new TiffDecodeException("Unable to read TIFF image. The image is too big for the system.");
					}
					// The whole image dictionary is replaced by the one for the selected frame, so
					// any Width or Height set earlier is discarded.
					CosStream = frame.CreateImage();
					// The color space is rebuilt from the new frame's dictionary so that it
					// matches the frame.
					colorSpace = PdfColorSpace.CreateFromCosColorSpace(CosStream[PdfNames.ColorSpace]);
				}
			}
		}
			
		/// <summary>
		/// Gets pdf image width.
		/// </summary>
		public override int Width
		{
			get
			{
				return CosStream.GetIntegerOrDefault(PdfNames.Width, 0);
			}
			set
			{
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
				return CosStream.GetIntegerOrDefault(PdfNames.Height, 0);
			}
			set
			{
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
