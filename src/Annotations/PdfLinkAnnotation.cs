/*
 * Models a PDF link annotation whose state lives in the annotation's COS dictionary, with the
 * action and destination also held in private fields. The internal constructor parses the A and
 * Dest entries of an existing dictionary into those fields. The Action and Destination setters
 * clear the other entry when given a non-null value, so a link carries only one of them. Setting
 * the border colour, border width or rectangle calls BuildAppearance, which draws a stroked border
 * into a Flate-compressed form XObject and stores it as the normal appearance.
 */
using System;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Destinations;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Specifies link annotation.
	/// </summary>
	public class PdfLinkAnnotation : PdfAnnotation
	{
		#region Fields

		/// <summary>
		/// Object form of the A entry; the Action setter keeps it in step with the dictionary.
		/// </summary>
		private PdfAction action;
		private PdfDestination destination;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Creates new instance of <see cref="PdfLinkAnnotation"/>.
		/// </summary>
		public PdfLinkAnnotation()
		{
			// New links default to the invert highlight and a 1x1 placeholder rectangle until a
			// real rectangle is assigned.
			this.cosDictionary[PdfNames.Subtype] = PdfNames.Link;
			this.cosDictionary[PdfNames.H] = PdfNames.I;
			this.cosDictionary[PdfNames.Rect] = new PdfCosArray(0, 0, 1, 1);
			annotationType = PdfAnnotationType.Link;
		}

		/// <summary>
		/// Both fields can end up set here if the dictionary holds both A and Dest, because only
		/// the setters clear one when the other is assigned.
		/// </summary>
		internal PdfLinkAnnotation(PdfCosDictionary optionsSet)
			: base(optionsSet)
		{
			var actionCosDictionary = this.cosDictionary[PdfNames.A] as PdfCosDictionary;

			if (actionCosDictionary != null)
			{
				action = PdfAction.CreateFromDictionary(actionCosDictionary);
			}

			var destArray = this.cosDictionary[PdfNames.Dest] as PdfCosArray;

			if (destArray != null)
			{
				// The type of the first array element picks the destination kind: a number gives a
				// page-number destination, and anything else gives a direct-page destination.
				if (destArray[0] is PdfCosNumber)
				{
					destination = new PdfPageNumberDestination(destArray);
				}
				else
				{
					destination = new PdfPageDirectDestination(destArray);
				}
			}
			else
			{
				// A string Dest becomes a named destination; any other Dest type leaves
				// destination null.
				var destStringName = this.cosDictionary[PdfNames.Dest] as PdfCosString;

				if (destStringName != null)
				{
					destination = new PdfNamedDestination
					{
						NameString = destStringName
					};
				}
			}

			annotationType = PdfAnnotationType.Link;
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets action to perfom after link annotation is activated.
		/// </summary>
		public PdfAction Action
		{
			get
			{
				return action;
			}

			set
			{
				// This is a reference comparison, so assigning the current instance again changes
				// nothing; a null value removes only A and leaves Dest untouched.
				if (action != value)
				{
					action = value;
					if (action != null)
					{
						cosDictionary[PdfNames.A] = action.CosDictionary;
						cosDictionary[PdfNames.Dest] = null;
						destination = null;
					}
					else
					{
						cosDictionary[PdfNames.A] = null;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets destination in the PDF document to display when link annotation is activated.
		/// </summary>
		public PdfDestination Destination
		{
			get
			{
				return destination;
			}

			set
			{
				if (destination != value)
				{
					destination = value;
					if (destination == null)
					{
						cosDictionary[PdfNames.Dest] = null;
					}
					else
					{
						// Named destinations are written as their name string; every other kind is
						// written as its destination array.
						cosDictionary[PdfNames.Dest] = destination is PdfNamedDestination ? (PdfCosObject)((PdfNamedDestination)destination).NameString : destination.DestinationArray;
						cosDictionary[PdfNames.A] = null;
						action = null;
					}
				}
			}
		}

		/// <summary>
		/// Specifies the highlight style for link annotation when it is activated.
		/// </summary>
		public PdfLinkAnnotationHighlightStyle HighlightStyle
		{
			get
			{
				PdfLinkAnnotationHighlightStyle highlightStyle = PdfLinkAnnotationHighlightStyle.None;
				// The compared values include the leading slash; a missing H, "/N" or any unknown
				// name yields None.
				var cosName = cosDictionary.GetKeyValueAsString(PdfNames.H, "");

				// None = N, Invert = I, Outline = O, Push = P
				switch (cosName)
				{
					case "/I":
						highlightStyle = PdfLinkAnnotationHighlightStyle.Invert;
						break;
					case "/O":
						highlightStyle = PdfLinkAnnotationHighlightStyle.Outline;
						break;
					case "/P":
						highlightStyle = PdfLinkAnnotationHighlightStyle.Push;
						break;
				}

				return highlightStyle;
			}

			set
			{
				// Writes the first letter of the enum member's name, so Outline becomes "/O" and
				// Push becomes "/P".
				cosDictionary[PdfNames.H] = new PdfCosName("/" + value.ToString().Substring(0, 1));
			}
		}

		/// <summary>
		/// Gets or sets the color of the link anotation. Property is applicable only for Rgb, Gray or Cmyk color spaces and not null.
		/// </summary>
		public PdfColor BorderColor
		{
			get
			{
				PdfColor retColor = null;
				var cArray = cosDictionary[PdfNames.C] as PdfCosArray;

				if (cArray != null)
				{
					var cArrayD = cArray.ListCommand();

					// The component count picks the colour space; any other length returns null.
					switch (cArrayD.Length)
					{
						case 1:
							retColor = new PdfGrayColor(cArrayD[0]);
							break;
						case 3:
							// Components in the 0..1 range are scaled to bytes with rounding; for
							// example, 0.5 gives 127.5 + 0.5, which truncates to 128.
							retColor = new PdfRgbColor((byte)((255 * cArrayD[0]) + 0.5), (byte)((255 * cArrayD[1]) + 0.5), (byte)((255 * cArrayD[2]) + 0.5));
							break;
						case 4:
							retColor = new PdfCmykColor(cArrayD[0], cArrayD[1], cArrayD[2], cArrayD[3]);
							break;
					}
				}

				return retColor;
			}

			set
			{
				// Null removes C. The appearance is rebuilt on every assignment, even when the
				// colour has not changed.
				if (value != null)
				{
					if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
					{
						throw new ArgumentOutOfRangeException("value", "Argument must be valid PdfColor instance with Gray, Rgb or Cmyk color space.");
					}

					var cArrayD = value.SplitCommand;
					cosDictionary[PdfNames.C] = new PdfCosArray(cArrayD);
				}
				else
				{
					cosDictionary[PdfNames.C] = null;
				}

				BuildAppearance();
			}
		}

		/// <summary>
		/// Gets or sets the border width of the link anotation.
		/// </summary>
		public double BorderWidth
		{
			get
			{
				// Defaults to 1 when there is no BS dictionary or no W entry in it.
				double w = 1d;
				var dashArray = cosDictionary[PdfNames.BS] as PdfCosDictionary;

				if (dashArray != null)
				{
					w = dashArray.GetKeyValueAsNumber(PdfNames.W, 1);
				}

				return w;
			}

			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}

				// Compared against the getter, so assigning the current width skips the rebuild; a
				// BS dictionary is created on first use.
				if (value != BorderWidth)
				{
					var dash = cosDictionary[PdfNames.BS] as PdfCosDictionary;
					if (dash == null)
					{
						dash = new PdfCosDictionary();
						cosDictionary[PdfNames.BS] = dash;
						dash[PdfNames.S] = PdfNames.S;
					}

					dash[PdfNames.W] = new PdfCosNumber(value);
					BuildAppearance();
				}
			}
		}
		#endregion Properties

		/// <summary>
		/// Stores the rectangle through the base class, then redraws the border to match its new
		/// size.
		/// </summary>
		internal override PdfStandardRectangle Rectangle
		{
			get
			{
				return base.Rectangle;
			}

			set
			{
				base.Rectangle = value;
				BuildAppearance();
			}
		}

		/// <summary>
		/// Replaces the whole AP dictionary on each call with a fresh form holding only the N
		/// entry.
		/// </summary>
		internal override void BuildAppearance()
		{
			PdfCosStream appearanceCosStream = new PdfCosStream();

			appearanceCosStream[PdfNames.Type] = PdfNames.XObject;
			appearanceCosStream[PdfNames.Subtype] = PdfNames.Form;
			appearanceCosStream[PdfNames.FormType] = new PdfCosNumber(1);

			var procSet = new PdfCosArray();
			procSet.Add(PdfNames.PDF);
			var resources = new PdfCosDictionary();
			resources[PdfNames.ProcSet] = procSet;

			appearanceCosStream[PdfNames.Resources] = resources;

			var acrect = this.Rectangle;
			var bboxWidth = acrect.Width;
			var bboxHeight = acrect.Height;

			var r = this.Rotation;

			// At quarter-turn rotations the width and height swap; for example, a 100x20 rectangle
			// at 90 gives a 20x100 bounding box, and the matrix is built from that box and the
			// rotation.
			if (r == 90 || r == -90 || r == 270 || r == -270)
			{
				bboxWidth = acrect.Height;
				bboxHeight = acrect.Width;
			}

			var bbox = new[] { 0, 0, bboxWidth, bboxHeight };
			appearanceCosStream[PdfNames.BBox] = new PdfCosArray(bbox);

			var matrix = PaneAttribute.CreateRotationMatrix(bbox, r);
			appearanceCosStream[PdfNames.Matrix] = new PdfCosArray(matrix);
			appearanceCosStream.InternalStream = new PdfBlockStream();

			var w = BorderWidth;

			// With no colour or a zero width, nothing is drawn and the appearance stream stays
			// empty.
			if (BorderColor != null && w > 0)
			{
				var cDoubleCount = BorderColor.CopyComponents(doubleBuffer, 0);
				TreeNodeSerializer.WriteColor(appearanceCosStream.InternalStream, doubleBuffer, 0, cDoubleCount, true);
				TreeNodeSerializer.WriteNumbers(appearanceCosStream.InternalStream, new[] { w });
				TreeNodeSerializer.WriteString(appearanceCosStream.InternalStream, "w\n");

				// The rectangle is inset by half the width so the stroke stays inside the box; for
				// example, w = 2 on a 100x20 box gives "1 1 98 18 re".
				TreeNodeSerializer.WriteNumbers(appearanceCosStream.InternalStream, new[] { w / 2, w / 2, bboxWidth - w, bboxHeight - w });
				TreeNodeSerializer.WriteString(appearanceCosStream.InternalStream, "re\nS\n");
			}

			// Compression runs after all drawing operators are written, and the Filter entry is
			// set to match.
			appearanceCosStream.InternalStream = ClientList.CompressFlate(appearanceCosStream.InternalStream);
			appearanceCosStream[PdfNames.Filter] = PdfNames.FlateDecode;

			var cosDic = new PdfCosDictionary();
			cosDic[PdfNames.N] = appearanceCosStream;

			this.cosDictionary[PdfNames.AP] = cosDic;
		}
	}
}
