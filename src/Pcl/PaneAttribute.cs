/*
 * Geometry helpers plus static writers that turn drawing requests into text tokens on a Stream.
 * The helpers rotate points about a centre in a Y-down sense, clip a polygon against an
 * axis-aligned box in four successive half-plane passes, and split an elliptical arc into cubic
 * Bezier segments of at most 90 degrees. Most writers emit operands through TreeNodeSerializer and
 * then an operator string taken from XmlFileSite.SaveToolbox. Shape writers first compute and
 * rotate their points with RotatePoint, then chain MoveTo, LineTo, CurveTo and ClosePath. Nothing
 * is stored between calls, so callers alone decide token order, as WriteText does by calling
 * BeginText, SetFont, ShowTextArray and EndText in turn.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

#endregion

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents a PCL serializer.
    /// </summary>
    internal class PaneAttribute
    {
        #region Public Methods

        /// <summary>
        /// Rotates a point about a centre by rotation degrees, in a frame where Y grows downward.
        /// The point's polar angle is measured with the Y difference flipped, the rotation is
        /// added, and the point is rebuilt at the same radius. Example: centre (0,0), point (1,0)
        /// and rotation 90 give radius 1 and an angle of 0 then 90, so the result is about (0,-1).
        /// A point equal to the centre has radius 0 and maps onto the centre whatever the angle.
        /// </summary>
        internal static void RotatePoint(double centerX, double centerY, double pointX, double pointY, double rotation, out double rotatedX, out double rotatedY)
        {
            // These first assignments only satisfy the definite-assignment rule for out
            // parameters; both values are overwritten below.
            rotatedX = pointX;
            rotatedY = pointY;

            double radius = Math.Sqrt((pointX - centerX) * (pointX - centerX) + (pointY - centerY) * (pointY - centerY));
            // Atan2 takes centerY - pointY so that a point above the centre on the page, which has
            // a smaller Y, gets a positive angle. The result is converted to degrees so it can be
            // added to rotation.
            double angle = Math.Atan2(centerY - pointY, pointX - centerX) * 180d / Math.PI;

            angle += rotation;

            rotatedX = centerX + radius * Math.Cos(angle * Math.PI / 180d);
            // Subtracting the sine term undoes the Y flip used when the angle was measured.
            rotatedY = centerY - radius * Math.Sin(angle * Math.PI / 180d);
        }

        /// <summary>
        /// Builds a PdfMatrix from the given entries and returns whatever angle PdfMatrix reports;
        /// no other work is done here.
        /// </summary>
        internal static double GetRotationAngle(double[] argArray)
        {
            PdfMatrix matrix = new PdfMatrix(argArray);
            return matrix.GetRotationAngle();
        }

        /// <summary>
        /// Returns six numbers: four for the linear part, then two for the translation, which are
        /// taken from entries of rect. Only 0, 90, 180 and 270 are recognised; any other value,
        /// including -90, leaves db null, and null is returned. Rotation 0 reads only rect[0] and
        /// rect[1], while the others also read rect[2] or rect[3], so rect needs four entries.
        /// </summary>
        internal static double[] CreateRotationMatrix(double[] rect, int rotation)
        {
            double[] db = null;
            switch (rotation)
            {
                case 0:

                    // Identity with a negated translation. For rect {10, 20, ...} this gives {1,
                    // 0, 0, 1, -10, -20}, which moves the point (rect[0], rect[1]) to the origin.
                    db = new double[6]
                    {
                        1, 0,
                        0, 1,
                        -rect[0], -rect[1]
                    };
                    break;

                case 90:

                    db = new double[6]
                    {
                        0, 1,
                        -1, 0,
                        rect[3], -rect[0]
                    };
                    break;

                case 180:

                    db = new double[6]
                    {
                        -1, 0,
                        0, -1,
                        rect[2], rect[3]
                    };
                    break;

                case 270:

                    db = new double[6]
                    {
                        0, -1,
                        1, 0,
                        -rect[1], rect[2]
                    };
                    break;
            }

            return db;
        }

        /// <summary>
        /// Returns true when PdfStandardRectangle.MapPoints yields at least one point for the
        /// polygon. The test rests entirely on what MapPoints keeps, and the mapped points
        /// themselves are discarded.
        /// </summary>
        internal static bool RectangleIntersectsPolygon(PdfStandardRectangle rc, PdfPoint[] polygon)
        {
            PdfPoint[] clipRect = rc.MapPoints(polygon);
            return clipRect.Length > 0;
        }

        /// <summary>
        /// Clips polygon against the box whose lower corner is clip[0] and upper corner is clip[1],
        /// one side at a time. Each pass walks the closed outline, keeps the vertices on the
        /// inside, and inserts a vertex wherever an edge crosses that side. The passes run max Y,
        /// max X, min Y, min X, each feeding its output to the next. clip needs at least two
        /// points. An empty polygon passes through every step as empty and yields an empty array.
        /// </summary>
        internal static PdfPoint[] ClipPolygon(PdfPoint[] clip, PdfPoint[] polygon)
        {
            // The passes build new lists and only read from polygon, so the caller's array is left
            // as it was.
            List<PdfPoint> list = ClipToMaxY(clip[1].Y, new List<PdfPoint>(polygon));
            list = ClipToMaxX(clip[1].X, list);
            list = ClipToMinY(clip[0].Y, list);
            list = ClipToMinX(clip[0].X, list);

            return list.ToArray();
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Fit lower and upper parts of polygon formed by the rect y = const.
        /// </summary>
        /// <returns>List of parts representing lower and upper polygon.</returns>
        private static List<PdfPoint> ClipToMaxY(double y_const, List<PdfPoint> lineRect)
        {
            // Worked pass with y_const 3 on the square (0,0),(4,0),(4,4),(0,4). (0,0) and (4,0)
            // are kept, and the edge up to (4,4) adds (4,3). (4,4) and (0,4) are dropped, and the
            // closing edge down to (0,0) adds (0,3). The result is (0,0),(4,0),(4,3),(0,3).
            var result = new List<PdfPoint>();

            for (int i = 0; i < lineRect.Count; ++i)
            {
                PdfPoint current = lineRect[i];
                // The last vertex pairs with the first, so the closing edge of the outline is
                // tested too.
                PdfPoint next = i == lineRect.Count - 1 ? lineRect[0] : lineRect[i + 1];

                // Add point below or on y_const.
                if (current.Y <= y_const)
                {
                    // A vertex lying exactly on y_const is kept here once. Because the crossing
                    // test below is strict on both sides, it produces no extra intersection and so
                    // no duplicate vertex.
                    result.Add(current);
                }

                // If edge crosses y_const add intersection point.
                if ((current.Y < y_const && next.Y > y_const) || (current.Y > y_const && next.Y < y_const))
                {
                    // The two points differ in Y here, so the slope form is used only when X also
                    // differs. That keeps the divisions in ComputeLineCoefficients and IntersectAtY away from
                    // zero.
                    if (current.X == next.X) // Vertical line
                    {
                        result.Add(new PdfPoint(current.X, y_const));
                    }
                    else // Y = AX + B
                    {
                        // IntersectAtY solves the edge's line for the X at y_const. For the edge
                        // (1,1) to (3,5) with y_const 3, the line is y = 2x - 1, so the new vertex
                        // is (2,3).
                        PdfPoint py = IntersectAtY(y_const, current, next);
                        result.Add(py);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fit left and right parts of polygon formed by the rect x = const.
        /// </summary>
        /// <returns>List of parts representing left and right polygon.</returns>
        private static List<PdfPoint> ClipToMaxX(double x_const, List<PdfPoint> verticalRect)
        {
            // Same walk as ClipToMaxY with the roles of X and Y swapped. Vertices with X at or
            // left of x_const survive, and each crossing edge gains a vertex on x = x_const.
            var result = new List<PdfPoint>();

            for (int i = 0; i < verticalRect.Count; ++i)
            {
                PdfPoint current = verticalRect[i];
                PdfPoint next = i == verticalRect.Count - 1 ? verticalRect[0] : verticalRect[i + 1];


                // A vertex exactly on x_const is kept here, and the strict test below then adds no
                // second copy of it.
                if (current.X <= x_const)
                {
                    result.Add(current);
                }


                // Both sides of the test are strict, so only edges with one end strictly inside
                // and the other strictly outside get an intersection.
                if ((current.X < x_const && next.X > x_const) || (current.X > x_const && next.X < x_const))
                {
                    // A horizontal crossing edge meets x_const at its own Y, which is written
                    // directly. Any crossing edge straddles x_const, so its X values differ and
                    // the division inside ComputeLineCoefficients stays away from zero on the
                    // other branch too.
                    if (current.Y == next.Y)
                    {
                        result.Add(new PdfPoint(x_const, current.Y));
                    }
                    else
                    {
                        // For the edge (0,0) to (4,2) with x_const 3, the slope is 0.5 and the
                        // intercept 0, so the new vertex is (3, 1.5).
                        PdfPoint px = IntersectAtX(x_const, current, next);
                        result.Add(px);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fit upper and lower parts of polygon formed by the rect y = const.
        /// </summary>
        /// <returns>List of parts representing upper and lower polygon.</returns>
        private static List<PdfPoint> ClipToMinY(double y_const, List<PdfPoint> lineRect)
        {
            // Mirror of ClipToMaxY for the lower side. Vertices with Y at or above y_const by
            // value survive, and crossing edges get a vertex on y = y_const.
            var result = new List<PdfPoint>();


            for (int i = 0; i < lineRect.Count; ++i)
            {
                PdfPoint current = lineRect[i];
                PdfPoint next = i == lineRect.Count - 1 ? lineRect[0] : lineRect[i + 1];


                // The inclusive test keeps vertices lying on the boundary; the strict crossing
                // test below then adds nothing more for them.
                if (current.Y >= y_const)
                {
                    result.Add(current);
                }


                // Same crossing condition as in ClipToMaxY with its two halves swapped; the order
                // of the halves does not change the result.
                if ((current.Y > y_const && next.Y < y_const) || (current.Y < y_const && next.Y > y_const))
                {
                    // As in ClipToMaxY, a vertical edge is handled directly because
                    // ComputeLineCoefficients divides by the X difference, which is zero for such
                    // an edge.
                    if (current.X == next.X)
                    {
                        result.Add(new PdfPoint(current.X, y_const));
                    }
                    else
                    {
                        PdfPoint py = IntersectAtY(y_const, current, next);
                        result.Add(py);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Extract left and right parts of polygon formed by the rect x = const.
        /// </summary>
        /// <returns>List of parts representing upper and lower polygon.</returns>
        private static List<PdfPoint> ClipToMinX(double x_const, List<PdfPoint> verticalRect)
        {
            // Mirror of ClipToMaxX for the left side, and the last pass ClipPolygon runs. Vertices
            // with X at or right of x_const survive.
            var result = new List<PdfPoint>();

            for (int i = 0; i < verticalRect.Count; ++i)
            {
                PdfPoint current = verticalRect[i];
                PdfPoint next = i == verticalRect.Count - 1 ? verticalRect[0] : verticalRect[i + 1];


                if (current.X >= x_const)
                {
                    result.Add(current);
                }


                // The crossing test is identical to the one in ClipToMaxX; the two passes differ
                // only in which vertices they keep.
                if ((current.X < x_const && next.X > x_const) || (current.X > x_const && next.X < x_const))
                {
                    // A horizontal edge gets its exact crossing point without going through the
                    // line coefficients.
                    if (current.Y == next.Y)
                    {
                        result.Add(new PdfPoint(x_const, current.Y));
                    }
                    else
                    {
                        PdfPoint px = IntersectAtX(x_const, current, next);
                        result.Add(px);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Evaluates y = a x + b at x_const. start and end must differ in X. Every caller reaches
        /// here only for an edge that straddles x_const, which guarantees that.
        /// </summary>
        private static PdfPoint IntersectAtX(double x_const, PdfPoint start, PdfPoint end)
        {
            double a, b;

            ComputeLineCoefficients(start, end, out a, out b);

            PdfPoint pt = new PdfPoint();
            pt.X = x_const;
            pt.Y = a * x_const + b;

            return pt;
        }

        /// <summary>
        /// Inverts y = a x + b at y_const, so it needs a nonzero slope as well as differing X.
        /// Callers reach it only for a non-vertical edge that straddles y_const, which gives both.
        /// Example: for the line y = 2x - 1 and y_const 5, X is (5 + 1) / 2 = 3.
        /// </summary>
        private static PdfPoint IntersectAtY(double y_const, PdfPoint start, PdfPoint end)
        {
            double a, b;

            ComputeLineCoefficients(start, end, out a, out b);

            PdfPoint pt = new PdfPoint();
            pt.X = (y_const - b) / a;
            pt.Y = y_const;

            return pt;
        }

        /// <summary>
        /// Calculates coefficients for straight passing through 2 points.
        /// </summary>
        private static void ComputeLineCoefficients(PdfPoint start, PdfPoint end, out double a, out double b)
        {
            // Slope from the two points; start.X must not equal end.X, or the division yields an
            // infinity or NaN.
            a = ((end.Y - start.Y) / (end.X - start.X));
            // Intercept b = start.Y - a * start.X, put over the common denominator. Example: (1,1)
            // and (3,5) give a = 2 and b = (1*3 - 5*1) / 2 = -1, so the line is y = 2x - 1.
            b = (start.Y * end.X - end.Y * start.X) / (end.X - start.X);
        }

        #endregion

        #region Compute Arc Bezeir Curves

        /// <summary>
        /// Splits an arc of sweepAngle degrees, starting at startAngle, into equal steps of at most
        /// 90 degrees, and approximates each step with one cubic Bezier curve. The ellipse centre
        /// is (centerX + width / 2, centerY + height / 2), so the first two arguments act as the
        /// corner of the bounding box. Angles grow counter-clockwise on a Y-down page, since Y is
        /// computed as my minus the sine term. The result holds eight numbers per step: start
        /// point, two control points and end point, with each step's start repeating the previous
        /// step's end.
        /// </summary>
        internal static double[] ComputeArcBezierPoints(double centerX, double centerY, double width, double height, double startAngle, double sweepAngle)
        {
            double angleStep;
            int numSteps;
            // Examples: a sweep of 60 stays one step of 60; a sweep of 200 gives Ceiling(2.22) = 3
            // steps of about 66.67; a sweep of -180 gives 2 steps of -90.
            if (Math.Abs(sweepAngle) <= 90)
            {
                angleStep = sweepAngle;
                numSteps = 1;
            }
            else
            {
                numSteps = (int)Math.Ceiling((Math.Abs(sweepAngle) / 90.0));
                angleStep = sweepAngle / numSteps;
            }

            // each step generates 8 parameters - 4 control points for each bezeir curve arc
            double[] parameters = new double[numSteps * 8];

            double rx = (width / 2);
            double ry = (height / 2);
            // This is half the step angle in radians, because the divisor is 360 instead of 180.
            double a = angleStep * Math.PI / 360;
            // Length of each control arm relative to the radius, (4/3)(1 - cos a) / sin a. For a
            // 90 degree step, a is pi/4 and c is about 0.5523. Abs makes c positive; the sign of
            // the sweep is handled by the branch chosen below.
            double c = Math.Abs(((4.0 / 3.0) * (1 - Math.Cos(a)) / Math.Sin(a)));

            for (int step = 0; step < numSteps; step++)
            {
                // mx and my do not depend on the step; they are recomputed each time with the same
                // value.
                double mx = centerX + (width / 2);
                double my = centerY + (height / 2);
                double angle_start = (startAngle + step * angleStep) * Math.PI / 180.0;
                double angle_end = (startAngle + (step + 1) * angleStep) * Math.PI / 180.0;
                double cosStart = Math.Cos(angle_start);
                double cosEnd = Math.Cos(angle_end);
                double sinStart = Math.Sin(angle_start);
                double sinEnd = Math.Sin(angle_end);

                // Positive steps place the first control point forward along increasing angle from
                // the start, and the second back from the end. Negative steps reverse both
                // offsets, since c carries no sign. Example: centre arguments (0,0), width and
                // height 2, start 0 and sweep 90 give mx = my = 1. The start is (2,1), the
                // controls are about (2, 0.4477) and (1.5523, 0), and the end is about (1,0).
                if (angleStep > 0)
                {
                    parameters[8 * step + 0] = mx + rx * cosStart;
                    parameters[8 * step + 1] = my - ry * sinStart;
                    parameters[8 * step + 2] = mx + rx * (cosStart - (c * sinStart));
                    parameters[8 * step + 3] = my - ry * (sinStart + (c * cosStart));
                    parameters[8 * step + 4] = mx + rx * (cosEnd + (c * sinEnd));
                    parameters[8 * step + 5] = my - ry * (sinEnd - (c * cosEnd));
                    parameters[8 * step + 6] = mx + rx * cosEnd;
                    parameters[8 * step + 7] = my - ry * sinEnd;
                }
                else
                {
                    parameters[8 * step + 0] = mx + rx * cosStart;
                    parameters[8 * step + 1] = my - ry * sinStart;
                    parameters[8 * step + 2] = mx + rx * (cosStart + (c * sinStart));
                    parameters[8 * step + 3] = my - ry * (sinStart - (c * cosStart));
                    parameters[8 * step + 4] = mx + rx * (cosEnd - (c * sinEnd));
                    parameters[8 * step + 5] = my - ry * (sinEnd + (c * cosEnd));
                    parameters[8 * step + 6] = mx + rx * cosEnd;
                    parameters[8 * step + 7] = my - ry * sinEnd;
                }
            }
            return parameters;
        }

        #endregion

        /// <summary>
        /// Draw a picture from bits.
        /// </summary>
        internal static void WriteCoordinateTransform(Stream stream, double left, double top, double right, double bottom, int rotation)
        {
            if (rotation == 0)
            {
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(1170));
                TreeNodeSerializer.WriteNumbers(stream, new double[] { left, bottom });
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286195));
            }
            if (rotation == 90)
            {
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(1170));
                TreeNodeSerializer.WriteNumbers(stream, new double[] { left, top });
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286228));
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286195));
            }
            if (rotation == 180)
            {
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(1170));
                TreeNodeSerializer.WriteNumbers(stream, new double[] { right, top });
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));
                // Unlike the 0, 90 and 270 branches, this branch ends without the final token
                // those three share.
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286261));
            }
            if ((rotation == 270) || (rotation == -90))
            {
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(1170));
                TreeNodeSerializer.WriteNumbers(stream, new double[] { right, bottom });
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286294));
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286195));
            }
        }

        /// <summary>
        /// Close clipping path
        /// </summary>
        internal static void SetLineWidth(Stream stream, double index)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { index });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(3218));
        }

        /// <summary>
        /// Close clipping path
        /// </summary>
        internal static void SetMiterLimit(Stream stream, double index)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { index });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286327));
        }

        /// <summary>
        /// Switch pen
        /// </summary>
        internal static void SetLineCap(Stream stream, int penId)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { penId });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286332));
        }

        /// <summary>
        /// Select brush
        /// </summary>
        internal static void SetLineJoin(Stream stream, int brushId)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { brushId });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286337));
        }

        /// <summary>
        /// Set dash pattern for pen.  Pass null to restore default dash state.
        /// </summary>
        internal static void SetDashPattern(Stream stream, double[] line, double phase)
        {
            // A null array writes one token on its own, with no phase value.
            if (line == null)
            {
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286342));
            }
            else
            {
                // The non-null case writes an opening token, the array's values, and a closing
                // token, then the phase and a token of its own. The phase therefore lands after
                // the closing token.
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(35729));
                TreeNodeSerializer.WriteNumbers(stream, line);
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286357));
                TreeNodeSerializer.WriteNumbers(stream, new double[] { phase });
                TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286362));
            }
        }
        /// <summary>
        /// Draw line.
        /// </summary>
        internal static void UnregisterDisk(Stream stream, double x1, double y1, double x2, double y2, double maxWidth, double maxHeight)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x1, y1, x2, y2, maxWidth, maxHeight });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));
        }

        /// <summary>
        /// Write PCL string.
        /// </summary>
        internal static void SetGraphicsState(Stream stream, string data)
        {
            TreeNodeSerializer.WriteString(stream, data);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286367));
        }
        /// <summary>
        /// Start new subpath - 'h'
        /// </summary>
        internal static void SaveGraphicsState(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33339));
        }

        /// <summary>
        /// Enclose current subpath
        /// </summary>
        internal static void RestoreGraphicsState(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33390));
        }

        /// <summary>
        /// Line width to zero is preferreable because quality.
        /// </summary>
        internal static void ClipNonZero(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286376));
        }
        /// <summary>
        /// Fill and stroke source area
        /// </summary>
        internal static void ClipEvenOdd(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286385));
        }

        /// <summary>
        /// Select joint
        /// </summary>
        internal static void SetStrokeColorSpace(Stream stream, string jointStyle)
        {
            TreeNodeSerializer.WriteString(stream, jointStyle);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286396));
        }

        /// <summary>
        /// Select cap
        /// </summary>
        internal static void SetFillColorSpace(Stream stream, string lineCap)
        {
            TreeNodeSerializer.WriteString(stream, lineCap);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286405));
        }

        /// <summary>
        /// Set Palette RGB color space
        /// </summary>
        internal static void SetStrokeColor(Stream stream, PdfColorSpace colorSpace, double[] rgb, int index, int bitsPerComponent)
        {
            TreeNodeSerializer.WriteNumbers(stream, rgb, index, bitsPerComponent);
            TreeNodeSerializer.WriteString(stream, colorSpace.StrokeOperator + XmlFileSite.SaveToolbox(3233));
        }

        /// <summary>
        /// Set specified for current color space
        /// </summary>
        internal static void SetStrokePatternColor(Stream stream, PdfColorSpace colorSpace, string opentype_tag, double[] tint, int index, int bitsPerComponent)
        {
            if (tint != null)
            {
                TreeNodeSerializer.WriteNumbers(stream, tint, index, bitsPerComponent);
            }
            if (opentype_tag != null)
            {
                TreeNodeSerializer.WriteString(stream, opentype_tag + XmlFileSite.SaveToolbox(13304));
            }
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286414));
        }

        /// <summary>
        /// Set Palette grayscale color space
        /// </summary>
        internal static void SetFillColor(Stream stream, PdfColorSpace colorSpace, double[] rgb, int index, int bitsPerComponent)
        {
            TreeNodeSerializer.WriteNumbers(stream, rgb, index, bitsPerComponent);
            TreeNodeSerializer.WriteString(stream, colorSpace.FillOperator + XmlFileSite.SaveToolbox(3233));
        }
        /// <summary>
        /// Set specified for current color space
        /// </summary>
        internal static void SetFillPatternColor(Stream stream, PdfColorSpace colorSpace, string opentype_tag, double[] gray, int index, int bitsPerComponent)
        {
            if (gray != null)
            {
                TreeNodeSerializer.WriteNumbers(stream, gray, index, bitsPerComponent);
            }
            if (opentype_tag != null)
            {
                TreeNodeSerializer.WriteString(stream, opentype_tag + XmlFileSite.SaveToolbox(13304));
            }
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286423));
        }

        /// <summary>
        /// Draw clipping path
        /// </summary>
        internal static void ListCommand(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(12198));
        }

        /// <summary>
        /// Enable halftoning
        /// </summary>
        internal static void DeployFunction(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286432));
        }

        /// <summary>
        /// Select brush source
        /// </summary>
        internal static void FillEvenOdd(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286437));
        }

        /// <summary>
        /// Set transparency for source and pattern
        /// </summary>
        internal static void FillStroke(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286444));
        }

        /// <summary>
        /// Set pixel placement
        /// </summary>
        internal static void FillStrokeEvenOdd(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286449));
        }
        /// <summary>
        /// Begin new raster graphics (configure raster) 
        /// <remarks>
        /// according to docs: "This command is only executed when the graphics mode changes from 0 to 1, 
        /// since it is not necessary to move the cursor or set the current pattern origin if the source 
        /// and destination areas are overlapping and the same size."
        /// </remarks>
        /// </summary>
        internal static void DetachStream(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286456));
        }

        /// <summary>
        /// Open new pattern
        /// </summary>
        internal static void DrawShading(Stream stream, string patternCommand)
        {
            TreeNodeSerializer.WriteString(stream, patternCommand);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286461));
        }

        /// <summary>
        /// Close new pattern
        /// </summary>
        internal static void ClosePath(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286470));
        }

        /// <summary>
        /// Move to specified position - 'm'
        /// </summary>
        internal static void MoveTo(Stream stream, double x, double y)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x, y });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(3223));
        }

        /// <summary>
        /// Draw line from current position 'l'
        /// </summary>
        internal static void LineTo(Stream stream, double x, double y)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x, y });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(12193));
        }

        /// <summary>
        /// Draw curve
        /// </summary>
        internal static void CurveTo(Stream stream, double x1, double y1, double x2, double y2, double x3, double y3)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x1, y1, x2, y2, x3, y3 });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(3228));
        }

        /// <summary>
        /// Four values written in argument order, then a fixed token.
        /// </summary>
        internal static void ChangeGroup(Stream stream, double x1, double y1, double x2, double y2)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x1, y1, x2, y2 });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286475));
        }

        /// <summary>
        /// Draw ellipse.
        /// </summary>
        internal static void CurveToOneControlPoint(Stream stream, double x_start, double y_start, double x_end, double y_end)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x_start, y_start, x_end, y_end });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286480));
        }


        /// <summary>
        /// Draw clipping path
        /// </summary>
        internal static void WriteLine(Stream stream, double x1, double y1, double x2, double y2)
        {
            MoveTo(stream, x1, y1);
            LineTo(stream, x2, y2);
        }

        /// <summary>
        /// Writes a rectangle rotated by angle about its own origin corner, then closes it. The
        /// origin stays where it is because it is the rotation centre; the other three corners go
        /// through RotatePoint. Example: origin (0,0), width 2, height 1 and angle 90 give the
        /// outline (0,0), (0,-2), (1,-2), (1,0).
        /// </summary>
        internal static void ExtractProcess(Stream stream, double originX, double originY, double width, double height, double angle)
        {
            double x1, y1, x2, y2, x3, y3;
            RotatePoint(originX, originY, originX + width, originY, angle, out x1, out y1);
            RotatePoint(originX, originY, originX + width, originY + height, angle, out x2, out y2);
            RotatePoint(originX, originY, originX, originY + height, angle, out x3, out y3);
            MoveTo(stream, originX, originY);
            LineTo(stream, x1, y1);
            LineTo(stream, x2, y2);
            LineTo(stream, x3, y3);
            ClosePath(stream);
        }

        /// <summary>
        /// Writes a rectangle whose corners are cut back by rx / 2 along X and ry / 2 along Y, then
        /// rounded with one-control-point curves that use each sharp corner as the control.
        /// Example: origin (0,0), width 10, height 6, rx = ry = 2 and angle 0 run from (1,0) to
        /// (9,0), curve via (10,0) to (10,1), line to (10,5), and continue round to a last curve
        /// via (0,0) back to (1,0).
        /// </summary>
        internal static void WriteRoundRectangleFromCorners(Stream stream, double originX, double originY, double width, double height, double rx, double ry, double angle)
        {
            double xc = originX;
            double yc = originY;
            double x0 = originX + width;
            double y0 = originY;
            double x1 = originX + width;
            double y1 = originY + height;
            double x2 = originX;
            double y2 = originY + height;
            //
            double x0r = xc + rx / 2;
            double y0r = yc;
            double x0b = x0 - rx / 2;
            double y0b = y0;
            double x1r = x0;
            double y1r = y0 + ry / 2;
            double x1b = x1;
            double y1b = y1 - ry / 2;
            double x2b = x1 - rx / 2;
            double y2b = y1;
            double x2r = x2 + rx / 2;
            double y2r = y2;
            double x3b = x2;
            double y3b = y2 - ry / 2;
            double x3r = xc;
            double y3r = yc + ry / 2;
            //
            RotatePoint(originX, originY, x0, y0, angle, out x0, out y0);
            RotatePoint(originX, originY, x1, y1, angle, out x1, out y1);
            RotatePoint(originX, originY, x2, y2, angle, out x2, out y2);
            //
            RotatePoint(originX, originY, x0r, y0r, angle, out x0r, out y0r);
            RotatePoint(originX, originY, x0b, y0b, angle, out x0b, out y0b);
            RotatePoint(originX, originY, x1r, y1r, angle, out x1r, out y1r);
            RotatePoint(originX, originY, x1b, y1b, angle, out x1b, out y1b);
            RotatePoint(originX, originY, x2b, y2b, angle, out x2b, out y2b);
            RotatePoint(originX, originY, x2r, y2r, angle, out x2r, out y2r);
            RotatePoint(originX, originY, x3b, y3b, angle, out x3b, out y3b);
            RotatePoint(originX, originY, x3r, y3r, angle, out x3r, out y3r);
            //
            MoveTo(stream, x0r, y0r);
            LineTo(stream, x0b, y0b);
            CurveToOneControlPoint(stream, x0, y0, x1r, y1r);
            LineTo(stream, x1b, y1b);
            CurveToOneControlPoint(stream, x1, y1, x2b, y2b);
            LineTo(stream, x2r, y2r);
            CurveToOneControlPoint(stream, x2, y2, x3b, y3b);
            LineTo(stream, x3r, y3r);
            // The final curve ends on the start point, so the outline is closed by its geometry,
            // with no ClosePath. xc and yc skip RotatePoint because the origin is the rotation
            // centre and maps onto itself.
            CurveToOneControlPoint(stream, xc, yc, x0r, y0r);
        }

        /// <summary>
        /// Writes a rounded rectangle with corner radii rx / 2 and ry / 2. Each corner is a cubic
        /// curve whose control arms are 0.55 of the radius, close to the 0.5523 a 90 degree step
        /// gets in ComputeArcBezierPoints. The path starts and ends at (originX + rx / 2, originY)
        /// and finishes with a curve rather than ClosePath. Example: width 10, height 6 and rx = ry
        /// = 4 give radius 2, so a line runs from (2,0) to (8,0), then a curve with controls
        /// (9.1,0) and (10,0.9) ends at (10,2).
        /// </summary>
        internal static void WriteRoundRectangle(Stream stream, double originX, double originY, double width, double height, double rx, double ry, double angle)
        {
            double rx_curv = 0.55;
            double radiusX = rx / 2;
            double radiusY = ry / 2;
            double xc = originX + radiusX;
            double yc = originY;
            double x0 = originX + width - radiusX;
            double y0 = originY;
            double x0r = x0 + rx_curv * radiusX;
            double y0r = originY;
            double x1r = originX + width;
            double y1r = originY + radiusY - rx_curv * radiusY;
            double x1 = originX + width;
            double y1 = originY + radiusY;
            double x2 = originX + width;
            double y2 = originY + height - radiusY;
            double x2r = originX + width;
            double y2r = y2 + rx_curv * radiusY;
            double x3r = originX + width - radiusX + rx_curv * radiusX;
            double y3r = originY + height;
            double x3 = originX + width - radiusX;
            double y3 = originY + height;
            double x4 = originX + radiusX;
            double y4 = originY + height;
            double x4r = x4 - rx_curv * radiusX;
            double y4r = originY + height;
            double x5r = originX;
            double y5r = originY + height - radiusY + rx_curv * radiusY;
            double x5 = originX;
            double y5 = originY + height - radiusY;
            double x6 = originX;
            double y6 = originY + radiusY;
            double x6r = originX;
            double y6r = originY + radiusY - rx_curv * radiusY;
            double x7r = originX + radiusX - rx_curv * radiusX;
            double y7r = originY;
            double x7 = xc;
            // The end point copies the unrotated start point. Both go through RotatePoint below
            // with the same centre and angle, so they still coincide after rotation.
            double y7 = yc;
            //
            RotatePoint(originX, originY, xc, yc, angle, out xc, out yc);
            RotatePoint(originX, originY, x0, y0, angle, out x0, out y0);
            RotatePoint(originX, originY, x0r, y0r, angle, out x0r, out y0r);
            RotatePoint(originX, originY, x1r, y1r, angle, out x1r, out y1r);
            RotatePoint(originX, originY, x1, y1, angle, out x1, out y1);
            RotatePoint(originX, originY, x2, y2, angle, out x2, out y2);
            RotatePoint(originX, originY, x2r, y2r, angle, out x2r, out y2r);
            RotatePoint(originX, originY, x3r, y3r, angle, out x3r, out y3r);
            RotatePoint(originX, originY, x3, y3, angle, out x3, out y3);
            RotatePoint(originX, originY, x4, y4, angle, out x4, out y4);
            RotatePoint(originX, originY, x4r, y4r, angle, out x4r, out y4r);
            RotatePoint(originX, originY, x5r, y5r, angle, out x5r, out y5r);
            RotatePoint(originX, originY, x5, y5, angle, out x5, out y5);
            RotatePoint(originX, originY, x6, y6, angle, out x6, out y6);
            RotatePoint(originX, originY, x6r, y6r, angle, out x6r, out y6r);
            RotatePoint(originX, originY, x7r, y7r, angle, out x7r, out y7r);
            RotatePoint(originX, originY, x7, y7, angle, out x7, out y7);
            //
            MoveTo(stream, xc, yc);
            LineTo(stream, x0, y0);
            CurveTo(stream, x0r, y0r, x1r, y1r, x1, y1);
            LineTo(stream, x2, y2);
            CurveTo(stream, x2r, y2r, x3r, y3r, x3, y3);
            LineTo(stream, x4, y4);
            CurveTo(stream, x4r, y4r, x5r, y5r, x5, y5);
            LineTo(stream, x6, y6);
            CurveTo(stream, x6r, y6r, x7r, y7r, x7, y7);
        }

        /// <summary>
        /// argArray holds x,y pairs. The first pair opens the subpath, each later pair adds a
        /// straight segment, and the outline is then closed. It needs at least two values and an
        /// even count, since each step reads index and index + 1.
        /// </summary>
        internal static void WritePolygon(Stream stream, double[] argArray)
        {
            MoveTo(stream, argArray[0], argArray[1]);
            for (int index = 2; index < argArray.Length; index += 2)
            {
                LineTo(stream, argArray[index], argArray[index + 1]);
            }
            ClosePath(stream);
        }

        /// <summary>
        /// Each inner array becomes its own closed subpath, written in array order.
        /// </summary>
        internal static void WritePolygons(Stream stream, double[][] paths)
        {
            for (int index = 0; index < paths.Length; index++)
            {
                WritePolygon(stream, paths[index]);
            }
        }

        /// <summary>
        /// Writes an ellipse fitted in the box at (originX, originY) of the given size, rotated
        /// about that corner, as four cubic curves with 0.55 control arms. It starts at the middle
        /// of the side x = originX + width and passes (originX + rx, originY + height), the middle
        /// of the x = originX side, and (originX + rx, originY). It then returns to the start
        /// without ClosePath. Example: width 4 and height 2 start at (4,1), with first controls
        /// (4,1.55) and (3.1,2) and an end at (2,2).
        /// </summary>
        internal static void WriteEllipse(Stream stream, double originX, double originY, double width, double height, double angle)
        {
            double rx_curv = 0.55;
            double rx = width / 2;
            double ry = height / 2;
            double xc = originX + width;
            double yc = originY + ry;
            double x0r = originX + width;
            double y0r = originY + ry + rx_curv * ry;
            double x0b = originX + rx + rx_curv * rx;
            double y0b = originY + height;
            double x1b = originX + rx;
            double y1b = originY + height;
            double x1r = originX + rx - rx_curv * rx;
            double y1r = originY + height;
            double x2r = originX;
            double y2r = originY + ry + rx_curv * ry;
            double x2 = originX;
            double y2 = originY + ry;
            double x3r = originX;
            double y3r = originY + ry - rx_curv * ry;
            double x3b = originX + rx - rx_curv * rx;
            double y3b = originY;
            double x4b = originX + rx;
            double y4b = originY;
            double x4r = originX + rx + rx_curv * rx;
            double y4r = originY;
            double x5r = originX + width;
            double y5r = originY + ry - rx_curv * ry;
            double x5 = originX + width;
            // The last end point repeats the start coordinates; both are rotated the same way, so
            // the outline closes on itself.
            double y5 = originY + ry;
            //
            RotatePoint(originX, originY, xc, yc, angle, out xc, out yc);
            RotatePoint(originX, originY, x0r, y0r, angle, out x0r, out y0r);
            RotatePoint(originX, originY, x0b, y0b, angle, out x0b, out y0b);
            RotatePoint(originX, originY, x1b, y1b, angle, out x1b, out y1b);
            RotatePoint(originX, originY, x1r, y1r, angle, out x1r, out y1r);
            RotatePoint(originX, originY, x2r, y2r, angle, out x2r, out y2r);
            RotatePoint(originX, originY, x2, y2, angle, out x2, out y2);
            RotatePoint(originX, originY, x3r, y3r, angle, out x3r, out y3r);
            RotatePoint(originX, originY, x3b, y3b, angle, out x3b, out y3b);
            RotatePoint(originX, originY, x4b, y4b, angle, out x4b, out y4b);
            RotatePoint(originX, originY, x4r, y4r, angle, out x4r, out y4r);
            RotatePoint(originX, originY, x5r, y5r, angle, out x5r, out y5r);
            RotatePoint(originX, originY, x5, y5, angle, out x5, out y5);
            //
            MoveTo(stream, xc, yc);
            CurveTo(stream, x0r, y0r, x0b, y0b, x1b, y1b);
            CurveTo(stream, x1r, y1r, x2r, y2r, x2, y2);
            CurveTo(stream, x3r, y3r, x3b, y3b, x4b, y4b);
            CurveTo(stream, x4r, y4r, x5r, y5r, x5, y5);
        }

        /// <summary>
        /// Arc like ComputeArcBezierPoints, but written straight to the stream after rotation about the origin.
        /// command 0 leaves the arc open. Command 1 starts at the centre with a line to the arc
        /// start and closes, as a pie. Command 2 closes start to end, as a chord.
        /// </summary>
        internal static void WriteArc(Stream stream, double originX, double originY, double width, double height, double startAngle, double sweepAngle, double angle, int command)
        {
            // Step splitting, the control arm factor c and the point formulas match
            // ComputeArcBezierPoints. The same sweep and size therefore give the same points
            // before rotation; the worked numbers there apply here too.
            double angleStep;
            int numSteps;
            if (Math.Abs(sweepAngle) <= 90)
            {
                angleStep = sweepAngle;
                numSteps = 1;
            }
            else
            {
                numSteps = (int)Math.Ceiling((Math.Abs(sweepAngle) / 90.0));
                angleStep = sweepAngle / numSteps;
            }

            double rx = (width / 2);
            double ry = (height / 2);

            double a = angleStep * Math.PI / 360;
            double c = Math.Abs(((4.0 / 3.0) * (1 - Math.Cos(a)) / Math.Sin(a)));

            // Only the first segment writes the move, plus the line from the centre for command 1.
            // Later segments start where the previous curve ended, so their own start points are
            // never written.
            bool bNeedMove = true;

            for (int step = 0; step < numSteps; step++)
            {
                // After rotation, this centre point is where command 1 starts, before its line to
                // the arc.
                double mx = originX + (width / 2);
                double my = originY + (height / 2);
                double angle_start = (startAngle + step * angleStep) * Math.PI / 180.0;
                double angle_end = (startAngle + (step + 1) * angleStep) * Math.PI / 180.0;
                double cosStart = Math.Cos(angle_start);
                double cosEnd = Math.Cos(angle_end);
                double sinStart = Math.Sin(angle_start);
                double sinEnd = Math.Sin(angle_end);
                double[] parameters = null;

                if (angleStep > 0)
                {
                    parameters = new double[]
                    {
                    (mx + rx * cosStart),
                    (my - ry * sinStart),
                    (mx + rx * (cosStart - (c * sinStart))),
                    (my - ry * (sinStart + (c * cosStart))),
                    (mx + rx * (cosEnd + (c * sinEnd))),
                    (my - ry * (sinEnd - (c * cosEnd))),
                    (mx + rx * cosEnd),
                    (my - ry * sinEnd)
                    };
                }
                else
                {
                    parameters = new double[]
                    {
                    (mx + rx * cosStart),
                    (my - ry * sinStart),
                    (mx + rx * (cosStart + (c * sinStart))),
                    (my - ry * (sinStart - (c * cosStart))),
                    (mx + rx * (cosEnd - (c * sinEnd))),
                    (my - ry * (sinEnd + (c * cosEnd))),
                    (mx + rx * cosEnd),
                    (my - ry * sinEnd)
                    };
                }

                // transform back to destination coordinate system
                RotatePoint(originX, originY, mx, my, angle, out mx, out my);
                RotatePoint(originX, originY, parameters[0], parameters[1], angle, out parameters[0], out parameters[1]);
                RotatePoint(originX, originY, parameters[2], parameters[3], angle, out parameters[2], out parameters[3]);
                RotatePoint(originX, originY, parameters[4], parameters[5], angle, out parameters[4], out parameters[5]);
                RotatePoint(originX, originY, parameters[6], parameters[7], angle, out parameters[6], out parameters[7]);

                if (bNeedMove)
                {
                    // A command other than 0, 1 or 2 writes no move, so the first curve continues
                    // from whatever point the stream was left at, and no ClosePath follows.
                    switch (command)
                    {
                        case 0:
                        case 2:
                            MoveTo(stream, parameters[0], parameters[1]);
                            break;

                        case 1:
                            MoveTo(stream, mx, my);
                            LineTo(stream, parameters[0], parameters[1]);
                            break;
                    }
                    bNeedMove = false;
                }
                // Each segment writes only its two control points and its end point.
                CurveTo(stream, parameters[2], parameters[3], parameters[4], parameters[5], parameters[6], parameters[7]);
            }
            if ((command == 1) || (command == 2))
            {
                // close private path as close drawing element
                ClosePath(stream);
            }
        }

        /// <summary>
        /// Opens a new subpath at (x0, y0) and adds one cubic curve; the path is left open.
        /// </summary>
        internal static void WriteBezier(Stream stream, double x0, double y0, double x1, double y1, double x2, double y2, double x3, double y3)
        {
            MoveTo(stream, x0, y0);
            CurveTo(stream, x1, y1, x2, y2, x3, y3);
        }

        /// <summary>
        /// argArray is a start point followed by six values per curve: two control points and an
        /// end point. Eight values give one curve and fourteen give two. The outline is closed
        /// after the last curve.
        /// </summary>
        internal static void WriteClosedCurves(Stream stream, double[] argArray)
        {
            MoveTo(stream, argArray[0], argArray[1]);
            for (int index = 2; index < argArray.Length; index += 6)
            {
                CurveTo(stream, argArray[index], argArray[index + 1], argArray[index + 2], argArray[index + 3], argArray[index + 4], argArray[index + 5]);
            }
            ClosePath(stream);
        }

        /// <summary>
        /// Translate, rotate, scale pattern origin.  Open/close pattern and serialize command string.
        /// </summary>
        /// <param name="stream">Stream to serialize command string.</param>
        /// <param name="openTypeTag">First command string beetween pattern definition;  Represent pattern denote.</param>
        internal static void DrawXObject(Stream stream, string openTypeTag, double originX, double originY,
            double width, double height, double angle, double rulerX, double rulerY, int fillPatScaleX, int fillPatScaleY)
        {
            // Convert angle to clockwise corrdinate system
            angle = -angle;

            // Result matrix represent Rotate * Translate * Scale
            // Note : we want to rotate pattern around origin.
            double sin = Math.Sin(Math.PI * angle / 180.0);
            double cos = Math.Cos(Math.PI * angle / 180.0);

            // Default anchor: the origin moved height units along the rotated Y axis. With angle 0
            // (sin 0, cos 1) it is (originX, originY + height).
            double ptOriginX = originX - height * sin, ptOriginY = originY + height * cos;
            // A scale of -1 picks another anchor corner. With both at -1 the anchor is the rotated
            // far end of the bottom edge. With only X at -1 it is the origin itself. With only Y
            // at -1 it is the rotated far corner. -angle undoes the earlier negation for
            // RotatePoint.
            if ((fillPatScaleX == -1) && (fillPatScaleY == -1))
            {
                RotatePoint(originX, originY, originX + width, originY, -angle, out ptOriginX, out ptOriginY);
            }
            else if (fillPatScaleX == -1)
            {
                ptOriginX = originX;
                ptOriginY = originY;
            }
            else if (fillPatScaleY == -1)
            {
                RotatePoint(originX, originY, originX + width, originY + height, -angle, out ptOriginX, out ptOriginY);
            }

            // Writes the same token as SaveGraphicsState, before the two matrices.
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33339));

            // Translate, rotate
            TreeNodeSerializer.WriteNumbers(stream, new double[] { cos, sin, -sin, cos, ptOriginX, ptOriginY });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));

            // Scale
            TreeNodeSerializer.WriteNumbers(stream, new double[] { rulerX * fillPatScaleY, 0, 0, -rulerY * fillPatScaleX, 0, 0 });
            // For the scale array just written: rulerX 2 and rulerY 3 with both scales 1 give {2,
            // 0, 0, -3, 0, 0}. With fillPatScaleX -1 and fillPatScaleY 1, the fourth value becomes
            // 3.
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286188));

            // Pattern command string
            TreeNodeSerializer.WriteString(stream, openTypeTag + XmlFileSite.SaveToolbox(286485));
        }

        /// <summary>
        /// Writes one complete text object in order: the matrix and baseline value, the font
        /// selection, the raw character bytes, and the closing token.
        /// </summary>
        internal static void WriteText(Stream stream, byte[] charData, string fontTag, double charSpacing, int baseLineProfile, double horPosition, double vertPosition, double degreeRotation)
        {
            BeginText(stream, baseLineProfile, horPosition, vertPosition, degreeRotation);
            SetFont(stream, fontTag, charSpacing);
            ShowTextArray(stream, charData);
            EndText(stream);
        }

        /// <summary>
        /// The rotation is negated before its sine and cosine are taken, as in DrawXObject. The
        /// matrix {cos, sin, sin, -cos, x, y} has determinant -1, so besides rotating it mirrors
        /// one axis. At degreeRotation 0 it is {1, 0, 0, -1, horPosition, vertPosition}, which
        /// flips Y. baseLineProfile is written as integer text joined to a fixed token.
        /// </summary>
        internal static void BeginText(Stream stream, int baseLineProfile, double horPosition, double vertPosition, double degreeRotation)
        {
            double angle = -degreeRotation;
            double sin = Math.Sin(Math.PI * angle / 180.0);
            double cos = Math.Cos(Math.PI * angle / 180.0);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33344));
            TreeNodeSerializer.WriteNumbers(stream, new double[] { cos, sin, sin, -cos, horPosition, vertPosition });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33365));
            TreeNodeSerializer.WriteString(stream, baseLineProfile + XmlFileSite.SaveToolbox(286498));
        }

        /// <summary>
        /// Uses the integer writer, so charRun is written as a whole number rather than through the
        /// double formatting used elsewhere.
        /// </summary>
        internal static void SetTextRenderingMode(Stream stream, int charRun)
        {
            TreeNodeSerializer.WriteIntegers(stream, new long[] { charRun });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33358));
        }

        /// <summary>
        /// Writes an opening bracket byte and then charData verbatim. No escaping or encoding
        /// happens here, so the bytes must already be in their final form. A null charData throws
        /// when its Length is read.
        /// </summary>
        internal static void ShowTextArray(Stream stream, byte[] charData)
        {
            stream.WriteByte(91); // '['
            stream.Write(charData, 0, charData.Length);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286507));
        }

        internal static void CloseConfig(Stream stream, double fontSize)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { fontSize });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286518));
        }

        /// <summary>
        /// Writes two values in argument order, angle first, then the token.
        /// </summary>
        internal static void MoveTextPosition(Stream stream, double angle, double fontSize)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { angle, fontSize });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(11653));
        }

        /// <summary>
        /// The tag is joined to the same suffix the pattern colour writers put after their tags.
        /// charSpacing then follows as the operand, and a final token ends the command.
        /// </summary>
        internal static void SetFont(Stream stream, string opentype_tag, double charSpacing)
        {
            TreeNodeSerializer.WriteString(stream, opentype_tag + XmlFileSite.SaveToolbox(13304));
            TreeNodeSerializer.WriteNumbers(stream, new double[] { charSpacing });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33351));
        }

        /// <summary>
        /// Closing token for the object opened by BeginText; WriteText always pairs the two.
        /// </summary>
        internal static void EndText(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(33372));
        }

        internal static void BuildWindow(Stream stream, double textColor)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { textColor });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286525));
        }

        internal static void ResolveImage(Stream stream, double value)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { value });
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286532));
        }

        /// <summary>
        /// Load new symbol set to font exitended (use soft font).
        /// </summary>
        internal static void BeginMarkedContent(Stream stream, string symbolsetCode)
        {
            string escapeSequence = DirectoryDictionary.EscapeName(symbolsetCode, symbolsetCode.StartsWith(XmlFileSite.SaveToolbox(330)));

            TreeNodeSerializer.WriteString(stream, escapeSequence + XmlFileSite.SaveToolbox(286539));
        }

        /// <summary>
        /// Load new soft font to physical printer font
        /// </summary>
        internal static void BeginMarkedContent(Stream stream, string symbolsetCode, Mivoza.Pdf.Core.Cos.PdfCosDictionary fontDict)
        {
            string escapeSequence = DirectoryDictionary.EscapeName(symbolsetCode, symbolsetCode.StartsWith(XmlFileSite.SaveToolbox(330)));
            TreeNodeSerializer.WriteString(stream, escapeSequence + XmlFileSite.SaveToolbox(13304));
            MenuItemConverter pdfDiagnosticsWriter = new MenuItemConverter(0, stream, new RegistryTable(), false);
            fontDict.Write(pdfDiagnosticsWriter, 0);
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286550));
        }

        /// <summary>
        /// Free font header from font memory.
        /// </summary>
        internal static void BeginOptionalContent(Stream stream, string symbolsetCode)
        {
            // Unlike BeginMarkedContent, symbolsetCode is placed between two tokens without going
            // through EscapeName.
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286561) + symbolsetCode + XmlFileSite.SaveToolbox(286550));
        }

        /// <summary>
        /// One fixed token with no operands.
        /// </summary>
        internal static void EndMarkedContent(Stream stream)
        {
            TreeNodeSerializer.WriteString(stream, XmlFileSite.SaveToolbox(286570));
        }
    }
}
