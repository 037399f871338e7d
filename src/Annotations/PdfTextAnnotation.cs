/*
 * Models a PDF text (note) annotation whose properties are stored as entries in its annotation
 * dictionary, AddPackage. The parameterless constructor fills in default entries and then
 * generates a 20x20 Form XObject as the normal appearance. The constructor that takes a loaded
 * dictionary keeps whatever appearance is already there. The InteriorColor and OutlineColor
 * setters, and the IconName setter for names that IsStandardIconName accepts, write their entry
 * and then call BuildAppearance, which replaces the AP entry. NormalAppearance installs a caller's
 * appearance instead and resizes the rectangle to fit it. VisualRectangle cannot be assigned, so
 * Location is the only setter here that moves the note.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
	/// <summary>
	/// Определяет класс, который реализует класс текстового примечания.
	/// </summary>
	public class PdfTextAnnotation : PdfMarkupAnnotation
	{
		/// <summary>
		/// Appearance content for one standard icon, appended to the stream in BuildAppearance. Each
		/// field pairs with one icon-name test there.
		/// </summary>
		private static string parentPropStore = XmlFileSite.SaveToolbox(15095);

		/// <summary>
		/// These initializers run once, when the type is first used, so each icon string is
		/// produced a single time and shared by every BuildAppearance call.
		/// </summary>
		private static string generatorCache = XmlFileSite.SaveToolbox(16765);

		private static string lockAvailable = XmlFileSite.SaveToolbox(17633);

		private static string url = XmlFileSite.SaveToolbox(18927);

		private static string previousKeywords = XmlFileSite.SaveToolbox(19689);

		private static string namePosition = XmlFileSite.SaveToolbox(22745);

		private static string firstData = XmlFileSite.SaveToolbox(22997);

		private static string childOptions = XmlFileSite.SaveToolbox(25939);

		private static string previousVariable = XmlFileSite.SaveToolbox(27607);

		private static string lastReason = XmlFileSite.SaveToolbox(29381);

		private static string colorID = XmlFileSite.SaveToolbox(30091);

		private static string logLength = XmlFileSite.SaveToolbox(30697);

		private static string outputEnabled = XmlFileSite.SaveToolbox(31039);

		private static string wrapperHandle = XmlFileSite.SaveToolbox(31395);

		private static string childContainer = XmlFileSite.SaveToolbox(31667);


		/// <summary>
		/// Создает экземпляр PdfTextAnnotation класса.
		/// </summary>
		public PdfTextAnnotation()
		{
			// The 20x20 Rect matches the 20x20 BBox that BuildAppearance writes, so the generated icon
			// fills the annotation without scaling.
			AddPackage[PdfNames.Subtype] = PdfNames.Text;
			// BuildAppearance reads this entry through IconName, so it must be set before the call
			// at the end of the constructor.
			AddPackage[PdfNames.Name] = PdfNames.Note;
			AddPackage[PdfNames.Rect] = new PdfCosArray(0.0, 0.0, 20.0, 20.0);
			// C is the entry InteriorColor reads. Three components decode to an RGB color, so a
			// new note gets a white fill color written into its appearance.
			AddPackage[PdfNames.C] = new PdfCosArray(1.0, 1.0, 1.0);
			annotationType = PdfAnnotationType.Text;
			NoZoom = true;
			NoRotate = true;
			Print = true;
			// This call must come last because it reads the Name and C entries, the outline entry
			// and Opacity. Any of those set after it would not show in the appearance.
			BuildAppearance();
		}

		/// <summary>
		/// Создает текстовое примечание из существующего PDF примечания.
		/// </summary>
		internal PdfTextAnnotation(PdfCosDictionary optionsSet)
			: base(optionsSet)
		{
			// No BuildAppearance call here, so the appearance loaded from the file stays in place
			// until a color setter, or an IconName change to a standard name, regenerates it.
			annotationType = PdfAnnotationType.Text;
		}

        /// <summary>
        /// Builds a new Form XObject in a fixed order. It writes the optional graphics-state
        /// string, then the outline color, then the interior color if there is one, then the icon
        /// drawing. It compresses the stream and stores it as the only N entry of a new AP
        /// dictionary. This replaces any appearance set through NormalAppearance.
        /// </summary>
        internal override void BuildAppearance()
        {
            PdfCosStream normalAppearance = new PdfCosStream();
            normalAppearance[PdfNames.Type] = PdfNames.XObject;
            normalAppearance[PdfNames.Subtype] = PdfNames.Form;
            normalAppearance[PdfNames.FormType] = new PdfCosNumber(1.0);

            PdfCosArray procSetArray = new PdfCosArray();
            procSetArray.Add(PdfNames.PDF);

            PdfCosDictionary resources = new PdfCosDictionary();
            resources[PdfNames.ProcSet] = procSetArray;

            // Stays empty unless the opacity branch below assigns it. It is written as the first
            // stream content in either case.
            string resourceName = "";
            // Only opacity in [0, 1) takes this branch. For example, 0.5 sets both alpha entries
            // to 0.5, while 1.0 or a negative value adds no ExtGState resource.
            if (Opacity < 1.0 && Opacity >= 0.0)
            {
                PdfCosDictionaryContainer state = new PdfCosDictionaryContainer();
                state[PdfNames.Type] = PdfNames.ExtGState;
                state[PdfNames.CA] = new PdfCosNumber(Opacity);
                state[PdfNames.ca] = new PdfCosNumber(Opacity);

                PdfCosDictionary extGState = new PdfCosDictionary();
                extGState[XmlFileSite.SaveToolbox(3165)] = state;
                resources[PdfNames.ExtGState] = extGState;

                resourceName = XmlFileSite.SaveToolbox(3182);
            }

            normalAppearance[PdfNames.Resources] = resources;
            normalAppearance[PdfNames.BBox] = new PdfCosArray(0.0, 0.0, 20.0, 20.0);

            // A fresh stream on each call means that rebuilding never appends to content left over
            // from an earlier appearance.
            normalAppearance.InternalStream = new PdfBlockStream();

			TreeNodeSerializer.WriteString(normalAppearance.InternalStream, resourceName);
			// doubleBuffer is reused for both colors. CopyComponents returns how many values it
			// wrote, and only that count is passed on. For example, a gray outline passes 1 value
			// and a CMYK interior then passes 4, so stale values never leak through.
			int bufferLength = OutlineColor.CopyComponents(doubleBuffer, 0);
			TreeNodeSerializer.WriteColor(normalAppearance.InternalStream, doubleBuffer, 0, bufferLength, true);
            // InteriorColor is null when C is missing or has a length other than 1, 3 or 4. In
            // that case no fill color is written.
            if (InteriorColor != null)
            {
				bufferLength = InteriorColor.CopyComponents(doubleBuffer, 0);
				TreeNodeSerializer.WriteColor(normalAppearance.InternalStream, doubleBuffer, 0, bufferLength, false);
            }

            // These names are the same set that PdfTextAnnotationName.IsStandardIconName accepts. Any
            // other name gets color operators but no icon drawing.
            string iconName = IconName;
            // The tests use ordinal, case-sensitive string equality, and the first match ends the
            // chain.
            if (iconName == XmlFileSite.SaveToolbox(14492))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, generatorCache);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14503))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, lockAvailable);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14516))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, parentPropStore);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14531))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, url);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14542))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, previousKeywords);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14551))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, namePosition);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14564))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, firstData);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14571))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, childOptions);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14596))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, previousVariable);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14605))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, lastReason);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14624))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, colorID);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14645))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, logLength);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14670))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, outputEnabled);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14679))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, wrapperHandle);
            }
            else if (iconName == XmlFileSite.SaveToolbox(14694))
            {
				TreeNodeSerializer.WriteString(normalAppearance.InternalStream, childContainer);
            }

            // The stream is replaced before the Filter entry is set. Keep Filter in step with
            // whatever CompressFlate produces.
            normalAppearance.InternalStream = ClientList.CompressFlate(normalAppearance.InternalStream);
            normalAppearance[PdfNames.Filter] = PdfNames.FlateDecode;

            PdfCosDictionary appearanceDictionary = new PdfCosDictionary();
            // A new dictionary holding only N replaces the old AP, so any other appearance entries
            // stored there before are dropped.
            appearanceDictionary[PdfNames.N] = normalAppearance;

            AddPackage[PdfNames.AP] = appearanceDictionary;
        }

		/// <summary>
		/// Возвращает или задает состояние текстового примечания.
		/// </summary>
		public PdfTextAnnotationState State
		{
			get
			{
				// NoState is the result when neither lookup matches. A match in the second lookup
				// overrides whatever the first one chose.
				PdfTextAnnotationState value = PdfTextAnnotationState.NoState;

				// GetStringOrDefault yields the supplied default when the entry is absent, so a
				// missing entry never throws here.
				string state = AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(14717), "");
				if (state == XmlFileSite.SaveToolbox(14740))
				{
					value = PdfTextAnnotationState.None;
				}
				else if (state == XmlFileSite.SaveToolbox(14753))
				{
					value = PdfTextAnnotationState.Unmarked;
				}

				state = AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(14766), "");
				if (state == XmlFileSite.SaveToolbox(14779))
				{
					value = PdfTextAnnotationState.NoState;
				}
				else if (state == XmlFileSite.SaveToolbox(14753))
				{
					value = PdfTextAnnotationState.Marked;
				}
				else if (state == XmlFileSite.SaveToolbox(14794))
				{
					value = PdfTextAnnotationState.Unmarked;
				}
				else if (state == XmlFileSite.SaveToolbox(14811))
				{
					value = PdfTextAnnotationState.Accepted;
				}
				else if (state == XmlFileSite.SaveToolbox(14828))
				{
					value = PdfTextAnnotationState.Rejected;
				}
				else if (state == XmlFileSite.SaveToolbox(14845))
				{
					value = PdfTextAnnotationState.Cancelled;
				}
				else if (state == XmlFileSite.SaveToolbox(14864))
				{
					value = PdfTextAnnotationState.Completed;
				}
				else if (state == XmlFileSite.SaveToolbox(14883))
				{
					value = PdfTextAnnotationState.None;
				}
				return value;
			}
			set
			{
				// Comparing with the current State skips the write when nothing changes. NoState
				// removes both entries by assigning null.
				if (value != State)
				{
					if (value == PdfTextAnnotationState.NoState)
					{
						AddPackage[PdfNames.State] = null;
						AddPackage[PdfNames.StateModel] = null;
					}
					else
					{
						// The enum member's name is stored through ToString, so renaming a
						// PdfTextAnnotationState member changes what is written to the file.
						AddPackage[PdfNames.State] = new PdfCosString(value.ToString());
						// Marked and Unmarked are paired with one model string, and every other
						// state is paired with the other.
						if (value == PdfTextAnnotationState.Marked || value == PdfTextAnnotationState.Unmarked)
							AddPackage[PdfNames.StateModel] = new PdfCosString(XmlFileSite.SaveToolbox(14753));
						else
							AddPackage[PdfNames.StateModel] = new PdfCosString(XmlFileSite.SaveToolbox(14740));
					}
				}
			}
		}

		/// <summary>
		/// Возвращает или задает имя иконки, отображаемой при закрытии.
		/// </summary>
		public string IconName
		{
			get
			{
				// The setter prepends the SaveToolbox(330) string to every stored name, and here
				// the first character is dropped before unescaping. The default goes through the
				// same Substring, so a missing entry does not throw.
				string iconName = AddPackage.GetStringOrDefault(XmlFileSite.SaveToolbox(3288), XmlFileSite.SaveToolbox(330)).Substring(1);

				return DirectoryDictionary.UnescapeName(iconName);
			}
			set
			{
				// An empty string is rejected with the same ArgumentNullException as null.
				if (value == null || value == "")
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(1608));

				// If the name is unchanged, nothing is written and the appearance is not rebuilt.
				if (value != IconName)
				{
                    // Standard names are stored unescaped and regenerate the appearance. Other
                    // names are escaped and leave the current appearance untouched, so a custom
                    // NormalAppearance survives them.
                    if (PdfTextAnnotationName.IsStandardIconName(value))
                    {
                        AddPackage[PdfNames.Name] = new PdfCosName(XmlFileSite.SaveToolbox(330) + value);
						BuildAppearance();
                    }
                    else
						AddPackage[PdfNames.Name] = new PdfCosName(XmlFileSite.SaveToolbox(330) + DirectoryDictionary.EscapeName(value));
                    
				}
			}
		}

        /// <summary>
        /// Возвращает или задает цвета интерьера(заливки) текстового примечания.
        /// </summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor color = null;

                // An array of any length other than 1, 3 or 4 falls through the switch and yields
                // null.
                PdfCosArray colorArray = AddPackage[PdfNames.C] as PdfCosArray;

                if (colorArray != null)
                {
                    double[] colorData = colorArray.ListCommand();
                    switch (colorData.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(colorData[0]);
                            break;

                        case 3:
                            // Each component is scaled to 0–255 and rounded by adding 0.5 before
                            // truncation. For example, 0.5 gives 128.0 and becomes 128, and 1.0
                            // gives 255.5 and becomes 255.
                            color = new PdfRgbColor((byte)((255.0 * colorData[0]) + 0.5), (byte)((255.0 * colorData[1]) + 0.5), (byte)((255.0 * colorData[2]) + 0.5));
                            break;

                        case 4:
                            color = new PdfCmykColor(colorData[0], colorData[1], colorData[2], colorData[3]);
                            break;
                    }
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    // Only Gray, RGB and CMYK are accepted. These are the three component counts
                    // that the getter can decode back.
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                        throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(2934), XmlFileSite.SaveToolbox(2961));

                    double[] colorData = value.SplitCommand;

                    AddPackage[PdfNames.C] = new PdfCosArray(colorData);
                }
                else
                {
                    // Removing C makes the getter return null, so the rebuilt appearance carries
                    // no fill color.
                    AddPackage[PdfNames.C] = null;
                }

                // The rebuild runs for null too, so any assignment here replaces a custom
                // appearance.
                BuildAppearance();
            }
        }

        /// <summary>
        /// Возвращает или задает цвет контура текстового примечания.
        /// </summary>
        public PdfColor OutlineColor
        {
            get
            {
				// Black is the fallback when the entry is missing or has an unsupported length.
				// This means BuildAppearance always has an outline color to call CopyComponents
				// on.
				PdfColor color = new PdfRgbColor(0x00, 0x00, 0x00);
                PdfCosArray colorArray = AddPackage[XmlFileSite.SaveToolbox(3299)] as PdfCosArray;

                if (colorArray != null)
                {
                    double[] colorData = colorArray.ListCommand();

                    switch (colorData.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(colorData[0]);
                            break;
                        case 3:
                            color = new PdfRgbColor((byte)((255.0 * colorData[0]) + 0.5), (byte)((255.0 * colorData[1]) + 0.5), (byte)((255.0 * colorData[2]) + 0.5));
                            break;
                        case 4:
                            color = new PdfCmykColor(colorData[0], colorData[1], colorData[2], colorData[3]);
                            break;
                    }
                }

                return color;
            }
            set
            {
                // Unlike InteriorColor, null is rejected, because the appearance always writes an
                // outline color.
                if (value == null)
					throw new ArgumentNullException(XmlFileSite.SaveToolbox(3318));

                if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(3318), XmlFileSite.SaveToolbox(3343));

                double[] colorData = value.SplitCommand;

				AddPackage[XmlFileSite.SaveToolbox(3299)] = new PdfCosArray(colorData);

				BuildAppearance();
            }
        }


        /// <summary>
        /// Возвращает или задает значение, указывающее, открыто ли текстовое примечание.
        /// </summary>
        public bool Open
        {
            get
            {
				// A missing entry reads as false.
				return AddPackage.GetBooleanOrDefault(XmlFileSite.SaveToolbox(14892), false);
            }
            set
            {
				AddPackage[PdfNames.Open] = new PdfCosBoolean(value);
            }
        }

        /// <summary>
        /// Возвращает или задает обычный внешний вид примечания.
        /// </summary>
        public override PdfAnnotationAppearance NormalAppearance
        {
            get
            {
                return appearance;
            }

            set
            {
                // The same instance causes no work. A different instance rewrites AP even if its
                // content is identical.
                if (!object.ReferenceEquals(appearance, value))
                {
                    appearance = value;

                    if (appearance != null)
                    {
                        PdfCosDictionary apDictionary = new PdfCosDictionary();
                        // The caller's content stream becomes the only N entry, and no generated
                        // appearance is kept beside it.
                        apDictionary[PdfNames.N] = appearance.ContentStreamContainer;

						AddPackage[PdfNames.AP] = apDictionary;

                        // Marks the note as using a custom appearance. A later color or icon
                        // change still calls BuildAppearance, which overwrites it.
                        isStandardAppearance = false;

                        // The rectangle takes the appearance's width and height. Rect is
                        // recomputed only when the annotation has a page, because the conversion
                        // needs that page.
                        PdfVisualRectangle visualRectangle = VisualRectangle;

                        if (visualRectangle != null)
                        {
                            visualRectangle.Width = appearance.Width;
                            visualRectangle.Height = appearance.Height;

                            if (page != null)
                            {
								PdfStandardRectangle rect = AssemblyStack.ConvertVisualRectangleToStandardRectangle(visualRectangle, page);
								AddPackage[PdfNames.Rect] = rect.Coordinates;
                            }
                        }
                    }
                    else
                    {
						// Clearing AP leaves isStandardAppearance as it was.
						AddPackage[PdfNames.AP] = null;
                    }
                }
            }
        }

		/// <summary>
        /// Возвращает или задает точку примечания.
        /// </summary>
        public PdfPoint Location
        {
            get
            {
                // The point is the top-left corner of the visual rectangle. It is null when no
                // visual rectangle exists.
                PdfVisualRectangle visualRectangle = VisualRectangle;

                if (visualRectangle != null)
                {
                    return new PdfPoint(VisualRectangle.Left, VisualRectangle.Top);
                }

                return null;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(XmlFileSite.SaveToolbox(3422));

                PdfVisualRectangle visualRectangle = VisualRectangle;

                // An existing rectangle keeps its size and only moves. Without one, a 20x20
                // rectangle is created at the point, the same size as the constructor's Rect.
                if (visualRectangle != null)
                {
                    visualRectangle.Left = value.X;
                    visualRectangle.Top = value.Y;
                }
                else
                {
                    visualRectangle = new PdfVisualRectangle(value.X, value.Y, 20, 20);
                }

                // The assignment goes through the base setter because this class's override always
                // throws.
                base.VisualRectangle = visualRectangle;
            }
        }

        /// <summary>
        /// Возвращает или задает визуальный прямоугольник примечания.
        /// </summary>
        public override PdfVisualRectangle VisualRectangle
        {
            get
            {
                return base.VisualRectangle;
            }
            set
            {
				// Every assignment throws. Position changes go through Location, and size follows
				// NormalAppearance.
				throw new InvalidOperationException(XmlFileSite.SaveToolbox(14903));
            }
        }
	}
}
