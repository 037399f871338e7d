/*
 * Models a PDF line annotation on top of its COS dictionary. The endpoints live in the L array,
 * the colours in C and IC, the width in the W entry of the BS dictionary, and the start and end
 * symbols in the two-name LE array. Setters edit these entries. The point and width setters also
 * recompute Rect as the line's bounding box padded by five line widths, and a setter that changes
 * something then calls BuildAppearance. BuildAppearance reads all these entries back and rebuilds
 * the normal appearance form from scratch. MakeStartSymbol and MakeEndSymbol draw the end symbols
 * and shorten the main line so it meets them.
 */
using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    /// <summary>
    /// <para>Represents line annotation.</para>
    /// </summary>
    public class PdfLineAnnotation : PdfMarkupAnnotation
    {
        /// <summary>
        /// <para>Initializes new instance of PdfLineAnnotation class.</para>
        /// </summary>
        public PdfLineAnnotation()
            : base()
        {
            // The subtype is set before BuildAppearance so the appearance is built for a complete line
            // annotation.
            cosDictionary[PdfNames.Subtype] = PdfNames.Line;
            // The default line colour is a three-component array, which LineColor reads back as
            // RGB red (1,0,0 → bytes 255,0,0). Rect starts as a one-unit square and is replaced
            // once a point or width setter runs.
            cosDictionary[PdfNames.C] = new PdfCosArray(new double[] {1, 0, 0});
            cosDictionary[PdfNames.Rect] = new PdfCosArray(new double[] {0, 0, 1, 1});
            // The default L array is 4 numbers, matching the length check that StartPoint,
            // EndPoint, LineWidth and BuildAppearance require before they read coordinates.
            cosDictionary[PdfNames.L] = new PdfCosArray(new double[] {0, 0, 1, 1});
            annotationType = PdfAnnotationType.Line;
            // Runs last so the appearance reflects the defaults just written: a red stroke of
            // width 1 (there is no BS yet, so LineWidth falls back to 1.0), no fill, no end
            // symbols, from (0,0) to (1,1).
            BuildAppearance();
        }

        /// <summary>
        /// Wraps an existing annotation dictionary as read. Unlike the public constructor, it
        /// writes no defaults and does not rebuild the appearance, so any existing AP entry is kept
        /// until a setter runs.
        /// </summary>
        internal PdfLineAnnotation(PdfCosDictionary annotationDictionary)
            : base(annotationDictionary)
        {
            annotationType = PdfAnnotationType.Line;
        }

        /// <summary>
        /// <para>Gets or sets interior color of line annotation.</para>
        /// </summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor color = null;
                double[] colorCommands = null;
                // IC is optional, and the getter returns null when it is absent or not an array.
                // The array length picks the colour model: 1 is gray, 3 is RGB and 4 is CMYK, and
                // any other length also yields null.
                PdfCosArray array = cosDictionary[PdfNames.IC] as PdfCosArray;
                if (array != null)
                {
                    colorCommands = array.ListCommand();
                    switch (colorCommands.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(colorCommands[0]);
                            break;

                        case 3:
                            // RGB components are stored as 0..1 numbers and rounded to bytes, e.g.
                            // 0.5 → 255×0.5+0.5 = 128.0 → 128.
                            color = new PdfRgbColor((byte) (255*colorCommands[0] + 0.5),
                                                    (byte) (255*colorCommands[1] + 0.5),
                                                    (byte) (255*colorCommands[2] + 0.5));
                            break;

                        case 4:
                            color = new PdfCmykColor(colorCommands[0], colorCommands[1], colorCommands[2],
                                                     colorCommands[3]);
                            break;
                    }
                }
                return color;
            }
            set
            {
                // Compares against the colour read back from IC, so when value == that colour (for
                // example null while IC is already absent) the write and the appearance rebuild
                // are skipped.
                if (InteriorColor == value)
                    return;

                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray &&
                        value.ColorSpace.Type != PdfColorSpaceType.Rgb &&
                        value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException("value", "Only gray, RGB and CMYK color spaces are supported");
                    }

                    // The number of components stored here decides which colour model the getter
                    // reconstructs.
                    double[] colorCommands = value.SplitCommand;
                    cosDictionary[PdfNames.IC] = new PdfCosArray(colorCommands);
                }
                else
                {
                    // Null clears the interior fill. BuildAppearance then emits no fill colour.
                    cosDictionary[PdfNames.IC] = null;
                }

                // The fill colour is written into the appearance stream, so changing it requires a
                // rebuild.
                BuildAppearance();
            }
        }

        /// <summary>
        /// <para>Gets or sets line color of line annotation.</para>
        /// </summary>
        public PdfColor LineColor
        {
            get
            {
                PdfColor color = null;
                double[] colorCommands = null;
                // Decoded exactly like InteriorColor, but from the C entry.
                PdfCosArray array = cosDictionary[PdfNames.C] as PdfCosArray;
                if (array != null)
                {
                    colorCommands = array.ListCommand();
                    switch (colorCommands.Length)
                    {
                        case 1:
                            color = new PdfGrayColor(colorCommands[0]);
                            break;
                        case 3:
                            color = new PdfRgbColor((byte)(255 * colorCommands[0] + 0.5),
                                                    (byte)(255 * colorCommands[1] + 0.5),
                                                    (byte)(255 * colorCommands[2] + 0.5));
                            break;

                        case 4:
                            color = new PdfCmykColor(colorCommands[0], colorCommands[1],
                                                     colorCommands[2], colorCommands[3]);
                            break;
                    }
                }
                return color;
            }
            set
            {
                // Unlike InteriorColor this setter has no early exit, so every assignment rewrites
                // C and rebuilds the appearance.
                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray &&
                        value.ColorSpace.Type != PdfColorSpaceType.Rgb &&
                        value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException("value", "Only gray, RGB and CMYK color spaces are supported");
                    }

                    double[] colorCommands = value.SplitCommand;
                    cosDictionary[PdfNames.C] = new PdfCosArray(colorCommands);
                }
                else
                {
                    // With no line colour, BuildAppearance writes no stroke colour, so the stroke keeps
                    // whatever the stream's initial state gives.
                    cosDictionary[PdfNames.C] = null;
                }

                BuildAppearance();
            }
        }

        /// <summary>
        /// <para>Gets or sets the thickness of pen stroke in user space for line annotation.</para>
        /// </summary>
        public double LineWidth
        {
            get
            {
                // Defaults to 1.0 when there is no BS dictionary or it has no W entry.
                double thickness = 1.0;
                PdfCosDictionary borderStyleDictionary = cosDictionary[PdfNames.BS] as PdfCosDictionary;
                if (borderStyleDictionary != null)
                {
                    thickness = borderStyleDictionary.GetNumberOrDefault("/W", 1.0);
                }
                return thickness;
            }
            set
            {
                // Zero is allowed. With zero width, BuildAppearance omits the width operator and the
                // stroke colour.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");

                // Only a changed width touches the dictionary, Rect and the appearance.
                if (value != LineWidth)
                {
                    PdfCosDictionary borderStyleDictionary = cosDictionary[PdfNames.BS] as PdfCosDictionary;
                    if (borderStyleDictionary == null)
                    {
                        borderStyleDictionary = new PdfCosDictionary();
                        cosDictionary[PdfNames.BS] = borderStyleDictionary;
                        borderStyleDictionary[PdfNames.S] = PdfNames.S;
                    }
                    borderStyleDictionary[PdfNames.W] = new PdfCosNumber(value);

                    // Rect is refit only when L holds exactly four numbers. Each side gets a pad
                    // of 5 × width so the end symbols fit: arrows reach at most 5 × width along
                    // the line and 2.5 × width across it, and circles have a radius of at most 3 ×
                    // width. Example: L = (10,20)-(110,20) with width 2 → Rect [0, 10, 120, 30].
                    PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
                    if (array != null && array.Length == 4)
                    {
                        double fromx = array.GetElementAsNumber(0);
                        double fromy = array.GetElementAsNumber(1);
                        double tox = array.GetElementAsNumber(2);
                        double toy = array.GetElementAsNumber(3);
                        // Read back after W was written, so this is already the new width.
                        double linewidth = LineWidth;
                        cosDictionary[PdfNames.Rect] =
                            new PdfCosArray(new double[] {(Math.Min(fromx, tox) - 5 * linewidth),
                                            (Math.Min(fromy, toy) - 5 * linewidth),
                                            (Math.Max(fromx, tox) + 5 * linewidth),
                                            (Math.Max(fromy, toy) + 5 * linewidth)});
                    }

                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// <para>Gets or sets which start line symbols to draw.</para>
        /// </summary>
        public PdfLineEndSymbol StartLineSymbol
        {
            get
            {
                PdfLineEndSymbol symbol = PdfLineEndSymbol.None;
                // LE holds two names, the start symbol then the end symbol. This getter reads
                // entry 0 and maps any unrecognised name to None.
                PdfCosArray array = cosDictionary.GetArrayOrDefault("/LE", null);
                if (array != null)
                {
                    PdfCosName name1 = array[0] as PdfCosName;
                    string n = name1.Value;
                    if (n == "/None")
                        symbol = PdfLineEndSymbol.None;
                    else if (n == "/Circle")
                        symbol = PdfLineEndSymbol.Circle;
                    else if (n == "/ClosedArrow")
                        symbol = PdfLineEndSymbol.ClosedArrow;
                    else if (n == "/OpenArrow")
                        symbol = PdfLineEndSymbol.OpenArrow;
                }
                return symbol;
            }
            set
            {
                if (value != StartLineSymbol)
                {
                    PdfCosArray array = cosDictionary[PdfNames.LE] as PdfCosArray;
                    if (array == null)
                    {
                        // A missing LE is created as [/None /None] so the other end keeps no
                        // symbol while this end is set.
                        array = new PdfCosArray();
                        array.Add(new PdfCosName("/None"));
                        array.Add(new PdfCosName("/None"));
                        cosDictionary[PdfNames.LE] = array;
                    }
                    // The enum name becomes the PDF name, e.g. ClosedArrow → /ClosedArrow, which
                    // is exactly the string the getter matches.
                    array[0] = new PdfCosName("/" + value.ToString());
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// <para>Gets or sets which end line symbols to draw.</para>
        /// </summary>
        public PdfLineEndSymbol EndLineSymbol
        {
            get
            {
                PdfLineEndSymbol symbol = PdfLineEndSymbol.None;
                PdfCosArray array = cosDictionary.GetArrayOrDefault("/LE", null);
                if (array != null)
                {
                    // Uses the same name mapping as StartLineSymbol, but reads entry 1.
                    PdfCosName name1 = array[1] as PdfCosName;
                    string n = name1.Value;
                    if (n == "/None")
                        symbol = PdfLineEndSymbol.None;
                    else if (n == "/Circle")
                        symbol = PdfLineEndSymbol.Circle;
                    else if (n == "/ClosedArrow")
                        symbol = PdfLineEndSymbol.ClosedArrow;
                    else if (n == "/OpenArrow")
                        symbol = PdfLineEndSymbol.OpenArrow;
                }
                return symbol;
            }
            set
            {
                if (value != EndLineSymbol)
                {
                    PdfCosArray array = cosDictionary[PdfNames.LE] as PdfCosArray;
                    if (array == null)
                    {
                        array = new PdfCosArray();
                        array.Add(new PdfCosName("/None"));
                        array.Add(new PdfCosName("/None"));
                        cosDictionary[PdfNames.LE] = array;
                    }
                    // Only entry 1 changes, so the start symbol stays as it was.
                    array[1] = new PdfCosName("/" + value.ToString());
                    BuildAppearance();
                }
            }
        }

        /// <summary>
        /// <para>Gets or sets visual rectangle of annotation.</para>
        /// </summary>
        public override PdfVisualRectangle VisualRectangle
        {
            get
            {
                return base.VisualRectangle;
            }
            set
            {
                // Rect is derived from the line's endpoints and width, so it changes only through
                // StartPoint, EndPoint or LineWidth.
                throw new InvalidOperationException("setting VisualRectangle for line annotation is prohibited");
            }
        }

        /// <summary>
        /// <para>Gets or sets annotation start point.</para>
        /// </summary>
        public PdfPoint StartPoint
        {
            get
            {
                PdfPoint startPoint = null;
                // Returns null unless L holds exactly four numbers. Stored coordinates are in the
                // page's standard space and are converted to visual coordinates once the
                // annotation is on a page; the setter converts the other way.
                PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
                if (array != null && array.Length == 4)
                {
                    startPoint = new PdfPoint();
                    startPoint.X = array.GetElementAsNumber(0);
                    startPoint.Y = array.GetElementAsNumber(1);
                    if (Page != null)
                        startPoint = AssemblyStack.ConvertStandardPointToVisualPoint(startPoint, Page);
                }
                return startPoint;
            }
            set
            {
                // A page is required because the visual-to-standard conversion below depends on
                // it.
                if (Page == null)
                    throw new ArgumentException("annotation must be added to the page first");

                if (value == null)
                    throw new ArgumentNullException("value");

                PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
                if (array == null || array.Length != 4)
                {
                    array = new PdfCosArray();
                    array.Add(new PdfCosNumber(0));
                    array.Add(new PdfCosNumber(0));
                    array.Add(new PdfCosNumber(1));
                    array.Add(new PdfCosNumber(1));
                }

                // The point is converted before it is stored, so the values written to L are
                // standard coordinates.
                value = AssemblyStack.ConvertVisualPointToStandardPoint(value, Page);

                array[0] = new PdfCosNumber(value.X);
                array[1] = new PdfCosNumber(value.Y);
                // The end point is left as it is and only bounds the new Rect, e.g. start (0,0),
                // end (100,50) and width 1 → Rect [-5, -5, 105, 55].
                double tox = array.GetElementAsNumber(2);
                double toy = array.GetElementAsNumber(3);

                double linewidth = LineWidth;
                cosDictionary[PdfNames.Rect] =
                    new PdfCosArray(new double[] {(Math.Min(value.X, tox) - 5*linewidth),
                                    (Math.Min(value.Y, toy) - 5*linewidth),
                                    (Math.Max(value.X, tox) + 5*linewidth),
                                    (Math.Max(value.Y, toy) + 5*linewidth)});

                BuildAppearance();
            }
        }

        /// <summary>
        /// <para>Gets or sets annotation end point.</para>
        /// </summary>
        public PdfPoint EndPoint
        {
            get
            {
                PdfPoint endPoint = null;
                PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
                if (array != null && array.Length == 4)
                {
                    endPoint = new PdfPoint();
                    endPoint.X = array.GetElementAsNumber(2);
                    endPoint.Y = array.GetElementAsNumber(3);
                    if (Page != null)
                        endPoint = AssemblyStack.ConvertStandardPointToVisualPoint(endPoint, Page);
                }
                return endPoint;
            }
            set
            {
                if (Page == null)
                    throw new ArgumentException("annotation must be added to the page first");

                if (value == null)
                    throw new ArgumentNullException("value");

                PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
                if (array == null || array.Length != 4)
                {
                    array = new PdfCosArray();
                    array.Add(new PdfCosNumber(0));
                    array.Add(new PdfCosNumber(0));
                    array.Add(new PdfCosNumber(1));
                    array.Add(new PdfCosNumber(1));
                }

                value = AssemblyStack.ConvertVisualPointToStandardPoint(value, Page);

                array[2] = new PdfCosNumber(value.X);
                array[3] = new PdfCosNumber(value.Y);
                // The start point stays as it is, and Rect is refit around both ends with the same
                // 5 × width pad used by StartPoint.
                double fromx = array.GetElementAsNumber(0);
                double fromy = array.GetElementAsNumber(1);

                double linewidth = LineWidth;
                cosDictionary[PdfNames.Rect] =
                    new PdfCosArray(new double[] {(Math.Min(value.X, fromx) - 5*linewidth),
                                    (Math.Min(value.Y, fromy) - 5*linewidth),
                                    (Math.Max(value.X, fromx) + 5*linewidth),
                                    (Math.Max(value.Y, fromy) + 5*linewidth)});

                BuildAppearance();
            }
        }

        /// <summary>
        /// Builds a new form XObject on every call and replaces AP with a dictionary holding only
        /// N. The stream is written in this order: the optional graphics state, the optional
        /// rotation scale, the colours, the width, the symbol subpaths, and finally the main line
        /// with a single painting operator.
        /// </summary>
        internal override void BuildAppearance()
        {
            PdfCosStream streamDictionary = new PdfCosStream();
            streamDictionary[PdfNames.Type] = PdfNames.XObject;
            streamDictionary[PdfNames.Subtype] = PdfNames.Form;
            streamDictionary[PdfNames.FormType] = new PdfCosNumber(1);
            PdfCosArray procSet = new PdfCosArray();
            procSet.Add(PdfNames.PDF);
            PdfCosDictionary procSetDictionary = new PdfCosDictionary();
            procSetDictionary[PdfNames.ProcSet] = procSet;
            string resourceNames = "";
            // An ExtGState is added only when 0 ≤ Opacity < 1. It sets both the stroking (CA) and
            // non-stroking (ca) alpha and is selected by the /GS1 gs prefix; otherwise the
            // resources hold only ProcSet.
            if (Opacity < 1 && Opacity >= 0)
            {
                PdfCosDictionaryContainer extGState = new PdfCosDictionaryContainer();
                extGState[PdfNames.Type] = PdfNames.ExtGState;
                extGState[PdfNames.CA] = new PdfCosNumber(Opacity);
                extGState[PdfNames.ca] = new PdfCosNumber(Opacity);

                PdfCosDictionary res = new PdfCosDictionary();
                res["/GS1"] = extGState;
                procSetDictionary[PdfNames.ExtGState] = res;

                resourceNames = "/GS1 gs ";
            }
            streamDictionary[PdfNames.Resources] = procSetDictionary;

            streamDictionary.InternalStream = new PdfBlockStream();
            TreeNodeSerializer.WriteString(streamDictionary.InternalStream, resourceNames);

            PdfStandardRectangle crop = Rectangle;
            double width = crop.Width;
            double height = crop.Height;
            int rotate = Rotation;
            // For quarter-turn rotations the form's width and height swap, and a scale maps the
            // swapped box back onto the rectangle. Example: a 200 × 50 rectangle gives width 50,
            // height 200, xyRatio 4 and yxRatio 0.25, so the stream writes 0.25 0 0 4 cm.
            if (rotate == 90 || rotate == -90 || rotate == 270 || rotate == -270)
            {
                width = crop.Height;
                height = crop.Width;
                double xyRatio = crop.Width / width;
                double yxRatio = crop.Height / height;
                TreeNodeSerializer.WriteNumbers(streamDictionary.InternalStream, new double[] {yxRatio, 0, 0, xyRatio, 0, 0});
                TreeNodeSerializer.WriteString(streamDictionary.InternalStream, "cm ");
            }
            double[] clippedRectangle = new double[] {0, 0, width, height};
            streamDictionary[PdfNames.BBox] = new PdfCosArray(clippedRectangle);
            // The matrix returned by CreateRotationMatrix for this BBox and rotation is stored as
            // the form's Matrix.
            double[] affineTransform = PaneAttribute.CreateRotationMatrix(clippedRectangle, rotate);
            streamDictionary[PdfNames.Matrix] = new PdfCosArray(affineTransform);

            double linewidth = LineWidth;

            // Indexed by colorState: 0 writes no painting operator, 1 fills (f), 2 strokes (S) and
            // 3 fills and strokes (B).
            string[] colorOperators = new string[]
                                          {
                                              "",
                                              "f ",
                                              "S ",
                                              "B "
                                          };

            int colorState = 0;

            // The line colour counts only when the width is positive and sets colorState to 2. An
            // interior colour adds 1, so stroke plus fill gives 3 and fill alone gives 1.
            if (LineColor != null && linewidth > 0)
            {
                int bufferLengthInitial = LineColor.CopyComponents(doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(streamDictionary.InternalStream, doubleBuffer, 0, bufferLengthInitial, true);
                colorState = 2;
            }

            if (InteriorColor != null)
            {
                int pos2 = InteriorColor.CopyComponents(doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(streamDictionary.InternalStream, doubleBuffer, 0, pos2, false);
                ++colorState;
            }

            // Zero width omits the w operator and leaves the stream's default width in place.
            if (linewidth > 0)
            {
                TreeNodeSerializer.WriteNumbers(streamDictionary.InternalStream, new double[] {linewidth});
                TreeNodeSerializer.WriteString(streamDictionary.InternalStream, "w ");
            }

            // Points are shifted by the rectangle's lower-left corner so they land in the form's
            // space, whose origin is that corner. Example: Rect [0, 10, 120, 30] and an L start of
            // (10,20) → (10,10).
            PdfCosArray array = cosDictionary[PdfNames.L] as PdfCosArray;
            if (array != null && array.Length == 4)
            {
                PdfPoint startPoint = new PdfPoint(array.GetElementAsNumber(0) - crop.LLX,
                                                   array.GetElementAsNumber(1) - crop.LLY);
                PdfPoint endPoint = new PdfPoint(array.GetElementAsNumber(2) - crop.LLX,
                                                 array.GetElementAsNumber(3) - crop.LLY);

                // The symbols are emitted first as their own subpaths. Each call returns the point
                // where the main line should meet its symbol, which is the endpoint itself when
                // there is no symbol.
                PdfPoint tailPoint = MakeStartSymbol(streamDictionary.InternalStream, startPoint, endPoint);
                PdfPoint headPoint = MakeEndSymbol(streamDictionary.InternalStream, startPoint, endPoint);

                TreeNodeSerializer.WriteNumbers(streamDictionary.InternalStream, new double[] {tailPoint.X, tailPoint.Y});
                TreeNodeSerializer.WriteString(streamDictionary.InternalStream, "m ");
                TreeNodeSerializer.WriteNumbers(streamDictionary.InternalStream, new double[] {headPoint.X, headPoint.Y});
                // The one operator chosen here paints the symbol subpaths too, because they are
                // still part of the current path.
                TreeNodeSerializer.WriteString(streamDictionary.InternalStream, "l " + colorOperators[colorState]);
            }

            // The compressed stream replaces the uncompressed block stream.
            streamDictionary.InternalStream = ClientList.CompressFlate(streamDictionary.InternalStream);
            // The Filter is declared after the data passes through ClientList.CompressFlate. It must
            // match how that call encodes the stream.
            streamDictionary[PdfNames.Filter] = PdfNames.FlateDecode;

            PdfCosDictionary streamCollection = new PdfCosDictionary();
            streamCollection[PdfNames.N] = streamDictionary;
            cosDictionary[PdfNames.AP] = streamCollection;
        }

        /// <summary>
        /// Draws the start symbol with the start point as its head and the end point setting its
        /// direction. Returns the point where the main line should begin.
        /// </summary>
        private PdfPoint MakeStartSymbol(Stream stream, PdfPoint startPoint, PdfPoint endPoint)
        {
            PdfLineEndSymbol symbolType = StartLineSymbol;
            PdfPoint symbolEdgePoint = null;
            switch (symbolType)
            {
                case PdfLineEndSymbol.None:
                    symbolEdgePoint = startPoint;
                    break;

                case PdfLineEndSymbol.Circle:
                    symbolEdgePoint = MakeCircle(stream, startPoint, endPoint);
                    break;

                case PdfLineEndSymbol.ClosedArrow:
                    symbolEdgePoint = MakeArrow(stream, startPoint, endPoint, false);
                    break;

                case PdfLineEndSymbol.OpenArrow:
                    symbolEdgePoint = MakeArrow(stream, startPoint, endPoint, true);
                    break;
            }
            return symbolEdgePoint;
        }

        private PdfPoint MakeEndSymbol(Stream stream, PdfPoint startPoint, PdfPoint endPoint)
        {
            PdfLineEndSymbol symbolType = EndLineSymbol;
            PdfPoint symbolEdgePoint = null;
            switch (symbolType)
            {
                case PdfLineEndSymbol.None:
                    symbolEdgePoint = endPoint;
                    break;

                case PdfLineEndSymbol.Circle:
                    // The arguments are swapped relative to MakeStartSymbol, so the symbol sits at
                    // the end point and faces toward the start.
                    symbolEdgePoint = MakeCircle(stream, endPoint, startPoint);
                    break;

                case PdfLineEndSymbol.ClosedArrow:
                    symbolEdgePoint = MakeArrow(stream, endPoint, startPoint, false);
                    break;

                case PdfLineEndSymbol.OpenArrow:
                    symbolEdgePoint = MakeArrow(stream, endPoint, startPoint, true);
                    break;
            }
            return symbolEdgePoint;
        }

        /// <summary>
        /// Draws an arrowhead whose tip is at head and which opens toward tail. Its length is the
        /// smaller of a third of the line and 5 × width, and its base is perpendicular to the line
        /// and as wide as that length. Example: head (0,0), tail (30,0), width 1 → length 5, base
        /// corners (5,-2.5) and (5,2.5). A closed arrow adds h and returns the base centre (5,0),
        /// so the main line stops there; an open arrow returns head.
        /// </summary>
        private PdfPoint MakeArrow(Stream stream, PdfPoint head, PdfPoint tail, bool isOpened)
        {
            double lineWidth = LineWidth;
            double lineSize = Math.Sqrt((head.X - tail.X)*(head.X - tail.X) + (head.Y - tail.Y)*(head.Y - tail.Y));
            // When both ends coincide the line length is 0, so the symbol collapses to a single
            // point.
            double symbolWidth = Math.Min(lineSize/3, lineWidth*5);
            // The y difference is negated inside the angle, so the y offsets below subtract the
            // sine. Together, (cos, -sin) points from head toward tail and (sin, cos) is
            // perpendicular to it.
            double linePhi = Math.Atan2(head.Y - tail.Y, tail.X - head.X);
            double cx = head.X + symbolWidth*Math.Cos(linePhi);
            double cy = head.Y - symbolWidth*Math.Sin(linePhi);
            double x1 = cx - symbolWidth/2*Math.Sin(linePhi);
            double y1 = cy - symbolWidth/2*Math.Cos(linePhi);
            double x2 = cx + symbolWidth/2*Math.Sin(linePhi);
            double y2 = cy + symbolWidth/2*Math.Cos(linePhi);

            TreeNodeSerializer.WriteNumbers(stream, new double[] {x1, y1});
            TreeNodeSerializer.WriteString(stream, "m ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X, head.Y});
            TreeNodeSerializer.WriteString(stream, "l ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {x2, y2});
            TreeNodeSerializer.WriteString(stream, "l ");
            if (!isOpened)
                TreeNodeSerializer.WriteString(stream, "h ");
            return isOpened ? head : new PdfPoint(cx, cy);
        }

        /// <summary>
        /// Draws a circle centred on head from four cubic Bézier quarter arcs, with a radius equal
        /// to the smaller of a third of the line and 3 × width. It returns the point on the circle
        /// facing tail so the main line starts at the rim. Example: head (0,0), tail (30,0), width
        /// 1 → radius 3, returned point (3,0).
        /// </summary>
        private PdfPoint MakeCircle(Stream stream, PdfPoint head, PdfPoint tail)
        {
            double lineWidth = LineWidth;
            double lineSize = Math.Sqrt((head.X - tail.X)*(head.X - tail.X) + (head.Y - tail.Y)*(head.Y - tail.Y));
            double symbolWidth = Math.Min(lineSize/3, lineWidth*3);
            double linePhi = Math.Atan2(head.Y - tail.Y, tail.X - head.X);
            double cx = head.X + symbolWidth*Math.Cos(linePhi);
            double cy = head.Y - symbolWidth*Math.Sin(linePhi);

            // 0.5523 is the usual control-point factor for approximating a quarter circle with one
            // cubic Bézier curve.
            double k = 0.5523f;
            // The path starts at the rightmost point and runs counter-clockwise through the top,
            // left and bottom points back to the start.
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X + symbolWidth, head.Y});
            TreeNodeSerializer.WriteString(stream, "m ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X + symbolWidth, head.Y + symbolWidth*k, head.X + symbolWidth*k, head.Y + symbolWidth,
                          head.X, head.Y + symbolWidth});
            TreeNodeSerializer.WriteString(stream, "c ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X - symbolWidth*k, head.Y + symbolWidth, head.X - symbolWidth,
                          head.Y + symbolWidth*k, head.X - symbolWidth, head.Y});
            TreeNodeSerializer.WriteString(stream, "c ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X - symbolWidth, head.Y - symbolWidth*k, head.X - symbolWidth*k,
                          head.Y - symbolWidth, head.X, head.Y - symbolWidth});
            TreeNodeSerializer.WriteString(stream, "c ");
            TreeNodeSerializer.WriteNumbers(stream, new double[] {head.X + symbolWidth*k, head.Y - symbolWidth, head.X + symbolWidth,
                          head.Y - symbolWidth*k, head.X + symbolWidth, head.Y});
            TreeNodeSerializer.WriteString(stream, "c ");

            return new PdfPoint(cx, cy);
        }
    }
}
