/*
 * Keeps a redaction annotation's dictionary entries in step with its appearance streams. These
 * entries are the interior color (IC), border color (C), border style (BS) and overlay form (RO).
 * The setters for interior color, border color, border width and rectangle write their entry and
 * then call BuildAppearance. BuildAppearance writes a bordered normal appearance and calls
 * BuildOverlayAppearance once, so the rollover and down entries share one stream. The overlay form
 * is held in a field that the parsing constructor loads from RO. Both builders size their box from
 * Rectangle, swapping width and height for quarter-turn rotations, and Flate-compress the content
 * they emit.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Colors;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// Represents the redaction annotation in PDF document. See PDF specification 2014 for the details.
    /// </summary>
    public class PdfRedactionAnnotation : PdfMarkupAnnotation
    {
        /// <summary>
        /// Mirrors the RO entry. When set, BuildOverlayAppearance draws this form scaled to the box
        /// instead of a filled rectangle.
        /// </summary>
        PdfFormXObject overlayAppearance;
        /// <summary>
        /// Creates new redaction annotation.
        /// </summary>
        public PdfRedactionAnnotation()
        {
            //fill dictionary
            AddPackage[PdfNames.Subtype] = PdfNames.Redact;
            // A new annotation starts as a 1 by 1 rectangle with black border and interior, until
            // Rectangle and the color setters replace these entries.
            AddPackage[PdfNames.Rect] = new PdfCosArray(new double[4] { 0, 0, 1, 1 });
            AddPackage[PdfNames.C] = new PdfCosArray(new double[3] { 0, 0, 0 });
            AddPackage[PdfNames.IC] = new PdfCosArray(new double[3] { 0, 0, 0 });
            annotationType = PdfAnnotationType.Redaction;
            // Gives a freshly created annotation an AP dictionary right away, so it has
            // appearances before any property is changed.
            BuildAppearance();
        }

        /// <summary>
        /// The parsing constructor does not call BuildAppearance, so the parsed AP stays as it is
        /// until a setter rebuilds it. RO is only used if it is a stream.
        /// </summary>
        internal PdfRedactionAnnotation(PdfCosDictionary optionsSet)
            : base(optionsSet)
        {
            annotationType = PdfAnnotationType.Redaction;
            PdfCosStream ro = optionsSet[PdfNames.RO] as PdfCosStream;
            if (ro != null)
            {
                overlayAppearance = new PdfFormXObject(ro);
            }
        }

        /// <summary>
        /// Gets and sets the color of the interior content after redaction is applied to the page.
        /// </summary>
        public PdfRgbColor OverlayInteriorColor
        {
            get
            {//IC array
                PdfRgbColor color = null;
                PdfCosArray icArray = AddPackage[PdfNames.IC] as PdfCosArray;
                if (icArray != null)
                {
                    // Each component in the 0 to 1 range is scaled to a byte, with 0.5 added
                    // before truncation to round to nearest. For example, 0.5 gives 128.0, which
                    // becomes 128.
                    double[] comp = icArray.ListCommand();
                    switch (comp.Length)
                    {
                        // A single component is treated as gray and copied into all three RGB
                        // channels. Array lengths not listed below return null.
                        case 1:
                            color = new PdfRgbColor((byte)(255 * comp[0] + 0.5), (byte)(255 * comp[0] + 0.5), (byte)(255 * comp[0] + 0.5));
                            break;
                        case 3:
                            color = new PdfRgbColor((byte)(255 * comp[0] + 0.5), (byte)(255 * comp[1] + 0.5), (byte)(255 * comp[2] + 0.5));
                            break;
                        case 4:
                            color = new PdfRgbColor((byte)(255 * comp[0] + 0.5), (byte)(255 * comp[1] + 0.5), (byte)(255 * comp[2] + 0.5));
                            break;
                        default:
                            break;
                    }
                }

                return color;
            }
            set
            {
                // Returns early when the new color compares equal to the current one, so an
                // unchanged value does not cause a rebuild.
                if (OverlayInteriorColor != value)
                {
                    if (value != null)
                    {
                        // The component array from the color becomes the new IC array. A null
                        // value assigns null to IC, so the overlay is drawn with no fill color.
                        double[] comp = value.SplitCommand;
                        AddPackage[PdfNames.IC] = new PdfCosArray(comp);
                    }
                    else
                    {
                        AddPackage[PdfNames.IC] = null;
                    }

                    // Rebuilds because the interior color is painted by BuildOverlayAppearance,
                    // which BuildAppearance calls.
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets and sets border color. Only gray, RGB and CMYK colors are allowed.
        /// </summary>
        public PdfColor BorderColor
        {
            get
            { //c array
                PdfColor color = null;
                PdfCosArray cArray = AddPackage[PdfNames.C] as PdfCosArray;
                if (cArray != null)
                {
                    double[] comp = cArray.ListCommand();
                    // The component count picks the color type: 1 gives gray, 3 gives RGB rounded
                    // to bytes, 4 gives CMYK. Any other count gives null.
                    switch (comp.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(comp[0]);
                            break;
                        case 3:
                            color = new PdfRgbColor((byte)(255 * comp[0] + 0.5), (byte)(255 * comp[1] + 0.5), (byte)(255 * comp[2] + 0.5));
                            break;
                        case 4:
                            color = new PdfCmykColor(comp[0], comp[1], comp[2], comp[3]);
                            break;
                        default:
                            break;
                    }
                }

                return color;
            }
            set
            {
                //check if gray, rgb or cmyk
                if (value != null)
                {
                    // Only these three color spaces are accepted, which keeps the stored C array
                    // at 1, 3 or 4 components, the counts the getter maps back to a color.
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException(PdfResources.GetString("CannotSetArgumentMethod"), PdfResources.GetString("CmykRgbGrayAllowed"));
                    }

                    double[] comp = value.SplitCommand;
                    AddPackage[PdfNames.C] = new PdfCosArray(comp);
                }
                else
                {
                    AddPackage[PdfNames.C] = null;
                }

                // Unlike the other setters there is no equality check, so every assignment
                // rebuilds the appearances.
                BuildAppearance();
            }
        }

        /// <summary>
        /// Gets and sets the border width.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // The width is 1 when there is no BS dictionary or it has no W entry.
                double width = 1;
                PdfCosDictionary bs = AddPackage[PdfNames.BS] as PdfCosDictionary;
                if (bs != null)
                {
                    width = bs.GetKeyValueAsNumber(PdfNames.W, 1);
                }
                return width;
            }
            set
            {
                // Zero is allowed. With a zero width BuildAppearance writes neither the stroke
                // color nor the w operator.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(PdfResources.GetString("BorderWidthCannotBeNegative"));
                }
                if (value != BorderWidth)
                {
                    PdfCosDictionary bs = AddPackage[PdfNames.BS] as PdfCosDictionary;
                    // Creates a BS dictionary only when one is missing. An existing BS keeps its
                    // other entries and only W is overwritten.
                    if (bs == null)
                    {
                        bs = new PdfCosDictionary();
                        AddPackage[PdfNames.BS] = bs;
                        bs[PdfNames.S] = PdfNames.S;
                    }

                    bs[PdfNames.W] = new PdfCosNumber(value);
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// Gets and sets the overlay appearance of the redaction annotation. Optional.
        /// </summary>
        public PdfFormXObject OverlayAppearance
        {
            get
            {
                return overlayAppearance;
            }
            // Only RO is updated here; the R and D appearances that draw the overlay are rebuilt
            // only on the next BuildAppearance.
            set
            {
                overlayAppearance = value;
                if (overlayAppearance != null)
                {
                    // Stores the form's stream under RO, where the parsing constructor looks for
                    // it when the document is read again.
                    AddPackage[PdfNames.RO] = overlayAppearance.ContentStreamContainer;
                }
                else
                {
                    AddPackage[PdfNames.RO] = null;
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
                // A new size changes the BBox and the rectangle path, so both appearance streams
                // are rebuilt.
                base.Rectangle = value;
                BuildAppearance();
            }
        }

        /// <summary>
        /// Builds the normal appearance (border only) and shares one stream built by BuildOverlayAppearance
        /// for both the rollover and down appearances.
        /// </summary>
        internal override void BuildAppearance()
        {
            PdfCosStream normalAp = new PdfCosStream();
            normalAp[PdfNames.Type] = PdfNames.XObject;
            normalAp[PdfNames.Subtype] = PdfNames.Form;

            normalAp[PdfNames.FormType] = new PdfCosNumber(1);

            PdfCosArray procSet = new PdfCosArray();
            procSet.Add(PdfNames.PDF);
            PdfCosDictionary resourceDictionary = new PdfCosDictionary();
            resourceDictionary[PdfNames.ProcSet] = procSet;
            //opacity
            string command = "";
            // A transparency state is added only for opacity in the range 0 to 1, excluding 1. It
            // is written as the first operator, so it applies to the border drawn after it.
            if (Opacity < 1 && Opacity >= 0)
            {
                PdfCosDictionaryContainer gsa = new PdfCosDictionaryContainer();
                gsa[PdfNames.Type] = PdfNames.ExtGState;
                gsa[PdfNames.CA] = new PdfCosNumber(Opacity);
                gsa[PdfNames.ca] = new PdfCosNumber(Opacity);
                PdfCosDictionary resourceExtGSDictionary = new PdfCosDictionary();
                resourceExtGSDictionary["/gsa"] = gsa;

                resourceDictionary[PdfNames.ExtGState] = resourceExtGSDictionary;
                command = "/gsa gs\n";
            }

            normalAp[PdfNames.Resources] = resourceDictionary;

            PdfStandardRectangle rect = Rectangle;
            double width = rect.Width;
            double height = rect.Height;
            int rotation = Rotation;
            // For quarter turns the box is kept in unrotated form space, and CreateRotationMatrix
            // turns it back. For example, a 100 by 40 rectangle at 90 degrees gives the BBox 0 0
            // 40 100.
            if ((rotation == 90) || (rotation == -90) || (rotation == 270) || (rotation == -270))
            {
                width = rect.Height;
                height = rect.Width;
            }

            double[] boundingBox = new double[4] { 0, 0, width, height };
            normalAp[PdfNames.BBox] = new PdfCosArray(boundingBox);
            double[] matrix = PaneAttribute.CreateRotationMatrix(boundingBox, rotation);
            normalAp[PdfNames.Matrix] = new PdfCosArray(matrix);

            normalAp.InternalStream = new PdfBlockStream();

            TreeNodeSerializer.WriteString(normalAp.InternalStream, command);

            //line appearence
            double width2 = BorderWidth;
            // The index selects the painting operator: 0 paints nothing, 1 fills, 2 strokes, 3
            // fills and strokes. This method only ever uses 0 or 2.
            string[] drawOperator = { "", "f", "S", "B" };//if BorderWidth = 0 and no border and interior

            int o = 0;
            if ((BorderColor != null) && (width2 > 0))
            {//border
                // CopyComponents fills the shared doubleBuffer and returns how many values it
                // wrote. Passing true here, and false in BuildOverlayAppearance, separates the
                // border color from the interior fill.
                int bytes = BorderColor.CopyComponents(doubleBuffer, 0);

                TreeNodeSerializer.WriteColor(normalAp.InternalStream, doubleBuffer, 0, bytes, true);
                // The border is stroked only when there is both a color and a positive width.
                // Otherwise o stays 0.
                o = 2;
            }

            if (width2 > 0)
            {//border width
                TreeNodeSerializer.WriteNumbers(normalAp.InternalStream, new double[] { width2 });
                TreeNodeSerializer.WriteString(normalAp.InternalStream, "w\n");
            }

            //draw rectangle path
            TreeNodeSerializer.WriteNumbers(normalAp.InternalStream, new double[] { width2 / 2, width2 / 2, width - width2, height - width2 });

            // The rectangle is inset by half the line width so the stroke stays inside the BBox.
            // For example, a width of 2 on a 100 by 40 box gives re 1 1 98 38.
            TreeNodeSerializer.WriteString(normalAp.InternalStream, "re\n");
            TreeNodeSerializer.WriteString(normalAp.InternalStream, drawOperator[o] + "\n");
            // Compression runs only after all content is written, and the Filter entry is set to
            // match the compressed data.
            normalAp.InternalStream = ClientList.CompressFlate(normalAp.InternalStream);
            normalAp[PdfNames.Filter] = PdfNames.FlateDecode;
            PdfCosDictionary rect2 = new PdfCosDictionary();
            rect2[PdfNames.N] = normalAp;
            // One overlay stream object serves as both the rollover and down appearance. The whole
            // AP dictionary is replaced on every rebuild.
            PdfCosStream draw = BuildOverlayAppearance();
            rect2[PdfNames.R] = draw;
            rect2[PdfNames.D] = draw;

            AddPackage[PdfNames.AP] = rect2;
        }

        /// <summary>
        /// Builds the overlay stream with the same BBox and rotation matrix as the normal
        /// appearance, but without the opacity state.
        /// </summary>
        internal PdfCosStream BuildOverlayAppearance()
        {
            PdfCosStream normalAp = new PdfCosStream();
            normalAp[PdfNames.Type] = PdfNames.XObject;
            normalAp[PdfNames.Subtype] = PdfNames.Form;

            normalAp[PdfNames.FormType] = new PdfCosNumber(1);

            PdfCosArray procSet = new PdfCosArray();
            procSet.Add(PdfNames.PDF);
            PdfCosDictionary resourceDictionary = new PdfCosDictionary();
            resourceDictionary[PdfNames.ProcSet] = procSet;
            normalAp[PdfNames.Resources] = resourceDictionary;

            PdfStandardRectangle rect = Rectangle;
            double width = rect.Width;
            double height = rect.Height;
            int rotation = Rotation;
            if ((rotation == 90) || (rotation == -90) || (rotation == 270) || (rotation == -270))
            {
                width = rect.Height;
                height = rect.Width;
            }

            double[] boundingBox = new double[4] { 0, 0, width, height };
            normalAp[PdfNames.BBox] = new PdfCosArray(boundingBox);
            double[] matrix = PaneAttribute.CreateRotationMatrix(boundingBox, rotation);
            normalAp[PdfNames.Matrix] = new PdfCosArray(matrix);


            normalAp.InternalStream = new PdfBlockStream();

            // The overlay form is registered as /Fm1 and scaled by cm so that its width and height
            // fill the box. For example, a 40 by 100 box and a 20 by 50 form give 2 0 0 2 0 0.
            if (overlayAppearance != null)
            {//draw line appearence from overlay appearance
                PdfCosDictionary form1 = new PdfCosDictionary();
                resourceDictionary[PdfNames.XObject] = form1;
                form1["/Fm1"] = overlayAppearance.ContentStreamContainer;

                double[] matrix1 = new double[6] { width / overlayAppearance.Width, 0, 0, height / overlayAppearance.Height, 0, 0 };

                TreeNodeSerializer.WriteNumbers(normalAp.InternalStream, matrix1);
                TreeNodeSerializer.WriteString(normalAp.InternalStream, "cm\n/Fm1 Do\n");
            }
            else
            {
                //line appearence
                double width2 = 0;
                string[] drawOperator = { "", "f", "S", "B" };//if BorderWidth = 0 and no border and interior

                int o2 = 0;
                // With an interior color the rectangle is filled with f. Without one o2 stays 0
                // and no fill color is written.
                if (OverlayInteriorColor != null)
                {//interior (c operator)
                    int bytes = OverlayInteriorColor.CopyComponents(doubleBuffer, 0);

                    TreeNodeSerializer.WriteColor(normalAp.InternalStream, doubleBuffer, 0, bytes, false);
                    o2++;
                }

                //draw rectangle path
                TreeNodeSerializer.WriteNumbers(normalAp.InternalStream, new double[] { width2 / 2, width2 / 2, width - width2, height - width2 });

                TreeNodeSerializer.WriteString(normalAp.InternalStream, "re\n");
                TreeNodeSerializer.WriteString(normalAp.InternalStream, drawOperator[o2] + "\n");
            }
            normalAp.InternalStream = ClientList.CompressFlate(normalAp.InternalStream);
            normalAp[PdfNames.Filter] = PdfNames.FlateDecode;
            return normalAp;
        }

    }
}
