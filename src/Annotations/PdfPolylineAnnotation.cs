/*
 * Keeps a polyline annotation's vertices, stroke and fill colors and stroke width in its
 * annotation dictionary (AddPackage), and rebuilds a Form XObject normal appearance whenever one
 * of them changes through these setters. Points are converted between visual coordinates and the
 * page's standard coordinates through the Page, so Page must be set before Points can be assigned.
 * Assigning non-null points also recomputes Rect, which BuildAppearance then uses as the origin
 * and size of the drawing. BuildAppearance reads Rect, Rotation, Opacity, the colors and the
 * vertices, then writes a Flate-compressed content stream under /AP /N.
 */
using System;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Annotations
{
    ///<summary>
    ///PdfPolylineAnnotation represents a polyline annotation. 
    ///</summary>	
    public class PdfPolylineAnnotation : PdfMarkupAnnotation
    {
        ///<summary> 
        ///Creates a new instance of the PdfPolylineAnnotation class.
        ///</summary>	
        public PdfPolylineAnnotation()
        {
            // The default 1x1 Rect and three-component C (1 0 0, read back by LineColor as RGB
            // 255,0,0) are set first so BuildAppearance has a box and a stroke color to work with.
            AddPackage[PdfNames.Subtype] = PdfNames.PolyLine;
            AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { 0, 0, 1, 1 });
            AddPackage[PdfNames.C] = new PdfCosArray(new double[] { 1, 0, 0 });
            // The type must be set before BuildAppearance, which checks it to decide whether to
            // close the path.
            this.annotationType = PdfAnnotationType.Polyline;
            this.BuildAppearance();
        }

        ///<summary> 
        ///Creates a new instance of the PdfPolylineAnnotation class.
        ///</summary>	
        internal PdfPolylineAnnotation(PdfCosDictionary optionsSet)
            : base(optionsSet)
        {
            // This constructor does not call BuildAppearance itself.
            this.annotationType = PdfAnnotationType.Polyline;
        }

        ///<summary>
        ///Gets or sets the points this annotation connect to.
        ///</summary>
        public PdfPoint[] Points
        {
            // Vertices is a flat x,y list, so the point count is its length halved with integer
            // division: 5 numbers give 2 points and the last number is ignored. A missing or empty
            // array yields null, not an empty array.
            get
            {
                PdfPoint[] rslt = null;
                PdfCosArray verticiesArr = AddPackage[PdfNames.Vertices] as PdfCosArray;
                if (verticiesArr != null && verticiesArr.Length > 0)
                {
                    rslt = new PdfPoint[verticiesArr.Length / 2];
                    for (int i = 0; i < rslt.Length; i++)
                    {
                        double x = verticiesArr.GetElementAsNumber(2 * i);
                        double y = verticiesArr.GetElementAsNumber(2 * i + 1);
                        // Without a Page, points come back in raw standard coordinates instead of
                        // visual ones.
                        if (Page != null)
                        {
                            rslt[i] = AssemblyStack.ConvertStandardPointToVisualPoint(new PdfPoint(x, y), Page);
                        }
                        else
                        {
                            rslt[i] = new PdfPoint(x, y);
                        }
                    }
                }
                return rslt;
            }
            set
            {
                // The conversion to standard coordinates needs the Page, so assigning without it
                // fails even for null.
                if (Page == null)
                {
                    throw new ArgumentException("Unable to set points before Page property is set. Page property determines the unit system of the object.");
                }
                if (value == null)
                {
                    // Clearing removes Vertices and returns at once, leaving Rect and the current
                    // appearance unchanged.
                    AddPackage[PdfNames.Vertices] = null;
                    return;
                }
                // These seeds are replaced by the first non-null point's coordinates.
                double minX = 999999;
                double minY = 999999;
                double maxX = -999999;
                double maxY = -999999;
                bool hasPoint = false;
                PdfCosArray verticiesArr = new PdfCosArray();
                // The new array replaces Vertices before filling; null entries are skipped, so an
                // all-null input leaves an empty Vertices array and Rect untouched.
                AddPackage[PdfNames.Vertices] = verticiesArr;
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] != null)
                    {
                        PdfPoint pt = AssemblyStack.ConvertVisualPointToStandardPoint(value[i], Page);
                        verticiesArr.Add(new PdfCosNumber(pt.X));
                        verticiesArr.Add(new PdfCosNumber(pt.Y));
                        if (pt.X < minX)
                            minX = pt.X;
                        if (pt.X > maxX)
                            maxX = pt.X;
                        if (pt.Y < minY)
                            minY = pt.Y;
                        if (pt.Y > maxY)
                            maxY = pt.Y;
                        hasPoint = true;
                    }
                }
                if (hasPoint)
                {
                    // Rect is the points' bounding box padded by 25 on every side; points (10,20)
                    // and (110,70) give Rect [-15, -5, 135, 95].
                    AddPackage[PdfNames.Rect] = new PdfCosArray(new double[] { minX - 25, minY - 25, maxX + 25, maxY + 25 });
                }
                // The appearance is rebuilt even when no point was stored.
                BuildAppearance();
            }
        }

        ///<summary>
        ///Gets or sets the PdfVisualRectangle this annotation occupies.
        ///</summary>
        public override PdfVisualRectangle VisualRectangle
        {
            get
            {
                return base.VisualRectangle;
            }
            set
            {
                // Rect is set here only through the Points setter, so direct rectangle assignment
                // always throws.
                throw new System.InvalidOperationException("The operation is not supported.");
            }
        }

        ///<summary>
        ///Gets or sets the PdfColor used to fill this shape. Color must be of type PdfGrayColor, PdfRgbColor or PdfCmykColor, Can be Null if not used.
        ///</summary>
        public PdfColor InteriorColor
        {
            get
            {
                PdfColor rslt = null;
                // The number of IC components picks the color type: 1 gray, 3 RGB, 4 CMYK; any
                // other count returns null.
                PdfCosArray colorVals = AddPackage[PdfNames.IC] as PdfCosArray;
                if (colorVals != null)
                {
                    double[] colorValSet = colorVals.ListCommand();
                    switch (colorValSet.Length)
                    {
                        case 1:
                            rslt = new PdfGrayColor(colorValSet[0]);
                            break;
                        case 3:
                            // RGB components in 0..1 are scaled to bytes with rounding: 0.5
                            // becomes (byte)(127.5 + 0.5) = 128.
                            rslt = new PdfRgbColor((byte)(255 * colorValSet[0] + 0.5), (byte)(255 * colorValSet[1] + 0.5), (byte)(255 * colorValSet[2] + 0.5));
                            break;
                        case 4:
                            rslt = new PdfCmykColor(colorValSet[0], colorValSet[1], colorValSet[2], colorValSet[3]);
                            break;
                    }
                }
                return rslt;
            }
            set
            {
                // The change check uses the != operator against the current color; when it reports
                // no change, nothing is written or rebuilt.
                if (InteriorColor != value)
                {
                    if (value != null)
                    {
                        // Only gray, RGB and CMYK are accepted, since the getter can read back
                        // only 1, 3 or 4 components.
                        if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                        {
                            throw new ArgumentOutOfRangeException("value", "Only PdfGrayColor, PdfRgbColor and PdfCmykColor colors are supported.");
                        }
                        double[] colorValSet = value.SplitCommand;
                        AddPackage[PdfNames.IC] = new PdfCosArray(colorValSet);
                    }
                    else
                    {
                        AddPackage[PdfNames.IC] = null;
                    }
                    BuildAppearance();
                }

            }
        }

        ///<summary> 
        ///Gets or sets the PdfColor used to draw this shape. Color must be of type PdfGrayColor, PdfRgbColor or PdfCmykColor, Can be Null if not used.
        ///</summary>
        public PdfColor LineColor
        {
            get
            {
                PdfColor rslt = null;
                PdfCosArray colorVals = AddPackage[PdfNames.C] as PdfCosArray;
                if (colorVals != null)
                {
                    double[] colorValSet = colorVals.ListCommand();
                    switch (colorValSet.Length)
                    {
                        case 1:
                            rslt = new PdfGrayColor(colorValSet[0]);
                            break;
                        case 3:
                            rslt = new PdfRgbColor((byte)(255 * colorValSet[0] + 0.5), (byte)(255 * colorValSet[1] + 0.5), (byte)(255 * colorValSet[2] + 0.5));
                            break;
                        case 4:
                            rslt = new PdfCmykColor(colorValSet[0], colorValSet[1], colorValSet[2], colorValSet[3]);
                            break;
                    }
                }
                return rslt;
            }
            set
            {
                // Unlike InteriorColor, this setter has no equality check and rebuilds the
                // appearance on every assignment.
                if (value != null)
                {
                    if (value.ColorSpace.Type != PdfColorSpaceType.Gray && value.ColorSpace.Type != PdfColorSpaceType.Rgb && value.ColorSpace.Type != PdfColorSpaceType.Cmyk)
                    {
                        throw new ArgumentOutOfRangeException("value", "Only PdfGrayColor, PdfRgbColor and PdfCmykColor colors are supported.");
                    }
                    double[] colorValSet = value.SplitCommand;
                    AddPackage[PdfNames.C] = new PdfCosArray(colorValSet);
                }
                else
                {
                    // With C removed, LineColor returns null and BuildAppearance emits no stroke
                    // color and no S.
                    AddPackage[PdfNames.C] = null;
                }
                BuildAppearance();
            }
        }

        ///<summary> 
        ///Gets or sets the width of the stroke. The default value is 1.
        ///</summary> 
        public double LineWidth
        {
            get
            {
                // Width comes from /W in the BS dictionary, defaulting to 1 when BS or W is
                // absent.
                double rslt = 1;
                PdfCosDictionary borderStyle = AddPackage[PdfNames.BS] as PdfCosDictionary;
                if (borderStyle != null)
                {
                    rslt = borderStyle.GetNumberOrDefault("/W", 1);
                }
                return rslt;
            }
            set
            {
                // Zero is allowed; BuildAppearance then writes no w operator and no stroke.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("The specified value cannot be less than 0.");
                }
                if (value != this.LineWidth)
                {
                    PdfCosDictionary borderStyle = AddPackage[PdfNames.BS] as PdfCosDictionary;
                    if (borderStyle == null)
                    {
                        // BS is created on demand with its S entry set to the name S before W is
                        // stored.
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
        /// Builds a new Form XObject holding the path in the annotation's own space and replaces
        /// the whole AP dictionary, keeping only an N entry.
        /// </summary>
        internal override void BuildAppearance()
        {
            PdfCosStream drive = new PdfCosStream();
            drive[PdfNames.Type] = PdfNames.XObject;
            drive[PdfNames.Subtype] = PdfNames.Form;
            drive[PdfNames.FormType] = new PdfCosNumber(1);
            PdfCosArray procSetArr = new PdfCosArray();
            procSetArr.Add(PdfNames.PDF);
            PdfCosDictionary resources = new PdfCosDictionary();
            resources[PdfNames.ProcSet] = procSetArr;
            string modifyLIne = "";
            // Opacity in [0, 1) adds an ExtGState named /OA with CA and ca both equal to Opacity,
            // and the stream begins with "/OA gs"; values of 1 or outside that range add nothing.
            if (this.Opacity < 1 && this.Opacity >= 0)
            {
                PdfCosDictionaryContainer opacityDict = new PdfCosDictionaryContainer();
                opacityDict[PdfNames.Type] = PdfNames.ExtGState;
                opacityDict[PdfNames.CA] = new PdfCosNumber(this.Opacity);
                opacityDict[PdfNames.ca] = new PdfCosNumber(this.Opacity);
                PdfCosDictionary extgstate = new PdfCosDictionary();
                extgstate["/OA"] = opacityDict;
                resources[PdfNames.ExtGState] = extgstate;
                modifyLIne = "/OA gs ";
            }
            drive[PdfNames.Resources] = resources;
            drive.InternalStream = new PdfBlockStream();
            PdfCosName filterCosName = PdfNames.FlateDecode;
            TreeNodeSerializer.WriteString(drive.InternalStream, modifyLIne);
            TreeNodeSerializer.WriteString(drive.InternalStream, " q ");
            // Rect supplies the box size, and its lower-left corner is later subtracted from each
            // vertex.
            PdfStandardRectangle vr = this.Rectangle;
            double w = vr.Width;
            double h = vr.Height;
            int rotation = this.Rotation;
            // For quarter turns the box width and height are swapped and a scale is applied inside
            // the q that the Q written after the path closes.
            if (rotation == 90 || rotation == -90 || rotation == 270 || rotation == -270)
            {
                w = vr.Height;
                h = vr.Width;
                // With a 200x100 Rect, w = 100 and h = 200, so s1 = 2 and s2 = 0.5, and the stream
                // gets "0.5 0 0 2 0 0 cm".
                double s1 = vr.Width / w;
                double s2 = vr.Height / h;
                TreeNodeSerializer.WriteNumbers(drive.InternalStream, new double[] { s2, 0, 0, s1, 0, 0 });
                TreeNodeSerializer.WriteString(drive.InternalStream, " cm ");
            }
            // BBox uses the possibly swapped size, and Matrix comes from
            // PaneAttribute.CreateRotationMatrix for that box and Rotation.
            double[] boundsSet = { 0, 0, w, h };
            drive[PdfNames.BBox] = new PdfCosArray(boundsSet);
            double[] matrix = PaneAttribute.CreateRotationMatrix(boundsSet, rotation);
            drive[PdfNames.Matrix] = new PdfCosArray(matrix);
            double borderStrokeWidth = this.LineWidth;
            // The index adds 2 for a stroke and 1 for a fill: 0 paints nothing, 1 fills, 2
            // strokes, 3 fills and strokes.
            string[] strokeModifiers = { "", " f ", " S ", " B " };
            int strokeFlag = 0;
            // A stroke needs both a line color and a positive width; the color goes through
            // doubleBuffer, and the final flag is true for this stroke color and false for the
            // fill below.
            if (this.LineColor != null && borderStrokeWidth > 0)
            {
                int clen = LineColor.CopyComponents(this.doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(drive.InternalStream, this.doubleBuffer, 0, clen, true);
                strokeFlag = 2;
            }
            if (this.InteriorColor != null)
            {
                int clen = InteriorColor.CopyComponents(this.doubleBuffer, 0);
                TreeNodeSerializer.WriteColor(drive.InternalStream, this.doubleBuffer, 0, clen, false);
                strokeFlag++;
            }
            if (borderStrokeWidth > 0)
            {
                TreeNodeSerializer.WriteNumbers(drive.InternalStream, new double[] { borderStrokeWidth });
                TreeNodeSerializer.WriteString(drive.InternalStream, " w ");
            }
            // Vertices are shifted by Rect's lower-left so the path sits in form space; with Rect
            // [-15, -5, 135, 95], the point (10,20) is drawn at (25,25).
            PdfCosArray verticiesArr = AddPackage[PdfNames.Vertices] as PdfCosArray;
            if (verticiesArr != null && verticiesArr.Length > 0)
            {
                double[] verticies = verticiesArr.ListCommand();
                if (verticies.Length > 1)
                {
                    double x = verticies[0] - vr.LLX;
                    double y = verticies[1] - vr.LLY;
                    TreeNodeSerializer.WriteNumbers(drive.InternalStream, new double[] { x, y });
                    TreeNodeSerializer.WriteString(drive.InternalStream, " m ");
                }
                // Every pair after the first adds a line segment from the previous point.
                for (int i = 2; i < verticies.Length; i = i + 2)
                {
                    double x = verticies[i] - vr.LLX;
                    double y = verticies[i + 1] - vr.LLY;
                    TreeNodeSerializer.WriteNumbers(drive.InternalStream, new double[] { x, y });
                    TreeNodeSerializer.WriteString(drive.InternalStream, " l ");
                }
                // The path is painted only when there are at least two points (4 numbers).
                if (verticies.Length > 3)
                {
                    // Only polygons close the path with h before painting, which joins the last
                    // point back to the first.
                    if (this.annotationType == PdfAnnotationType.Polygon)
                    {
                        TreeNodeSerializer.WriteString(drive.InternalStream, " h ");
                    }
                    TreeNodeSerializer.WriteString(drive.InternalStream, strokeModifiers[strokeFlag]);
                }

            }
            // Q ends the q written before the optional cm, so the scale applies only inside this
            // stream.
            TreeNodeSerializer.WriteString(drive.InternalStream, " Q");
            // The stream is Flate-compressed and Filter is set to FlateDecode to match, before it
            // becomes the normal appearance.
            drive.InternalStream = ClientList.CompressFlate(drive.InternalStream);
            drive[PdfNames.Filter] = filterCosName;
            PdfCosDictionary ap = new PdfCosDictionary();
            ap[PdfNames.N] = drive;
            this.AddPackage[PdfNames.AP] = ap;
        }

    }
}
