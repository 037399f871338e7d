/*
 * Models a vector path as an ordered list of items, each a path-construction operator with its
 * points, and turns them back into PDF content-stream text. PdfPathItem holds one operator kind
 * and its points and formats them as one operator line. PdfPathItemCollection exposes the items
 * read-only, and PdfPathVisualObject pairs that collection with a fill mode, pen, brush and
 * clipping flag. Values are set only from inside the assembly, through internal constructors and
 * setters. Serializing the object walks the items in order and writes one operator per line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents path item of the <see cref="Mivoza.Pdf.Content.PdfPathVisualObject"/>.
    /// </summary>
    public class PdfPathItem
    {
        /// <summary>
        /// Operator kind, fixed at construction because Type has no setter; it picks which
        /// formatting branch ToString and ToPdfString take.
        /// </summary>
        PdfPathItemType type;

        /// <summary>
        /// Coordinates for the operator: one for MoveTo and LineTo, two corners for Rectangle,
        /// three for CCurveTo, and two for VCurveTo and YCurveTo. CloseSubpath reads none, so its
        /// array may stay null. Fewer entries than a branch indexes make formatting throw.
        /// </summary>
        PdfPoint[] points;

        /// <summary>
        /// Leaves points null, so Points must be assigned before formatting any kind other than
        /// CloseSubpath.
        /// </summary>
        internal PdfPathItem(PdfPathItemType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Builds a new array and a new PdfPoint from each X and Y, so the copy does not share its
        /// array with the source item; a null source array stays null.
        /// </summary>
        internal PdfPathItem(PdfPathItem pathItem)
        {
            type = pathItem.Type;

            if (pathItem.Points != null)
            {
                points = new PdfPoint[pathItem.Points.Length];

                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new PdfPoint(pathItem.Points[i].X, pathItem.Points[i].Y);
                }
            }
        }

        /// <summary>
        /// Gets type of the path item.
        /// </summary>
        public PdfPathItemType Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Gets path item points.
        /// </summary>
        public PdfPoint[] Points
        {
            get
            {
                // Returns the stored array itself, so writing to its entries changes this item.
                return points;
            }
            internal set
            {
                points = value;
            }
        }

        public override string ToString()
        {
            string result = null;

            // A kind with no matching case falls through the switch, leaving the result null.
            switch (type)
            {
                case PdfPathItemType.MoveTo:

                    // Invariant culture keeps a period as the decimal separator, so 1.5 is never
                    // written as "1,5" under a comma culture, which PDF number syntax would not
                    // read as one number.
                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} m", points[0].X, points[0].Y);

                    break;

                case PdfPathItemType.LineTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} l", points[0].X, points[0].Y);

                    break;

                case PdfPathItemType.Rectangle:

                    // The re operator takes an origin plus width and height, so the second stored
                    // corner is turned into sizes by subtraction. For example, corners (10, 20)
                    // and (110, 70) give "10 20 100 50 re"; a second corner left of or below the
                    // first gives negative sizes.
                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} re", points[0].X, points[0].Y,
                        points[1].X - points[0].X, points[1].Y - points[0].Y);

                    break;

                case PdfPathItemType.CCurveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c", points[0].X, points[0].Y, points[1].X, points[1].Y, points[2].X, points[2].Y);

                    break;

                case PdfPathItemType.VCurveTo:

                    // The v and y forms carry two coordinate pairs, one control point and the end
                    // point, unlike c with three.
                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} v", points[0].X, points[0].Y, points[1].X, points[1].Y);

                    break;

                case PdfPathItemType.YCurveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} y", points[0].X, points[0].Y, points[1].X, points[1].Y);

                    break;

                case PdfPathItemType.CloseSubpath:

                    result = "h";

                    break;
            }

            return result;
        }

        /// <summary>
        /// Gives the same operator text as ToString; PdfPathVisualObject.ToPdfString calls this
        /// once per item.
        /// </summary>
        internal string ToPdfString()
        {
            string result = null;

            switch (type)
            {
                case PdfPathItemType.MoveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} m", points[0].X, points[0].Y);

                    break;

                case PdfPathItemType.LineTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} l", points[0].X, points[0].Y);

                    break;

                case PdfPathItemType.Rectangle:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} re", points[0].X,
                        points[0].Y, points[1].X - points[0].X, points[1].Y - points[0].Y);

                    break;

                case PdfPathItemType.CCurveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c", points[0].X, points[0].Y, points[1].X, points[1].Y, points[2].X, points[2].Y);

                    break;

                case PdfPathItemType.VCurveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} v", points[0].X, points[0].Y, points[1].X, points[1].Y);

                    break;

                case PdfPathItemType.YCurveTo:

                    result = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} y", points[0].X, points[0].Y, points[1].X, points[1].Y);

                    break;

                case PdfPathItemType.CloseSubpath:

                    result = "h";

                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// Represents path items collection.
    /// </summary>
    public class PdfPathItemCollection : ReadOnlyCollection<PdfPathItem>
    {
        /// <summary>
        /// Wraps the given list rather than copying it, so later changes to that list show through
        /// the collection.
        /// </summary>
        internal PdfPathItemCollection(IList<PdfPathItem> list) 
            : base(list)
        {
        }
    }

    /// <summary>
    /// Represents path visual object.
    /// </summary>
    public class PdfPathVisualObject : PdfVisualObject
    {
        PdfPathItemCollection pathItems;

        PdfFillMode fillMode;

        PdfPen pen;

        PdfBrush brush;

        /// <summary>
        /// Backs IsClippingPath; stored beside fill mode, pen and brush with no check tying them
        /// together.
        /// </summary>
        bool clippingPath;

        internal PdfPathVisualObject()
        {
        }

        /// <summary>
        /// Gets path items.
        /// </summary>
        public PdfPathItemCollection PathItems
        {
            get { return pathItems; }
            internal set { pathItems = value; }
        }
        
        /// <summary>
        /// Gets fill mode.
        /// </summary>
        public PdfFillMode FillMode
        {
            get { return fillMode; }
            internal set { fillMode = value; }
        }
        
        /// <summary>
        /// Gets pen.
        /// </summary>
        public PdfPen Pen
        {
            get { return pen; }
            internal set { pen = value; }
        }
        
        /// <summary>
        /// Gets brush.
        /// </summary>
        public PdfBrush Brush
        {
            get { return brush; }
            internal set { brush = value; }
        }
        
        /// <summary>
        /// Gets value, determining is clipping path.
        /// </summary>
        public bool IsClippingPath
        {
            get { return clippingPath; }
            internal set { clippingPath = value; }
        }

        /// <summary>
        /// Needs PathItems to be set, or the loop throws on null. Each item becomes one line ending
        /// in CRLF, the last included, and an empty collection gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < pathItems.Count; i++)
            {
                sb.Append(pathItems[i].ToString() + "\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same layout as ToString, built from each item's ToPdfString.
        /// </summary>
        internal string ToPdfString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < pathItems.Count; i++)
            {
                sb.Append(pathItems[i].ToPdfString() + "\r\n");
            }

            return sb.ToString();
        }
    }
}
