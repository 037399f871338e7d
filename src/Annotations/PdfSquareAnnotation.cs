/*
 * Models a PDF square annotation and generates its normal appearance: a rectangle drawn inside the
 * annotation's bounds. The border color is kept in the C entry, the interior color in IC, and the
 * border width in the W entry of the BS dictionary. Each setter that changes one of these, and the
 * Rectangle setter, calls BuildAppearance. BuildAppearance reads them back and writes a new
 * Flate-compressed form XObject under AP/N, replacing the previous appearance.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents square annotation. Square annotations ( PDF 1.3 ) display rectangles on the page. When opened, 
    /// they display a pop-up window containing the text of the associated note.
    /// </summary>
    public class PdfSquareAnnotation : PdfMarkupAnnotation
    {
        #region public constructors


        #region public PdfSquareAnnotation()

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSquareAnnotation"/> class.
        /// </summary>
        public PdfSquareAnnotation()
            : base()
        {
            // Defaults are a 1 by 1 rectangle at the origin and a red border given as RGB (1, 0,
            // 0), with no interior color.
            this.cosDictionary[PdfNames.Subtype] = PdfNames.Square;
            this.cosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
            this.cosDictionary[PdfNames.C] = new PdfCosArray(new double[] { 1, 0, 0 });
            this.annotationType = PdfAnnotationType.Square;

            // Called after the defaults are in place, because the appearance is drawn from Rect
            // and C.
            BuildAppearance();
        }

        #endregion


        #region internal PdfSquareAnnotation(PdfCosDictionary annotationDictionary)

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSquareAnnotation"/> class.
        /// </summary>
        /// <param name="annotationDictionary">Associated annotation dictionary.</param>
        internal PdfSquareAnnotation(PdfCosDictionary annotationDictionary)
            : base(annotationDictionary)
        {
            // A loaded annotation keeps its stored appearance; nothing is rebuilt until a property
            // changes.
            this.annotationType = PdfAnnotationType.Square;
        }


        #endregion


        #endregion


        #region public properties


        #region public PdfColor InteriorColor

        /// <summary>
        /// Gets or set the color of square annotation icon.
        /// </summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor result = null;

                // The interior color is stored under IC, separate from the border color stored
                // under C.
                PdfCosArray array = this.cosDictionary[PdfNames.IC] as PdfCosArray;

                if (array != null)
                {
                    double[] arrayValues = array.ListCommand();

                    switch (arrayValues.Length)
                    {
                        case 1:
                            result = new PdfGrayColor(arrayValues[0]);
                            break;

                        case 3:
                            // Components are scaled from 0..1 to bytes with rounding, for example
                            // 1.0 gives 255.5, which truncates to 255.
                            result = new PdfRgbColor((byte)(255 * arrayValues[0] + 0.5), (byte)(255 * arrayValues[1] + 0.5), (byte)(255 * arrayValues[2] + 0.5));
                            break;

                        case 4:
                            result = new PdfCmykColor(arrayValues[0], arrayValues[1], arrayValues[2], arrayValues[3]);
                            break;
                    }
                }

                return result;
            }

            set
            {
                // Skipped when the new value is equal to the current one by the != comparison, so
                // no rebuild happens for such an assignment.
                if (this.InteriorColor != value)
                {
                    if (value != null)
                    {
                        if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
                        {
                            // unsupported color space.
                            throw new ArgumentOutOfRangeException("value", "Invalid argument 'value' - color can be only Gray, RGB or CMYK.");
                        }

                        double[] colorComponents = value.SplitCommand;
                        this.cosDictionary[PdfNames.IC] = new PdfCosArray(colorComponents);
                    }
                    else
                    {
                        // Clearing IC leaves the rectangle unfilled in the next generated
                        // appearance.
                        this.cosDictionary[PdfNames.IC] = null;
                    }

                    // Rebuilt only inside the change check, unlike BorderColor, which rebuilds on
                    // every set.
                    BuildAppearance();
                }
            }

        }

        #endregion


        #region public PdfColor BorderColor

        /// <summary>
        /// Gets or sets the color used to draw the borders of square annotation icon.
        /// </summary>
        public PdfColor BorderColor
        {
            get
            {
                PdfColor result = null;

                // The border color shares the C entry with the annotation color, which the public
                // constructor sets to red.
                PdfCosArray array = this.cosDictionary[PdfNames.C] as PdfCosArray;

                if (array != null)
                {
                    double[] arrayValues = array.ListCommand();

                    switch (arrayValues.Length)
                    {
                        case 1:
                            result = new PdfGrayColor(arrayValues[0]);
                            break;

                        case 3:
                            result = new PdfRgbColor((byte)(255 * arrayValues[0] + 0.5), (byte)(255 * arrayValues[1] + 0.5), (byte)(255 * arrayValues[2] + 0.5));
                            break;

                        case 4:
                            result = new PdfCmykColor(arrayValues[0], arrayValues[1], arrayValues[2], arrayValues[3]);
                            break;
                    }
                }

                return result;
            }
            set
            {
                // Null is accepted and clears C, which also stops BuildAppearance from stroking
                // the border.
                if (value != null)
                {
                    if ((value.ColorSpace.Type != PdfColorSpaceType.Gray) && (value.ColorSpace.Type != PdfColorSpaceType.Rgb) && (value.ColorSpace.Type != PdfColorSpaceType.Cmyk))
                    {
                        // unsupported color space.
                        throw new ArgumentOutOfRangeException("value", "Invalid argument 'value' - color can be only Gray, RGB or CMYK.");
                    }

                    double[] colorComponents = value.SplitCommand;
                    this.cosDictionary[PdfNames.C] = new PdfCosArray(colorComponents);
                }
                else
                {
                    this.cosDictionary[PdfNames.C] = null;
                }

                // Rebuilds after every assignment, including one that sets the same color again.
                BuildAppearance();
            }
        }

        #endregion


        #region public double BorderWidth


        /// <summary>
        /// Gets or sets the width of square annotation border.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // The width defaults to 1 when there is no BS dictionary, and also when BS exists
                // but has no W entry.
                double result = 1;

                PdfCosDictionary cosDictionary = this.cosDictionary[PdfNames.BS] as PdfCosDictionary;

                if (cosDictionary != null)
                {
                    result = cosDictionary.GetKeyValueAsNumber(PdfNames.W, 1);
                }

                return result;
            }

            set
            {
                // Zero is allowed; with width 0, BuildAppearance neither strokes nor writes a line
                // width.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                // An unchanged width does nothing, so no empty BS dictionary is created just to
                // hold the default of 1.
                if (value != this.BorderWidth)
                {
                    PdfCosDictionary borderStyleDictionary = this.cosDictionary[PdfNames.BS] as PdfCosDictionary;

                    // A BS dictionary is created on first use so the width has somewhere to live.
                    if (borderStyleDictionary == null)
                    {
                        borderStyleDictionary = new PdfCosDictionary();
                        this.cosDictionary[PdfNames.BS] = borderStyleDictionary;
                        // The style entry is given the same name that is used as its key.
                        borderStyleDictionary[PdfNames.S] = PdfNames.S;
                    }

                    borderStyleDictionary[PdfNames.W] = new PdfCosNumber(value);
                    // Rebuilt because both the stroke width and the rectangle inset depend on the
                    // border width.
                    BuildAppearance();
                }
            }

        }

        #endregion


        #region override internal PdfStandardRectangle CloseConfig


        /// <summary>
        /// Gets or sets standard rectangle square annotation.
        /// </summary>
        internal override PdfStandardRectangle Rectangle
        {
            get
            {
                return base.Rectangle;
            }

            set
            {
                // Setting the rectangle rebuilds the appearance, because the bounding box and
                // drawn rectangle are sized from it.
                base.Rectangle = value;
                BuildAppearance();
            }
        }

        #endregion


        #endregion


        #region internal methods 


        #region override internal void CopyQueue()

        /// <summary>
        /// Creates appearance for square annotation.
        /// </summary>
        internal override void BuildAppearance()
        {
            // Each call builds a completely new form XObject and then replaces AP, so no part of a
            // previous appearance is reused.
            PdfCosStream normalAppearanceStream = new PdfCosStream();

            normalAppearanceStream[PdfNames.Type] = PdfNames.XObject;
            normalAppearanceStream[PdfNames.Subtype] = PdfNames.Form;
            normalAppearanceStream[PdfNames.FormType] = new PdfCosNumber(1);

            // create resource category.
            PdfCosArray procSetArray = new PdfCosArray();
            // The resources list only the PDF procedure set, plus an ExtGState entry when
            // transparency is needed.
            procSetArray.Add(PdfNames.PDF);

            PdfCosDictionary resourcesDictionary = new PdfCosDictionary();
            resourcesDictionary[PdfNames.ProcSet] = procSetArray;

            string graphicsOperator = "";

            // Transparency resources are added only for opacities from 0 up to but not including
            // 1; a fully opaque annotation gets no ExtGState and no gs operator.
            if ((this.Opacity < 1) && (this.Opacity >= 0))
            {
                // create extgstate object.
                var extGStateDictionary = new PdfCosDictionaryContainer();
                extGStateDictionary[PdfNames.Type] = PdfNames.ExtGState;
                extGStateDictionary[PdfNames.CA] = new PdfCosNumber(this.Opacity);
                // CA and ca carry the same opacity, so the stroke and the fill are equally
                // transparent.
                extGStateDictionary[PdfNames.ca] = new PdfCosNumber(this.Opacity);

                PdfCosDictionary gsListDictionary = new PdfCosDictionary();
                gsListDictionary["/Gs0"] = extGStateDictionary;
                resourcesDictionary[PdfNames.ExtGState] = gsListDictionary;

                // The gs operator is written first in the content, so the transparency applies to
                // everything drawn after it.
                graphicsOperator = "/Gs0 gs\n";
            }

            normalAppearanceStream[PdfNames.Resources] = resourcesDictionary;

            // Drawing dimensions come from the current Rectangle, which is why the Rectangle
            // setter triggers this method.
            PdfStandardRectangle cfg = Rectangle;

            double normalAppearanceStreamAreaWidth = cfg.Width;
            double normalAppearanceStreamAreaHeight = cfg.Height;

            int rotation = this.Rotation;

            // For quarter-turn rotations the width and height are swapped, for example a 100 by 50
            // Rect at rotation 90 gives a 50 by 100 bounding box.
            if (rotation == 90 || rotation == -90 || rotation == 270 || rotation == -270)
            {
                normalAppearanceStreamAreaWidth = cfg.Height;
                normalAppearanceStreamAreaHeight = cfg.Width;
            }

            double[] bbox;
            // The bounding box starts at the origin, so all drawing coordinates below are relative
            // to the annotation.
            bbox = new double[] { 0, 0, normalAppearanceStreamAreaWidth, normalAppearanceStreamAreaHeight };
            normalAppearanceStream[PdfNames.BBox] = new PdfCosArray(bbox);

            // The form matrix is derived from the bounding box and rotation, so the rotated
            // drawing maps back onto the page rectangle.
            double[] matrix = PaneAttribute.CreateRotationMatrix(bbox, rotation);

            normalAppearanceStream[PdfNames.Matrix] = new PdfCosArray(matrix);

            // Content is written into a fresh block stream, which is later replaced by its
            // compressed form.
            normalAppearanceStream.InternalStream = new PdfBlockStream();
            TreeNodeSerializer.WriteString(normalAppearanceStream.InternalStream, graphicsOperator);

            // Read once into a local so the stroke width and the inset below use the same value.
            double borderWidth = this.BorderWidth;

            // The index selects the painting operator: 0 for nothing, 1 for fill (f), 2 for stroke
            // (S), 3 for fill and stroke (B).
            string[] fillStrokeOperator = new[] { "", "f", "S", "B" };
            int fillStrokeIndex = 0;

            // A border is stroked only when it has both a color and a positive width; either
            // missing leaves the index at 0.
            if (this.BorderColor != null)
            {
                if (borderWidth > 0)
                {
                    int strokeColorCount = this.BorderColor.CopyComponents(doubleBuffer, 0);
                    TreeNodeSerializer.WriteColor(normalAppearanceStream.InternalStream, doubleBuffer, 0, strokeColorCount, true);
                    fillStrokeIndex = 2;
                }
            }

            // Adding 1 for an interior color turns 0 into fill only (1) or turns 2 into fill plus
            // stroke (3).
            if (this.InteriorColor != null)
            {
                int fillColorCount = this.InteriorColor.CopyComponents(doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(normalAppearanceStream.InternalStream, doubleBuffer, 0, fillColorCount, false);
                fillStrokeIndex++;
            }

            // The line width is written only for a positive border; with width 0 the rectangle is
            // drawn using the current line width.
            if (borderWidth > 0)
            {
                TreeNodeSerializer.WriteNumbers(normalAppearanceStream.InternalStream, borderWidth);
                TreeNodeSerializer.WriteString(normalAppearanceStream.InternalStream, "w\n");
            }

            // The rectangle is inset by half the border width on every side, so the centred stroke
            // stays inside the box; for example, width 100 with border 2 gives x = 1 and w = 98.
            TreeNodeSerializer.WriteNumbers(normalAppearanceStream.InternalStream, 
                borderWidth / 2,
                borderWidth / 2,
                normalAppearanceStreamAreaWidth - borderWidth,
                normalAppearanceStreamAreaHeight - borderWidth);

            TreeNodeSerializer.WriteString(normalAppearanceStream.InternalStream, "re\n");
            // Writes the selected operator; with neither a border nor an interior color, the
            // operator string is empty and only the newline is written.
            TreeNodeSerializer.WriteString(normalAppearanceStream.InternalStream, fillStrokeOperator[fillStrokeIndex] + "\n");
            // compress normal appearance streams
            normalAppearanceStream.InternalStream = ClientList.CompressFlate(normalAppearanceStream.InternalStream);
            // The Filter entry tells readers to inflate the compressed content stream.
            normalAppearanceStream[PdfNames.Filter] = PdfNames.FlateDecode;

            PdfCosDictionary appearanceDictionaryStreams = new PdfCosDictionary();
            appearanceDictionaryStreams[PdfNames.N] = normalAppearanceStream;
            // A new AP dictionary containing only N replaces the existing one, so any other
            // appearance states that were stored are dropped.
            this.cosDictionary[PdfNames.AP] = appearanceDictionaryStreams;
        }

        #endregion 


        #endregion
    }
}
