/*
 * Rewrites page content so that colours are given in DeviceRGB. Two parallel stacks hold the
 * current stroke and fill colour spaces and follow q and Q. Named spaces set by cs and CS are
 * resolved through a cache for each content stream container. The operators that set colour values
 * are then converted from the space on top of the matching stack. Gray and CMYK shorthand
 * operators become RGB ones directly. Image XObjects in other colour spaces are replaced inside
 * the resource dictionary, and CleanUp finishes with KeepNamedColorSpaces.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Imaging;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Transforms
{
	/// <summary>
	/// 
	/// </summary>
	public class PdfConvertToRgbTransform : PdfPageTransform
	{
		/// <summary>
		/// The top entry is the current stroke space, with one entry per open save level above the
		/// gray base entry. Colour values set before any CS are converted as one gray component.
		/// </summary>
		private List<PdfColorSpace> strokeColorSpaces;
		/// <summary>
		/// Pushed and popped together with strokeColorSpaces, so both lists always hold the same
		/// number of entries.
		/// </summary>
		private List<PdfColorSpace> fillColorSpaces;
		/// <summary>
		/// Keyed by container first because the same resource name can point to different spaces in
		/// different resource dictionaries.
		/// </summary>
		private Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>> colorSpaceCache;

		/// <summary>
		/// 
		/// </summary>
		public PdfConvertToRgbTransform()
		{
			strokeColorSpaces = new List<PdfColorSpace>();
			strokeColorSpaces.Add(new PdfGrayColorSpace());
			fillColorSpaces = new List<PdfColorSpace>();
			fillColorSpaces.Add(new PdfGrayColorSpace());
			colorSpaceCache = new Dictionary<PdfContentStreamContainer, Dictionary<PdfCosName, PdfColorSpace>>();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		protected override void TransformOperator(PdfContentStreamOperator input, List<PdfContentStreamOperator> output)
		{
			if (input.Type == PdfContentStreamOperatorType.SaveGraphicsState)
			{
				// A save copies the top reference, and a later cs or CS assigns to the top slot. A
				// change inside the saved level therefore leaves the outer level's entry as it
				// was.
				strokeColorSpaces.Add(strokeColorSpaces[strokeColorSpaces.Count - 1]);
				fillColorSpaces.Add(fillColorSpaces[fillColorSpaces.Count - 1]);
			}
			else if (input.Type == PdfContentStreamOperatorType.RestoreGraphicsState)
			{
				// The base entry is never removed, so a restore with no matching save leaves the
				// initial gray space in place instead of emptying the stacks.
				if (strokeColorSpaces.Count > 1)
				{
					strokeColorSpaces.RemoveAt(strokeColorSpaces.Count - 1);
					fillColorSpaces.RemoveAt(fillColorSpaces.Count - 1);
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace || input.Type == PdfContentStreamOperatorType.SetFillColorSpace)
			{
				PdfColorSpace colorSpace = null;
				PdfCosName colorSpaceID = null;
				// The ID comes from whichever operator matched; an operator that is not the stroke
				// type is treated as the fill one.
				PdfSetStrokeColorSpaceOperator strokeColorSpaceOperator = input as PdfSetStrokeColorSpaceOperator;
				if (strokeColorSpaceOperator != null)
				{
					colorSpaceID = strokeColorSpaceOperator.ColorSpaceID;
				}
				else
				{
					PdfSetFillColorSpaceOperator fillColorSpaceOperator = input as PdfSetFillColorSpaceOperator;
					colorSpaceID = fillColorSpaceOperator.ColorSpaceID;
				}
				// The first operator seen for a container creates its empty name map.
				if (colorSpaceCache.ContainsKey(Context) == false)
				{
					colorSpaceCache[Context] = new Dictionary<PdfCosName, PdfColorSpace>();
				}
				Dictionary<PdfCosName, PdfColorSpace> dictionary = colorSpaceCache[Context];
				if (dictionary.ContainsKey(colorSpaceID))
				{
					colorSpace = dictionary[colorSpaceID];
				}
				else if (colorSpaceID.Value == XmlFileSite.SaveToolbox(1434) || colorSpaceID.Value == XmlFileSite.SaveToolbox(32624) || colorSpaceID.Value == XmlFileSite.SaveToolbox(32647))
				{
					// Names equal to any of these three fixed strings are built from the name
					// itself, without a lookup in the resources.
					colorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpaceID);
				}
				else
				{
					// Other names are looked up in the container's Resources and then ColorSpace
					// dictionaries; a level missing at any point leaves colorSpace null.
					PdfCosDictionary resources = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
					if (resources != null)
					{
						PdfCosDictionary colorSpaces = resources[PdfNames.ColorSpace] as PdfCosDictionary;
						if (colorSpaces != null)
						{
							PdfCosObject colorSpaceData = colorSpaces[colorSpaceID];
							if (colorSpaceData != null)
							{
								colorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpaceData);
							}
						}
					}
				}
				if (colorSpace != null && colorSpace.Type != PdfColorSpaceType.Pattern)
				{
					if (colorSpace.Type == PdfColorSpaceType.Indexed)
					{
						// Indexed spaces are initialised here, before any colour value is
						// converted through them.
						colorSpace.Init();
					}
					if (input.Type == PdfContentStreamOperatorType.SetStrokeColorSpace)
					{
						// The real space stays on the stack while the emitted operator names
						// DeviceRGB. Later SC or SCN values are therefore converted from the
						// original space.
						strokeColorSpaces[strokeColorSpaces.Count - 1] = colorSpace;
						input = new PdfSetStrokeColorSpaceOperator(PdfNames.DeviceRGB);
					}
					else
					{
						fillColorSpaces[fillColorSpaces.Count - 1] = colorSpace;
						input = new PdfSetFillColorSpaceOperator(PdfNames.DeviceRGB);
					}
					// The cache entry is written only when the name resolved; an unresolved name
					// or a pattern space leaves the operator and the stacks unchanged, and so does
					// an scn or SCN that names a pattern.
					dictionary[colorSpaceID] = colorSpace;
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetStrokeColor)
			{
				// Values in an RGB space pass through unchanged.
				if (strokeColorSpaces[strokeColorSpaces.Count - 1].Type != PdfColorSpaceType.Rgb)
				{
					PdfSetStrokeColorOperator strokeColorOperator = input as PdfSetStrokeColorOperator;
					// ConvertToRgb writes bytes from 0 to 255 into the inherited workBuffer, and
					// dividing by 255 gives operands from 0 to 1. For example, 128 becomes 128 /
					// 255, about 0.502.
					strokeColorSpaces[strokeColorSpaces.Count - 1].ConvertToRgb(strokeColorOperator.ColorComponents, 0, workBuffer, 0);
					double[] newComponents = new double[3];
					for (int k = 0; k < 3; k++)
					{
						newComponents[k] = ((double)workBuffer[k]) / 255;
					}
					input = new PdfSetStrokeColorOperator(newComponents);
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetFillColor)
			{
				if (fillColorSpaces[fillColorSpaces.Count - 1].Type != PdfColorSpaceType.Rgb)
				{
					PdfSetFillColorOperator fillColorOperator = input as PdfSetFillColorOperator;
					fillColorSpaces[fillColorSpaces.Count - 1].ConvertToRgb(fillColorOperator.ColorComponents, 0, workBuffer, 0);
					double[] newComponents = new double[3];
					for (int k = 0; k < 3; k++)
					{
						newComponents[k] = ((double)workBuffer[k]) / 255;
					}
					input = new PdfSetFillColorOperator(newComponents);
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetStrokeColorN && (object)((PdfSetStrokeColorNOperator)input).PatternID == null)
			{
				// This branch is reached only when no pattern is named; an SCN with a pattern
				// falls through unchanged.
				if (strokeColorSpaces[strokeColorSpaces.Count - 1].Type != PdfColorSpaceType.Rgb)
				{
					PdfSetStrokeColorNOperator strokeColorOperator = input as PdfSetStrokeColorNOperator;
					strokeColorSpaces[strokeColorSpaces.Count - 1].ConvertToRgb(strokeColorOperator.ColorComponents, 0, workBuffer, 0);
					double[] newComponents = new double[3];
					for (int k = 0; k < 3; k++)
					{
						newComponents[k] = ((double)workBuffer[k]) / 255;
					}
					// A plain SC is emitted because, after conversion, only three RGB components
					// remain.
					input = new PdfSetStrokeColorOperator(newComponents);
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetFillColorN && (object)((PdfSetFillColorNOperator)input).PatternID == null)
			{
				if (fillColorSpaces[fillColorSpaces.Count - 1].Type != PdfColorSpaceType.Rgb)
				{
					PdfSetFillColorNOperator fillColorOperator = input as PdfSetFillColorNOperator;
					fillColorSpaces[fillColorSpaces.Count - 1].ConvertToRgb(fillColorOperator.ColorComponents, 0, workBuffer, 0);
					double[] newComponents = new double[3];
					for (int k = 0; k < 3; k++)
					{
						newComponents[k] = ((double)workBuffer[k]) / 255;
					}
					input = new PdfSetFillColorOperator(newComponents);
				}
			}
			else if (input.Type == PdfContentStreamOperatorType.SetGrayStroke)
			{
				PdfSetGrayStrokeOperator strokeGrayOperator = input as PdfSetGrayStrokeOperator;
				// The gray level is repeated in all three channels, so 0.4 g becomes 0.4 0.4 0.4
				// rg.
				input = new PdfSetRgbStrokeOperator(strokeGrayOperator.G, strokeGrayOperator.G, strokeGrayOperator.G);
			}
			else if (input.Type == PdfContentStreamOperatorType.SetGrayFill)
			{
				PdfSetGrayFillOperator fillGrayOperator = input as PdfSetGrayFillOperator;
				input = new PdfSetRgbFillOperator(fillGrayOperator.G, fillGrayOperator.G, fillGrayOperator.G);
			}
			else if (input.Type == PdfContentStreamOperatorType.SetCmykStroke)
			{
				PdfSetCmykStrokeOperator strokeCmykOperator = input as PdfSetCmykStrokeOperator;
				// k and K carry their own colour space, so a new CMYK space converts them and the
				// stacks are not used.
				double[] cmykValues = new double[] { strokeCmykOperator.C, strokeCmykOperator.M, strokeCmykOperator.Y, strokeCmykOperator.K };
				PdfCmykColorSpace cmykColorSpace = new PdfCmykColorSpace();
				cmykColorSpace.ConvertToRgb(cmykValues, 0, workBuffer, 0);
				double[] rgbValues = new double[3];
				for (int k = 0; k < 3; k++)
				{
					rgbValues[k] = ((double)workBuffer[k]) / 255;
				}
				input = new PdfSetRgbStrokeOperator(rgbValues[0], rgbValues[1], rgbValues[2]);
			}
			else if (input.Type == PdfContentStreamOperatorType.SetCmykFill)
			{
				PdfSetCmykFillOperator fillCmykOperator = input as PdfSetCmykFillOperator;
				double[] cmykValues = new double[] { fillCmykOperator.C, fillCmykOperator.M, fillCmykOperator.Y, fillCmykOperator.K };
				PdfCmykColorSpace cmykColorSpace = new PdfCmykColorSpace();
				cmykColorSpace.ConvertToRgb(cmykValues, 0, workBuffer, 0);
				double[] rgbValues = new double[3];
				for (int k = 0; k < 3; k++)
				{
					rgbValues[k] = ((double)workBuffer[k]) / 255;
				}
				input = new PdfSetRgbFillOperator(rgbValues[0], rgbValues[1], rgbValues[2]);
			}
			else if (input.Type == PdfContentStreamOperatorType.DisplayXObject)
			{
				// Only image draws are handled here; other XObject draws are emitted unchanged.
				PdfDisplayImageXObjectOperator displayXobjectOperator = input as PdfDisplayImageXObjectOperator;
				if (displayXobjectOperator != null)
				{
					PdfCosDictionary resources = Context.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
					if (resources != null)
					{
						PdfCosDictionary xObjects = resources[PdfNames.XObject] as PdfCosDictionary;
						if (xObjects != null)
						{
							PdfCosStream xObjectStream = xObjects[displayXobjectOperator.ImageID] as PdfCosStream;
							if (xObjectStream != null)
							{
								// The space comes from the image's own ColorSpace entry, and gray
								// or RGB images are left as they are.
								PdfColorSpace colorSpace = PdfColorSpace.CreateFromCosColorSpace(xObjectStream[PdfNames.ColorSpace]);
								if (colorSpace != null && colorSpace.Type != PdfColorSpaceType.Gray && colorSpace.Type != PdfColorSpaceType.Rgb)
								{
									PdfCosStream convertedImageStream = ConvertImageToRgb(xObjectStream, colorSpace);
									// The converted stream replaces the entry under the same name.
									// Later draws through this dictionary then find an image whose
									// space is gray or RGB and skip it.
									xObjects[displayXobjectOperator.ImageID] = convertedImageStream;
								}
							}
						}
					}
				}
			}
			// Every operator is emitted, in its converted form where one was made; none is
			// dropped.
			output.Add(input);
		}

		/// <summary>
		/// 
		/// </summary>
		protected override void CleanUp()
		{
			// Every converted colour space operator now names DeviceRGB.
			KeepNamedColorSpaces();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="imageStream"></param>
		/// <param name="colorSpace"></param>
		/// <returns></returns>
		private PdfCosStream ConvertImageToRgb(PdfCosStream imageStream, PdfColorSpace colorSpace)
		{
			// CalGray and CalRgb images keep their samples; only the ColorSpace entry changes, and
			// the same stream is returned.
			if (colorSpace.Type == PdfColorSpaceType.CalGray)
			{
				imageStream[PdfNames.ColorSpace] = PdfNames.DeviceGray;
			}
			else if (colorSpace.Type == PdfColorSpaceType.CalRgb)
			{
				imageStream[PdfNames.ColorSpace] = PdfNames.DeviceRGB;
			}
			else if (colorSpace.Type == PdfColorSpaceType.Indexed)
			{
				PdfIndexedColorSpace indexedColorSpace = colorSpace as PdfIndexedColorSpace;
				// The index values stay as they are. Only the palette is swapped for the converted
				// table read after Init, and the base becomes RGB.
				if (indexedColorSpace.BaseColorSpace.Type != PdfColorSpaceType.Gray && indexedColorSpace.BaseColorSpace.Type != PdfColorSpaceType.Rgb)
				{
					indexedColorSpace.Init();
					byte[] converted = indexedColorSpace.ColorTableCache;
					indexedColorSpace.BaseColorSpace = new PdfRgbColorSpace();
					indexedColorSpace.ColorTable = converted;
				}
			}
			else
			{
				// For any other space the image is decoded without its mask and, at 8 bits per
				// component, rebuilt as a new stream.
				PdfVisualImage visualImage = PdfImageDecoder.DecodeWithoutMask(imageStream, true);
				// Only 8-bit samples can be converted; any other depth keeps the image as it is.
				if (visualImage.BitsPerComponent == 8)
				{
					imageStream = CreateRgbImage(visualImage);
					// KeepMasks is applied to the new stream with the decoded image.
					KeepMasks(imageStream, visualImage);
				}
			}
			return imageStream;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="visualImage"></param>
		/// <returns></returns>
		private PdfCosStream CreateRgbImage(PdfVisualImage visualImage)
		{
			PdfBlockStream stream = new PdfBlockStream();
			int componentCount = visualImage.ColorSpace.ColorComponentCount;
			// Only 8-bit samples are converted; the caller keeps images of any other depth.
			if (visualImage.BitsPerComponent == 8)
			{
				double[] components = new double[componentCount];
				// One pixel's componentCount bytes are read at a time, and the loop stops at the
				// first short read, so a trailing partial pixel is dropped. A CMYK image of 10 by
				// 10 pixels reads 400 bytes and writes 300.
				while (visualImage.ImageStream.Read(workBuffer, 0, componentCount) == componentCount)
				{
					for (int k = 0; k < componentCount; k++)
					{
						components[k] = ((double)workBuffer[k]) / 255;
					}
					visualImage.ColorSpace.ConvertToRgb(components, 0, workBuffer, 0);
					stream.Write(workBuffer, 0, 3);
				}
			}
			// The stream is rewound so that compression starts at the first written byte.
			stream.Position = 0L;
			// The new dictionary gets only these entries; nothing else from the original image
			// dictionary is copied here.
			PdfCosStream newImageDictionary = new PdfCosStream();
			newImageDictionary[PdfNames.Type] = PdfNames.XObject;
			newImageDictionary[PdfNames.Subtype] = PdfNames.Image;
			newImageDictionary[PdfNames.Width] = new PdfCosNumber(visualImage.Width);
			newImageDictionary[PdfNames.Height] = new PdfCosNumber(visualImage.Height);
			newImageDictionary[PdfNames.Filter] = PdfNames.FlateDecode;
			newImageDictionary[PdfNames.ColorSpace] = PdfNames.DeviceRGB;
			newImageDictionary[PdfNames.BitsPerComponent] = new PdfCosNumber(8);
			// The data is Flate-compressed to match the Filter entry set above.
			newImageDictionary.InternalStream = ClientList.CompressFlate(stream);
			return newImageDictionary;
		}
	}
}
