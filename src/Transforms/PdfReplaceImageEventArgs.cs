/*
 * Carries one image draw to a ReplaceImage handler: the original image, which may be null, its
 * resource name, and the replacement image and name the handler can set. Setting either
 * replacement raises UpdateRequested, which the transform checks; reading them does not.
 */
using System;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{
	/// <summary>
	/// 
	/// </summary>
	public class PdfReplaceImageEventArgs : EventArgs
	{
		private PdfVisualImage originalImage;
		private PdfCosName originalImageKey;
		private PdfCosName newImageKey;
		private bool updateRequested;
		private PdfImage newImage;

		internal PdfReplaceImageEventArgs(PdfVisualImage originalImage, PdfCosName originalImageKey)
		{
			this.originalImage = originalImage;
			this.originalImageKey = originalImageKey;
			// The new name starts as the old one, so setting only NewImage stores the image under
			// the original name.
			this.newImageKey = originalImageKey;
			this.updateRequested = false;
		}

		/// <summary>
		/// 
		/// </summary>
		public PdfVisualImage OldImage => originalImage;

		/// <summary>
		/// 
		/// </summary>
		public PdfCosName OldImageID => originalImageKey;

		internal bool UpdateRequested { get => this.updateRequested; set => this.updateRequested = value; }

		/// <summary>
		/// 
		/// </summary>
		public PdfImage NewImage
		{
			get => this.newImage;
			set
			{
				this.newImage = value;
				// The flag is raised even when null is assigned.
				this.updateRequested = true;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public PdfCosName NewImageID
		{
			get => this.newImageKey;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(296094));
				}
				this.newImageKey = value;
				// Assigning the same name still raises the flag.
				this.updateRequested = true;
			}
		}
	}
}
