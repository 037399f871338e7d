using System;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Represents a PDF annotation object.
	/// </summary>
	public class PdfAnnotation
	{
		/// <summary>
		/// Buffer for commonly used double arrays.
		/// </summary>
		protected double[] doubleBuffer;
		/// <summary>
		/// The type of the annotation.
		/// </summary>
		protected PdfAnnotationType annotationType;
		protected PdfCosDictionary cosDictionary;
		private PdfAction mouseEnter;
		private PdfAction mouseLeave;
		private PdfAction mouseDown;
		private PdfAction mouseUp;
		private PdfAction pageOpen;
		private PdfAction pageClose;
		private PdfAction pageVisible;
		private PdfAction pageInvisible;
		/// <summary>
		/// Reference to the page to which the annotation belongs. 
		/// </summary>
		protected PdfPage page;
		/// <summary>
		/// Rectangle which represents visual extends of the annotation.
		/// </summary>
		protected PdfVisualRectangle visualRectangle;
		/// <summary>
		/// Annotation look.
		/// </summary>
		protected PdfAnnotationAppearance appearance;
		/// <summary>
		/// Flag which indicates that annotation is not custom and doesn't require appearance stream generation.
		/// </summary>
		protected bool isStandardAppearance = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfAnnotation"/> class.
		/// </summary>
		protected PdfAnnotation()
		{
			// This is a scratch buffer that derived classes can reuse, so it is allocated once per
			// instance rather than per call.
			this.doubleBuffer = new double[32];

			this.cosDictionary = new PdfCosDictionaryContainer();
			// Every new annotation starts with flags 4, which is the bit the Print property tests,
			// so new annotations print by default. It also gets a fresh GUID as its /NM identifier
			// and a placeholder 1x1 /Rect that remains until a real rectangle is assigned.
			this.cosDictionary[PdfNames.Type] = PdfNames.Annot;
			this.cosDictionary[PdfNames.F] = new PdfCosNumber(4);
			this.cosDictionary[PdfNames.M] = new PdfCosString(VectorDictionary.FormatPdfDate(DateTime.Now));
			this.cosDictionary[PdfNames.NM] = new PdfCosString(Guid.NewGuid().ToString("D"));
			this.cosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });

			this.annotationType = PdfAnnotationType.Unknown;

			this.CreationDate = DateTime.Now;
		}

		internal PdfAnnotation(PdfCosDictionary cosDictionary)
		{
			this.cosDictionary = cosDictionary;
			this.annotationType = PdfAnnotationType.Unknown;

			this.doubleBuffer = new double[32];
			// The appearance is read before the actions. Both are only read from the dictionary
			// here, and the constructor never writes back to it.
			this.LoadAppearance();
			this.LoadActions();
		}

		/// <summary>
		/// Type of PDF annotation.
		/// </summary>
		public PdfAnnotationType Type
		{
			get
			{
				return this.annotationType;
			}
		}

		internal PdfCosDictionary AddPackage
		{
			get
			{
				return this.cosDictionary;
			}

			set
			{
				this.cosDictionary = value;
			}
		}

		/// <summary>
		/// Underling PdfCosDictionary which represents descendant of annotation element of PDF document.
		/// </summary>
		public PdfCosDictionary CosDictionary
		{
			get
			{
				return this.cosDictionary;
			}
		}

		/// <summary>
		/// An action that is performed when the cursor enters the annotation's active area. 
		/// </summary>
		public PdfAction MouseEnter
		{
			get
			{
				return this.mouseEnter;
			}

			set
			{
				this.mouseEnter = value;
				this.ProcessIcon("/E", this.mouseEnter);
			}
		}

		/// <summary>
		/// An action that is performed when the cursor exits the annotation's active area.
		/// </summary>
		public PdfAction MouseLeave
		{
			get
			{
				return this.mouseLeave;
			}

			set
			{
				this.mouseLeave = value;
				this.ProcessIcon("/X", this.mouseLeave);
			}
		}

		/// <summary>
		/// An action that is performed when the mouse button is pressed inside the annotation's active area.
		/// </summary>
		public PdfAction MouseDown
		{
			get
			{
				return this.mouseDown;
			}

			set
			{
				this.mouseDown = value;
				this.ProcessIcon("/D", this.mouseDown);
			}
		}

		/// <summary>
		/// An action that is performed when the mouse button is released inside the annotation's active area.
		/// </summary>
		public PdfAction MouseUp
		{
			get
			{
				return this.mouseUp;
			}

			set
			{
				this.mouseUp = value;
				this.ProcessIcon("/U", this.mouseUp);
				// The stored /A entry is loaded into mouseUp when an annotation is read, so it is
				// cleared here to leave the /AA "U" entry as the only stored copy of the mouse-up
				// action.
				this.cosDictionary[PdfNames.A] = null;
			}
		}

		/// <summary>
		/// An action that is performed when the page containing the annotation is opened.
		/// The action shall be available while the page is open, even if the annotation is not currently visible.
		/// </summary>
		public PdfAction PageOpen
		{
			get
			{
				return this.pageOpen;
			}

			set
			{
				this.pageOpen = value;
				this.ProcessIcon("/PO", this.pageOpen);
			}
		}

		/// <summary>
		/// An action that is performed when the page containing the annotation is closed.
		/// The action shall be available while the page is open, even if the annotation is not currently visible.
		/// </summary>
		public PdfAction PageClose
		{
			get
			{
				return this.pageClose;
			}

			set
			{
				this.pageClose = value;
				this.ProcessIcon("/PC", this.pageClose);
			}
		}

		/// <summary>
		/// An action that is performed when the page containing the annotation is no longer a current page.
		/// The action shall be available while the page is open, even if the annotation is not currently visible.
		/// </summary>
		public PdfAction PageVisible
		{
			get
			{
				return this.pageVisible;
			}

			set
			{
				this.pageVisible = value;
				this.ProcessIcon("/PV", this.pageVisible);
			}
		}

		/// <summary>
		/// An action that is performed when the page containing the annotation becomes no longer visible.
		/// The action shall be available while the page is open, even if the annotation is not currently visible.
		/// </summary>
		public PdfAction PageInvisible
		{
			get
			{
				return this.pageInvisible;
			}

			set
			{
				this.pageInvisible = value;
				this.ProcessIcon("/PI", this.pageInvisible);
			}
		}

		/// <summary>
		/// Page to which the annotation belongs.
		/// </summary>
		public PdfPage Page
		{
			get
			{
				return this.page;
			}

			internal set
			{
				this.page = value;
				if (this.page != null)
				{
					if (this.visualRectangle != null)
					{
						// A visual rectangle set before the page was known can only be turned into
						// the page-space /Rect now, because the conversion needs the page.
						this.Rectangle = AssemblyStack.ConvertVisualRectangleToStandardRectangle(this.visualRectangle, this.page);
					}

					// The annotation takes on the page rotation only when it has no /Rotate entry
					// of its own and currently reads as 0, so an explicit stored rotation is never
					// overwritten.
					if (this.Rotation == 0 && this.page.Rotation != 0 && this.cosDictionary["/Rotate"] == null)
					{
						this.Rotation = this.page.Rotation;
					}
				}
			}
		}

		/// <summary>
		/// Rotation of annotation in degrees, value can be 0, 90, 180 and 270. 
		/// </summary>
		public virtual int Rotation
		{
			get
			{
				// A missing /Rotate reads as 0. Negative stored values are mapped into 0..359, so
				// -90 is returned as 270.
				int result = this.cosDictionary.GetIntegerOrDefault("/Rotate", 0);

				if (result < 0)
				{
					result = 360 + result;
				}

				return result;
			}

			set
			{
				// Only the four right angles are accepted, and any other value throws. Writing the
				// current value again changes nothing, and the appearance is kept in step only
				// when the value actually changes.
				switch (value)
				{
					case 0:
					case 90:
					case 180:
					case 270:
						{
							if (value != this.Rotation)
							{
								this.cosDictionary[PdfNames.Rotate] = new PdfCosNumber(value);
								if (this.appearance != null)
								{
									this.appearance.Rotation = value;
								}
							}

							break;
						}

					default:
						{
							throw new ArgumentOutOfRangeException("value");
						}
				}
			}
		}

		/// <summary>
		/// Unique identifier of the annotation. 
		/// </summary>
		public string ID
		{
			get
			{
				return this.cosDictionary.GetKeyValueAsString(PdfNames.NM, "");
			}

			set
			{
				// Assigning null removes /NM instead of storing an empty string.
				if (value != null)
				{
					this.cosDictionary[PdfNames.NM] = new PdfCosString(value);
				}
				else
				{
					this.cosDictionary[PdfNames.NM] = null;
				}
			}
		}

		/// <summary>
		/// Text that shall be displayed for the annotation.
		/// </summary>
		public virtual string Contents
		{
			get
			{
				return this.cosDictionary.GetStringOrDefault("/Contents", "");
			}

			set
			{
				// The entry is written only when the text differs, so an unchanged value leaves
				// the dictionary untouched.
				if (value != this.Contents)
				{
					this.cosDictionary[PdfNames.Contents] = new PdfCosString(value);
				}
			}
		}

		/// <summary>
		/// The date and time when the annotation was created.
		/// </summary>
		public DateTime CreationDate
		{
			get
			{
				string rawDate = this.cosDictionary.GetStringOrDefault("/CreationDate", "");

				return VectorDictionary.ParsePdfDate(rawDate);
			}

			set
			{
				// Dates are compared after parsing the stored string. An equal date is not
				// rewritten, which keeps the original string format.
				if (value != this.CreationDate)
				{
					this.cosDictionary[PdfNames.CreationDate] = new PdfCosString(VectorDictionary.FormatPdfDate(value));
				}
			}
		}

		/// <summary>
		/// The date and time when the annotation was modified.
		/// </summary>
		public DateTime ModifiedDate
		{
			get
			{
				string rawDate = this.cosDictionary.GetStringOrDefault("/ModDate", "");

				return VectorDictionary.ParsePdfDate(rawDate);
			}

			set
			{
				if (value != this.ModifiedDate)
				{
					this.cosDictionary[PdfNames.ModDate] = new PdfCosString(VectorDictionary.FormatPdfDate(value));
				}
			}
		}

		/// <summary>
		/// Indicates whether annotation is invisible.
		/// </summary>
		public bool Invisible
		{
			get
			{
				return this.IsFlagSet(1);
			}

			set
			{
				this.EditActivity(1, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation is hidden, should not be displayed or printed.
		/// </summary>
		public bool Hidden
		{
			get
			{
				return this.IsFlagSet(2);
			}

			set
			{
				this.EditActivity(2, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation is prinable.
		/// </summary>
		public bool Print
		{
			get
			{
				return this.IsFlagSet(4);
			}

			set
			{
				this.EditActivity(4, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation's appearance may be changed.
		/// </summary>
		public bool NoZoom
		{
			get
			{
				return this.IsFlagSet(8);
			}

			set
			{
				this.EditActivity(8, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation's appearance may be rotated.
		/// </summary>
		public bool NoRotate
		{
			get
			{
				return this.IsFlagSet(16);
			}

			set
			{
				this.EditActivity(16, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation shouldn't be displayed.
		/// </summary>
		public bool NoView
		{
			get
			{
				return this.IsFlagSet(32);
			}

			set
			{
				this.EditActivity(32, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation should be read only.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return this.IsFlagSet(64);
			}

			set
			{
				this.EditActivity(64, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation should be locked including contents, if value is set to true.
		/// If values is false, the fields values may change. 
		/// </summary>
		public bool Locked
		{
			get
			{
				return this.IsFlagSet(128);
			}

			set
			{
				this.EditActivity(128, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation should not be displayed and behave as NoView flag is set.
		/// </summary>
		public bool ToggleNoView
		{
			get
			{
				return this.IsFlagSet(256);
			}

			set
			{
				this.EditActivity(256, value);
			}
		}

		/// <summary>
		/// Indicates whether annotation contents should not be modified by the user.
		/// </summary>
		public bool LockedContents
		{
			get
			{
				return this.IsFlagSet(512);
			}

			set
			{
				this.EditActivity(512, value);
			}
		}

		/// <summary>
		/// Gets or sets the PDF annotation rectangle. 
		/// This rectangle is represented in user space of PDF page and hasn't been affected by the page rotation. 
		/// </summary>
		internal virtual PdfStandardRectangle Rectangle
		{
			get
			{
				PdfStandardRectangle resultRectangle = null;
				PdfCosArray rectCosArray = this.cosDictionary[PdfNames.Rect] as PdfCosArray;

				if (rectCosArray != null)
				{
					resultRectangle = new PdfStandardRectangle(rectCosArray);
				}

				return resultRectangle;
			}

			set
			{
				// The value is normalised in place, so the caller's rectangle object itself has
				// its corners swapped. For example, LLX 100 and URX 50 are stored as LLX 50 and
				// URX 100, so Width and Height are never negative.
				if (value == null)
				{
					throw new ArgumentNullException("value", "Rectangle can't be null.");
				}

				if (value.LLX > value.URX)
				{
					double x = value.LLX;
					value.LLX = value.URX;
					value.URX = x;
				}

				if (value.LLY > value.URY)
				{
					double y = value.LLY;
					value.LLY = value.URY;
					value.URY = y;
				}

				this.cosDictionary[PdfNames.Rect] = value.Coordinates;
			}
		}

		/// <summary>
		/// Rectangle which represents visual extends of the annotation. No matter what properties annotation content has,
		/// annotation visual rectangle location always starts from left bottom corner. These are dependency
		/// properties which must be set before annotation is added to the page.
		/// </summary>
		public virtual PdfVisualRectangle VisualRectangle
		{
			get
			{
				// Before a page is attached, this returns the value that was stored. After that,
				// it is always recomputed from /Rect and the page, so later changes to /Rect show
				// up here.
				if (this.page == null)
				{
					return this.visualRectangle;
				}
				else
				{
					return AssemblyStack.ConvertStandardRectangleToVisualRectangle(this.Rectangle, this.Page);
				}
			}

			set
			{
				this.visualRectangle = value;
				// Without a page the value is only kept, and /Rect is updated later when the Page
				// setter runs.
				if (this.page != null)
				{
					this.Rectangle = AssemblyStack.ConvertVisualRectangleToStandardRectangle(value, this.page);
				}
			}
		}

		/// <summary>
		/// Gets or sets the normal appearance of the annotation.
		/// </summary>
		public virtual PdfAnnotationAppearance NormalAppearance
		{
			get
			{
				return this.appearance;
			}

			set
			{
				// Assigning the same instance again does nothing. A new appearance replaces the
				// whole /AP entry with one that holds only /N, which drops any /D or /R entries
				// and any appearance states. It also marks the annotation as custom.
				if (!object.ReferenceEquals(this.appearance, value))
				{
					this.appearance = value;
					if (this.appearance != null)
					{
						PdfCosDictionary apCosDictionary = new PdfCosDictionary();

						apCosDictionary[PdfNames.N] = this.appearance.ContentStreamContainer;

						this.cosDictionary[PdfNames.AP] = apCosDictionary;
						this.isStandardAppearance = false;
					}
					else
					{
						this.cosDictionary[PdfNames.AP] = null;
					}
				}
			}
		}

		/// <summary>
		/// Flattens annotation into page contents.
		/// It's not recommended to use this method in workflow for manipulating with page contents.
		/// </summary>
		public virtual void Flatten()
		{
			// A content stream tagged with this /Type name is reused, so repeated flattening on a
			// page appends to that single stream. Only a newly created stream is added to the
			// page's /Contents, which is made an array first when it is not one.
			PdfCosStream pageContent = null;
			bool placePageContent = true;

			// Attempt to extract direct stream from content
			PdfCosArray keyPageContent = this.Page.ContentStreamContainer[PdfNames.Contents] as PdfCosArray;

			// A single stream, a reference to one or a missing entry is wrapped into a new array,
			// as the page graphics setup does, so the flattened stream can be added after it.
			if (keyPageContent == null)
			{
				keyPageContent = new PdfCosArray();

				PdfCosObject singlePageContent = this.Page.ContentStreamContainer[PdfNames.Contents];

				if (singlePageContent is PdfCosStream || singlePageContent is DockingPaneProvider)
				{
					keyPageContent.Add(singlePageContent);
				}

				this.Page.ContentStreamContainer[PdfNames.Contents] = keyPageContent;
			}

			for (int i = 0; i < keyPageContent.Length; i++)
			{
				PdfCosStream itemCosStream = keyPageContent[i] as PdfCosStream;
				if (itemCosStream != null && itemCosStream.GetStringOrDefault("/Type", "") == "/PdfNames.MivoZa.Pdf.PCL_Stamps")
				{
					pageContent = itemCosStream;
					placePageContent = false;
				}
			}

			// Otherwise create the new one
			if (pageContent == null)
			{
				pageContent = new PdfCosStream();
				pageContent["/Type"] = new PdfCosName("/PdfNames.MivoZa.Pdf.PCL_Stamps");
				pageContent.InternalStream = new PdfBlockStream();
			}

			// The appearance is drawn first and the annotation is removed afterwards, because
			// drawing still needs this.Page and the current /Rect.
			this.WriteFlattenedAppearance(pageContent.InternalStream);

			this.Page.Annotations.Remove(this);

			if (placePageContent)
			{
				keyPageContent.Add(pageContent);
			}
		}

		/// <summary>
		/// This creates the matching subclass from /Subtype. All four text markup subtypes share
		/// one class, and an unknown or missing subtype falls back to the base class, so the method
		/// never returns null.
		/// </summary>
		internal static PdfAnnotation CreateFromDictionary(PdfCosDictionary cosDictionary)
		{
			PdfAnnotation result = null;

			string subtype = cosDictionary.GetStringOrDefault("/Subtype", "");

			if (subtype == "/Text")
			{
				result = new PdfTextAnnotation(cosDictionary);
			}
			else if (subtype == "/Stamp")
			{
				result = new PdfRubberStampAnnotation(cosDictionary);
			}
			else if (subtype == "/FileAttachment")
			{
				result = new PdfFileAttachmentAnnotation(cosDictionary);
			}
			else if (subtype == "/Circle")
			{
				result = new PdfCircleAnnotation(cosDictionary);
			}
			else if (subtype == "/Square")
			{
				result = new PdfSquareAnnotation(cosDictionary);
			}
			else if (subtype == "/Ink")
			{
				result = new PdfInkAnnotation(cosDictionary);
			}
			else if (subtype == "/Line")
			{
				result = new PdfLineAnnotation(cosDictionary);
			}
			else if (subtype == "/Link")
			{
				result = new PdfLinkAnnotation(cosDictionary);
			}
			else if (subtype == "/Highlight")
			{
				result = new PdfTextMarkupAnnotation(cosDictionary);
			}
			else if (subtype == "/Underline")
			{
				result = new PdfTextMarkupAnnotation(cosDictionary);
			}
			else if (subtype == "/StrikeOut")
			{
				result = new PdfTextMarkupAnnotation(cosDictionary);
			}
			else if (subtype == "/Squiggly")
			{
				result = new PdfTextMarkupAnnotation(cosDictionary);
			}
			else if (subtype == "/FreeText")
			{
				result = new PdfFreeTextAnnotation(cosDictionary);
			}
			else if (subtype == "/Screen")
			{
				result = new PdfScreenAnnotation(cosDictionary);
			}
			else if (subtype == "/Sound")
			{
				result = new PdfSoundAnnotation(cosDictionary);
			}
			else if (subtype == "/RichMedia")
			{
				result = new PdfRichMediaAnnotation(cosDictionary);
			}
			else if (subtype == "/Polygon")
			{
				result = new PdfPolygonAnnotation(cosDictionary);
			}
			else if (subtype == "/PolyLine")
			{
				result = new PdfPolylineAnnotation(cosDictionary);
			}
			else if (subtype == "/3D")
			{
				result = new Pdf3DAnnotation(cosDictionary);
			}
			else if (subtype == "/Redact")
			{
				result = new PdfRedactionAnnotation(cosDictionary);
			}
			else
			{
				result = new PdfAnnotation(cosDictionary);
			}

			return result;
		}

		/// <summary>
		/// The normal appearance is returned. When /AP is missing, BuildAppearance gives a subclass the
		/// chance to build one first. When /AS names a state, the stream for that state is taken
		/// from /N. The result is null if no stream is found.
		/// </summary>
		internal virtual PdfCosStream GetNormalAppearanceStream()
		{
			PdfCosStream appearanceStream = null;

			PdfCosDictionary apDictionary = this.cosDictionary[PdfNames.AP] as PdfCosDictionary;
			if (apDictionary == null)
			{
				this.BuildAppearance();

				apDictionary = this.cosDictionary[PdfNames.AP] as PdfCosDictionary;
			}

			if (apDictionary != null)
			{
				PdfCosDictionary cosDictionaryLocalAppearance = apDictionary[PdfNames.N] as PdfCosDictionary;
				string appearanceState = this.cosDictionary.GetStringOrDefault("/AS", "");
				if (appearanceState != "" && cosDictionaryLocalAppearance != null)
				{
					cosDictionaryLocalAppearance = cosDictionaryLocalAppearance[appearanceState] as PdfCosDictionary;
				}

				appearanceStream = cosDictionaryLocalAppearance as PdfCosStream;
			}

			return appearanceStream;
		}

		/// <summary>
		/// The base class generates nothing, so an annotation without /AP has no appearance unless
		/// a subclass overrides this.
		/// </summary>
		internal virtual void BuildAppearance()
		{
		}

		internal virtual void LoadAppearance()
		{
			// An appearance object is built only when /N is a single stream. When /N is a
			// dictionary of states, this.appearance stays null.
			PdfCosDictionary apCosDictionary = this.cosDictionary[PdfNames.AP] as PdfCosDictionary;
			if (apCosDictionary != null)
			{
				PdfCosStream apCosStream = apCosDictionary[PdfNames.N] as PdfCosStream;
				if (apCosStream != null)
				{
					this.appearance = new PdfAnnotationAppearance(apCosStream);
				}
			}
		}

		internal virtual void LoadActions()
		{
			// additional actions here
			PdfCosDictionary aaDictionary = this.cosDictionary[PdfNames.AA] as PdfCosDictionary;
			if (aaDictionary != null)
			{
				this.InitAdditionalAction(aaDictionary, "/E", ref this.mouseEnter);
				this.InitAdditionalAction(aaDictionary, "/X", ref this.mouseLeave);
				this.InitAdditionalAction(aaDictionary, "/D", ref this.mouseDown);
				this.InitAdditionalAction(aaDictionary, "/U", ref this.mouseUp);
				this.InitAdditionalAction(aaDictionary, "/PO", ref this.pageOpen);
				this.InitAdditionalAction(aaDictionary, "/PC", ref this.pageClose);
				this.InitAdditionalAction(aaDictionary, "/PV", ref this.pageVisible);
				this.InitAdditionalAction(aaDictionary, "/PI", ref this.pageInvisible);
			}

			// This runs after the /AA entries are read, so when both exist the /A action replaces
			// the one loaded from the /AA "U" key.
			PdfCosDictionary aCosDictionary = this.cosDictionary[PdfNames.A] as PdfCosDictionary;
			if (aCosDictionary != null)
			{
				this.mouseUp = PdfAction.CreateFromDictionary(aCosDictionary);
			}
		}

		/// <summary>
		/// Inits the additional action.
		/// </summary>
		/// <param name="aaDictionary">The AA dictionary.</param>
		/// <param name="actionKey">The action key.</param>
		/// <param name="action">The action.</param>
		protected void InitAdditionalAction(PdfCosDictionary aaDictionary, string actionKey, ref PdfAction action)
		{
			PdfCosDictionary actionCosDictionary = aaDictionary[actionKey] as PdfCosDictionary;
			if (actionCosDictionary != null)
			{
				action = PdfAction.CreateFromDictionary(actionCosDictionary);
			}
		}

		/// <summary>
		/// Sets or removes the PDF additional action stored under the given key.
		/// </summary>
		/// <param name="iconKey">The action key.</param>
		/// <param name="action">The action, or null to remove it.</param>
		internal void ProcessIcon(string iconKey, PdfAction action)
		{
			// Removing the last action also removes the whole /AA entry rather than leaving an
			// empty dictionary.
			PdfCosDictionary aaCosDictionary;

			if (action != null)
			{
				aaCosDictionary = this.cosDictionary[PdfNames.AA] as PdfCosDictionary;
				if (aaCosDictionary == null)
				{
					aaCosDictionary = new PdfCosDictionary();
					this.cosDictionary[PdfNames.AA] = aaCosDictionary;
				}

				aaCosDictionary[iconKey] = action.CosDictionary;
			}
			else
			{
				aaCosDictionary = this.cosDictionary[PdfNames.AA] as PdfCosDictionary;
				if (aaCosDictionary != null)
				{
					aaCosDictionary[iconKey] = null;
					if (aaCosDictionary.Count == 0)
					{
						this.cosDictionary[PdfNames.AA] = null;
					}
				}
			}
		}

		/// <summary>
		/// Writes the annotation appearance into the given page content stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		internal void WriteFlattenedAppearance(System.IO.Stream stream)
		{
			// The appearance form is scaled from its BBox onto /Rect. For example, a BBox 200
			// units wide on a /Rect 100 wide gives sx = 2, and the content is drawn at 1/sx = 0.5.
			// Zero-size rectangles are skipped so the divisions cannot divide by zero.
			PdfStandardRectangle annotRect = this.Rectangle;
			double annotWidth = annotRect.Width;
			double annotHeight = annotRect.Height;

			PdfCosStream appearanceStream = this.GetNormalAppearanceStream();
			if (appearanceStream != null && annotWidth > 0 && annotHeight > 0)
			{
				double[] apFormMatrix = null;
				double angleDegrees = 0.0;
				PdfCosArray matrixArray = appearanceStream[PdfNames.Matrix] as PdfCosArray;
				if (matrixArray != null)
				{
					apFormMatrix = matrixArray.ListCommand();

					// The angle comes from the form matrix and is mapped into 0..360. When it is
					// within 0.1 degree of 90 or 270, the BBox axes run across the rectangle, so
					// width and height are swapped in the ratios.
					angleDegrees = PaneAttribute.GetRotationAngle(apFormMatrix) * 180 / Math.PI;

					if (angleDegrees < 0)
					{
						angleDegrees = angleDegrees + 360;
					}
				}

				double[] bboxArray = (appearanceStream[PdfNames.BBox] as PdfCosArray).ListCommand();
				double sx = (bboxArray[2] - bboxArray[0]) / annotWidth;
				double sy = (bboxArray[3] - bboxArray[1]) / annotHeight;

				if (Math.Abs(angleDegrees - 90) < 0.1 || Math.Abs(angleDegrees - 270) < 0.1)
				{
					sx = (bboxArray[2] - bboxArray[0]) / annotHeight;
					sy = (bboxArray[3] - bboxArray[1]) / annotWidth;
				}

				// The lower-left corner of the BBox, taken through the form matrix, is moved onto
				// the lower-left corner of /Rect.
				double[] m = apFormMatrix ?? new double[] { 1, 0, 0, 1, 0, 0 };
				double minX = Math.Min(bboxArray[0] * m[0], bboxArray[2] * m[0]) + Math.Min(bboxArray[1] * m[2], bboxArray[3] * m[2]) + m[4];
				double minY = Math.Min(bboxArray[0] * m[1], bboxArray[2] * m[1]) + Math.Min(bboxArray[1] * m[3], bboxArray[3] * m[3]) + m[5];

				// The q/Q pair keeps the clip and the cm transforms from affecting page content
				// drawn after this point. The clip rectangle keeps drawing within /Rect.
				TreeNodeSerializer.WriteString(stream, "q\n");

				// clipping
				TreeNodeSerializer.WriteNumbers(stream, new double[] { annotRect.LLX, annotRect.LLY, annotWidth, annotHeight });
				TreeNodeSerializer.WriteString(stream, "re W n\n");

				// transformations
				TreeNodeSerializer.WriteNumbers(stream, new double[] { 1, 0, 0, 1, annotRect.LLX, annotRect.LLY });
				TreeNodeSerializer.WriteString(stream, "cm\n");

				if (this.Page.Rotation == 90 || this.Page.Rotation == -90 || this.Page.Rotation == 270 || this.Page.Rotation == -270)
				{
					TreeNodeSerializer.WriteNumbers(stream, new double[] { 1 / sy, 0, 0, 1 / sx, -minX / sy, -minY / sx });
				}
				else
				{
					TreeNodeSerializer.WriteNumbers(stream, new double[] { 1 / sx, 0, 0, 1 / sy, -minX / sx, -minY / sy });
				}

				TreeNodeSerializer.WriteString(stream, "cm\n");

				// A new GUID-based name is used for each call, so several flattened annotations
				// never overwrite each other's XObject entry in the page resources.
				string resourceId = "PdfNames.Resources" + Guid.NewGuid().ToString().ToUpper();
				TreeNodeSerializer.WriteString(stream, "/" + resourceId + " Do\n");

				TreeNodeSerializer.WriteString(stream, "Q\n");

				// /Resources and /XObject are created on the page when they are missing, so the Do
				// operator written above always has an entry to resolve.
				PdfCosDictionary resourceDictionary = this.Page.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
				if (resourceDictionary == null)
				{
					resourceDictionary = new PdfCosDictionary();
					this.Page.ContentStreamContainer[PdfNames.Resources] = resourceDictionary;
				}

				PdfCosDictionary xObjectCosDictionary = resourceDictionary[PdfNames.XObject] as PdfCosDictionary;
				if (xObjectCosDictionary == null)
				{
					xObjectCosDictionary = new PdfCosDictionary();
					resourceDictionary[PdfNames.XObject] = xObjectCosDictionary;
				}

				xObjectCosDictionary["/" + resourceId] = appearanceStream;
			}
		}

		internal void PrepareAppearancesForSaving()
		{
			// Each entry of /AP (N, R, D) is visited, and the resources of the forms or state
			// streams found there are passed to AssemblyStack.EmbedFonts.
			PdfCosDictionary apCosDictionary = this.cosDictionary[PdfNames.AP] as PdfCosDictionary;

			if (apCosDictionary != null)
			{
				foreach (string subKey in apCosDictionary.Keys)
				{
					PdfCosName key = PdfNames.GetMatchingName(subKey);
					PdfCosDictionary itemCos = apCosDictionary[key] as PdfCosDictionary;

					if (itemCos != null)
					{
						this.EmbedAppearanceFonts(itemCos);
					}
				}
			}
		}

		internal PdfCosArray GetRotationMatrix()
		{
			// This is the matrix that turns form content by the annotation rotation. The
			// translation moves the rotated content back into the positive quadrant. For example,
			// at 90 degrees with width w, the point (x, y) maps to (w - y, x).
			PdfCosArray matrix = new PdfCosArray(new double[] { 1, 0, 0, 1, 0, 0 });

			switch (this.Rotation)
			{
				case 90:
				case -270:
					{
						matrix = new PdfCosArray(new double[] { 0, 1, -1, 0, this.Rectangle.Width, 0 });
						break;
					}

				case 180:
				case -180:
					{
						matrix = new PdfCosArray(new double[] { -1, 0, 0, -1, this.Rectangle.Width, this.Rectangle.Height });
						break;
					}

				case 270:
				case -90:
					{
						matrix = new PdfCosArray(new double[] { 0, -1, 1, 0, 0, this.Rectangle.Height });
						break;
					}
			}

			return matrix;
		}

		private void EmbedAppearanceFonts(PdfCosDictionary cosDictionary)
		{
			string resourceTypeOrSubtype = cosDictionary.GetKeyValueAsString(PdfNames.Subtype, "");

			// A Form entry is a single appearance stream with its own resources. Any other
			// dictionary is treated as a set of named states, each holding its own form.
			if (resourceTypeOrSubtype == "/Form")
			{
				PdfCosDictionary resourceDictionary = cosDictionary[PdfNames.Resources] as PdfCosDictionary;
				if (resourceDictionary != null)
				{
					AssemblyStack.EmbedFonts(resourceDictionary);
				}
			}
			else
			{
				string[] dictionaryKeys = cosDictionary.Keys;

				PdfCosName dictionaryItemKey = null;

				for (int i = 0; i < dictionaryKeys.Length; i++)
				{
					dictionaryItemKey = PdfNames.GetMatchingName(dictionaryKeys[i]);

					PdfCosDictionary itemCos = cosDictionary[dictionaryItemKey] as PdfCosDictionary;
					if (itemCos != null)
					{
						PdfCosDictionary resourceDictionary = itemCos[PdfNames.Resources] as PdfCosDictionary;
						if (resourceDictionary != null)
						{
							AssemblyStack.EmbedFonts(resourceDictionary);
						}
					}
				}
			}
		}

		private bool IsFlagSet(int controlFlag)
		{
			int flags = 0;

			// A missing /F counts as 0, so every flag then reads false. All bits of the mask must
			// be set for the result to be true.
			PdfCosNumber cosNumber = this.cosDictionary[PdfNames.F] as PdfCosNumber;
			if (cosNumber != null)
			{
				flags = (int)cosNumber.Value;
			}

			return ((flags & controlFlag) == controlFlag);
		}

		/// <summary>
		/// Sets the flag.
		/// </summary>
		/// <param name="controlFlag">The control flag.</param>
		/// <param name="flagValue">if set to <c>true</c> [flag value].</param>
		internal void EditActivity(int controlFlag, bool flagValue)
		{
			// A missing /F is created with the default value before the bit is applied. For
			// example, flags 4 with bit 2 set give 6, and clearing bit 4 from 6 gives 2.
			PdfCosNumber flagCos = this.cosDictionary[PdfNames.F] as PdfCosNumber;
			if (flagCos == null)
			{
				flagCos = new PdfCosNumber();
				this.cosDictionary[PdfNames.F] = flagCos;
			}

			int sign = (int)flagCos.Value;

			if (flagValue)
			{
				sign = sign | controlFlag;
			}
			else
			{
				sign = sign & ~controlFlag;
			}

			flagCos.Value = sign;
		}
	}
}
