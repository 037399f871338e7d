/*
 * Builds and edits a PDF file-attachment annotation: the annotation dictionary (AddPackage) holds
 * the icon name, colours and rectangle, and a file specification object holds the embedded data,
 * name and description. The public constructor fills in defaults and then draws the icon with
 * BuildAppearance, while the internal constructor wraps an existing dictionary and draws nothing.
 * BuildAppearance reads IconName, OutlineColor, InteriorColor and Opacity back from the
 * dictionary, so those entries must be set before it runs. Setting a standard icon name, either
 * colour, or a custom NormalAppearance replaces the /AP entry. Size can change only through
 * NormalAppearance; the VisualRectangle setter always throws.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Represents PDF file attachment annotation.
	/// </summary>
	public class PdfFileAttachmentAnnotation : PdfMarkupAnnotation
	{
		#region Private fields...

		/// <summary>
		/// File specification behind the /FS entry, walked as spec, then EmbeddedFiles, then
		/// EmbeddedFile; it stays null when a loaded dictionary has no /FS dictionary.
		/// </summary>
		private PdfCosFileSpecification _embeddedFile;

		/// <summary>
		/// Content fragments fetched once by index when the class is first used; BuildAppearance
		/// writes each one for its matching icon, with colour operators between the start, middle
		/// and end parts.
		/// </summary>
		private static string paperclipCommandsStart = XmlFileSite.SaveToolbox(3653);
		private static string paperclipCommandsMiddle = XmlFileSite.SaveToolbox(3855);
		private static string paperclipCommandsEnd = XmlFileSite.SaveToolbox(4407);
		private static string graphCommands = XmlFileSite.SaveToolbox(4957);
		private static string pushPinCommands = XmlFileSite.SaveToolbox(7019);
		private static string tagCommandsStart = XmlFileSite.SaveToolbox(7849);
		private static string tagCommandsEnd = XmlFileSite.SaveToolbox(9583);

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfFileAttachmentAnnotation"/> class.
		/// </summary>
		public PdfFileAttachmentAnnotation()
		{
			// Creates every level of the embedded-file chain up front, so Payload, FileName and
			// Description work on a new annotation without null checks.
			PdfCosEmbeddedFile fileStream = new PdfCosEmbeddedFile();
			PdfCosEmbeddedFileDictionary embeddedFileDictionary = new PdfCosEmbeddedFileDictionary();
			embeddedFileDictionary.EmbeddedFile = fileStream;
			_embeddedFile = new PdfCosFileSpecification();
			_embeddedFile.EmbeddedFiles = embeddedFileDictionary;

			AddPackage[PdfNames.Subtype] = PdfNames.FileAttachment;
			AddPackage[PdfNames.Name] = PdfNames.PushPin;
			AddPackage[PdfNames.FS] = _embeddedFile.CosDictionary;
			// A 20 by 20 rectangle, matching the BBox that BuildAppearance gives the appearance
			// stream.
			AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 20d, 20d });
			// Default interior colour is white; InteriorColor reads /C back as an RGB colour of
			// three components.
			AddPackage[PdfNames.C] = new PdfCosArray(new double[] { 1d, 1d, 1d });

			// With no zoom and no rotation, the icon stays a fixed 20 by 20 unit mark however the
			// page is shown.
			NoZoom = true;
			NoRotate = true;
			Print = true;

			annotationType = PdfAnnotationType.FileAttachment;
			// Runs last because it reads the /Name, /C and colour entries written just above.
			BuildAppearance();
		}

		/// <summary>
		/// Wraps a dictionary read from a document; the stored /AP is kept as it is, not rebuilt.
		/// </summary>
		internal PdfFileAttachmentAnnotation(PdfCosDictionary optionsSet)
			: base(optionsSet)
		{
			annotationType = PdfAnnotationType.FileAttachment;
			// A /FS value that is missing or not a dictionary leaves _embeddedFile null.
			PdfCosDictionary fs = optionsSet[PdfNames.FS] as PdfCosDictionary;
			if (fs != null)
			{
				_embeddedFile = new PdfCosFileSpecification(fs);
			}
		}

		internal override void BuildAppearance()
		{
			#region Create appearance stream.

			PdfCosStream stream = new PdfCosStream();
			stream[PdfNames.Type] = PdfNames.XObject;
			stream[PdfNames.Subtype] = PdfNames.Form;
			stream[PdfNames.FormType] = new PdfCosNumber(1d);

			//resources
			PdfCosArray procSet = new PdfCosArray();
			procSet.Add(PdfNames.PDF);

			PdfCosDictionary resources = new PdfCosDictionary();
			resources[PdfNames.ProcSet] = procSet;

			#region opacity - extgstate dictionary - CA

			string appearanceCommand = "";
			// Only an opacity in [0, 1) adds a graphics state; for example 0.5 writes CA and ca of
			// 0.5 and starts the content with "/exS gs", while 1 or any value outside that range
			// writes an empty string and no ExtGState.
			if ((Opacity < 1d) && (Opacity >= 0d))
			{
				PdfCosDictionaryContainer extGState = new PdfCosDictionaryContainer();
				extGState[PdfNames.Type] = PdfNames.ExtGState;
				extGState[PdfNames.CA] = new PdfCosNumber(Opacity);
				extGState[PdfNames.ca] = new PdfCosNumber(Opacity);

				PdfCosDictionary extGStateDict = new PdfCosDictionary();
				extGStateDict["/exS"] = extGState;

				resources[PdfNames.ExtGState] = extGStateDict;

				appearanceCommand = "/exS gs";
			}

			#endregion

			stream[PdfNames.Resources] = resources;

			stream[PdfNames.BBox] = new PdfCosArray(new double[] { 0, 0, 20d, 20d });

			//content
			stream.InternalStream = new PdfBlockStream();

			TreeNodeSerializer.WriteString(stream.InternalStream, appearanceCommand);

			// The returned count tells WriteColor how many components in the shared buffer to use;
			// the final flag picks the stroking (true) or non-stroking (false) operator.
			int index = OutlineColor.CopyComponents(doubleBuffer, 0);

			//stroke command
			TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, true);

			//fill command
			if (InteriorColor != null)
			{
				index = InteriorColor.CopyComponents(doubleBuffer, 0);
				TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, false);
			}

			// IconName comes back without its leading slash, so it can equal these constants; a
			// nonstandard name matches no case and gets only the colour setup.
			switch (IconName)
			{
				case PdfFileAttachmentAnnotationName.Paperclip:
					{
						// The outline colour is copied again because the interior colour may have
						// overwritten the shared buffer just above.
						index = OutlineColor.CopyComponents(doubleBuffer, 0);
						TreeNodeSerializer.WriteString(stream.InternalStream, paperclipCommandsStart);
						TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, false);
						TreeNodeSerializer.WriteString(stream.InternalStream, paperclipCommandsMiddle);
						TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, true);
						
						if (InteriorColor != null)
						{
							index = InteriorColor.CopyComponents(doubleBuffer, 0);
							TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, false);
						}

						TreeNodeSerializer.WriteString(stream.InternalStream, paperclipCommandsEnd);
						break;
					}
				case PdfFileAttachmentAnnotationName.Graph:
					{
						TreeNodeSerializer.WriteString(stream.InternalStream, graphCommands);
						break;
					}
				case PdfFileAttachmentAnnotationName.PushPin:
					{
						TreeNodeSerializer.WriteString(stream.InternalStream, pushPinCommands);
						break;
					}
				case PdfFileAttachmentAnnotationName.Tag:
					{
						// Copied again for the same reason as in the paperclip case; the tag icon
						// uses the outline colour as its fill.
						index = OutlineColor.CopyComponents(doubleBuffer, 0);
						TreeNodeSerializer.WriteString(stream.InternalStream, tagCommandsStart);
						TreeNodeSerializer.WriteColor(stream.InternalStream, doubleBuffer, 0, index, false);
						TreeNodeSerializer.WriteString(stream.InternalStream, tagCommandsEnd);
						break;
					}
			}

			// The Filter entry has to be set along with the compression so that readers inflate
			// the content.
			stream.InternalStream = ClientList.CompressFlate(stream.InternalStream);
			stream[PdfNames.Filter] = PdfNames.FlateDecode;

			//create appearance dictionary
			PdfCosDictionary APDictionary = new PdfCosDictionary();
			APDictionary[PdfNames.N] = stream;
			// Replaces any earlier /AP, including one set through NormalAppearance.
			AddPackage[PdfNames.AP] = APDictionary;

			#endregion
		}

		#region Public properties...

		/// <summary>
		/// Gets or sets icon name for <see cref="PdfFileAttachmentAnnotation"/>.
		/// </summary>
		public string IconName
		{
			get
			{
				// A missing /Name yields the default "/", which becomes an empty string after the
				// slash is stripped.
				string path = AddPackage.GetKeyValueAsString(PdfNames.Name, "/");
				path = path.Substring(1); //remove prefix
				return DirectoryDictionary.UnescapeName(path);
			}
			set
			{
				// An empty string is rejected with the same ArgumentNullException as null.
				if ((value == null) || (value == ""))
				{
					throw new ArgumentNullException("value");
				}
				if (value != IconName)
				{
					// Only standard names redraw the icon, and they are stored unescaped; any
					// other name is escaped and the current appearance is left as it is.
					if (PdfFileAttachmentAnnotationName.IsStandardName(value))
					{
						AddPackage[PdfNames.Name] = new PdfCosName("/" + value);
						BuildAppearance(); //new appearance stream
					}
					else
					{
						AddPackage[PdfNames.Name] = new PdfCosName("/" + DirectoryDictionary.EscapeName(value));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets file data payload.
		/// </summary>
		public byte[] Payload
		{
			get
			{
				byte[] result = null;
				if (_embeddedFile != null)
				{
					if (_embeddedFile.EmbeddedFiles != null)
					{
						if (_embeddedFile.EmbeddedFiles.EmbeddedFile != null)
						{
							// Returns null, not an empty array, when any level of the file
							// specification chain is absent.
							result = _embeddedFile.EmbeddedFiles.EmbeddedFile.Data;
						}
					}
				}
				return result;
			}
			set
			{
				// Creates whichever levels of the chain are absent, so assigning data works even
				// on a loaded annotation without /FS.
				if (_embeddedFile == null)
				{
					_embeddedFile = new PdfCosFileSpecification();
				}

				if (_embeddedFile.EmbeddedFiles == null)
				{
					_embeddedFile.EmbeddedFiles = new PdfCosEmbeddedFileDictionary();
				}

				if (_embeddedFile.EmbeddedFiles.EmbeddedFile == null)
				{
					_embeddedFile.EmbeddedFiles.EmbeddedFile = new PdfCosEmbeddedFile();
				}

				_embeddedFile.EmbeddedFiles.EmbeddedFile.Data = value;
				// Both timestamps use local time and are reset on every assignment, even when the
				// data is unchanged.
				_embeddedFile.EmbeddedFiles.EmbeddedFile.CreationDate = DateTime.Now;
				_embeddedFile.EmbeddedFiles.EmbeddedFile.ModifyDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets or sets real file name for <see cref="PdfFileAttachmentAnnotation"/>.
		/// </summary>
		public string FileName
		{
			get
			{
				return _embeddedFile.FileName;
			}
			set
			{
				if (value != FileName)
				{
					_embeddedFile.FileName = value;
				}
			}
		}

		/// <summary>
		/// Gets the size of the data payload.
		/// </summary>
		public int Size
		{
			get
			{
				return Payload.Length;
			}
		}

		/// <summary>
		/// Gets or sets file description for <see cref="PdfFileAttachmentAnnotation"/>.
		/// </summary>
		public string Description
		{
			get
			{
				return _embeddedFile.Description;
			}
			set
			{
				if (value != Description)
				{
					_embeddedFile.Description = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets fill color for <see cref="PdfFileAttachmentAnnotation"/>.
		/// <para>If null PdfFileAttachmentAnnotation will have no fill.</para>
		/// <para>Allowed colors: PdfGrayColor, PdfRgbColor or PdfCmykColor.</para>
		/// </summary>
		public PdfColor InteriorColor
		{
			get
			{
				PdfColor color = null;
				PdfCosArray colorArray = AddPackage[PdfNames.C] as PdfCosArray;
				if (colorArray != null)
				{
					// The component count picks the colour space; any length other than 1, 3 or 4
					// yields null.
					double[] colorValues = colorArray.ListCommand();
					switch (colorValues.Length)
					{
						case 1:
							{
								color = new PdfGrayColor(colorValues[0]);
								break;
							}
						case 3:
							{
								// Each 0 to 1 component is scaled and rounded to a byte, e.g. 0.5
								// gives 255 × 0.5 + 0.5 = 128.
								color = new PdfRgbColor((byte)(255d * colorValues[0] + 0.5d), (byte)(255d * colorValues[1] + 0.5d), (byte)(255d * colorValues[2] + 0.5d));
								break;
							}
						case 4:
							{
								color = new PdfCmykColor(colorValues[0], colorValues[1], colorValues[2], colorValues[3]);
								break;
							}
					}
				}
				return color;
			}
			set
			{
				// Null clears /C, and the redraw that follows then writes no interior colour.
				if (value != null)
				{
					if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
					{
						throw new ArgumentOutOfRangeException("value", "Allowed colors: PdfGrayColor, PdfRgbColor or PdfCmykColor");
					}

					double[] colorValues = value.SplitCommand;
					AddPackage[PdfNames.C] = new PdfCosArray(colorValues);
				}
				else AddPackage[PdfNames.C] = null;

				BuildAppearance(); //new appearance stream
			}
		}

		/// <summary>
		/// Gets or sets outline color for <see cref="PdfFileAttachmentAnnotation"/>.
		/// <para>Inherited</para>
		/// <para>Allowed colors: PdfGrayColor, PdfRgbColor or PdfCmykColor.</para>
		/// </summary>
		public PdfColor OutlineColor
		{
			get
			{
				// Black is returned when the colour entry is absent or its length is not 1, 3 or
				// 4.
				PdfColor color = new PdfRgbColor(0, 0, 0);
				PdfCosArray colorArray = AddPackage[PdfNames.Color] as PdfCosArray;
				if (colorArray != null)
				{
					double[] colorValues = colorArray.ListCommand();
					switch (colorValues.Length)
					{
						case 1:
							{
								color = new PdfGrayColor(colorValues[0]);
								break;
							}
						case 3:
							{
								color = new PdfRgbColor((byte)(255d * colorValues[0] + 0.5d), (byte)(255d * colorValues[1] + 0.5d), (byte)(255d * colorValues[2] + 0.5d));
								break;
							}
						case 4:
							{
								color = new PdfCmykColor(colorValues[0], colorValues[1], colorValues[2], colorValues[3]);
								break;
							}
					}
				}
				return color;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
				{
					throw new ArgumentOutOfRangeException("value", @"Allowed colors: PdfGrayColor, PdfRgbColor or PdfCmykColor");
				}

				double[] colorValues = value.SplitCommand;
				AddPackage[PdfNames.Color] = new PdfCosArray(colorValues);

				BuildAppearance(); //new appearance stream
			}
		}

		/// <summary>
		/// Gets or sets normal appearance - see PDF reference 8.4.4 Appearance streams.
		/// </summary>
		public override PdfAnnotationAppearance NormalAppearance
		{
			get
			{
				return appearance;
			}
			set
			{
				// Only a different instance is applied, so assigning the same object again leaves
				// /AP and the rectangle as they are.
				if (!ReferenceEquals(appearance, value))
				{
					appearance = value;
					if (appearance != null)
					{
						PdfCosDictionary appearanceDict = new PdfCosDictionary();
						appearanceDict[PdfNames.N] = appearance.ContentStreamContainer;
						AddPackage[PdfNames.AP] = appearanceDict;

						// Marks the appearance as supplied by the caller rather than drawn by
						// BuildAppearance.
						isStandardAppearance = false;

						//set size but not location
						PdfVisualRectangle rect = VisualRectangle;
						if (rect != null)
						{
							rect.Width = appearance.Width;
							rect.Height = appearance.Height;

							// /Rect is rewritten only when a page is attached, because converting
							// to page coordinates needs that page.
							if (page != null)
							{
								PdfStandardRectangle argRect = AssemblyStack.ConvertVisualRectangleToStandardRectangle(rect, page);
								AddPackage[PdfNames.Rect] = argRect.Coordinates;
							}
						}
					}
					else AddPackage[PdfNames.AP] = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets location of PdfFileAttachmentAnnotation.
		/// </summary>
		public PdfPoint Location
		{
			get
			{
				PdfVisualRectangle rect = VisualRectangle;
				if (rect != null)
				{
					// The point is the rectangle's top-left corner in visual coordinates.
					return new PdfPoint(VisualRectangle.Left, VisualRectangle.Top);
				}
				return null;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				PdfVisualRectangle rect = VisualRectangle;
				if (rect != null)
				{
					rect.Left = value.X;
					rect.Top = value.Y;
				}
				else
				{
					// With no rectangle yet, a 20 by 20 box is placed at the point, matching the
					// default icon size.
					rect = new PdfVisualRectangle(value.X, value.Y, 20d, 20d);
				}

				// Goes through the base setter, because this class's VisualRectangle setter always
				// throws.
				base.VisualRectangle = rect;
			}
		}

		/// <summary>
		/// Gets or sets visual rectangle.
		/// </summary>
		/// <exception cref="InvalidOperationException">if set.</exception>
		public override PdfVisualRectangle VisualRectangle
		{
			get
			{
				return base.VisualRectangle;
			}
			set
			{
				// Blocks direct resizing; Location moves the annotation, and NormalAppearance sets
				// its size.
				throw new InvalidOperationException("Size of the annotation can be changed only indirectly - trough creating new NormalAppearance.");
			}
		}

		#endregion
	}
}
