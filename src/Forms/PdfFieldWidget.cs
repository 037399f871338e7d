/*
 * Models a form-field widget annotation whose look is kept as entries in the AddPackage dictionary
 * and drawn again on demand. Border and background colors and rotation live in the MK entry and
 * border width in BS. Font and text color live in the DA string, and the font is also registered
 * under DR. Each setter writes its entry and then calls BuildAppearance, so the drawn appearance
 * follows the stored values. The dictionary constructor reads existing focus and blur actions
 * through LoadActions, and LoadAppearance rebuilds the font field by parsing DA. DrawBackground
 * and DrawBorder write path operators into an appearance's content stream, and DrawBorder returns
 * the margins it leaves for content.
 */
namespace Mivoza.Pdf.Forms
{
	using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Mivoza.Pdf.Actions;
    using Mivoza.Pdf.Annotations;
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using Mivoza.Pdf.Graphics;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents a widget annotation in the PDF document.
    /// </summary>
    public class PdfFieldWidget : PdfAnnotation
    {
        /// <summary>
        /// Owning field, set only through the internal Field setter; Flatten uses it to detach this
        /// widget or remove the field.
        /// </summary>
        private PdfField field;
        /// <summary>
        /// Cached focus action, kept in step with the AA dictionary by the Focus setter and by
        /// LoadActions.
        /// </summary>
        private PdfAction focusAction;
        /// <summary>
        /// Cached blur action, kept in step with the AA dictionary by the Blur setter and by
        /// LoadActions.
        /// </summary>
        private PdfAction blurAction;
        /// <summary>
        /// Font last assigned through Font or restored by LoadAppearance; the TextColor setter
        /// passes it back in, so changing the color keeps the font part of DA.
        /// </summary>
        private PdfFont font;

        /// <summary>
        /// Create a new PdfFieldWidget class.
        /// </summary>
        internal PdfFieldWidget()
        {
            // A new widget is tagged with the widget subtype and given a one-unit border style, so
            // BorderWidth reads 1 before any setter runs.
            AddPackage[PdfNames.Subtype] = PdfNames.Widget;

            PdfCosDictionary borderStyle = new PdfCosDictionary();
            borderStyle[PdfNames.S] = PdfNames.S;
            borderStyle[PdfNames.W] = new PdfCosNumber(1);

            AddPackage[PdfNames.BS] = borderStyle;
            annotationType = PdfAnnotationType.Widget;
        }

        /// <summary>
        /// Creates a new instance of the PdfFieldWidget class.
        /// </summary>
        /// <param name="dictionary">Dictionary that describes the annotation.</param>
        internal PdfFieldWidget(PdfCosDictionary dictionary)
            : base(dictionary)
        {
            // The loaded dictionary is kept as given and no default border style is added, so
            // BorderWidth falls back to 1 only through its getter when BS is absent.
            annotationType = PdfAnnotationType.Widget;

            // Reads focus and blur actions out of the AA dictionary, so Focus and Blur return them
            // without any setter being called.
            LoadActions();
        }

        /// <summary>
        /// Gets the field widget is associated with.
        /// </summary>
        public PdfField Field
        {
            get { return field; }
            // Only library code links a widget to its field, and Flatten depends on this link
            // being set.
            internal set { field = value; }
        }

        /// <summary>
        /// Gets or sets the widget focus action.
        /// </summary>
        public PdfAction Focus
        {
            get { return focusAction; }
            set
            {
                focusAction = value;
                // The key passed here is the same one LoadActions reads, so an action set here is
                // found again when the widget is reloaded.
                ProcessIcon(XmlFileSite.SaveToolbox(179182), focusAction);
            }
        }

        /// <summary>
        /// Gets or sets the widget blur action.
        /// </summary>
        public PdfAction Blur
        {
            get { return blurAction; }
            set
            {
                blurAction = value;
                // Uses the same key as the blur lookup in LoadActions so the value round-trips.
                ProcessIcon(XmlFileSite.SaveToolbox(177003), blurAction);
            }
        }

        /// <summary>
        /// Gets or sets the widget border color.
        /// </summary>
        public PdfColor BorderColor
        {
            get
            {
                PdfColor color = null;

                // A missing MK entry or a missing color array yields null rather than a default
                // color.
                PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                if (characteristics != null)
                {
                    PdfCosArray colorArray = characteristics.GetArrayOrDefault(XmlFileSite.SaveToolbox(176822), null);

                    if (colorArray != null)
                    {
                        double[] components = colorArray.ListCommand();

                        // The component count chooses the color space. For example, [1 0 0] gives
                        // RGB (255, 0, 0): each component in 0 to 1 is scaled by 255, then 0.5 is
                        // added before the byte cast truncates, so 0.5 becomes 128. Any other
                        // count, such as 2, leaves the result null.
                        switch (components.Length)
                        {
                            case 1:
                                color = new PdfGrayColor(components[0]);
                                break;

                            case 3:
                                color = new PdfRgbColor((byte)((255 * components[0]) + 0.5), (byte)((255 * components[1]) + 0.5), (byte)((255 * components[2]) + 0.5));
                                break;

                            case 4:
                                color = new PdfCmykColor(components[0], components[1], components[2], components[3]);
                                break;
                        }
                    }
                }

                return color;
            }

            set
            {
                // Only gray, RGB and CMYK are accepted. These match the three component counts the
                // getter can read back.
                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray &&
                        value.ColorSpace.Type != PdfColorSpaceType.Rgb &&
                        value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(3042), XmlFileSite.SaveToolbox(3065));
                    }

                    // MK is created only when absent, so other entries it already holds, such as
                    // the background color or rotation, are kept.
                    PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                    if (characteristics == null)
                    {
                        characteristics = new PdfCosDictionary();
                        AddPackage[PdfNames.MK] = characteristics;
                    }

                    double[] splitCommand = value.SplitCommand;

                    PdfCosArray colorArray = new PdfCosArray(splitCommand);

                    // The components from SplitCommand are stored unchanged in the BC slot,
                    // replacing any earlier border color.
                    characteristics[PdfNames.BC] = colorArray;
                }
                else
                {
                    // Clearing removes BC and drops MK entirely once it is empty, so a widget with
                    // no colors and no rotation carries no empty MK dictionary.
                    PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                    if (characteristics != null)
                    {
                        characteristics[PdfNames.BC] = null;

                        if (characteristics.Count == 0)
                        {
                            AddPackage[PdfNames.MK] = null;
                        }
                    }
                }

                // This runs on both branches and has no check for an unchanged value, so assigning
                // the same color again still rebuilds the appearance. BorderWidth and Rotation
                // skip unchanged values.
                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the widget border width.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // 1 is the fallback when BS, or the width inside it, is absent.
                double width = 1;

                PdfCosDictionary borderStyle = AddPackage[PdfNames.BS] as PdfCosDictionary;

                if (borderStyle != null)
                {
                    width = borderStyle.GetNumberOrDefault(XmlFileSite.SaveToolbox(1827), 1);
                }

                return width;
            }

            set
            {
                // Zero is allowed and means no border is drawn; DrawBorder then returns zero
                // margins.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(3142));
                }

                // Comparing against the current getter value skips the rewrite and rebuild for an
                // unchanged width. For example, setting 1 on a new widget does nothing.
                if (value != BorderWidth)
                {
                    PdfCosDictionary borderStyle = AddPackage[PdfNames.BS] as PdfCosDictionary;

                    if (borderStyle == null)
                    {
                        // A newly created BS also gets its style key written, as the parameterless
                        // constructor does, before the width is stored.
                        borderStyle = new PdfCosDictionary();
                        AddPackage[PdfNames.BS] = borderStyle;

                        borderStyle[PdfNames.S] = PdfNames.S;
                    }

                    borderStyle[PdfNames.W] = new PdfCosNumber(value);
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets or sets the widget background color.
        /// </summary>
        public PdfColor BackgroundColor
        {
            get
            {
                PdfColor color = null;

                PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                if (characteristics != null)
                {
                    // Decoding works as in BorderColor but reads the BG slot. A four-number array
                    // gives CMYK with its values passed through unscaled, while three numbers are
                    // scaled to bytes.
                    PdfCosArray colorArray = characteristics.GetArrayOrDefault(XmlFileSite.SaveToolbox(176836), null);

                    if (colorArray != null)
                    {
                        double[] components = colorArray.ListCommand();

                        switch (components.Length)
                        {
                            case 1:
                                color = new PdfGrayColor(components[0]);
                                break;

                            case 3:
                                color = new PdfRgbColor((byte)((255 * components[0]) + 0.5), (byte)((255 * components[1]) + 0.5), (byte)((255 * components[2]) + 0.5));
                                break;

                            case 4:
                                color = new PdfCmykColor(components[0], components[1], components[2], components[3]);
                                break;
                        }
                    }
                }

                return color;
            }

            set
            {
                // Gray, RGB and CMYK are the only accepted spaces here too; anything else throws
                // before MK is touched.
                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray &&
                        value.ColorSpace.Type != PdfColorSpaceType.Rgb &&
                        value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(222130), XmlFileSite.SaveToolbox(222161));
                    }

                    // MK is created only when absent, so an existing border color or rotation
                    // stays beside the new BG entry.
                    PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                    if (characteristics == null)
                    {
                        characteristics = new PdfCosDictionary();
                        AddPackage[PdfNames.MK] = characteristics;
                    }

                    double[] splitCommand = value.SplitCommand;

                    PdfCosArray colorArray = new PdfCosArray(splitCommand);

                    characteristics[PdfNames.BG] = colorArray;
                }
                else
                {
                    // Removing the background also drops MK once nothing is left in it, as the
                    // BorderColor setter does.
                    PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                    if (characteristics != null)
                    {
                        characteristics[PdfNames.BG] = null;

                        if (characteristics.Count == 0)
                        {
                            AddPackage[PdfNames.MK] = null;
                        }
                    }
                }

                // The appearance is rebuilt on every assignment, including null and an unchanged
                // color.
                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public PdfColor TextColor
        {
            get
            {
                PdfColor color = null;

                // The color is recovered by parsing the DA string rather than read from a stored
                // field, so it reflects whatever DA holds, including a DA loaded from a file.
                string textAppearanceBlock = MenuProvider.GetDefaultAppearance(AddPackage);

                // An empty DA string yields null.
                if (textAppearanceBlock != string.Empty)
                {
                    // Tokens are split on spaces and line breaks. Scanning from the last token
                    // means the rightmost color operator in the string decides the result.
                    string[] tokens = textAppearanceBlock.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int index = tokens.Length - 1; index >= 0; index--)
                    {
                        string token = tokens[index];

                        // Each recognised operator takes its operands from the tokens just before
                        // it: one for gray, three for RGB and four for CMYK. They are read
                        // backwards, so the nearest token is the last component.
                        if (token == XmlFileSite.SaveToolbox(11251))
                        {
                            double gray = double.Parse(tokens[index - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                            color = new PdfGrayColor(gray);
                        }
                        else if (token == XmlFileSite.SaveToolbox(11254))
                        {
                            double blue = double.Parse(tokens[index - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                            double green = double.Parse(tokens[index - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                            double red = double.Parse(tokens[index - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                            // For example, operands 0 0.5 1 before the RGB operator give the byte
                            // values (0, 128, 255).
                            color = new PdfRgbColor((byte)((red * 255) + 0.5), (byte)((green * 255) + 0.5), (byte)((blue * 255) + 0.5));
                        }
                        else if (token == XmlFileSite.SaveToolbox(11259))
                        {
                            double black = double.Parse(tokens[index - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                            double yellow = double.Parse(tokens[index - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                            double magenta = double.Parse(tokens[index - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                            double cyan = double.Parse(tokens[index - 4], NumberStyles.Float, CultureInfo.InvariantCulture);
                            color = new PdfCmykColor(cyan, magenta, yellow, black);
                        }
                        else if (token == XmlFileSite.SaveToolbox(11262))
                        {
                            // This operator has no fixed operand count. Numbers are collected
                            // backwards until a token fails to parse, and each is inserted at the
                            // front so the list keeps its order in the string. The count then
                            // picks the color space as in BorderColor.
                            List<double> numbers = new List<double>();

                            for (int i = index - 1; i >= 0; i--)
                            {
                                double number = 0;

                                if (!double.TryParse(tokens[i], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                                {
                                    break;
                                }
                                else
                                {
                                    numbers.Insert(0, number);
                                }
                            }

                            switch (numbers.Count)
                            {
                                case 1:
                                    color = new PdfGrayColor(numbers[0]);
                                    break;

                                case 3:
                                    color = new PdfRgbColor((byte)((numbers[0] * 255) + 0.5), (byte)((numbers[1] * 255) + 0.5), (byte)((numbers[2] * 255) + 0.5));
                                    break;

                                case 4:
                                    color = new PdfCmykColor(numbers[0], numbers[1], numbers[2], numbers[3]);
                                    break;
                            }
                        }

                        // The scan stops at the first operator, counted from the right, that
                        // produced a color. An unmatched count leaves color null and the scan
                        // moves further left.
                        if (color != null)
                        {
                            break;
                        }
                    }
                }

                return color;
            }

            set
            {
                // Null passes this check and produces a DA string that holds only the font part.
                if (value != null && value.ColorSpace.Type != PdfColorSpaceType.Gray &&
                        value.ColorSpace.Type != PdfColorSpaceType.Rgb &&
                        value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(11267), XmlFileSite.SaveToolbox(11286));
                }

                // The current font is passed back in, so DA keeps its font part while only the
                // color part is replaced.
                SetDefaultAppearance(font, value);

                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the widget rotation value.
        /// </summary>
        public override int Rotation
        {
            get
            {
                int rotation = 0;

                PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                if (characteristics != null)
                {
                    // Returns 0 when MK or its R entry is absent.
                    rotation = characteristics.GetIntegerOrDefault(XmlFileSite.SaveToolbox(14009), 0);
                }

                return rotation;
            }

            set
            {
                // Only quarter turns are accepted; for example, 45 throws.
                if (value != 0 && value != 90 && value != 180 && value != 270)
                {
                    throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(571));
                }

                // An unchanged rotation skips both the write and the appearance rebuild.
                if (value != Rotation)
                {
                    PdfCosDictionary characteristics = AddPackage[PdfNames.MK] as PdfCosDictionary;

                    if (characteristics == null)
                    {
                        characteristics = new PdfCosDictionary();
                        AddPackage[PdfNames.MK] = characteristics;
                    }

                    characteristics[PdfNames.R] = new PdfCosNumber(value);
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text font.
        /// </summary>
        public PdfFont Font
        {
            get { return font; }

            set
            {
                // Assigning null clears the field and writes a DA string without a font part. DR
                // is left as it was, because SetDefaultAppearance touches DR only for a non-null
                // font.
                font = value;

                PdfTrueTypeFont pdfTrueTypeFont = font as PdfTrueTypeFont;

                if (pdfTrueTypeFont != null)
                {
                    // The font object the caller passed in is itself switched to non-embedded,
                    // because the field holds the same reference.
                    pdfTrueTypeFont.Embedded = false;
                }

                // TextColor is read from the current DA before DA is rewritten, so the existing
                // text color survives a font change.
                SetDefaultAppearance(font, TextColor);

                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the widget appearance visibility.
        /// </summary>
        public PdfFieldWidgetVisibility Visibility
        {
            get
            {
                // Flags are checked in priority order: Hidden wins over NoView, which wins over
                // Print. For example, NoView together with Print reads HiddenPrintable, and no
                // flag at all reads VisibleNonPrintable.
                PdfFieldWidgetVisibility visibility = PdfFieldWidgetVisibility.Visible;

                int state = 3;

                if (Hidden)
                {
                    state = 0;
                }
                else if (NoView)
                {
                    state = 1;
                }
                else if (Print)
                {
                    state = 3;
                }
                else
                {
                    state = 2;
                }

                switch (state)
                {
                    case 3:
                        visibility = PdfFieldWidgetVisibility.Visible;

                        break;

                    case 2:
                        visibility = PdfFieldWidgetVisibility.VisibleNonPrintable;

                        break;

                    case 1:
                        visibility = PdfFieldWidgetVisibility.HiddenPrintable;

                        break;

                    case 0:
                        visibility = PdfFieldWidgetVisibility.Hidden;

                        break;
                }

                return visibility;
            }

            set
            {
                // The enum's numeric value is written directly as the whole F entry.
                AddPackage[PdfNames.F] = new PdfCosNumber((double)value);
            }
        }

        /// <summary>
        /// Gets or sets the z-order position of the widget among the widgets on the page.
        /// </summary>
        internal int PositionAmongWidgets
        {
            get
            {
                // Widgets are counted in page order up to and including this one, so the first
                // widget on the page has position 0. Without a page the result is -1.
                int position = -1;

                if (page != null)
                {
                    for (int i = 0; i < page.Annotations.Count; i++)
                    {
                        if (page.Annotations[i].Type == PdfAnnotationType.Widget)
                        {
                            position++;
                        }

                        if (page.Annotations[i] == this)
                        {
                            break;
                        }
                    }
                }

                return position;
            }
            set
            {
                // Negative targets are clamped to 0, which is the front of the widget order.
                if (value < 0)
                {
                    value = 0;
                }

                int actual = PositionAmongWidgets;

                if (actual != value)
                {
                    if (page != null)
                    {
                        // delta is the number of other widgets to pass. Non-widget annotations are
                        // stepped over but still count toward shift, which is measured in
                        // annotation-list slots.
                        int delta = value - actual;

                        int shift = 0;

                        int index = page.Annotations.IndexOf(this);

                        // For example, take annotations [W, T, W, this] with this at position 2
                        // and a target of 0, so delta is -2. Stepping back passes W (delta -1),
                        // then T, then W (delta 0), giving shift -3. This lands ahead of the first
                        // widget.
                        if (delta < 0)
                        {
                            for (int i = index - 1; i >= 0; i--)
                            {
                                shift--;

                                if (page.Annotations[i].Type == PdfAnnotationType.Widget)
                                {
                                    delta++;
                                }

                                if (delta == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // If fewer widgets follow than requested, the loop runs to the end of
                            // the list and shift moves this annotation to the last slot.
                            for (int i = index + 1; i < page.Annotations.Count; i++)
                            {
                                shift++;

                                if (page.Annotations[i].Type == PdfAnnotationType.Widget)
                                {
                                    delta--;
                                }

                                if (delta == 0)
                                {
                                    break;
                                }
                            }
                        }

                        // MoveAnnotation receives a relative offset in annotation slots, not a
                        // widget position.
                        page.Annotations.MoveAnnotation(this, shift);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the field widget.
        /// </summary>
        public override void Flatten()
        {
            // The page is captured before base.Flatten and written back afterwards, so the field
            // and widget removal below runs with this widget still attached to its page. The field
            // is cleared again at the end.
            PdfPage currPage = Page;

            base.Flatten();

            page = currPage;

            // When this is the field's only widget, the whole field is removed from the page's
            // field list. Otherwise only this widget is detached, and the field keeps its other
            // widgets.
            if (Field.Widgets.Count == 1)
            {
                currPage.Fields.Remove(Field);
            }
            else
            {
                Field.Widgets.Remove(this);
            }

            page = null;
        }

        /// <summary>
        /// Restores the widget font from its default appearance string.
        /// </summary>
        internal override void LoadAppearance()
        {
            base.LoadAppearance();

            // The name and size stay empty and 0 unless a font operator is found in DA.
            string fontResourcename = string.Empty;
            double fontSize = 0d;

            string textAppearanceBlock = MenuProvider.GetDefaultAppearance(AddPackage);

            if (textAppearanceBlock != string.Empty)
            {
                string[] splitBlock = textAppearanceBlock.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

                // For each font operator, the token two places before it is the resource name and
                // the token just before it is the size; for example, /F1 12 followed by the
                // operator gives /F1 and 12. The loop does not break, so the leftmost operator is
                // the one whose values remain.
                for (int i = splitBlock.Length - 1; i >= 0; i--)
                {
                    if (splitBlock[i] == XmlFileSite.SaveToolbox(11359))
                    {
                        if (i - 2 >= 0)
                        {
                            fontResourcename = splitBlock[i - 2];
                        }

                        // A size that fails to parse leaves fontSize at 0.
                        double.TryParse(splitBlock[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize);
                    }
                }
            }

            if (fontResourcename != string.Empty)
            {
                // The name is looked up among the font resources through MenuProvider. If no
                // dictionary is found, the font field keeps its previous value.
                PdfCosDictionary fontsDictionary = MenuProvider.FindFontDictionary(AddPackage, fontResourcename);

                if (fontsDictionary != null)
                {
                    font = PdfFont.CreateFromFontDictionary(fontsDictionary);

                    if (font != null)
                    {
                        // The parsed size is applied to the newly built font, so Font reports it
                        // and BuildDefaultAppearance writes it back into DA later.
                        font.Size = fontSize;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the widget focus and blur actions.
        /// </summary>
        internal override void LoadActions()
        {
            base.LoadActions();

            // Without an AA dictionary, both cached actions keep their current values, which are
            // null for a newly loaded widget.
            PdfCosDictionary additionalActions = AddPackage[PdfNames.AA] as PdfCosDictionary;

            if (additionalActions != null)
            {
                InitAdditionalAction(additionalActions, XmlFileSite.SaveToolbox(179182), ref focusAction);
                InitAdditionalAction(additionalActions, XmlFileSite.SaveToolbox(177003), ref blurAction);
            }
        }

        /// <summary>
        /// Builds the default appearance string of a widget.
        /// </summary>
        /// <param name="fontResource">Font resource which will be used in the appearance stream of the widget.</param>
        /// <param name="textColor">Color value of the text which will be used in the appearance stream of the widget.</param>
        /// <returns>The default appearance string.</returns>
        internal virtual string BuildDefaultAppearance(PdfFont fontResource, PdfColor textColor)
        {
            // The result is the font part followed by the color part. Either part is empty when
            // its argument is null, so two nulls give an empty string.
            string fontAppearance = string.Empty;

            if (fontResource != null)
            {
                // Invariant culture keeps a dot as the decimal separator in the size whatever the
                // current locale is.
                fontAppearance = string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(11364), fontResource.ProcessDomain, fontResource.Size);
            }

            string textcolorAppearance = string.Empty;

            if (textColor != null)
            {
                // CopyComponents writes into the shared doubleBuffer and returns how many
                // components it wrote. That count picks the format string, and any count other
                // than 1, 3 or 4 adds no color part.
                int componentCount = textColor.CopyComponents(doubleBuffer, 0);
                switch (componentCount)
                {
                    case 1:
                        textcolorAppearance = string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(11405), doubleBuffer[0]);
                        break;

                    case 3:
                        textcolorAppearance = string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(11436), doubleBuffer[0], doubleBuffer[1], doubleBuffer[2]);
                        break;

                    case 4:
                        textcolorAppearance = string.Format(CultureInfo.InvariantCulture, XmlFileSite.SaveToolbox(11521), doubleBuffer[0], doubleBuffer[1], doubleBuffer[2], doubleBuffer[3]);
                        break;
                }
            }

            return fontAppearance + textcolorAppearance;
        }

        /// <summary>
        /// Sets the default appearance string and the font resources of the widget.
        /// </summary>
        /// <param name="fontResource">Font resource which will be used in the appearance stream of the widget.</param>
        /// <param name="textColor">Color value of the text which will be used in the appearance stream of the widget.</param>
        internal void SetDefaultAppearance(PdfFont fontResource, PdfColor textColor)
        {
            string textAppearanceBlock = BuildDefaultAppearance(fontResource, textColor);

            // DA is rewritten on every call, even when both arguments are null.
            AddPackage[PdfNames.DA] = new PdfCosString(textAppearanceBlock);

            if (fontResource != null)
            {
                PdfCosDictionary resources = AddPackage[PdfNames.DR] as PdfCosDictionary;

                if (resources == null)
                {
                    resources = new PdfCosDictionary();
                    AddPackage[PdfNames.DR] = resources;
                }

                // A fresh font container replaces any existing Font entry in DR, so only the
                // current font stays registered under its ProcessDomain name.
                PdfCosDictionary fontContainer = new PdfCosDictionary();

                fontContainer[fontResource.ProcessDomain] = fontResource.FontDictionary;

                resources[PdfNames.Font] = fontContainer;
            }
        }
        
        /// <summary>
        /// Draws the widget background.
        /// </summary>
        /// <param name="appearance">Appearance to draw widget in</param> 
        internal virtual void DrawBackground(PdfAnnotationAppearance appearance)
        {
            // Nothing is drawn without a background color.
            PdfColor backgroundColor = BackgroundColor;

            if (backgroundColor != null)
            {
                double appearanceWidth = appearance.Width;
                double appearanceHeight = appearance.Height;

                // A closed rectangle covers the whole appearance from (0, 0) to its width and
                // height, and is then filled in the background color.
                PaneAttribute.MoveTo(appearance.Graphics.ContentStream.InternalStream, 0, 0);
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, appearanceWidth, 0);
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, appearanceWidth, appearanceHeight);
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, 0, appearanceHeight);
                PaneAttribute.ClosePath(appearance.Graphics.ContentStream.InternalStream);

                PaneAttribute.SetFillColorSpace(appearance.Graphics.ContentStream.InternalStream, backgroundColor.ColorSpace.Name);

                // The same doubleBuffer used by BuildDefaultAppearance carries the components, and
                // the returned count tells SetFillColor how many to read.
                int componentCount = backgroundColor.CopyComponents(doubleBuffer, 0);
                PaneAttribute.SetFillColor(appearance.Graphics.ContentStream.InternalStream, backgroundColor.ColorSpace, doubleBuffer, 0, componentCount);

                PaneAttribute.DeployFunction(appearance.Graphics.ContentStream.InternalStream);
            }
        }

        /// <summary>
        /// Draws the widget border.
        /// </summary>
        /// <param name="appearance">Appearance to draw widget with</param>  
        /// <returns>Content margins of the widget (four values per each Left, Bottom, Right and Top sides of rectangle)</returns>
        internal virtual double[] DrawBorder(PdfAnnotationAppearance appearance, bool flag)
        {
            PdfColor borderColor = BorderColor;
            double borderWidth = BorderWidth;

            double contentbottomMargin = 0;
            double contentRightMargin = 0;
            double contentTopMargin = 0;
            double contentLeftMargin = 0;

            // The stroke path is inset by half the line width so the whole line stays inside the
            // appearance. For example, width 2 on a 100 by 20 box strokes the rectangle from (1,
            // 1) to (99, 19).
            if (borderColor != null && borderWidth > 0)
            {
                double appearanceWidth = appearance.Width;
                double appearanceHeight = appearance.Height;

                PaneAttribute.MoveTo(appearance.Graphics.ContentStream.InternalStream, borderWidth / 2, borderWidth / 2);
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, appearanceWidth - (borderWidth / 2), borderWidth / 2);
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, appearanceWidth - (borderWidth / 2), appearanceHeight - (borderWidth / 2));
                PaneAttribute.LineTo(appearance.Graphics.ContentStream.InternalStream, borderWidth / 2, appearanceHeight - (borderWidth / 2));
                PaneAttribute.ClosePath(appearance.Graphics.ContentStream.InternalStream);

                PaneAttribute.SetStrokeColorSpace(appearance.Graphics.ContentStream.InternalStream, borderColor.ColorSpace.Name);

                // The component count from CopyComponents bounds how much of doubleBuffer
                // SetStrokeColor reads.
                int componentCount = borderColor.CopyComponents(doubleBuffer, 0);
                PaneAttribute.SetStrokeColor(appearance.Graphics.ContentStream.InternalStream, borderColor.ColorSpace, doubleBuffer, 0, componentCount);

                PaneAttribute.SetLineWidth(appearance.Graphics.ContentStream.InternalStream, borderWidth);
                PaneAttribute.ListCommand(appearance.Graphics.ContentStream.InternalStream);

                // Every margin equals the full border width, which marks where content can start.
                // With no color or a zero width, all four margins stay 0.
                contentRightMargin = contentLeftMargin = contentTopMargin = contentbottomMargin = borderWidth;
            }

            // The order is left, bottom, right, top, matching the return description.
            return new[] { contentLeftMargin, contentbottomMargin, contentRightMargin, contentTopMargin };
        }
    }
}
