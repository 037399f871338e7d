/*
 * Models a PDF circle (ellipse) annotation whose state lives in the COS dictionary reached through
 * AddPackage, and regenerates its normal appearance whenever a drawing property changes. The color
 * getters decode the C and IC arrays by component count, and the color setters check the color
 * space before writing arrays back. Every setter here ends by calling BuildAppearance, some only
 * when the value differs. BuildAppearance reads Rectangle, Rotation, Opacity, BorderWidth and both
 * colors, writes an ellipse path into a Flate-compressed form XObject, and replaces the AP entry
 * with it.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    public class PdfCircleAnnotation : PdfMarkupAnnotation
    {
        /// <summary>
        /// Creates a stand-alone annotation with a 1x1 rectangle and an RGB border color of (1, 0,
        /// 0), then builds an appearance at once so a new annotation is never left without one.
        /// </summary>
        public PdfCircleAnnotation()
        {
            this.AddPackage[PdfNames.Subtype] = PdfNames.Circle;
            this.AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0.0, 0.0, 1.0, 1.0 });
            this.AddPackage[PdfNames.C] = new PdfCosArray(new double[] { 1.0, 0.0, 0.0 });
            this.annotationType = PdfAnnotationType.Circle;

            this.BuildAppearance();
        }

        /// <summary>
        /// Wraps an existing annotation dictionary and does not call BuildAppearance, so any
        /// appearance already stored in it stays as it is until a setter changes something.
        /// </summary>
        internal PdfCircleAnnotation(PdfCosDictionary optionsSet) : base(optionsSet)
        {
            this.annotationType = PdfAnnotationType.Circle;
        }

        public PdfColor InteriorColor
        {
            // Decodes IC by length: 1 gives gray, 3 gives RGB, 4 gives CMYK, and any other length
            // (including an empty array) or a missing IC entry gives null, meaning no fill.
            get
            {
                PdfColor interiorColor = null;

                PdfCosArray interiorColorArray = this.AddPackage[PdfNames.IC] as PdfCosArray;

                if (interiorColorArray != null)
                {
                    double[] colorArray = interiorColorArray.ListCommand();

                    switch (colorArray.Length)
                    {
                        case 1:
                            interiorColor = new PdfGrayColor(colorArray[0]);
                            break;
                        case 3:
                            // RGB components are scaled from 0..1 to bytes with +0.5 for rounding,
                            // e.g. 0.5 becomes 128.0 and then 128, and 1.0 becomes 255.5 and then
                            // 255.
                            interiorColor = new PdfRgbColor((byte) (255d * colorArray[0] + 0.5), (byte) (255d * colorArray[1] + 0.5), (byte) (255d * colorArray[2] + 0.5));
                            break;
                        case 4:
                            interiorColor = new PdfCmykColor(colorArray[0], colorArray[1], colorArray[2], colorArray[3]);
                            break;
                    }
                }

                return interiorColor;
            }

            set
            {
                // The appearance is rebuilt only when this comparison reports a change.
                if (this.InteriorColor != value)
                {
                    if (value != null)
                    {
                        // Only gray, RGB and CMYK are accepted because only component counts 1, 3
                        // and 4 can be decoded back by the getter.
                        if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                        {
                            throw new ArgumentOutOfRangeException("InteriorColor", "Color is not in gray, rgb or cmyk color space. Circle annotation supports only grayscale, RGB or CMYK color.");
                        }

                        double[] colorArray = value.SplitCommand;
                        this.AddPackage[PdfNames.IC] = new PdfCosArray(colorArray);
                    }
                    else
                    {
                        // A null color stores null under IC, so the appearance is rebuilt without
                        // a fill.
                        this.AddPackage[PdfNames.IC] = null;
                    }

                    this.BuildAppearance();
                }
            }
        }

        public PdfColor BorderColor
        {
            // Uses the same length-based decoding as InteriorColor, applied to the C entry.
            get
            {
                PdfColor borderColor = null;

                PdfCosArray borderColorArray = this.AddPackage[PdfNames.C] as PdfCosArray;

                if (borderColorArray != null)
                {
                    double[] colorArray = borderColorArray.ListCommand();

                    switch (colorArray.Length)
                    {
                        case 1:
                            borderColor = new PdfGrayColor(colorArray[0]);
                            break;
                        case 3:
                            borderColor = new PdfRgbColor((byte) (255d * colorArray[0] + 0.5), (byte) (255d * colorArray[1] + 0.5), (byte) (255d * colorArray[2] + 0.5));
                            break;
                        case 4:
                            borderColor = new PdfCmykColor(colorArray[0], colorArray[1], colorArray[2], colorArray[3]);
                            break;
                    }
                }

                return borderColor;
            }

            // Unlike InteriorColor, this setter has no change check and rebuilds the appearance on
            // every assignment, even when the same color is set again.
            set
            {

                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException("BorderColor", "Color is not in gray, rgb or cmyk color space. Circle annotation supports only grayscale, RGB or CMYK color.");
                    }

                    double[] colorArray = value.SplitCommand;
                    this.AddPackage[PdfNames.C] = new PdfCosArray(colorArray);
                }
                else
                {
                    this.AddPackage[PdfNames.C] = null;
                }

                this.BuildAppearance();
            }
        }

        public double BorderWidth
        {
            get
            {
                // Defaults to 1.0 when there is no BS dictionary, or when it has no W entry.
                double borderWidth = 1.0;

                PdfCosDictionary borderStyleDict = this.AddPackage[PdfNames.BS] as PdfCosDictionary;

                if (borderStyleDict != null)
                {
                    borderWidth = borderStyleDict.GetNumberOrDefault("/W", 1.0);
                }

                return borderWidth;
            }

            set
            {
                // Zero is allowed; BuildAppearance then neither strokes the ellipse nor writes a
                // line width.
                if (value < 0.0)
                {
                    throw new ArgumentOutOfRangeException("BorderWidth");
                }

                if (value != this.BorderWidth)
                {
                    PdfCosDictionary borderStyleDict = this.AddPackage[PdfNames.BS] as PdfCosDictionary;

                    // A BS dictionary is created on first use so the width has a place to live.
                    if (borderStyleDict == null)
                    {
                        borderStyleDict = new PdfCosDictionary();
                        this.AddPackage[PdfNames.BS] = borderStyleDict;
                        borderStyleDict[PdfNames.S] = PdfNames.S;
                    }

                    borderStyleDict[PdfNames.W] = new PdfCosNumber(value);
                    this.BuildAppearance();
                }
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
                // The rectangle must be stored before rebuilding, because BuildAppearance reads it back.
                base.Rectangle = value;
                this.BuildAppearance();
            }
        }

        internal override void BuildAppearance()
        {
            // Builds a form XObject whose BBox is the annotation size at origin; the resources
            // hold a ProcSet and, when needed, an opacity graphics state.
            PdfCosStream appearanceStream = new PdfCosStream();
            appearanceStream[PdfNames.Type] = PdfNames.XObject;
            appearanceStream[PdfNames.Subtype] = PdfNames.Form;
            appearanceStream[PdfNames.FormType] = new PdfCosNumber(1.0);

            PdfCosArray procSetArray = new PdfCosArray();
            procSetArray.Add(PdfNames.PDF);

            PdfCosDictionary resourcesDictionary = new PdfCosDictionary();
            resourcesDictionary[PdfNames.ProcSet] = procSetArray;

            string extGStateCommand = String.Empty;

            // A graphics state is added only for opacity in [0, 1); at 1.0 or outside that range
            // no gs operator is written and drawing stays fully opaque.
            if (this.Opacity < 1.0 && this.Opacity >= 0.0)
            {
                PdfCosDictionaryContainer aDictionary;
                aDictionary = new PdfCosDictionaryContainer();
                aDictionary[PdfNames.Type] = PdfNames.ExtGState;
                aDictionary[PdfNames.CA] = new PdfCosNumber(this.Opacity);
                aDictionary[PdfNames.ca] = new PdfCosNumber(this.Opacity);

                PdfCosDictionary extGStateDictionary = new PdfCosDictionary();
                extGStateDictionary["/Xfin0"] = aDictionary;
                resourcesDictionary[PdfNames.ExtGState] = extGStateDictionary;
                extGStateCommand = "/Xfin0 gs\r\n";
            }

            appearanceStream[PdfNames.Resources] = resourcesDictionary;

            PdfStandardRectangle closeConfig = this.Rectangle;
            double annotationWidth = closeConfig.Width;
            double annotationHeight = closeConfig.Height;

            int adjustedRotation = this.Rotation;

            // For quarter turns the width and height are swapped so the BBox matches the unrotated
            // content, e.g. a 200x100 rectangle with Rotation 90 gives a BBox of 0 0 100 200; the
            // Matrix built from it is stored beside it.
            if (adjustedRotation == 90 || adjustedRotation == -90 || adjustedRotation == 270 || adjustedRotation == -270)
            {
                annotationWidth = closeConfig.Height;
                annotationHeight = closeConfig.Width;
            }

            double[] bBox = new double[] {
                0.0,
                0.0,
                annotationWidth,
                annotationHeight
            };

            appearanceStream[PdfNames.BBox] = new PdfCosArray(bBox);

            double[] matrix = PaneAttribute.CreateRotationMatrix(bBox, adjustedRotation);

            appearanceStream[PdfNames.Matrix] = new PdfCosArray(matrix);

            appearanceStream.InternalStream = new PdfBlockStream();

            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, extGStateCommand);

            double borderWidth = this.BorderWidth;

            // The paint operator is picked by index: the border adds 2 and the fill adds 1, so
            // border only gives 2 (S), fill only 1 (f), both 3 (B), and neither 0, which leaves
            // the path unpainted.
            string[] colorOperators = new string[] {
                String.Empty,
                "f",
                "S",
                "B"
            };
            int operatorIndex = 0;

            // The border color is written with a true flag and the interior color with false; the
            // shared doubleBuffer receives the components, and CopyComponents returns how many
            // were copied.
            if (this.BorderColor != null && borderWidth > 0.0)
            {
                int newLength = this.BorderColor.CopyComponents(doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, newLength, true);
                operatorIndex = 2;
            }

            if (this.InteriorColor != null)
            {
                int newLength = this.InteriorColor.CopyComponents(doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(appearanceStream.InternalStream, doubleBuffer, 0, newLength, false);
                operatorIndex = operatorIndex + 1;
            }

            if (borderWidth > 0.0)
            {
                TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { borderWidth });
                TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "w\n");
            }

            // The control points of each quarter-ellipse Bezier segment sit at the radius times
            // this factor from the axis points.
            double circle = 0.55229997634887695;
            double halfWidth = annotationWidth / 2.0;
            double halfHeight = annotationHeight / 2.0;

            // The radii shrink by half the border width plus one unit, so the stroke stays inside
            // the box: with width 100 and border 2, widthR is 48, the path spans 2..98 and the
            // stroke's outer edge spans 1..99.
            double widthR = (annotationWidth - borderWidth) / 2.0  - 1.0;
            double heightR = (annotationHeight - borderWidth) / 2.0 - 1.0;

            // The path starts at the rightmost point (center x + widthR, center y).
            TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { halfWidth + widthR, halfHeight });
            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "m\n");

            // The four curves go counterclockwise through the top, left and bottom points and back
            // to the start; each writes two control points and an end point.
            TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { halfWidth + widthR, halfHeight + heightR * circle, halfWidth + widthR * circle, halfHeight + heightR, halfWidth, halfHeight + heightR });
            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "c\n");

            TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { halfWidth - widthR * circle, halfHeight + heightR, halfWidth - widthR, halfHeight + heightR * circle, halfWidth - widthR, halfHeight });
            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "c\n");

            TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { halfWidth - widthR, halfHeight - heightR * circle, halfWidth - widthR * circle, halfHeight - heightR, halfWidth, halfHeight - heightR });
            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "c\n");

            TreeNodeSerializer.WriteNumbers(appearanceStream.InternalStream, new double[] { halfWidth + widthR * circle, halfHeight - heightR, halfWidth + widthR, halfHeight - heightR * circle, halfWidth + widthR, halfHeight });
            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, "c\n");

            TreeNodeSerializer.WriteString(appearanceStream.InternalStream, colorOperators[operatorIndex] + "\r\n");

            // The content is Flate-compressed, and the Filter entry is set to match so readers
            // decode it.
            appearanceStream.InternalStream = ClientList.CompressFlate(appearanceStream.InternalStream);
            appearanceStream[PdfNames.Filter] = PdfNames.FlateDecode;

            // The whole AP entry is replaced, so only a normal (N) appearance remains and any
            // rollover or down appearances are dropped.
            PdfCosDictionary apDictionary = new PdfCosDictionary();
            apDictionary[PdfNames.N] = appearanceStream;
            this.AddPackage[PdfNames.AP] = apDictionary;
        }
    }
}
