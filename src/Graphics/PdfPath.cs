using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents path - a sequence of straight and curved segments that can be stroked, filled and used as clipping path.
	/// </summary>
	public class PdfPath
	{
		#region private data

		private double minX;
		private double minY;
		private double maxX;
		private double maxY;
		private PdfBlockStream pathStream;
		private PdfPoint currentPoint;
		PdfPoint reflectedControlPoint;

		#endregion


		/// <summary>
		/// Initializes new instance of PdfPath class.
		/// </summary>
		public PdfPath()
		{
			pathStream = new PdfBlockStream();
			currentPoint = new PdfPoint();
			reflectedControlPoint = null;
			// The bounds start out inverted, so the first point given to UpdateBounds sets both
			// the minimum and the maximum.
			minX = minY = Double.MaxValue;
			maxX = maxY = Double.MinValue;
		}

		internal PdfBlockStream PathStream
		{
			get
			{
				return pathStream;
			}
		}

		internal PdfPoint CurrentPoint
		{
			get
			{
				return currentPoint;
			}
		}

		internal PdfVisualRectangle Bounds
		{
			get
			{
				// If the path is empty, the inverted start values give a rectangle with a huge
				// negative width and height.
				return new PdfVisualRectangle(minX, minY, maxX - minX, maxY - minY);
			}
		}

		/// <summary>
		/// Control points are included in the bounds as well, so for curves the result can be
		/// larger than the shape that is actually drawn.
		/// </summary>
		void UpdateBounds(double x, double y)
		{
			if (x < minX)
			{
				minX = Math.Min(x, minX);
			}
			if (y < minY)
			{
				minY = Math.Min(y, minY);
			}
			if (x > maxX)
			{
				maxX = Math.Max(x, maxX);
			}
			if (y > maxY)
			{
				maxY = Math.Max(y, maxY);
			}
		}

		/// <summary>
		/// Start a new sub path (PDF - m operator).
		/// </summary>
		public void StartSubpath(double x, double y)
		{
			currentPoint.X = x;
			currentPoint.Y = y;
			PaneAttribute.MoveTo(pathStream, x, y);
			// A move, line, or polygon clears the reflected point, so a following smooth curve
			// uses the current point as its first control point.
			reflectedControlPoint = null;
			UpdateBounds(x, y);
		}
		
		/// <summary>
		/// Start a new sub path at the point relative to the current point.
		/// </summary>
		internal void StartRelativeSubpath(double dx, double dy)
		{
			// This is relative: for example, a current point of (10,5) with dx=2, dy=-1 moves to
			// (12,4).
			currentPoint.X += dx;
			currentPoint.Y += dy;
			PaneAttribute.MoveTo(pathStream, currentPoint.X, currentPoint.Y);
			reflectedControlPoint = null;
			UpdateBounds(currentPoint.X, currentPoint.Y);
		}

		/// <summary>
		/// Append a straight line segment from the current point to the point (PDF - l operator).
		/// </summary>
		public void AddLineTo(double x, double y)
		{
			currentPoint.X = x;
			currentPoint.Y = y;
			PaneAttribute.LineTo(pathStream, x, y);
			reflectedControlPoint = null;
			UpdateBounds(currentPoint.X, currentPoint.Y);
		}

		internal void AddRelativeLineTo(double dx, double dy)
		{
			currentPoint.X += dx;
			currentPoint.Y += dy;
			PaneAttribute.LineTo(pathStream, currentPoint.X, currentPoint.Y);
			reflectedControlPoint = null;
			UpdateBounds(currentPoint.X, currentPoint.Y);
		}
		
		/// <summary>
		/// Append multiple straight line segments from the first and then from each point in the array to the next point provided in the array.
		/// </summary>
		public void AddPolyLineTo(PdfPoint[] points)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points", "Points is null.");
			}
			// Each point is emitted as a line segment. The stored current point is only updated
			// after the loop finishes.
			for (int i = 0; i < points.Length; i++)
			{
				PaneAttribute.LineTo(pathStream, points[i].X, points[i].Y);
				UpdateBounds(points[i].X, points[i].Y);
			}
			// An empty array passes the null check and then fails at this line, because index -1
			// is out of range.
			currentPoint.X = points[points.Length - 1].X;
			currentPoint.Y = points[points.Length - 1].Y;
			reflectedControlPoint = null;
		}
		
		/// <summary>
		/// Append multiple straight line segments from the first and then from each point in the array to the next point provided in the array. Last point is connected back to the first point of the array.
		/// </summary>
		public void AddPolygon(PdfPoint[] points)
		{
			if(points == null || points.Length == 0)
			{
				throw new ArgumentNullException("points", "Points is null or empty.");
			}
			// The polygon begins a new subpath at its first point and is closed with h after the
			// loop.
			PaneAttribute.MoveTo(pathStream, points[0].X, points[0].Y);
			UpdateBounds(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
			{
				PaneAttribute.LineTo(pathStream, points[i].X, points[i].Y);
				UpdateBounds(points[i].X, points[i].Y);
			}
			PaneAttribute.ClosePath(pathStream);
			// The current point is set to the last vertex and not the first, even though closing
			// the subpath returns the pen to the start.
			currentPoint.X = points[points.Length - 1].X;
			currentPoint.Y = points[points.Length - 1].Y;
			reflectedControlPoint = null;
		}
		
		/// <summary>
		/// Adds rectangle to the path.
		/// </summary>
		public void AddRectangle(double left, double top, double width, double height)
		{
			// This call does not change currentPoint or reflectedControlPoint.
			PaneAttribute.ExtractProcess(pathStream, left, top, width, height, 0);
			UpdateBounds(left, top);
			UpdateBounds(left + width, top + height);
		}

		/// <summary>
		/// Adds rectangle with rounded corners to the path.
		/// </summary>
		public void AddRoundRectangle(double left, double top, double width, double height, double ellipseWidth, double ellipseHeight)
		{
			PaneAttribute.WriteRoundRectangleFromCorners(pathStream, left, top, width, height, ellipseWidth, ellipseHeight, 0);
			UpdateBounds(left, top);
			UpdateBounds(left + width, top + height);
		}

		/// <summary>
		/// Append a cubic Bezier curve to the path (PDF - c operator).
		/// </summary>
		public void AddBezierTo(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			PaneAttribute.CurveTo(pathStream, x1, y1, x2, y2, x3, y3);
			currentPoint.X = x3;
			currentPoint.Y = y3;
			// The second control point is mirrored through the end point, so a following smooth
			// curve continues with the same tangent. For example, with x2=4 and x3=6, the
			// reflected x is 8.
			reflectedControlPoint = new PdfPoint(x3 + (x3 - x2), y3 + (y3 - y2));
			UpdateBounds(x1, y1);
			UpdateBounds(x2, y2);
			UpdateBounds(x3, y3);
		}

		internal void AddRelativeBezierTo(double dx1, double dy1, double dx2, double dy2, double dx3, double dy3)
		{
			AddBezierTo(currentPoint.X + dx1, currentPoint.Y + dy1, currentPoint.X + dx2, currentPoint.Y + dy2, currentPoint.X + dx3, currentPoint.Y +
				dy3);
		}

		/// <summary>
		/// Append a cubic Bezier curve to the path. First guiding point is not specified explicitly, it is the reflection of the previous curve's second guiding point or the current point.
		/// </summary>
		internal void AddSmoothBezierTo(double x2, double y2, double x3, double y3)
		{
			// If there was no earlier curve, the first control point falls back to the current
			// point, which gives a curve equivalent to the PDF v form.
			if (reflectedControlPoint != null)
			{
				PaneAttribute.CurveTo(pathStream, reflectedControlPoint.X, reflectedControlPoint.Y, x2, y2, x3, y3);
				UpdateBounds(reflectedControlPoint.X, reflectedControlPoint.Y);
			}
			else
			{
				PaneAttribute.CurveTo(pathStream, currentPoint.X, currentPoint.Y, x2, y2, x3, y3);
				UpdateBounds(currentPoint.X, currentPoint.Y);
			}
			UpdateBounds(x2, y2);
			UpdateBounds(x3, y3);
			currentPoint.X = x3;
			currentPoint.Y = y3;
			reflectedControlPoint = new PdfPoint(x3 + (x3 - x2), y3 + (y3 - y2));
		}

		internal void AddRelativeSmoothBezierTo(double dx2, double dy2, double dx3, double dy3)
		{
			AddSmoothBezierTo(currentPoint.X + dx2, currentPoint.Y + dy2, currentPoint.X + dx3, currentPoint.Y + dy3);
		}
		
		internal void AddQuadraticCurveTo(double x1, double y1, double x2, double y2)
		{			
			// This converts a quadratic curve to a cubic one. Each cubic control point lies 2/3 of
			// the way from an end point toward the quadratic control point. For example, with
			// current x=0, x1=3 and x2=6, c1x is 2 and c2x is 4.
			double c1x = x1 * 2 / 3 + currentPoint.X * 1 / 3;
			double c1y = y1 * 2 / 3 + currentPoint.Y * 1 / 3;
			double c2x = x1 * 2 / 3 + x2 * 1 / 3;
			double c2y = y1 * 2 / 3 + y2 * 1 / 3;

			PaneAttribute.CurveTo(pathStream, c1x, c1y, c2x, c2y, x2, y2);
			currentPoint.X = x2;
			currentPoint.Y = y2;
			UpdateBounds(c1x, c1y);
			UpdateBounds(c2x, c2y);
			UpdateBounds(x2, y2);
			// The reflection uses the quadratic control point (x1,y1), so a following smooth
			// quadratic curve mirrors that point.
			reflectedControlPoint = new PdfPoint(x2 + (x2 - x1), y2 + (y2 - y1));
		}

		internal void AddRelativeQuadraticCurveTo(double dx1, double dy1, double dx2, double dy2)
		{
			AddQuadraticCurveTo(currentPoint.X + dx1, currentPoint.Y + dy1, currentPoint.X + dx2, currentPoint.Y + dy2);
		}

		internal void AddSmoothQuadraticCurveTo(double x, double y)
		{
			// For a smooth quadratic curve, the control point is the reflected one, or the current
			// point when no curve came before.
			if (reflectedControlPoint != null)
			{
				AddQuadraticCurveTo(reflectedControlPoint.X, reflectedControlPoint.Y, x, y);
			}
			else
			{
				AddQuadraticCurveTo(currentPoint.X, currentPoint.Y, x, y);
			}
		}

		internal void AddRelativeSmoothQuadraticCurveTo(double dx, double dy)
		{
			AddSmoothQuadraticCurveTo(currentPoint.X + dx, currentPoint.Y + dy);
		}
		
		/// <summary>
		/// Append multiple cubic Bezier curves to the path given array of points. Each group of three points holds guiding point, guiding point and end point.
		/// </summary>
		public void AddPolyBezierTo(PdfPoint[] points)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points", "Points is null.");
			}
			// Only a minimum length is checked. If the length is not a multiple of three, such as
			// 4 or 5, the last group indexes past the end of the array.
			if (points.Length < 3)
			{
				throw new ArgumentException("Points length must be more than 2.", "points");
			}
			for (int i = 0; i < points.Length; i += 3)
			{
				AddBezierTo(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
			}
		}
		
		/// <summary>
		/// Adds ellipse to the path.
		/// </summary>
		public void AddEllipse(double left, double top, double width, double height)
		{
			PaneAttribute.WriteEllipse(pathStream, left, top, width, height, 0);
			UpdateBounds(left, top);
			UpdateBounds(left + width, top + height);			
		}
		
		/// <summary>
		/// Close subpath. Append a straight line segment from the current point to the starting point of the path (PDF - h operator). Connectivity is not guaranteed in areas where a path is intersecting itself, for example in pentagram.
		/// </summary>
		public void CloseSubpath()
		{
			PaneAttribute.ClosePath(pathStream);
			reflectedControlPoint = null;
		}
	}
}
