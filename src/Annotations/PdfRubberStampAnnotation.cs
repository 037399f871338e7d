/*
 * Keeps a rubber stamp annotation's dictionary and draws its normal appearance: a rounded border
 * in the annotation color, with the upper-cased stamp name in Helvetica Bold stretched across the
 * box. The text is first drawn into a separate form sized to the text. The outer appearance stream
 * then places that form as the resource named /FormXObject. The Color and Rectangle setters,
 * StampName set to a standard name, and Opacity with a standard name all call BuildAppearance.
 * BuildAppearance replaces the whole AP entry each time.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents PDF Rubber Stamp annotation (PDF 1.3).
    /// </summary>
    public class PdfRubberStampAnnotation : PdfMarkupAnnotation
    {
        /// <summary>
        /// Writes defaults straight into the dictionary: Draft name, a 1 by 1 rectangle and color
        /// [1 0 0], which the Color getter reads as RGB red. These assignments bypass the property
        /// setters, so no BuildAppearance call happens here.
        /// </summary>
        public PdfRubberStampAnnotation()
        {
            this.CosDictionary[PdfNames.Subtype] = PdfNames.Stamp;
            this.CosDictionary[PdfNames.Name] = PdfNames.Draft;
            this.CosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0.0, 0.0, 1.0, 1.0 });
            this.CosDictionary[PdfNames.C] = new PdfCosArray(new double[] { 1.0, 0.0, 0.0 });
            annotationType = PdfAnnotationType.RubberStamp;
        }

        /// <summary>
        /// Entries come from the loaded dictionary through the base constructor, and no appearance
        /// is rebuilt on load.
        /// </summary>
        internal PdfRubberStampAnnotation(PdfCosDictionary optionsSet) : base(optionsSet)
        {
            annotationType = PdfAnnotationType.RubberStamp;
        }

        internal override void BuildAppearance()
        {
            #region Compose Appearance stream
            // Only null falls back to MARKED, and the text is upper-cased, so Draft is drawn as
            // DRAFT.
            string stampName = (this.StampName ?? "MARKED").ToUpper();
            PdfStandardFont font = new PdfStandardFont(PdfStandardFontFace.HelveticaBold, 10.0);
            // The inner form is exactly as wide as the text and as tall as the 10-point font size,
            // so a text width W gives a W by 10 form.
            PdfFormXObject formXObject = new PdfFormXObject(font.GetTextWidth(stampName), font.Size);

            PdfStringAppearanceOptions pdfAppearanceOptions = new PdfStringAppearanceOptions();
            pdfAppearanceOptions.Font = font;
            pdfAppearanceOptions.Brush = new PdfBrush(this.Color);

            PdfStringLayoutOptions pdfLayoutOptions = new PdfStringLayoutOptions();
            // Centering the anchor at the form's middle with center and middle alignment places
            // the text so it fills the form.
            pdfLayoutOptions.X = formXObject.Width / 2;
            pdfLayoutOptions.Y = formXObject.Height / 2;
            pdfLayoutOptions.HorizontalAlign = PdfStringHorizontalAlign.Center;
            pdfLayoutOptions.VerticalAlign = PdfStringVerticalAlign.Middle;
            formXObject.Graphics.DrawString(stampName, pdfAppearanceOptions, pdfLayoutOptions);
            formXObject.Graphics.CompressAndClose();

            PdfCosStream appearanceStreamContainer = new PdfCosStream();
            appearanceStreamContainer[PdfNames.Type] = PdfNames.XObject;
            appearanceStreamContainer[PdfNames.Subtype] = PdfNames.Form;
            appearanceStreamContainer[PdfNames.FormType] = new PdfCosNumber(1.0);

            PdfCosDictionary xobjectDictionary = new PdfCosDictionary();
            // The resource name /FormXObject must match the name passed to DrawXObject below, or
            // the stamp text is not found when painting.
            xobjectDictionary["/FormXObject"] = formXObject.ContentStreamContainer;
            PdfCosArray procsetArray = new PdfCosArray();
            procsetArray.Add(PdfNames.PDF);
            PdfCosDictionary resourcesDictionary = new PdfCosDictionary();
            resourcesDictionary[PdfNames.ProcSet] = procsetArray;
            resourcesDictionary[PdfNames.XObject] = xobjectDictionary;

            string transparencyResources = "";
            // An opacity in the range 0 up to, but not including, 1 adds an ExtGState /GS0 that
            // sets both stroke (CA) and fill (ca) alpha. Opacity 1 or out-of-range values write no
            // state and leave the string empty.
            if (this.Opacity < 1.0 && this.Opacity >= 0)
            {
                PdfCosDictionaryContainer qsStateDictionary = new PdfCosDictionaryContainer();
                qsStateDictionary[PdfNames.Type] = PdfNames.ExtGState;
                qsStateDictionary[PdfNames.CA] = new PdfCosNumber(this.Opacity);
                qsStateDictionary[PdfNames.ca] = new PdfCosNumber(this.Opacity);
                PdfCosDictionary extendedGraphicsStateResourceDictionary = new PdfCosDictionary();
                extendedGraphicsStateResourceDictionary["/GS0"] = qsStateDictionary;
                resourcesDictionary[PdfNames.ExtGState] = extendedGraphicsStateResourceDictionary;
                transparencyResources = "/GS0 gs\n";
            }

            appearanceStreamContainer[PdfNames.Resources] = resourcesDictionary;
            appearanceStreamContainer.InternalStream = new PdfBlockStream();
            // The gs line is written before any drawing, so the alpha applies to everything that
            // follows in the stream.
            TreeNodeSerializer.WriteString(appearanceStreamContainer.InternalStream, transparencyResources);

            double[] bBox = this.Rectangle.ToArray();
            // The box is the rectangle's width and height at the origin, and Abs handles reversed
            // corners: Rect [100 200 40 230] gives [0 0 60 30].
            double[] BBox = new double[] { 0, 0, Math.Abs(bBox[2] - bBox[0]), Math.Abs(bBox[3] - bBox[1]) };

            // Quarter turns swap width and height so the box matches rotated content, e.g. [0 0 60
            // 30] becomes [0 0 30 60] at 90. A rotation of 180 keeps the box as it is.
            if (this.Rotation == 90 || this.Rotation == -90 || this.Rotation == 270 || this.Rotation == -270)
            {
                double temp = BBox[2];
                BBox[2] = BBox[3]; BBox[3] = temp;

            }

            appearanceStreamContainer[PdfNames.BBox] = new PdfCosArray(BBox);

            double[] matrix = PaneAttribute.CreateRotationMatrix(BBox, this.Rotation);
            appearanceStreamContainer[PdfNames.Matrix] = new PdfCosArray(matrix);

            // With no color, the stream holds only the optional gs line, and it gets no
            // compression and no Filter entry.
            if (this.Color != null)
            {
                int bufferLength;

                // Copies the color components into doubleBuffer; the returned count, 1, 3 or 4,
                // limits how many are written.
                bufferLength = this.Color.CopyComponents(doubleBuffer, 0);

                TreeNodeSerializer.WriteColor(appearanceStreamContainer.InternalStream, doubleBuffer, 0, bufferLength, false);

                // The color operator is written twice, once for each flag value, before the line
                // width and the border stroke.
                TreeNodeSerializer.WriteColor(appearanceStreamContainer.InternalStream, doubleBuffer, 0, bufferLength, true);

                TreeNodeSerializer.WriteNumbers(appearanceStreamContainer.InternalStream, 1.0);
                TreeNodeSerializer.WriteString(appearanceStreamContainer.InternalStream, "w\n");

                // The border is inset by 1 on each side with 5-unit corner rounding, so a 60 by 30
                // box gets a 58 by 28 outline starting at (1, 1).
                PaneAttribute.WriteRoundRectangle(appearanceStreamContainer.InternalStream, 1.0, 1.0, BBox[2] - 2, BBox[3] - 2, 5.0, 5.0, 0.0);

                TreeNodeSerializer.WriteString(appearanceStreamContainer.InternalStream, "S\n");

                // The matrix [1 0 0 -1 0 10] maps y to 10 - y, flipping the vertical axis and
                // shifting it up by 10; for example, (0, 0) lands at (0, 10).
                TreeNodeSerializer.WriteNumbers(appearanceStreamContainer.InternalStream, 1.0, 0, 0, -1.0, 0, 10);
                TreeNodeSerializer.WriteString(appearanceStreamContainer.InternalStream, "cm\n");

                // Places the text form at x = 4, with horizontal scale (width - 8) / form width
                // and vertical scale height / form height. A 60 by 30 box with a 40 by 10 form
                // gives scales 1.3 and 3.
                PaneAttribute.DrawXObject(appearanceStreamContainer.InternalStream, "/FormXObject", 4, 0, formXObject.Width, formXObject.Height, 0.0, (BBox[2] - 8) / formXObject.Width, (BBox[3]) / formXObject.Height, 1, 1);

                // Compression happens only after all content is written, and the Filter entry is
                // set to match the compressed data.
                appearanceStreamContainer.InternalStream = ClientList.CompressFlate(appearanceStreamContainer.InternalStream);
                appearanceStreamContainer[PdfNames.Filter] = PdfNames.FlateDecode;
            }

            PdfCosDictionary appearanceDictionary = new PdfCosDictionary();
            appearanceDictionary[PdfNames.N] = appearanceStreamContainer;
            // The AP dictionary is rebuilt from scratch with only the normal (N) appearance, so
            // any other appearance states are dropped.
            this.CosDictionary[PdfNames.AP] = appearanceDictionary;
            #endregion
        }

        /// <summary>
        /// Gets or sets the stamp name.
        /// </summary>
        public string StampName
        {
            get
            {
                // Read from Name with a default of "/", so a missing entry gives an empty name once
                // the leading slash is removed.
                string path = this.CosDictionary.GetStringOrDefault("/Name", "/").Substring(1);
                return DirectoryDictionary.UnescapeName(path);
            }
            set
            {
                // An empty string is rejected the same way as null, with ArgumentNullException.
                if (value == null || value == "")
                    throw new ArgumentNullException("value");

                // Assigning the current name does nothing, which avoids a needless rebuild.
                if (value != this.StampName)
                {
                    // Only standard names trigger a rebuild. A custom name is escaped and stored,
                    // but the previous appearance stays in place.
                    if (PdfRubberStampAnnotationName.IsStandardName(value) == true)
                    {
                        this.CosDictionary[PdfNames.Name] = PdfNames.GetMatchingName("/" + value);
                        this.BuildAppearance();
                    }
                    else
                    {
                        this.CosDictionary[PdfNames.Name] = PdfNames.GetMatchingName("/" + DirectoryDictionary.EscapeName(value));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the constant opacity value to be used in painting operations
        /// on the annotation.
        /// </summary>
        public override double Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                // An unchanged value does nothing. A new opacity is stored, but the appearance is
                // redrawn only for standard stamp names.
                if (this.Opacity != value)
                {
                    base.Opacity = value;
                    if (PdfRubberStampAnnotationName.IsStandardName(this.StampName) == true)
                    {
                        this.BuildAppearance();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotation's background color, or null for no color.
        /// Annotation's color defined as color of a graphic object.
        /// </summary>
        public PdfColor Color
        {
            get
            {
                PdfColor color = null;
                PdfCosArray pdfColorArray = this.CosDictionary[PdfNames.C] as PdfCosArray;
                if (pdfColorArray != null)
                {
                    double[] components = pdfColorArray.ListCommand();
                    // One component gives gray, three give RGB and four give CMYK; any other
                    // length returns null.
                    switch (components.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(components[0]);
                            break;
                        case 3:
                            // RGB components are rounded to bytes: 0.5 becomes 255 * 0.5 + 0.5 =
                            // 128.
                            color = new PdfRgbColor((byte)(255.0 * components[0] + 0.5), (byte)(255.0 * components[1] + 0.5), (byte)(255.0 * components[2] + 0.5));
                            break;
                        case 4:
                            color = new PdfCmykColor(components[0], components[1], components[2], components[3]);
                            break;
                    }
                }

                return color;
            }
            set
            {
                PdfColorSpaceType colorSpaceType;
                double[] components;

                if (value != null)
                {
                    colorSpaceType = value.ColorSpace.Type;

                    // Only gray, RGB or CMYK colors are accepted, because the getter can map only
                    // those component counts back.
                    if (colorSpaceType != PdfColorSpaceType.Gray && colorSpaceType != PdfColorSpaceType.Rgb && colorSpaceType != PdfColorSpaceType.Cmyk)
                        throw new ArgumentOutOfRangeException("value", "Annotation's background color can be specified only in a gray, rgb or cmyk color spaces.");

                    components = value.SplitCommand;
                    this.CosDictionary[PdfNames.C] = new PdfCosArray(components);
                }
                else
                {
                    // Clearing C means the next BuildAppearance sees a null Color and draws no
                    // border or text.
                    this.CosDictionary[PdfNames.C] = null;
                }

                // Unlike Opacity, a color change always rebuilds, even when the stamp name is
                // custom.
                this.BuildAppearance();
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
                // Rebuilding after the base assignment makes the box, border and text scaling
                // follow the new rectangle size.
                base.Rectangle = value;
                this.BuildAppearance();
            }
        }

    }    
}
