/*
 * Represents a free-text annotation whose settings live in the annotation dictionary (AddPackage)
 * and whose normal appearance stream is rebuilt by BuildAppearance after each setter changes that
 * dictionary. The text colour has no entry of its own: it is written into the DA string and parsed
 * back out of it, and BorderColor reads and writes that same value. A new annotation gets its
 * subtype, DA, colour, width and a 12-point Courier font in the constructor. One read from an
 * existing dictionary recovers its font by parsing the Tf operator in DA and looking that name up
 * in the resources. BuildAppearance draws the border, the interior fill and the wrapped caption
 * lines, and registers the fonts it uses in DR and in the stream resources.
 */
using System.Collections.Generic;
using System.Globalization;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// PDF annotation that shows a text caption on the page.
    /// </summary>
    public class PdfFreeTextAnnotation : PdfMarkupAnnotation
    {
        /// <summary>
        /// Annotation font, set by the Font setter or recovered by LoadAppearance. While it is
        /// null, BuildAppearance draws no text.
        /// </summary>
        private PdfFont font;

        /// <summary>
        /// Initializes a new instance of a PdfFreeTextAnnotation class.
        /// </summary>
        public PdfFreeTextAnnotation()
        {
            AddPackage[PdfNames.Subtype] = PdfNames.FreeText;
            // Order matters: DA is seeded before BorderColor, whose setter goes through TextColor
            // and rewrites DA while font is still null, so DA holds only the colour. The later
            // Font setter reads that colour back with TextColor and writes the combined DA.
            AddPackage[PdfNames.DA] = new PdfCosString("0 g");
            BorderColor = new PdfRgbColor(0, 0, 0);
            // BorderWidth reads 1 when no BS dictionary exists, so assigning 1 here equals the
            // current value and the setter writes nothing; BS stays absent until a different width
            // is set.
            BorderWidth = 1;
            Font = new PdfStandardFont(PdfStandardFontFace.Courier, 12);
            annotationType = PdfAnnotationType.FreeText;
        }

        /// <summary>
        /// Wraps an existing dictionary; LoadAppearance then recovers the font from DA, and no
        /// appearance is rebuilt here.
        /// </summary>
        internal PdfFreeTextAnnotation(PdfCosDictionary annotationDictionary) : base(annotationDictionary)
        {
            annotationType = PdfAnnotationType.FreeText;
            LoadAppearance();
        }

        /// <summary>
        /// Gets or sets value that represents text of the annotation.
        /// </summary>
        public override string Contents
        {
            get
            {
                return base.Contents;
            }
            set
            {
                // Only a changed value rewrites the entry and rebuilds the appearance, so
                // assigning the same text again does nothing. A null value stores null for the
                // Contents key.
                if (value != Contents)
                {
                    if (value != null)
                    {
                        AddPackage[PdfNames.Contents] = new PdfCosString(value);
                    }
                    else
                    {
                        AddPackage[PdfNames.Contents] = null;
                    }

                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets or sets value that represents interior color of the annotation.
        /// </summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor result = null;
                // Reads the C array, whose length picks the colour model: 1 gray, 3 RGB, 4 CMYK.
                // Any other length, or a missing array, gives null.
                PdfCosArray colorArray = AddPackage[PdfNames.C] as PdfCosArray;
                if (colorArray != null)
                {
                    double[] matrix = colorArray.ListCommand();
                    switch (matrix.Length)
                    {
                        case 1: result = new PdfGrayColor(matrix[0]); break;
                        // RGB components in the 0 to 1 range are scaled to bytes with rounding,
                        // e.g. 0.5 gives (byte)(127.5 + 0.5) = 128.
                        case 3: result = new PdfRgbColor((byte)(255 * matrix[0] + 0.5), (byte)(255 * matrix[1] + 0.5), (byte)(255 * matrix[2] + 0.5)); break;
                        case 4: result = new PdfCmykColor(matrix[0], matrix[1], matrix[2], matrix[3]); break;
                    }
                }

                return result;
            }
            set
            {
                if (value != null)
                {
                    // Only gray, RGB and CMYK can be written as a C array that the getter reads
                    // back; any other space throws.
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new System.ArgumentOutOfRangeException("value", "Color type isn't supported.");
                    }

                    double[] matrix = value.SplitCommand;
                    AddPackage[PdfNames.C] = new PdfCosArray(matrix);
                }
                else
                {
                    AddPackage[PdfNames.C] = null;
                }

                // Unlike Contents, this setter rebuilds the appearance even when the value is
                // unchanged.
                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets value that represents border color of the annotation.
        /// </summary>
        public PdfColor BorderColor
        {
            get
            {
                // Border colour is the colour parsed from DA, so setting it also changes the
                // caption colour, and the reverse.
                return TextColor;
            }
            set
            {
                if (value != null && value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                {
                    throw new System.ArgumentOutOfRangeException("value", "Color type isn't supported.");
                }

                TextColor = value;
            }
        }

        /// <summary>
        /// Gets or sets value that represents the border width of the annotation in user units.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // Defaults to 1 both when no BS dictionary exists and when BS lacks W.
                double result = 1;
                PdfCosDictionary borderStyleDictionary = AddPackage[PdfNames.BS] as PdfCosDictionary;
                if (borderStyleDictionary != null)
                {
                    result = borderStyleDictionary.GetNumberOrDefault("/W", 1);
                }

                return result;
            }
            set
            {
                // Zero is accepted; it makes DrawBorder skip the stroke and return zero insets.
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("value");
                }

                if (value != BorderWidth)
                {
                    PdfCosDictionary borderStyleDictionary = AddPackage[PdfNames.BS] as PdfCosDictionary;
                    // Creates BS on first use so a width can be stored; an existing BS keeps its
                    // other entries.
                    if (borderStyleDictionary == null)
                    {
                        borderStyleDictionary = new PdfCosDictionary();
                        AddPackage[PdfNames.BS] = borderStyleDictionary;
                        borderStyleDictionary[PdfNames.S] = PdfNames.S;
                    }

                    borderStyleDictionary[PdfNames.W] = new PdfCosNumber(value);
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets or sets value that represents font of the annotation.
        /// </summary>
        public PdfFont Font
        {
            get
            {
                return font;
            }
            set
            {
                // A null font is accepted: DA then keeps only the colour part, and BuildAppearance
                // stops before drawing text.
                font = value;
                // TextColor is read from DA before DA is rewritten, so the current colour carries
                // over into the new DA.
                SetDefaultAppearance(font, TextColor);
                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets or sets value that represents text color of the annotation.
        /// </summary>
        public PdfColor TextColor
        {
            get
            {
                PdfColor result = null;
                // DA is split into tokens and scanned from the end, so the last colour operator in
                // the string wins, and its operands are the tokens just before it. For "/F1 12 Tf
                // 0 g" the tokens are /F1, 12, Tf, 0, g; the scan meets g first and reads 0 as
                // gray.
                string commandContent = MenuProvider.GetDefaultAppearance(AddPackage);
                // An empty DA leaves the result null.
                if (commandContent != "")
                {
                    string[] commands = commandContent.Split(new char[] { ' ', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = commands.Length - 1; i >= 0; i--)
                    {
                        switch (commands[i])
                        {
                            case "g":
                                double gray = double.Parse(commands[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                result = new PdfGrayColor(gray);
                                break;
                            case "rg":
                                // The rg operands are taken in reverse order: the token just
                                // before rg is blue and the third one back is red. Each 0 to 1
                                // value is rounded to a byte as in InteriorColor.
                                double blue = double.Parse(commands[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double green = double.Parse(commands[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double red = double.Parse(commands[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                                result = new PdfRgbColor((byte)(red * 255 + 0.5), (byte)(green * 255 + 0.5), (byte)(blue * 255 + 0.5));
                                break;
                            case "k":
                                // k takes four operands, with black nearest the operator and cyan
                                // furthest from it.
                                double black = double.Parse(commands[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double yellow = double.Parse(commands[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double magenta = double.Parse(commands[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                                double cyan = double.Parse(commands[i - 4], NumberStyles.Float, CultureInfo.InvariantCulture);
                                result = new PdfCmykColor(cyan, magenta, yellow, black);
                                break;
                            case "cs":
                                // For cs, the run of numeric tokens directly before the operator
                                // is collected, stopping at the first token that does not parse.
                                // The count picks gray, RGB or CMYK; any other count leaves the
                                // result null, so the scan continues toward the start.
                                List<double> components = new List<double>();
                                for (int j = i - 1; j >= 0; j--)
                                {
                                    double colorComponent = 0;
                                    if (double.TryParse(commands[j], out colorComponent))
                                    {
                                        components.Insert(0, colorComponent);
                                        continue;
                                    }

                                    break;
                                }

                                switch (components.Count)
                                {
                                    case 1: result = new PdfGrayColor(components[0]); break;
                                    case 3: result = new PdfRgbColor((byte)(components[0] * 255 + 0.5), (byte)(components[1] * 255 + 0.5), (byte)(components[2] * 255 + 0.5)); break;
                                    case 4: result = new PdfCmykColor(components[0], components[1], components[2], components[3]); break;
                                }

                                break;
                        }

                        // Stops at the first operator from the end that yielded a colour; tokens
                        // that are not one of these operators are passed over.
                        if (result != null)
                        {
                            break;
                        }
                    }
                }

                return result;
            }
            set
            {
                // Null is accepted and produces a DA with no colour part.
                if (value != null && value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                {
                    throw new System.ArgumentOutOfRangeException("value", "Color type isn't supported.");
                }

                // Rewrites DA with the current font and the new colour, which also re-registers
                // the font in DR.
                SetDefaultAppearance(font, value);
                BuildAppearance();
            }
        }

        internal override PdfStandardRectangle Rectangle
        {
            get
            {
                return base.Rectangle;
            }

            set
            {
                // A new rectangle changes the appearance size, so the stream is rebuilt;
                // BuildAppearance returns early while the rectangle is empty.
                base.Rectangle = value;
                BuildAppearance();
            }
        }

        internal override void LoadAppearance()
        {
            base.LoadAppearance();

            string fontName = "";
            double fontSize = 0;
            // The scan runs over every token without stopping, so when DA has more than one Tf,
            // the earliest one in the string sets the name and size. The name is the token two
            // places before Tf and the size the token right before it; a size that does not parse
            // leaves fontSize at 0.
            string commandContent = MenuProvider.GetDefaultAppearance(AddPackage);
            if (commandContent != "")
            {
                string[] commands = commandContent.Split(new char[] { ' ', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = commands.Length - 1; i >= 0; i--)
                {
                    if (commands[i] == "Tf")
                    {
                        if ((i - 2) >= 0)
                        {
                            fontName = commands[i - 2];
                        }

                        double.TryParse(commands[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize);
                    }
                }
            }

            // With no Tf name, or no font dictionary found for it, font keeps its earlier value,
            // which is null for an annotation read from a dictionary. When a dictionary is found,
            // font becomes whatever CreateFromFontDictionary returns, and the DA size is applied
            // only if that is not null.
            if (fontName != "")
            {
                PdfCosDictionary fontResourceDictionary = MenuProvider.FindFontDictionary(AddPackage, fontName);
                if (fontResourceDictionary != null)
                {
                    font = PdfFont.CreateFromFontDictionary(fontResourceDictionary);
                    if (font != null)
                    {
                        font.Size = fontSize;
                    }
                }
            }
        }

        private void SetDefaultAppearance(PdfFont textFont, PdfColor color)
        {
            string commandContent = BuildDefaultAppearance(textFont, color);
            // DA is rewritten even for a null font.
            AddPackage[PdfNames.DA] = new PdfCosString(commandContent);
            if (textFont != null)
            {
                PdfCosDictionary resourceDictionary = AddPackage[PdfNames.DR] as PdfCosDictionary;
                if (resourceDictionary == null)
                {
                    resourceDictionary = new PdfCosDictionary();
                    AddPackage[PdfNames.DR] = resourceDictionary;
                }

                // The Font sub-dictionary of DR is replaced by one holding only this font under
                // its ProcessDomain key, so fonts registered there earlier are dropped; other DR
                // entries stay.
                PdfCosDictionary fontResources = new PdfCosDictionary();
                fontResources[textFont.ProcessDomain] = textFont.FontDictionary;
                resourceDictionary[PdfNames.Font] = fontResources;
            }
        }

        private string BuildDefaultAppearance(PdfFont textFont, PdfColor color)
        {
            // A null font becomes a null name and size 0, which drops the Tf part; a null colour
            // drops the colour part.
            return BuildDefaultAppearance(textFont != null ? textFont.ProcessDomain : null, textFont != null ? textFont.Size : 0, color != null ? color.SplitCommand : null);
        }

        /// <summary>
        /// Builds the DA text from the font resource name (with its "/", as the font resources key
        /// it), the size and the colour components; a null name leaves out the Tf part and null
        /// components the colour part. The colour
        /// follows the Tf text after a space, giving for example "/F1 12 Tf 0 g", so the TextColor
        /// parser finds the colour operands as tokens of their own.
        /// </summary>
        internal static string BuildDefaultAppearance(string fontName, double fontSize, double[] matrix)
        {
            string result = "";
            if (fontName != null)
            {
                // Invariant culture keeps a dot as the decimal separator, e.g. size 10.5 gives
                // "/F1 10.5 Tf".
                result = string.Format(CultureInfo.InvariantCulture, "{0} {1} Tf", fontName, fontSize);
            }

            string border = "";
            if (matrix != null)
            {
                // The component count picks the operator: 1 gives g, 3 gives rg and 4 gives k,
                // while any other count gives no colour part. With name "/F1", size 12 and {1, 0,
                // 0}, the result is "/F1 12 Tf 1 0 0 rg".
                switch (matrix.Length)
                {
                    case 1: border = string.Format(CultureInfo.InvariantCulture, "{0} g", matrix[0]); break;
                    case 3: border = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} rg", matrix[0], matrix[1], matrix[2]); break;
                    case 4: border = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} k", matrix[0], matrix[1], matrix[2], matrix[3]); break;
                }
            }

            // The space is added only when both parts exist, so a lone part has no extra space,
            // and two empty parts give an empty string.
            return result != "" && border != "" ? result + " " + border : result + border;
        }

        /// <summary>
        /// Rebuilds the normal appearance stream from the current settings, so every setter calls
        /// it after changing the dictionary. It returns at once while the rectangle reports
        /// IsEmpty, leaving any earlier appearance unchanged.
        /// </summary>
        internal override void BuildAppearance()
        {
            if (Rectangle.IsEmpty)
            {
                return;
            }

            PdfStandardRectangle cgrect = Rectangle;
            int annotationRotation = Rotation;
            double width = cgrect.Width;
            double height = cgrect.Height;
            // For quarter-turn rotations the width and height are swapped, so the appearance box
            // is laid out in the rotated orientation. The matrix from GetRotationMatrix is then
            // stored as the stream's Matrix entry.
            switch (annotationRotation)
            {
                case 90:
                case 270:
                case -90:
                case -270:
                    double tw = width;
                    width = height;
                    height = tw;
                    break;
            }

            // Each rebuild starts from a fresh appearance with cleared content.
            NormalAppearance = new PdfAnnotationAppearance(width, height);
            NormalAppearance.Graphics.ClearContent();
            PdfCosArray matrix = GetRotationMatrix();
            appearance.ContentStreamContainer[PdfNames.Matrix] = matrix;
            // Reuses the stream's Resources dictionary if one is present; otherwise it creates
            // one.
            PdfCosDictionary streamResourceDictionary = appearance.ContentStreamContainer[PdfNames.Resources] as PdfCosDictionary;
            if (streamResourceDictionary == null)
            {
                streamResourceDictionary = new PdfCosDictionary();
                appearance.ContentStreamContainer[PdfNames.Resources] = streamResourceDictionary;
            }

            PdfCosArray procSetArray = new PdfCosArray();
            procSetArray.Add(PdfNames.PDF);
            procSetArray.Add(PdfNames.Text);
            procSetArray.Add(PdfNames.ImageC);
            procSetArray.Add(PdfNames.ImageB);
            procSetArray.Add(PdfNames.ImageI);
            streamResourceDictionary[PdfNames.ProcSet] = procSetArray;

            // Only an opacity from 0 up to but not including 1 adds graphics state GS1, which sets
            // both stroke (CA) and fill (ca) alpha to it and is selected at the start of the
            // content. An opacity of 1 writes no state.
            if (Opacity < 1 && Opacity >= 0)
            {
                PdfCosDictionaryContainer externalGraphicsStateDictionary = new PdfCosDictionaryContainer();
                externalGraphicsStateDictionary[PdfNames.Type] = PdfNames.ExtGState;
                externalGraphicsStateDictionary[PdfNames.CA] = new PdfCosNumber(Opacity);
                externalGraphicsStateDictionary[PdfNames.ca] = new PdfCosNumber(Opacity);
                PdfCosDictionary extGStateDictionary = new PdfCosDictionary();
                extGStateDictionary["/GS1"] = externalGraphicsStateDictionary;
                streamResourceDictionary[PdfNames.ExtGState] = extGStateDictionary;
                TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, "q /GS1 gs\n");
            }

            // DrawBorder returns insets in the order top, right, bottom, left, all equal to the
            // border width or all zero. The box passed next is the appearance size minus those
            // insets, e.g. 200 by 100 with width 1 gives origin 1,1 and size 198 by 98;
            // ClipNonZero follows.
            double[] borderWidths = DrawBorder(appearance, false);
            PaneAttribute.ExtractProcess(appearance.Graphics.ContentStream.InternalStream, borderWidths[0], borderWidths[1], width - borderWidths[0] - borderWidths[2], height - borderWidths[1] - borderWidths[3], 0);
            PaneAttribute.ClipNonZero(appearance.Graphics.ContentStream.InternalStream);

            // The interior fill is written after the ClipNonZero call and before any text, so the
            // caption is painted over it.
            PdfColor interiorColor = InteriorColor;
            if (interiorColor != null)
            {
                DrawInterior(appearance, interiorColor);
            }

            // Without a font the method returns here, after the border and fill, writing no text
            // and leaving DA and DR as they were.
            if (font == null)
            {
                return;
            }

            PdfCosDictionary resourceDictionary = AddPackage[PdfNames.DR] as PdfCosDictionary;
            if (resourceDictionary == null)
            {
                resourceDictionary = new PdfCosDictionary();
                AddPackage[PdfNames.DR] = resourceDictionary;
            }

            // DR's Font entry is replaced with one holding only the annotation font, matching what
            // SetDefaultAppearance writes.
            PdfCosDictionary fontResources = new PdfCosDictionary();
            resourceDictionary[PdfNames.Font] = fontResources;
            fontResources[font.ProcessDomain] = font.FontDictionary;

            // TextColor is parsed from DA before DA is overwritten here, so the colour carries
            // over.
            string commandContent = BuildDefaultAppearance(font, TextColor);
            AddPackage[PdfNames.DA] = new PdfCosString(commandContent);

            string text = Contents;
            // The caption may be drawn with a different font than the annotation font, chosen for
            // this text; only that substitute gets UpdateTextSubset, and it is the one registered in the
            // stream resources and named in the Tf command.
            PdfFont captionFont = MenuProvider.GetSubstituteFont(font, text, null);
            if (captionFont != font)
            {
                captionFont.UpdateTextSubset(text);
            }

            // The stream's Font resources are kept if present, and the caption font is added under
            // its ProcessDomain key.
            PdfCosDictionary streamFontResources = streamResourceDictionary[PdfNames.Font] as PdfCosDictionary;
            if (streamFontResources == null)
            {
                streamFontResources = new PdfCosDictionary();
                streamResourceDictionary[PdfNames.Font] = streamFontResources;
            }

            streamFontResources[captionFont.ProcessDomain] = captionFont.FontDictionary;
            // The text object is wrapped in q and Q. It starts with a Tf and colour command built
            // for the caption font rather than for the annotation font.
            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, "q BT ");
            string fontCommand = BuildDefaultAppearance(captionFont, TextColor);
            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, fontCommand);
            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, "\n");
            List<string> outputLines = null;
            // Lines advance by 1.2 times the font size, and the wrapping width is the full
            // appearance width.
            const double lineSpacing = 1.2f;
            var stringLayoutOptions = new PdfStringLayoutOptions { Width = width };
            outputLines = ComponentTree.BreakIntoLines(text, captionFont, stringLayoutOptions);
            // The first baseline sits 2 units plus one line height below the top, e.g. height 100
            // and size 12 give 100 - 2 - 14.4 = 83.6. A box too short for one line puts it at 1
            // instead.
            double y = height - 2 - (captionFont.Size * lineSpacing);
            if (y < 0)
            {
                y = 1;
            }

            double ty = y;
            double lastLineHeight = (borderWidths[0] * 2);
            double totalLineHeights = 0;
            for (int i = 0; i < outputLines.Count; i++)
            {
                // Td offsets are relative. The first line moves right by max(2 × border width, 2)
                // and up to the first baseline, e.g. border 1 gives 2, 83.6. Each later line
                // subtracts that same x again, so its x step is 0, and it moves down by one line
                // height.
                lastLineHeight = System.Math.Max(borderWidths[0] * 2, 2);
                TreeNodeSerializer.WriteNumbers(appearance.Graphics.ContentStream.InternalStream, new double[] { lastLineHeight - totalLineHeights, ty });
                TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, "Td ");
                // Line-ending characters left by the line breaker are trimmed before the caption
                // font encodes the text as the Tj operand.
                byte[] codeBytes = captionFont.EncodeStringOperand(outputLines[i].TrimEnd(new char[] { '\r', '\n' }));
                appearance.Graphics.ContentStream.InternalStream.Write(codeBytes, 0, codeBytes.Length);
                TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, "Tj ");
                totalLineHeights = lastLineHeight;
                ty = -(captionFont.Size * lineSpacing);
            }

            // Closes the text object and the state saved before BT; the content is then compressed
            // and closed.
            TreeNodeSerializer.WriteString(appearance.Graphics.ContentStream.InternalStream, " ET Q");

            appearance.Graphics.CompressAndClose();
        }

        /// <summary>
        /// Strokes a rectangle whose path is inset by half the border width, so the stroke's outer
        /// edge falls on the box edge; e.g. width 200 and border 2 put the vertical sides at x 1
        /// and x 199.
        /// </summary>
        private double[] DrawBorder(PdfAnnotationAppearance targetAppearance, bool reserved)
        {
            PdfColor borderColor = BorderColor;
            double borderWidth = BorderWidth;
            double topBorderWidth = 0;
            double rightBorderWidth = 0;
            double bottomBorderWidth = 0;
            double leftBorderWidth = 0;

            // Without a colour, or with width 0, nothing is drawn and all four insets are 0.
            if (borderColor != null && borderWidth > 0)
            {
                double width = targetAppearance.Width;
                double height = targetAppearance.Height;
                PaneAttribute.MoveTo(targetAppearance.Graphics.ContentStream.InternalStream, borderWidth / 2, borderWidth / 2);
                PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, width - borderWidth / 2, borderWidth / 2);
                PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, width - borderWidth / 2, height - borderWidth / 2);
                PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, borderWidth / 2, height - borderWidth / 2);
                PaneAttribute.ClosePath(targetAppearance.Graphics.ContentStream.InternalStream);
                PaneAttribute.SetStrokeColorSpace(targetAppearance.Graphics.ContentStream.InternalStream, borderColor.ColorSpace.Name);
                // The colour components are copied into doubleBuffer, and the returned count tells
                // SetStrokeColor how many to write.
                int strokeBytesCount = borderColor.CopyComponents(doubleBuffer, 0);
                PaneAttribute.SetStrokeColor(targetAppearance.Graphics.ContentStream.InternalStream, borderColor.ColorSpace, doubleBuffer, 0, strokeBytesCount);
                PaneAttribute.SetLineWidth(targetAppearance.Graphics.ContentStream.InternalStream, borderWidth);
                PaneAttribute.ListCommand(targetAppearance.Graphics.ContentStream.InternalStream);
                // All four sides use the single BS width.
                topBorderWidth = rightBorderWidth = bottomBorderWidth = leftBorderWidth = borderWidth;
            }

            return new[] { topBorderWidth, rightBorderWidth, bottomBorderWidth, leftBorderWidth };
        }

        /// <summary>
        /// Fills the whole appearance box, not just the area inside the border, with the given
        /// colour.
        /// </summary>
        private void DrawInterior(PdfAnnotationAppearance targetAppearance, PdfColor color)
        {
            double width = targetAppearance.Width;
            double height = targetAppearance.Height;
            PaneAttribute.MoveTo(targetAppearance.Graphics.ContentStream.InternalStream, 0, 0);
            PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, width, 0);
            PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, width, height);
            PaneAttribute.LineTo(targetAppearance.Graphics.ContentStream.InternalStream, 0, height);
            PaneAttribute.ClosePath(targetAppearance.Graphics.ContentStream.InternalStream);
            // The fill colour space is set before its components, which pass through doubleBuffer
            // as in DrawBorder, with the returned count given to SetFillColor.
            PaneAttribute.SetFillColorSpace(targetAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace.Name);
            int fillBytesCount = color.CopyComponents(doubleBuffer, 0);
            PaneAttribute.SetFillColor(targetAppearance.Graphics.ContentStream.InternalStream, color.ColorSpace, doubleBuffer, 0, fillBytesCount);
            PaneAttribute.DeployFunction(targetAppearance.Graphics.ContentStream.InternalStream);
        }
    }
}
