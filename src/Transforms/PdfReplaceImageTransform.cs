/*
 * Lets a caller replace, rename or remove the images a page draws. For each image draw,
 * ReplaceImage receives the image's resource name, plus the decoded image when DecodeOldImage is
 * set. The handler's choice is then applied to the XObject resource dictionary and to the draw
 * operator. Operators that do not draw images, draws with no handler, and draws whose container
 * lacks resources or an XObject dictionary all pass through unchanged.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Imaging;

namespace Mivoza.Pdf.Transforms
{
	/// <summary>
	/// 
	/// </summary>
	public class PdfReplaceImageTransform : PdfPageTransform
	{
		/// <summary>
		/// When false, handlers receive a null OldImage and no image is decoded.
		/// </summary>
		private bool mustDecodeFlag;

		/// <summary>
		/// 
		/// </summary>
		public PdfReplaceImageTransform()
		{
			this.mustDecodeFlag = false;
		}

		/// <summary>
		/// 
		/// </summary>
		public event EventHandler<PdfReplaceImageEventArgs> ReplaceImage;

		/// <summary>
		/// 
		/// </summary>
		public bool DecodeOldImage { get => this.mustDecodeFlag; set => this.mustDecodeFlag = value; }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
		{
			PdfDisplayImageXObjectOperator displayXobjectOperator = input as PdfDisplayImageXObjectOperator;
			if (displayXobjectOperator != null)
			{
				PdfCosDictionary resources = this.Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
				if (resources != null)
				{
					PdfCosDictionary xObjects = resources[PdfNames.XObject] as PdfCosDictionary;
					if (xObjects != null)
					{
						PdfCosStream xObjectStream = xObjects[displayXobjectOperator.ImageID] as PdfCosStream;
						// An image is decoded only when the flag is set and the resource is a
						// stream; otherwise oldImage stays null.
						PdfVisualImage oldImage = xObjectStream != null ? this.mustDecodeFlag ? PdfImageDecoder.DecodeWithoutMask(xObjectStream, true) : null : null;
						if (this.ReplaceImage != null)
						{
							PdfReplaceImageEventArgs eventArgs = new PdfReplaceImageEventArgs(oldImage, displayXobjectOperator.ImageID);
							this.ReplaceImage(this, eventArgs);
							// If a new image is given, it is stored under NewImageID, overwriting
							// the old entry when the name is unchanged. If only a different name
							// is given, that name is made an alias. If the name is unchanged and
							// no image is given, the resource entry is cleared and the draw is
							// removed.
							if (eventArgs.UpdateRequested) // replace request
							{
								if (eventArgs.NewImage != null)
								{
									xObjects[eventArgs.NewImageID] = eventArgs.NewImage.CosStream;
									input = new PdfDisplayImageXObjectOperator(eventArgs.NewImageID);
								}
								else if (!Equals(eventArgs.NewImageID, displayXobjectOperator.ImageID))
								{
									// Renaming points the new ID at the existing XObject; the old
									// entry stays in the resource dictionary.
									xObjects[eventArgs.NewImageID] = xObjects[displayXobjectOperator.ImageID];
									input = new PdfDisplayImageXObjectOperator(eventArgs.NewImageID);
								}
								else
								{
									// A null input makes the final check skip the output, which
									// deletes this draw from the content.
									input = null;
									xObjects[displayXobjectOperator.ImageID] = null;
								}
							}
						}
					}
				}
			}

			if (input != null)
			{
				output.Add(input);
			}
		}
	}
}
