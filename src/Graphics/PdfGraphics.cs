using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.FormattedContent;
using Mivoza.Pdf.Graphics.Shadings;
using Mivoza.Pdf.Graphics.Svg;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Represents a PDF graphics.
	/// </summary>
	public class PdfGraphics
	{
		/// <summary>
		/// A PDF graphics container.
		/// </summary>
		protected PdfContentStreamContainer graphicsContainer;

		private PdfCosStream contentStream;
		/// <summary>
		/// Stack of graphics states. It always holds at least the base state pushed by the
		/// constructor and by ClearContent.
		/// </summary>
		private Stack<PdfGraphicsState> graphicsStates;

		internal PdfGraphics(PdfContentStreamContainer container)
		{
			graphicsContainer = container;

			graphicsStates = new Stack<PdfGraphicsState>();
			// The base state; RestoreGraphicsState refuses to remove it.
			graphicsStates.Push(new PdfGraphicsState());

			this.contentStream = new PdfCosStream();
			this.contentStream.InternalStream = new PdfBlockStream();
			// The content stream starts with a fresh block stream, so drawing calls can write
			// immediately.
			this.contentStream.IsNewStream = true;
		}
		
		internal PdfContentStreamContainer Container
		{
			get
			{
				return graphicsContainer;
			}
		}

		internal PdfCosStream ContentStream
		{
			get
			{
				return contentStream;
			}

			set
			{
				contentStream = value;
			}
		}

		/// <summary>
		/// The current state is the top of the stack, and every pen and brush is applied through
		/// it.
		/// </summary>
		internal PdfGraphicsState CurrentState
		{
			get
			{
				return graphicsStates.Peek();
			}
		}
		
		/// <summary>
		/// Resets the content for reuse: drops any filter, empties or recreates the stream, and
		/// leaves exactly one fresh base state.
		/// </summary>
		internal virtual void ClearContent()
		{
			// The filter is removed because the stream is about to hold uncompressed data again.
			contentStream[PdfNames.Filter] = null;

			if(contentStream.InternalStream != null)
			{
				contentStream.InternalStream.SetLength(0);
			}
			else
			{
				contentStream.InternalStream = new PdfBlockStream();
			}

			// Clearing and pushing a new base state discards any saves that were not restored.
			graphicsStates.Clear();
			graphicsStates.Push(new PdfGraphicsState());
		}

		/// <summary>
		/// Draws a line connecting the two points specified by the coordinate pairs.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x1">
		/// The x-coordinate of first point.
		/// </param>
		/// <param name="y1">
		/// The y-coordinate of first point.
		/// </param>
		/// <param name="x2">
		/// The x-coordinate of second point.
		/// </param>
		/// <param name="y2">
		/// The y-coordinate of second point.
		/// </param>
		public void DrawLine(PdfPen pen, double x1, double y1, double x2, double y2)
		{
			// A null pen writes nothing and throws nothing, whatever the documentation above says.
			if (pen != null)					
			{
                // The pen is applied before the geometry, so the stroke uses it.
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                PaneAttribute.WriteLine((Stream)contentStream.InternalStream, x1, y1, x2, y2);
                PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
			}
		}
		
		/// <summary>
		/// Draws a line connecting two points.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="pt1">
		/// The first point.
		/// </param>
		/// <param name="pt2">
		/// The second point.
		/// </param>
		public void DrawLine(PdfPen pen, PdfPoint pt1, PdfPoint pt2)
		{
			DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
		}

		/// <summary>
		/// Draws a rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle to draw.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle to draw.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle to draw.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle to draw.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawRectangle(PdfPen pen, double x, double y, double width, double height)
		{
			DrawRectangle(pen, null, x, y, width, height, 0);
		} 

		/// <summary>
		/// Draws a rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle to draw.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle to draw.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle to draw.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle to draw.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawRectangle(PdfPen pen, double x, double y, double width, double height, double rotation)
		{
			DrawRectangle(pen, null, x, y, width, height, rotation);
		}

		/// <summary>
		/// Draws a filled rectangle.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle to fill.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle to fill.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle to fill.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle to fill.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawRectangle(PdfBrush brush, double x, double y, double width, double height)
		{
			DrawRectangle(null, brush, x, y, width, height, 0);
		}

		/// <summary>
		/// Draws a filled rectangle.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle to fill.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle to fill.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle to fill.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle to fill.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawRectangle(PdfBrush brush, double x, double y, double width, double height, double rotation)
		{
			DrawRectangle(null, brush, x, y, width, height, rotation);
		}

		/// <summary>
		/// Draws a rectangle with a border and/or fills in a rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawRectangle(PdfPen pen, PdfBrush brush, double x, double y, double width, double height)
		{
			DrawRectangle(pen, brush, x, y, width, height, 0);
		}
		
		/// <summary>
		/// Draws a rectangle with a border and/or fills in a rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawRectangle(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double rotation)
		{
			// With neither pen nor brush, nothing is written.
			if (pen != null || brush != null)
			{
                // Both the pen and the brush are handed on, even when one of them is null.
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                PaneAttribute.ExtractProcess((Stream)contentStream.InternalStream, x, y, width, height, rotation);

				// Both present means stroke and fill. A pen only means stroke, and a brush only
				// means fill.
				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}

		/// <summary>
		/// Draws the specified rectangle. The edges of the rectangle are rounded.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawRoundRectangle(PdfPen pen, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight)
		{
			DrawRoundRectangle(pen, null, x, y, width, height, ellipseWidth, ellipseHeight, 0);
		}
		
		/// <summary>
		/// Draws the specified rectangle. The edges of the rectangle are rounded.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawRoundRectangle(PdfPen pen, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight, double rotation)
		{
			DrawRoundRectangle(pen, null, x, y, width, height, ellipseWidth, ellipseHeight, rotation);
		}

		/// <summary>
		/// Draws a filled rectangle. The edges of the rectangle are rounded.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawRoundRectangle(PdfBrush brush, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight)
		{
			DrawRoundRectangle(null, brush, x, y, width, height, ellipseWidth, ellipseHeight, 0);
		}

		/// <summary>
		/// Draws a filled rectangle. The edges of the rectangle are rounded.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawRoundRectangle(PdfBrush brush, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight, double rotation)
		{
			DrawRoundRectangle(null, brush, x, y, width, height, ellipseWidth, ellipseHeight, rotation);
		}

		/// <summary>
		/// Draws the specified rectangle. The edges of the rectangle are rounded. Optionally fills the rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawRoundRectangle(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight)
		{
			DrawRoundRectangle(pen, brush, x, y, width, height, ellipseWidth, ellipseHeight, 0);
		}

		/// <summary>
		/// Draws the specified rectangle. The edges of the rectangle are rounded. Optionally fills the rectangle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="ellipseWidth">
		/// The width of the rounded corner.
		/// </param>
		/// <param name="ellipseHeight">
		/// The height of the rounded corner.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawRoundRectangle(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double ellipseWidth, double ellipseHeight, double rotation)
		{
			// The same pen and brush rules as DrawRectangle apply.
			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                PaneAttribute.WriteRoundRectangle((Stream)contentStream.InternalStream, x, y, width, height, ellipseWidth, ellipseHeight, rotation);

				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}
		
		/// <summary>
		/// Draws a path.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="path">
		/// The path to draw.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawPath(PdfPen pen, PdfPath path)
		{
			DrawPath(pen, null, path);
		}
		
		/// <summary>
		/// Draws a path.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="path">
		/// The path to draw.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawPath(PdfBrush brush, PdfPath path)
		{
			DrawPath(null, brush, path);
		}

		/// <summary>
		/// Draws a path.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="path">
		/// The path to draw.
		/// </param>
		/// <param name="fillMode">
		/// The fill mode used for painting.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawPath(PdfBrush brush, PdfPath path, PdfFillMode fillMode)
		{
			DrawPath(null, brush, path, fillMode);
		}

		/// <summary>
		/// Draws a path.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="path">
		/// The path to draw.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		public void DrawPath(PdfPen pen, PdfBrush brush, PdfPath path)
		{
			DrawPath(pen, brush, path, PdfFillMode.NonZeroWinding);
		}

		/// <summary>
		/// Draws a path.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="path">
		/// The path to draw.
		/// </param>
		/// <param name="fillMode">
		/// The fill mode used for painting.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		public void DrawPath(PdfPen pen, PdfBrush brush, PdfPath path, PdfFillMode fillMode)
		{
			// The path is checked before the pen and brush, so a null path throws even when
			// nothing would be drawn.
			if (path == null)
			{
				throw new ArgumentNullException("path", SR.PathIsNull);
			}

			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                path.PathStream.WriteTo((Stream)contentStream.InternalStream);

				if (pen != null && brush != null)
				{
					// The fill mode selects the combined operator only when both pen and brush are
					// present. A pen only ignores it.
					if (fillMode == PdfFillMode.NonZeroWinding)
					{
                        PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
					}
					else
					{
                        PaneAttribute.FillStrokeEvenOdd((Stream)contentStream.InternalStream);
					}
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
					// A brush only chooses between the two fill operators by fill mode.
					if (fillMode == PdfFillMode.NonZeroWinding)
					{
                        PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
					}
					else
					{
                        PaneAttribute.FillEvenOdd((Stream)contentStream.InternalStream);
					}
				}
			}
		}
		
		/// <summary>
		/// Draws an ellipse.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawEllipse(PdfPen pen, double x, double y, double width, double height)
		{
			DrawEllipse(pen, null, x, y, width, height, 0);
		}
		
		/// <summary>
		/// Draws an ellipse.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawEllipse(PdfPen pen, double x, double y, double width, double height, double rotation)
		{
			DrawEllipse(pen, null, x, y, width, height, rotation);
		}
		
		/// <summary>
		/// Draws a filled ellipse.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawEllipse(PdfBrush brush, double x, double y, double width, double height)
		{
			DrawEllipse(null, brush, x, y, width, height, 0);
		}
		
		/// <summary>
		/// Draws a filled ellipse.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawEllipse(PdfBrush brush, double x, double y, double width, double height, double rotation)
		{
			DrawEllipse(null, brush, x, y, width, height, rotation);
		}
		
		/// <summary>
		/// Draws an ellipse bordered by a pen and optionally filled by a brush.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawEllipse(PdfPen pen, PdfBrush brush, double x, double y, double width, double height)
		{
			DrawEllipse(pen, brush, x, y, width, height, 0);
		}

		/// <summary>
		/// Draws an ellipse bordered by a pen and optionally filled by a brush.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the ellipse.
		/// </param>
		/// <param name="width">
		/// The width of the ellipse.
		/// </param>
		/// <param name="height">
		/// The height of the ellipse.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawEllipse(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double rotation)
		{
			// The same pen and brush rules apply to ellipses.
			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                PaneAttribute.WriteEllipse((Stream)contentStream.InternalStream, x, y, width, height, rotation);

				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}

		/// <summary>
		/// Draws an arc representing a portion of an ellipse specified by a pair of coordinates, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawArc(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawArc(pen, null, x, y, width, height, startAngle, sweepAngle, 0);
		}
		
		/// <summary>
		/// Draws an arc representing a portion of an ellipse specified by a pair of coordinates, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawArc(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawArc(pen, null, x, y, width, height, startAngle, sweepAngle, rotation);
		}
		
		/// <summary>
		/// Fills a closed shape bounded by the arc of the specified ellipse and the radii specified by the coordinate pairs.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawArc(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawArc(null, brush, x, y, width, height, startAngle, sweepAngle, 0);
		}
		
		/// <summary>
		/// Fills a closed shape bounded by the arc of the specified ellipse and the radii specified by the coordinate pairs.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		public void DrawArc(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawArc(null, brush, x, y, width, height, startAngle, sweepAngle, rotation);
		}
		
		/// <summary>
		/// Draws the specified arc and/or fills it.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawArc(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawArc(pen, brush, x, y, width, height, startAngle, sweepAngle, 0);
		}

		/// <summary>
		/// Draws the specified arc and/or fills it.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the arc.
		/// </param>
		/// <param name="width">
		/// The width of the arc.
		/// </param>
		/// <param name="height">
		/// The height of the arc.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the arc, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle in degrees between startAngle and the end of the arc.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the arc.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawArc(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                // The last argument, 0, selects arc geometry. Pie uses 1 and chord uses 2 in the
                // same call.
                PaneAttribute.WriteArc((Stream)contentStream.InternalStream, x, y, width, height, startAngle, sweepAngle, rotation, 0);

				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}

		/// <summary>
		/// Draws a pie shape specified by a coordinate pair, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		public void DrawPie(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawPie(pen, x, y, width, height, startAngle, sweepAngle, 0);
		}
		
		/// <summary>
		/// Draws a pie shape specified by a coordinate pair, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the pie.
		/// </param>
		public void DrawPie(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawPie(pen, null, x, y, width, height, startAngle, sweepAngle, rotation);
		}
		
		/// <summary>
		/// Draws a filled pie shape specified by a coordinate pair, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		public void DrawPie(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawPie(brush, x, y, width, height, startAngle, sweepAngle, 0);
		}
		
		/// <summary>
		/// Draws a filled pie shape specified by a coordinate pair, a width, a height, a start angle and a sweep angle.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the pie.
		/// </param>
		public void DrawPie(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawPie(null, brush, x, y, width, height, startAngle, sweepAngle, rotation);
		}
		
		/// <summary>
		/// Draws a pie shape bordered by a pen and optionally filled by a brush.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawPie(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawPie(pen, brush, x, y, width, height, startAngle, sweepAngle, 0);
		}

		/// <summary>
		/// Draws a pie shape bordered by a pen and optionally filled by a brush.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the pie.
		/// </param>
		/// <param name="width">
		/// The width of the pie.
		/// </param>
		/// <param name="height">
		/// The height of the pie.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the pie, in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the pie.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the pie.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawPie(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                // Pie uses shape selector 1 in the shared arc writer.
                PaneAttribute.WriteArc((Stream)contentStream.InternalStream, x, y, width, height, startAngle, sweepAngle, rotation, 1);

				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}

		/// <summary>
		/// Draws a shape that represents the intersection of an ellipse and the area bounded by the radii and the start and sweep angles. The lines that form the arc are connected.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		public void DrawChord(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawChord(pen, x, y, width, height, startAngle, sweepAngle, 0);
		}

		/// <summary>
		/// Draws a shape that represents the intersection of an ellipse and the area bounded by the radii and the start and sweep angles. The lines that form the arc are connected.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the chord.
		/// </param>
		public void DrawChord(PdfPen pen, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawChord(pen, null, x, y, width, height, startAngle, sweepAngle, rotation);
		}

		/// <summary>
		/// Fills the interior of a shape that represents the intersection of an ellipse and the area bounded by the radii and the start and sweep angles.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		public void DrawChord(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawChord(brush, x, y, width, height, startAngle, sweepAngle, 0);
		}

		/// <summary>
		/// Fills the interior of a shape that represents the intersection of an ellipse and the area bounded by the radii and the start and sweep angles.
		/// </summary>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the chord.
		/// </param>
		public void DrawChord(PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			DrawChord(null, brush, x, y, width, height, startAngle, sweepAngle, rotation);
		}

		/// <summary>
		/// Draws and optionally fills a shape that represents a chord.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawChord(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			DrawChord(pen, brush, x, y, width, height, startAngle, sweepAngle, 0);
		}

		/// <summary>
		/// Draws and optionally fills a shape that represents a chord.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the chord.
		/// </param>
		/// <param name="width">
		/// The width of the chord.
		/// </param>
		/// <param name="height">
		/// The height of the chord.
		/// </param>
		/// <param name="startAngle">
		/// The starting angle of the chord in degrees, measured clockwise from the x-axis.
		/// </param>
		/// <param name="sweepAngle">
		/// The angle, in degrees, measured clockwise from the startAngle parameter to the end of the chord.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the chord.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null and brush is null.
		/// </exception>
		public void DrawChord(PdfPen pen, PdfBrush brush, double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation)
		{
			if (pen != null || brush != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
                // Chord uses shape selector 2 in the shared arc writer.
                PaneAttribute.WriteArc((Stream)contentStream.InternalStream, x, y, width, height, startAngle, sweepAngle, rotation, 2);

				if (pen != null && brush != null)
				{
                    PaneAttribute.FillStroke((Stream)contentStream.InternalStream);
				}
				else if (pen != null)
				{
                    PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
				}
				else
				{
                    PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
				}
			}
		}

		/// <summary>
		/// Draws a bezier curve.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="pt1">
		/// The point that specifies the starting point of the curve.
		/// </param>
		/// <param name="pt2">
		/// The point that specifies the first control point of the curve.
		/// </param>
		/// <param name="pt3">
		/// The point that specifies the second control point of the curve.
		/// </param>
		/// <param name="pt4">
		/// The point that specifies the ending point of the curve.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawBezier(PdfPen pen, PdfPoint pt1, PdfPoint pt2, PdfPoint pt3, PdfPoint pt4)
		{
			DrawBezier(pen, pt1.X, pt1.Y, pt2.X, pt2.Y, pt3.X, pt3.Y, pt4.X, pt4.Y);
		}

		/// <summary>
		/// Draws a bezier curve.
		/// </summary>
		/// <param name="pen">
		/// A pen.
		/// </param>
		/// <param name="x1">
		/// The x-coordinate of the starting point of the bezier curve.
		/// </param>
		/// <param name="y1">
		/// The y-coordinate of the starting point of the bezier curve.
		/// </param>
		/// <param name="x2">
		/// The x-coordinate of the first control point of the bezier curve.
		/// </param>
		/// <param name="y2">
		/// The y-coordinate of the first control point of the bezier curve.
		/// </param>
		/// <param name="x3">
		/// The x-coordinate of the second control point of the bezier curve.
		/// </param>
		/// <param name="y3">
		/// The y-coordinate of the second control point of the bezier curve.
		/// </param>
		/// <param name="x4">
		/// The x-coordinate of the ending point of the bezier curve.
		/// </param>
		/// <param name="y4">
		/// The y-coordinate of the ending point of the bezier curve.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// pen is null.
		/// </exception>
		public void DrawBezier(PdfPen pen, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			// A null pen writes nothing.
			if (pen != null)
			{
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                PaneAttribute.WriteBezier((Stream)contentStream.InternalStream, x1, y1, x2, y2, x3, y3, x4, y4);
                PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
			}
		}
		
		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">
		/// An image.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the image is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the image is scaled uniformly.
		/// </param>
		/// <returns>
		/// The size of the drawn image.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// image is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
		public PdfSize DrawImage(PdfImage image, double x, double y, double width, double height)
		{
			return this.DrawImage(image, x, y, width, height, 0);
		}
		
		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">
		/// An image.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the image is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the image is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the image.
		/// </param>
		/// <returns>
		/// The size of the drawn image.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// image is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
		public PdfSize DrawImage(PdfImage image, double x, double y, double width, double height, double rotation)
		{
			return DrawImage(image, x, y, width, height, rotation, PdfFlipDirection.NoFlip);
		}
		
		/// <summary>
		/// Draws an image.
		/// </summary>
		/// <param name="image">
		/// An image.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the image is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the image is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the image.
		/// </param>
		/// <param name="flipDirection">
		/// A pdf flip direction.
		/// </param>
		/// <returns>
		/// The size of the drawn image.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// image is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
		public PdfSize DrawImage(PdfImage image, double x, double y, double width, double height, double rotation, PdfFlipDirection flipDirection)
		{
			// The image must not be null. Width and height are validated before any resource is
			// registered.
			if (image == null)
			{
				throw new ArgumentNullException("image", SR.ImageIsNull);
			}
			
			// Both sides zero is rejected because the ratio can fill in only one missing side. A
			// single zero side is allowed and derived below.
			if (width == 0 && height == 0)
			{
				throw new ArgumentOutOfRangeException(SR.ImageWidthAndHeightEqual0);
			}
			
			PdfSize size = new PdfSize(width, height);

			if (image.Orientation == ImageOrientation.Landscape)
			{
                string text2 = graphicsContainer.AddXObjectResource(image.CosStream);

				// Aspect ratio of the source image, width over height. All three branches below
				// rely on it to derive the missing or limiting side. For example, a 200 by 100
				// image gives a ratio of 2.
				double ratio = (double)image.Width / (double)image.Height;

				if (width < 0 && height < 0)
				{
					FitInBox(ratio, ref width, ref height);
					size.Width = width;
					size.Height = height;
				}
				else if (height <= 0)
				{
					height = width / ratio;
					size.Height = height;
				}
				else if (width <= 0)
				{
					width = height * ratio;
					size.Width = width;
				}

				// Each flip becomes a -1 factor and no flip becomes 1. Vertical and horizontal are
				// tested independently, so both flips can be set at once.
				int num2 = ((flipDirection & PdfFlipDirection.VerticalFlip) == PdfFlipDirection.VerticalFlip) ? -1 : 1;
				int num3 = ((flipDirection & PdfFlipDirection.HorizontalFlip) == PdfFlipDirection.HorizontalFlip) ? -1 : 1;
                // For an image, the final width and height are passed both as the target size and
                // as the scale arguments.
                PaneAttribute.DrawXObject((Stream)contentStream.InternalStream, text2, x, y, width, height, rotation, width, height, num2, num3);
			}
			else
			{
				// Any image that does not match the checked kind is wrapped in a form xobject and
				// drawn through DrawFormXObject. That method rejects a zero width or a zero height
				// on its own, so on this path a single zero side throws instead of being derived.
				PdfFormXObject formXObject = new PdfFormXObject(image);
				DrawFormXObject(formXObject, x, y, width, height, rotation, flipDirection);
			}

			// The returned size reflects the derived or fitted dimensions, not necessarily the
			// arguments passed in.
			return size;
		}
		
		/// <summary>
		/// Draws the specified pdf stencil mask.
		/// </summary>
		/// <param name="stencilMask">
		/// A pdf stencil mask.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the stencil mask is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the stencil mask is scaled uniformly.
		/// </param>
		/// <returns>
		/// The size of the drawn stencil mask.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// stencilMask is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
		public PdfSize DrawStencilMask(PdfStencilMask stencilMask, PdfBrush brush, double x, double y, double width, double height)
		{
			return this.DrawStencilMask(stencilMask, brush, x, y, width, height, 0);
		}

		/// <summary>
		/// Draws the specified pdf stencil mask.
		/// </summary>
		/// <param name="stencilMask">
		/// A pdf stencil mask.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the stencil mask is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the stencil mask is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the stencil mask.
		/// </param>
		/// <returns>
		/// The size of the drawn stencil mask.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// stencilMask is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
		public PdfSize DrawStencilMask(PdfStencilMask stencilMask, PdfBrush brush, double x, double y, double width, double height, double rotation)
		{
			return DrawStencilMask(stencilMask, brush, x, y, width, height, rotation, PdfFlipDirection.NoFlip);
		}
		
		/// <summary>
		/// Draws the specified pdf stencil mask.
		/// </summary>
		/// <param name="stencilMask">
		/// A pdf stencil mask.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the stencil mask to draw.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the stencil mask is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the stencil mask is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the stencil mask.
		/// </param>
		/// <param name="flipDirection">
		/// A stencil mask flip direction.
		/// </param>
		/// <returns>
		/// The size of the drawn stencil mask.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// stencilMask is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// brush is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0 and height is 0.
		/// </exception>
        public PdfSize DrawStencilMask(PdfStencilMask stencilMask, PdfBrush brush, double x, double y, double width, double height, double rotation, PdfFlipDirection flipDirection)
        {
            if (stencilMask == null)
            {
                throw new ArgumentNullException("stencilMask", SR.StencilMaskIsNull);
            }

            // A stencil mask is painted in the brush colour, so a brush without a colour is
            // rejected here as if it were null.
            if (brush == null || brush.Color == null)
            {
                throw new ArgumentNullException("brush", SR.IgnorableMissingArgumentPdfBrush);
            }

            // The zero-size rule matches DrawImage: one zero side is derived from the aspect
            // ratio.
            if (width == 0 && height == 0)
            {
                throw new ArgumentOutOfRangeException(SR.ImageWidthAndHeightEqual0);
            }

            // The mask's stream is registered with the container to obtain the name used when
            // placing it.
            PdfCosStream cosstream = stencilMask.GetCosObject() as PdfCosStream;

            string text2 = graphicsContainer.AddXObjectResource(cosstream);

            // The mask's pixel size is read from its stream dictionary, with 0 used when an entry
            // is absent. The aspect ratio below depends on both entries being present.
            double wdth = cosstream.GetKeyValueAsNumber(PdfNames.Width, 0);
            double hgt = cosstream.GetKeyValueAsNumber(PdfNames.Height, 0);

            PdfSize size = new PdfSize(width, height);

            // The same fitting rules as DrawImage apply, using the mask's own Width and Height
            // entries. For example, a 64 by 32 mask in a box of -100 by -100 is drawn at 100 by
            // 50.
            double ratioo = wdth / hgt;

            if (width < 0 && height < 0)
            {
                FitInBox(ratioo, ref width, ref height);
                size.Width = width;
                size.Height = height;
            }
            else if (height <= 0)
            {
                height = width / ratioo;
                size.Height = height;
            }
            else if (width <= 0)
            {
                width = height * ratioo;
                size.Width = width;
            }

            int num2 = ((flipDirection & PdfFlipDirection.VerticalFlip) == PdfFlipDirection.VerticalFlip) ? -1 : 1;
            int num3 = ((flipDirection & PdfFlipDirection.HorizontalFlip) == PdfFlipDirection.HorizontalFlip) ? -1 : 1;

            // Only the brush is applied before the mask is placed, and no pen is involved.
            CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
            PaneAttribute.DrawXObject((Stream)contentStream.InternalStream, text2, x, y, width, height, rotation, width, height, num2, num3);

            return size;
        }

		/// <summary>
		/// Draws the specified text string at the specified location using the specified brush and font.
		/// </summary>
		/// <param name="s">
		/// A string.
		/// </param>
		/// <param name="font">
		/// A font.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the drawn text.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the drawn text.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// s is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// font is null.
		/// </exception>
		public void DrawString(string s, PdfFont font, PdfBrush brush, double x, double y)
		{
			PdfStringAppearanceOptions stringAppearanceOptions = new PdfStringAppearanceOptions(font, null, brush);
			PdfStringLayoutOptions stringLayoutOptions = new PdfStringLayoutOptions();
			stringLayoutOptions.X = x;
			stringLayoutOptions.Y = y;
			DrawString(s, stringAppearanceOptions, stringLayoutOptions);
		}
		
		/// <summary>
		/// Draws the specified text string in the specified rectangle using the specified brush and font.
		/// </summary>
		/// <param name="s">
		/// A string.
		/// </param>
		/// <param name="font">
		/// A font.
		/// </param>
		/// <param name="brush">
		/// A brush.
		/// </param>
		/// <param name="rectangle">
		/// A PDF visual rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// s is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// font is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// rectangle is null.
		/// </exception>
		public void DrawString(string s, PdfFont font, PdfBrush brush, PdfVisualRectangle rectangle)
		{
			// The rectangle is checked here because its fields are read before the shared
			// validation runs.
			if (rectangle == null)
			{
				throw new ArgumentNullException(SR.VisualRectangleIsNull);
			}

			PdfStringAppearanceOptions stringAppearanceOptions = new PdfStringAppearanceOptions(font, null, brush);
			PdfStringLayoutOptions stringLayoutOptions = new PdfStringLayoutOptions();
			stringLayoutOptions.X = rectangle.Left;
			stringLayoutOptions.Y = rectangle.Top;
			stringLayoutOptions.Width = rectangle.Width;
			stringLayoutOptions.Height = rectangle.Height;

			DrawString(s, stringAppearanceOptions, stringLayoutOptions);
		}

		/// <summary>
		/// Draws the specified text string using the specified pdf string appearance options and pdf string layout options.
		/// </summary>
		/// <param name="s">
		/// A string.
		/// </param>
		/// <param name="stringAppearanceOptions">
		/// A pdf string appearance options.
		/// </param>
		/// <param name="stringLayoutOptions">
		/// A pdf string layout options.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// s is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// stringAppearanceOptions is null.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// stringLayoutOptions is null.
		/// </exception>
		public void DrawString(string s, PdfStringAppearanceOptions stringAppearanceOptions, PdfStringLayoutOptions stringLayoutOptions)
		{
			// All three arguments are validated before the width decides which path runs.
			if (s == null)
			{
				throw new ArgumentNullException("s");
			}

			if (stringAppearanceOptions == null)
			{
				throw new ArgumentNullException("stringAppearanceOptions");
			}

			if (stringLayoutOptions == null)
			{
				throw new ArgumentNullException("stringLayoutOptions");
			}

			// A layout width of zero or less selects the single-line path, with no wrapping and no
			// justification. Any positive width selects the formatted, multi-line path.
			if (stringLayoutOptions.Width <= 0)
			{
				DrawStringEx(s, stringAppearanceOptions.Font, stringAppearanceOptions.Pen, stringAppearanceOptions.Brush, stringLayoutOptions.X, stringLayoutOptions.Y, stringLayoutOptions.Rotation, stringLayoutOptions.HorizontalAlign, stringLayoutOptions.VerticalAlign);
			}
			else
			{
				DrawStringFormatted(s, stringAppearanceOptions, stringLayoutOptions);
			}
		}

		private void DrawStringEx(string s, PdfFont font, PdfPen pen, PdfBrush brush, double x, double y, double rotate, PdfStringHorizontalAlign alignment, PdfStringVerticalAlign vAlignment)
		{

			// A null font, a null string or an empty string returns silently and writes nothing.
			// No exception is thrown here.
			if (font == null || s == null || s == "")
			{
				return;
			}

			// The Resources and Font dictionaries are created on demand. This guarantees the font
			// name returned below has a dictionary to live in.
			PdfCosObject cosObject = graphicsContainer.ContentStreamContainer[PdfNames.Resources];
			PdfCosDictionary dict = cosObject as PdfCosDictionary;

			if (dict == null)
			{
				dict = new PdfCosDictionary();
				graphicsContainer.ContentStreamContainer[PdfNames.Resources] = dict;
			}

			PdfCosObject cosObject2 = dict[PdfNames.Font];
			PdfCosDictionary dict2 = cosObject2 as PdfCosDictionary;

			if (dict2 == null)
			{
				dict2 = new PdfCosDictionary();
				dict[PdfNames.Font] = dict2;
			}

            // Pen and brush are applied only when at least one is present.
            if (pen != null || brush != null)
            {
                CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);
                CurrentState.HideIcon((Stream)contentStream.InternalStream, brush, graphicsContainer);
            }

			// The font is registered with the container before any text is written, so the name
			// used in the stream is known.
			string text = graphicsContainer.AddFontResource(font);

			PdfTrueTypeFont truefont = font as PdfTrueTypeFont;

			if (truefont != null)
			{
				// For TrueType fonts, a subset stream stored under the subset key is attached to
				// the font before the string's characters are passed to it.
				ProjectLoader projectLoader = font.FontDictionary[SR.SubsetCharacters] as ProjectLoader;

				if (projectLoader != null)
				{
					truefont.FontFile = projectLoader.Payload as ProcessStream;
				}

				truefont.UpdateTextSubset(s);
			}

			// The font's own rendering mode takes precedence over one derived from pen and brush.
			int textRenderingMode = (int)font.TextRenderingMode;

			// A rendering mode of -1 means none was set, so one is derived from which of pen and
			// brush are present.
			if (textRenderingMode == -1)
			{
                textRenderingMode = ComponentTree.GetTextRenderingMode(pen, brush);
			}

			// The encoded bytes are computed before alignment, so alignment does not change them.
			byte[] buffer = font.EncodeStringOperand(s);

            // The x and y values are adjusted in place for alignment and rotation before the text
            // is written. The decorations below use these adjusted values.
            ComponentTree.AlignPosition(s, font, alignment, vAlignment, ref x, ref y, rotate);

            PaneAttribute.WriteText((Stream)contentStream.InternalStream, buffer, text, font.Size, textRenderingMode, x, y, rotate);

			if ((font.Underline || font.Strikethrough) && (brush != null || pen != null))
			{
				double num = font.GetTextWidth(SR.UnderlinePosition);

				double num2 = font.GetTextWidth(SR.UnderlineThickness);

				// Line thickness for underline and strikethrough is derived from the font's
				// underline metrics. When position equals thickness, a tenth of it is used;
				// otherwise a third. For example, a position of 30 with a thickness of 50 gives a
				// width of 10.
				double lineWidth = (num == num2) ? (num / 10.0) : (num / 3.0);

				// The decoration line takes the brush colour, or the pen colour when there is no
				// brush.
				PdfPen pen2 = new PdfPen(brush != null ? brush.Color : pen.Color, lineWidth);

				if (font.Underline)
				{
					double num3 = x;
					// The underline sits one line width beyond the baseline y, and its length is
					// the measured width of the whole string.
					double num4 = y + lineWidth;
					double num5 = num3 + font.GetTextWidth(s);
					double num6 = y + lineWidth;

                    // Both endpoints are rotated about the text origin, so the underline follows
                    // rotated text.
                    PaneAttribute.RotatePoint(x, y, num3, num4, rotate, out num3, out num4);
                    PaneAttribute.RotatePoint(x, y, num5, num6, rotate, out num5, out num6);

					DrawLine(pen2, num3, num4, num5, num6);
				}

				if (font.Strikethrough)
				{
					double num3 = x;
					// Strikethrough is offset by half of the font's CapHeight value from y,
					// then shifted by the line width. It is rotated about the same origin as the
					// underline.
					double num4 = y - font.CapHeight / 2.0 + lineWidth;
					double num5 = num3 + font.GetTextWidth(s);
					double num6 = y - font.CapHeight / 2.0 + lineWidth;

                    PaneAttribute.RotatePoint(x, y, num3, num4, rotate, out num3, out num4);
                    PaneAttribute.RotatePoint(x, y, num5, num6, rotate, out num5, out num6);

					DrawLine(pen2, num3, num4, num5, num6);
				}
			}
		}

		private void DrawStringFormatted(string s, PdfStringAppearanceOptions stringAppearanceOptions, PdfStringLayoutOptions stringLayoutOptions)
		{
			// Same on-demand Resources and Font setup as DrawStringEx.
			PdfCosObject cosObject = graphicsContainer.ContentStreamContainer[PdfNames.Resources];
			PdfCosDictionary dict = cosObject as PdfCosDictionary;

			if (dict == null)
			{
				dict = new PdfCosDictionary();
				graphicsContainer.ContentStreamContainer[PdfNames.Resources] = dict;
			}

			PdfCosObject cosObject2 = dict[PdfNames.Font];
			PdfCosDictionary dict2 = cosObject2 as PdfCosDictionary;

			if (dict2 == null)
			{
				dict2 = new PdfCosDictionary();
				dict[PdfNames.Font] = dict2;
			}

			// Pen and brush are only applied when at least one of them carries a colour. Otherwise
			// the text uses whatever colour is already current in the stream.
			if (((stringAppearanceOptions.Pen != null) && (stringAppearanceOptions.Pen.Color != null)) || ((stringAppearanceOptions.Brush != null) && (stringAppearanceOptions.Brush.Color != null)))
			{
				CurrentState.HideIcon((Stream)contentStream.InternalStream, stringAppearanceOptions.Pen, graphicsContainer);
				CurrentState.HideIcon((Stream)contentStream.InternalStream, stringAppearanceOptions.Brush, graphicsContainer);
			}

			string text = graphicsContainer.AddFontResource(stringAppearanceOptions.Font);

			// TrueType subset handling matches DrawStringEx.
			PdfTrueTypeFont trueTypeFont = stringAppearanceOptions.Font as PdfTrueTypeFont;

			if (trueTypeFont != null)
			{
				ProjectLoader projectLoader = stringAppearanceOptions.Font.FontDictionary[SR.SubsetCharacters] as ProjectLoader;

				if (projectLoader != null)
				{
					trueTypeFont.FontFile = projectLoader.Payload as ProcessStream;
				}

				trueTypeFont.UpdateTextSubset(s);
			}

            // In the formatted path, the mode always comes from pen and brush, and the font's own
            // mode is not consulted.
            int textRenderingMode = ComponentTree.GetTextRenderingMode(stringAppearanceOptions.Pen, stringAppearanceOptions.Brush);

            List<string> strlist = ComponentTree.BreakIntoLines(s, stringAppearanceOptions.Font, stringLayoutOptions);
			double strwidw = 0.0;

            // Lines are first split, then fitted to the layout. strwidw is returned from the
            // fitting step and used as the starting vertical offset for both text and decorations.
            strlist = ComponentTree.FitLinesToHeight(strlist, stringAppearanceOptions, stringLayoutOptions, out strwidw);

			// When fitting leaves no lines, nothing is written at all, including the text
			// operators.
			if (strlist.Count > 0)
			{
				double dx = stringLayoutOptions.X;
				double dy = stringLayoutOptions.Y;

				List<double> underlineList = new List<double>();
				
				double chx = stringLayoutOptions.X;
				double chy = stringLayoutOptions.Y;
                // The starting point is adjusted by strwidw and the rotation before the text
                // object is opened.
                ComponentTree.ApplyRotatedOffset(ref chx, ref chy, 0, strwidw, stringLayoutOptions.Rotation);

				double offx = 0;
				double offy = 0.0;
				double chytemp = strwidw;

				// The text object is opened at the adjusted start point with the rotation.
				PaneAttribute.BeginText((Stream)contentStream.InternalStream, textRenderingMode, chx, chy, stringLayoutOptions.Rotation);
                // A single font and size apply to every line of this call.
                PaneAttribute.SetFont((Stream)contentStream.InternalStream, text, stringAppearanceOptions.Font.Size);

				for (int i = 0; i < strlist.Count; i++)
				{
					// A line that ends in an explicit break is never justified, just like the
					// final line.
					bool newLineNeeded = strlist[i].EndsWith(SR.LineBreak) || strlist[i].EndsWith(SR.NewLine);
					// Trailing breaks and spaces are removed before measuring, so alignment uses
					// the visible width only.
					string s2 = strlist[i].TrimEnd('\r', '\n', ' ');

					double chofx = 0;
					double relx = stringAppearanceOptions.Font.GetTextWidth(s2);

					if (stringLayoutOptions.HorizontalAlign == PdfStringHorizontalAlign.Left)
					{
						chofx = 0;
					}

					if (stringLayoutOptions.HorizontalAlign == PdfStringHorizontalAlign.Center)
					{
						// Centre offset is half the free space. For example, a layout width of 200
						// with a line width of 80 gives an offset of 60.
						chofx = (stringLayoutOptions.Width - relx) / 2.0;
					}

					if (stringLayoutOptions.HorizontalAlign == PdfStringHorizontalAlign.Right)
					{
						// A right offset is the whole free space. A line wider than the layout
						// width gives a negative offset.
						chofx = stringLayoutOptions.Width - relx;
					}

                    // Offsets are relative to the previous line, so the previous line's horizontal
                    // offset is subtracted. Without this subtraction, alignment offsets would
                    // accumulate line after line.
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, chofx - offx, offy);
					
					byte[] strbuff = null;
					
					// Justification stretches a line to the full layout width, except on the last
					// line and on lines ending in a break.
					if (stringLayoutOptions.HorizontalAlign == PdfStringHorizontalAlign.Justified && !newLineNeeded && (i != strlist.Count - 1))
					{
						strbuff = stringAppearanceOptions.Font.EncodeJustifiedText(s2, stringLayoutOptions.Width);
					}
					else
					{
						strbuff = stringAppearanceOptions.Font.EncodeStringOperand(s2);
					}

                    PaneAttribute.ShowTextArray((Stream)contentStream.InternalStream, strbuff);

					// Each line stores three values: x start, y position and width. The decoration
					// loop below steps by 3 and depends on this order.
					underlineList.Add(dx + chofx);
					underlineList.Add(dy + chytemp);
					underlineList.Add(relx);

					// offy is negative, so it moves the next line down by the font's line height
					// plus the spacing adjustment. For example, a height of 12 with an adjustment
					// of 2 gives an offy of -14.
					offy = -(stringAppearanceOptions.Font.LineHeight + stringLayoutOptions.LineSpacingAdjustment);

					offx = chofx;
					// chytemp grows by one line advance per line, because subtracting a negative
					// offy adds to it. It tracks the y used for decorations.
					chytemp -= offy;
				}

                // The text object is closed before any decoration lines are drawn.
                PaneAttribute.EndText((Stream)contentStream.InternalStream);

				// Decoration lines are drawn with DrawLine after the text object is closed.
				if ((stringAppearanceOptions.Font.Underline || stringAppearanceOptions.Font.Strikethrough) && (stringAppearanceOptions.Brush != null || stringAppearanceOptions.Pen != null))
				{
					double num = stringAppearanceOptions.Font.GetTextWidth(SR.UnderlinePosition);
					double num1 = stringAppearanceOptions.Font.GetTextWidth(SR.UnderlineThickness);
					// This uses the same thickness rule as the single-line path: a tenth when
					// position equals thickness, otherwise a third.
					double lineWidth = (num == num1) ? (num / 10.0) : (num / 3.0);

					// Decorations take the brush colour from the appearance options, or the pen
					// colour when there is no brush.
					PdfPen pen2 = new PdfPen(stringAppearanceOptions.Brush != null ? stringAppearanceOptions.Brush.Color : stringAppearanceOptions.Pen.Color, lineWidth);

					for (int i = 0; i < underlineList.Count; i += 3)
					{
						if (stringAppearanceOptions.Font.Underline)
						{
							double num3 = underlineList[i];
							double num4 = underlineList[i + 1] + lineWidth;
							double num5 = num3 + underlineList[i + 2];
							double num6 = underlineList[i + 1] + lineWidth;

                            // Each endpoint is rotated about the layout origin, dx and dy, so
                            // decorations stay aligned with the rotated text.
                            PaneAttribute.RotatePoint(dx, dy, num3, num4, stringLayoutOptions.Rotation, out num3, out num4);
                            PaneAttribute.RotatePoint(dx, dy, num5, num6, stringLayoutOptions.Rotation, out num5, out num6);

							DrawLine(pen2, num3, num4, num5, num6);
						}

						if (stringAppearanceOptions.Font.Strikethrough)
						{
							double num3 = underlineList[i];
							// The formatted path does not add the line width to the strikethrough
							// offset, unlike the single-line path.
							double num4 = underlineList[i + 1] - stringAppearanceOptions.Font.CapHeight / 2.0;
							double num5 = num3 + underlineList[i + 2];
							double num6 = underlineList[i + 1] - stringAppearanceOptions.Font.CapHeight / 2.0;

                            PaneAttribute.RotatePoint(dx, dy, num3, num4, stringLayoutOptions.Rotation, out num3, out num4);
                            PaneAttribute.RotatePoint(dx, dy, num5, num6, stringLayoutOptions.Rotation, out num5, out num6);

							DrawLine(pen2, num3, num4, num5, num6);
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the specified formatted content at the specified location.
		/// </summary>
		/// <param name="formattedContent">
		/// A PDF formatted content.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the drawn formatted content.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the drawn formatted content.
		/// </param>
		public void DrawFormattedContent(PdfFormattedContent formattedContent, double x, double y)
		{
			DrawFormattedContent(formattedContent, x, y, 0);
		}

		/// <summary>
		/// Draws the specified formatted content at the specified location.
		/// </summary>
		/// <param name="formattedContent">
		/// A PDF formatted content.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the drawn formatted content.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the drawn formatted content.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the formatted content.
		/// </param>
		public void DrawFormattedContent(PdfFormattedContent formattedContent, double x, double y, double rotation)
		{
			DrawFormattedContent(formattedContent, x, y, 0.0, 0.0, rotation);
		}

		/// <summary>
		/// Draws the specified formatted content in the specified rectangle.
		/// </summary>
		/// <param name="formattedContent">
		/// A PDF formatted content.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// formattedContent is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is negative.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is negative.
		/// </exception>
		public void DrawFormattedContent(PdfFormattedContent formattedContent, double x, double y, double width, double height)
		{
			DrawFormattedContent(formattedContent, x, y, width, height, 0);
		}

		/// <summary>
		/// Draws the specified formatted content in the specified rectangle.
		/// </summary>
		/// <param name="formattedContent">
		/// A PDF formatted content.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the rectangle.
		/// </param>
		/// <param name="height">
		/// The height of the rectangle.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the formatted content.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// formattedContent is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is negative.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is negative.
		/// </exception>
		public void DrawFormattedContent(PdfFormattedContent formattedContent, double x, double y, double width, double height, double rotation)
		{
			if (formattedContent == null)
			{
				throw new ArgumentNullException("formattedContent");
			}

			// Negative sizes are rejected here. A zero width is passed on to the layout step
			// unchanged.
			if (width < 0.0)
			{
				throw new ArgumentOutOfRangeException("width");
			}

			if (height < 0.0)
			{
				throw new ArgumentOutOfRangeException("height");
			}

			// A height of zero is treated as effectively unbounded, so all laid-out lines can fit.
			if (height == 0.0)
			{
				height = 9999999.0;
			}

			DrawFormattedContentEx(formattedContent, x, y, width, height, rotation);
		}

        private void DrawFormattedContentEx(PdfFormattedContent formattedContent, double x, double y, double width, double height, double rotation)
        {
            // Content is laid out for the given width. A non-positive total from the layout means
            // nothing is drawn and no state is pushed.
            PdfFormattedRowCollection blockManager = formattedContent.Prepare(width);

            double num = blockManager.ActualHeight;

            if (num <= 0.0)
            {
                return;
            }

            // The first line's leading space shifts the whole block. The same amount is added to
            // the link rectangles further down.
            double spaceBefore = blockManager[0].ActualHeight;
            PdfCosObject cosObject = graphicsContainer.ContentStreamContainer[PdfNames.Resources];
            PdfCosDictionary dict = cosObject as PdfCosDictionary;

            if (dict == null)
            {
                dict = new PdfCosDictionary();
                graphicsContainer.ContentStreamContainer[PdfNames.Resources] = dict;
            }

            PdfCosObject cosObject2 = dict[PdfNames.Font];
            PdfCosDictionary dict2 = cosObject2 as PdfCosDictionary;

            if (dict2 == null)
            {
                dict2 = new PdfCosDictionary();
                dict[PdfNames.Font] = dict2;
            }

            // A copy of the current state is pushed so that the transforms below are undone at the
            // matching pop. The push and pop must stay paired around these writes.
            PdfGraphicsState item = new PdfGraphicsState(CurrentState);

            graphicsStates.Push(item);

            PaneAttribute.SaveGraphicsState((Stream)contentStream.InternalStream);

            PdfMatrix pdfMatrix = new PdfMatrix(1.0, 0.0, 0.0, 1.0, x, y);
            pdfMatrix.Rotate(rotation);

            // The first matrix places the content at x and y with the given rotation. The second
            // then shifts it by the leading space, inside that rotated frame.
            PaneAttribute.UnregisterDisk((Stream)contentStream.InternalStream, pdfMatrix.M11, pdfMatrix.M12, pdfMatrix.M21, pdfMatrix.M22, pdfMatrix.TX, pdfMatrix.TY);
            PaneAttribute.UnregisterDisk((Stream)contentStream.InternalStream, 1.0, 0.0, 0.0, 1.0, 0.0, spaceBefore);

            // This returns how many laid-out lines fit in the height. The same count bounds every
            // pass below, so all passes cover the same lines.
            int pagenum = formattedContent.GetFittingRows(height);

            // Backgrounds are drawn before text so that the text paints over them. Decorations
            // come last so they lie on top.
            DrawBlockBackgrounds(blockManager, pagenum);

            DrawBlockText(blockManager, pagenum, formattedContent.TextBoxWidth);
            DrawBlockDecorations(blockManager, pagenum);

            PaneAttribute.RestoreGraphicsState((Stream)contentStream.InternalStream);

            // The state is popped only after the restoring write, which keeps the stack depth in
            // step with the stream.
            graphicsStates.Pop();

            // Links are added after the state is restored and are positioned from x and y plus the
            // leading space. Rotation is not passed to this step.
            AddBlockLinks(blockManager, x, y + spaceBefore, pagenum, formattedContent.TextBoxWidth);
        }

        /// <summary>
        /// Tells whether the blocks of a formatted line are drawn at their stretched width: on a
        /// justified paragraph's lines, except its last line and lines ending in a hard break.
        /// </summary>
        private static bool IsStretched(PdfFormattedRow row)
        {
            return row.Original.HorizontalAlign == PdfStringHorizontalAlign.Justified && !row.IsLast && !row.CanWrap;
        }

        /// <summary>
        /// Gets how far the formatted passes step down after line i, before any spacing after.
        /// After a paragraph's last line it is the next line's height, whatever the spacing mode,
        /// as Height and GetFittingRows count it. Otherwise single spacing takes the next line's
        /// height, exact spacing takes LineSpacing, and multiple spacing takes LineSpacing as a
        /// factor of the next line's height: a height of 12 with LineSpacing 1.5 steps 18. The
        /// last of lineCount lines counts itself as the next line. A spacing mode outside these
        /// three gives false, and the passes do not step.
        /// </summary>
        private static bool TryGetRowStep(PdfFormattedRowCollection lines, int i, int lineCount, out double step)
        {
            PdfFormattedRow next = (i + 1 < lineCount) ? lines[i + 1] : lines[i];

            if (lines[i].IsLast)
            {
                step = next.ActualHeight;
                return true;
            }

            switch (lines[i].Original.LineSpacingMode)
            {
                case PdfFormattedParagraphLineSpacing.Single:
                    step = next.ActualHeight;
                    return true;
                case PdfFormattedParagraphLineSpacing.Exact:
                    step = lines[i].Original.LineSpacing;
                    return true;
                case PdfFormattedParagraphLineSpacing.Multiple:
                    step = next.ActualHeight * lines[i].Original.LineSpacing;
                    return true;
                default:
                    step = 0.0;
                    return false;
            }
        }

        /// <summary>
        /// Walks the same lines and vertical advances as DrawBlockText and paints each block's
        /// background, or the image of an image block. The advance rules here must match those in
        /// DrawBlockText, DrawBlockDecorations and AddBlockLinks, or the passes drift apart.
        /// </summary>
        private void DrawBlockBackgrounds(PdfFormattedRowCollection lines, int lineCount)
        {
            PdfFormattedTextBlock pdfFormattedTextBlock = null;
            PdfFormattedBlockCollection blocks = null;
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;

            for (int i = 0; i < lineCount; i++)
            {
                blocks = lines[i].Blocks;
                num = lines[i].Metrics;

                // Paragraph spacing before is added only on lines where this flag is set.
                if (lines[i].IsOrigin)
                {
                    num2 += lines[i].Original.SpacingBefore;
                }

                for (num3 = 0; num3 < blocks.Count; num3++)
                {
                    pdfFormattedTextBlock = blocks[num3] as PdfFormattedTextBlock;

                    // Justified lines use the stretched block width, except on lines flagged by
                    // either of the two excluded properties.
                    double blockWidth = IsStretched(lines[i]) ? blocks[num3].Width : blocks[num3].NominalWidth;

                    PdfFormattedImageBlock imageBlock = blocks[num3] as PdfFormattedImageBlock;

                    if (imageBlock != null)
                    {
                        // An image stands on the line in its block's place. It is drawn here, as
                        // the text pass writes inside a text object, where no image may be drawn.
                        DrawImage(imageBlock.Image, num, num2 - imageBlock.ActualHeight, imageBlock.NominalWidth, imageBlock.ActualHeight);
                    }
                    else if (pdfFormattedTextBlock != null && pdfFormattedTextBlock.BackgroundColor != null && pdfFormattedTextBlock.BackgroundColor.Color != null)
                    {
                        CurrentState.HideIcon((Stream)contentStream.InternalStream, pdfFormattedTextBlock.BackgroundColor, graphicsContainer);
                        // The rectangle is drawn with negative height, so it extends from the
                        // current line position by one line height in the negative direction.
                        PaneAttribute.ExtractProcess((Stream)contentStream.InternalStream, num, num2, blockWidth, -lines[i].ActualHeight, 0);
                        PaneAttribute.DeployFunction((Stream)contentStream.InternalStream);
                    }

                    // Block widths accumulate from the line's start offset, so each block begins
                    // where the previous one ended.
                    num += blockWidth;
                }

                // Every pass steps down by TryGetRowStep. Only a paragraph's last line adds the
                // spacing after.
                double step;
                if (TryGetRowStep(lines, i, lineCount, out step))
                {
                    num2 += step;
                }

                if (lines[i].IsLast)
                {
                    num2 += lines[i].Original.SpacingAfter;
                }
            }
        }

        /// <summary>
        /// Writes the text of every block, moving the text position by relative offsets. The
        /// line-end move must undo the accumulated horizontal position num so that the next line
        /// starts from the left edge.
        /// </summary>
        private void DrawBlockText(PdfFormattedRowCollection lines, int lineCount, double maxWidth)
        {
            PdfFormattedTextBlock pdfFormattedTextBlock = null;
            PdfFormattedBlockCollection blocks = null;
            double num = 0.0;
            int num2 = 0;
            int num3 = 2;

            // The text object starts at the origin with mode 2. Each block then sets its own
            // rendering mode.
            PaneAttribute.BeginText((Stream)contentStream.InternalStream, 2, 0, 0, 0);

            for (int i = 0; i < lineCount; i++)
            {
                if (lines[i].IsOrigin)
                {
                    // Spacing before moves down inside the text object. This matches the additions
                    // to num2 in the other passes.
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, 0, -lines[i].Original.SpacingBefore);
                }

                // Each line's blocks start at that line's own horizontal offset.
                blocks = lines[i].Blocks;
                num = lines[i].Metrics;

                // A zero start offset is skipped, so no empty move is written.
                if (num != 0)
                {
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, num, 0);
                }

                for (num2 = 0; num2 < blocks.Count; num2++)
                {
                    pdfFormattedTextBlock = blocks[num2] as PdfFormattedTextBlock;

                    if (pdfFormattedTextBlock == null)
                    {
                        // A block without text, such as an image, is drawn by
                        // DrawBlockBackgrounds; the text position only moves past it.
                        PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, blocks[num2].NominalWidth, 0);
                        num += blocks[num2].NominalWidth;
                        continue;
                    }

                    if (pdfFormattedTextBlock.TextColor != null && pdfFormattedTextBlock.TextColor.Color != null)
                    {
                        CurrentState.HideIcon((Stream)contentStream.InternalStream, pdfFormattedTextBlock.TextColor, graphicsContainer);
                    }

                    num3 = (int)pdfFormattedTextBlock.Font.TextRenderingMode;

                    // -1 means the font sets no mode, so one is derived from the block's text
                    // colour alone.
                    if (num3 == -1)
                    {
                        num3 = ComponentTree.GetTextRenderingMode(null, pdfFormattedTextBlock.TextColor);
                    }

                    PaneAttribute.SetTextRenderingMode((Stream)contentStream.InternalStream, num3);

                    // Each block registers its own font, so fonts can change within a line.
                    string text = graphicsContainer.AddFontResource(pdfFormattedTextBlock.Font);

                    PdfTrueTypeFont pdfTrueTypeFont = pdfFormattedTextBlock.Font as PdfTrueTypeFont;

                    if (pdfTrueTypeFont != null)
                    {
                        ProjectLoader projectLoader = pdfFormattedTextBlock.Font.FontDictionary[SR.SubsetCharacters] as ProjectLoader;

                        if (projectLoader != null)
                        {
                            pdfTrueTypeFont.FontFile = projectLoader.Payload as ProcessStream;
                        }

                        pdfTrueTypeFont.UpdateTextSubset(pdfFormattedTextBlock.Text);
                    }

                    // Font and size are set for each block before its bytes are written.
                    PaneAttribute.SetFont((Stream)contentStream.InternalStream, text, pdfFormattedTextBlock.Font.Size);

                    byte[] buffer = null;

                    double blockWidth = 0.0;

                    // Justified lines write stretched text at the stretched width. All other lines
                    // write plain text at the natural width.
                    if (IsStretched(lines[i]))
                    {
                        blockWidth = pdfFormattedTextBlock.Width;
                        buffer = pdfFormattedTextBlock.Font.EncodeJustifiedText(pdfFormattedTextBlock.Text, blockWidth);
                    }
                    else
                    {
                        blockWidth = pdfFormattedTextBlock.NominalWidth;
                        buffer = pdfFormattedTextBlock.Font.EncodeStringOperand(pdfFormattedTextBlock.Text);
                    }
                    
                    // Only fill blocks stretch across to maxWidth.
                    PdfFormattedFillTextBlock toolboxSite = pdfFormattedTextBlock as PdfFormattedFillTextBlock;
                    
                    if (toolboxSite != null)
                    {
                        // A fill block takes the rest of the line up to maxWidth. dist is the free
                        // space left after the current position and this block's own width.
                        double dist = maxWidth - num - blockWidth;
                        
                        if (toolboxSite.FillCharacter != 0)
                        {
                            double width = pdfFormattedTextBlock.Font.GetTextWidth(toolboxSite.FillCharacter.ToString());
                            // The fill character is repeated as many whole times as fit in the
                            // gap. For example, a gap of 120 with a character width of 7 gives 17
                            // copies and a lead-in of 120 - 119 = 1.
                            int num4 = (int)(dist / width);

                            if (num4 > 0)
                            {
                                // The leftover fraction goes first, so the repeated characters end
                                // exactly at the start of the block.
                                PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, dist - ((double)num4 * width), 0);
                                string value = "".PadLeft(num4, toolboxSite.FillCharacter);
                                byte[] buffersep = toolboxSite.Font.EncodeStringOperand(value);
                                PaneAttribute.ShowTextArray((Stream)contentStream.InternalStream, buffersep);
                                // After the fill string is written, only its own width is left for
                                // the following move.
                                dist = (double)num4 * width;
                            }
                        }

                        PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, dist, 0);
                        // This sets num so that adding blockWidth below brings it exactly to
                        // maxWidth.
                        num = maxWidth - blockWidth;
                    }

                    PaneAttribute.ShowTextArray((Stream)contentStream.InternalStream, buffer);
                    // Text position moves are relative, so the move past each block is written out
                    // explicitly.
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, blockWidth, 0);

                    num += blockWidth;
                }

                // Moving by -num returns to the line's left edge while stepping down one line, by
                // the same amount as the other passes.
                double step;
                if (TryGetRowStep(lines, i, lineCount, out step))
                {
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, -num, -step);
                }

                // Spacing after applies only on lines with this flag, matching the other passes.
                if (lines[i].IsLast)
                {
                    PaneAttribute.MoveTextPosition((Stream)contentStream.InternalStream, 0, -lines[i].Original.SpacingAfter);
                }
            }

            // The text object is closed once, after all lines have been written.
            PaneAttribute.EndText((Stream)contentStream.InternalStream);
        }

        /// <summary>
        /// Draws underline and strikethrough for each block, using the same horizontal and vertical
        /// walk as DrawBlockBackgrounds.
        /// </summary>
        private void DrawBlockDecorations(PdfFormattedRowCollection lines, int lineCount)
        {
            PdfFormattedTextBlock pdfFormattedTextBlock = null;
            PdfFormattedBlockCollection blocks = null;
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;

            for (int i = 0; i < lineCount; i++)
            {
                blocks = lines[i].Blocks;
                num = lines[i].Metrics;

                if (lines[i].IsOrigin)
                {
                    num2 += lines[i].Original.SpacingBefore;
                }

                for (num3 = 0; num3 < blocks.Count; num3++)
                {
                    pdfFormattedTextBlock = blocks[num3] as PdfFormattedTextBlock;

                    double num4 = IsStretched(lines[i]) ? blocks[num3].Width : blocks[num3].NominalWidth;

                    // Decorations are drawn only for text blocks whose text colour carries a
                    // colour, because the pen is built from that colour.
                    if (pdfFormattedTextBlock != null && pdfFormattedTextBlock.TextColor != null && pdfFormattedTextBlock.TextColor.Color != null && (pdfFormattedTextBlock.Font.Underline || pdfFormattedTextBlock.Font.Strikethrough))
                    {
                        double num5 = pdfFormattedTextBlock.Font.GetTextWidth(SR.UnderlinePosition);
                        double num6 = pdfFormattedTextBlock.Font.GetTextWidth(SR.UnderlineThickness);
                        double num7 = (num5 == num6) ? (num5 / 10.0) : (num5 / 3.0);

                        // Formatted decorations use three quarters of the derived thickness. For
                        // example, a derived thickness of 10 gives a pen width of 7.5.
                        PdfPen pen = new PdfPen(pdfFormattedTextBlock.TextColor.Color, num7 * 0.75);

                        CurrentState.HideIcon((Stream)contentStream.InternalStream, pen, graphicsContainer);

                        if (pdfFormattedTextBlock.Font.Underline)
                        {
                            // The underline sits at 1.5 times the derived thickness from the line
                            // position, which differs from the DrawString paths.
                            PaneAttribute.MoveTo((Stream)contentStream.InternalStream, num, num2 + (num7 * 1.5));
                            PaneAttribute.LineTo((Stream)contentStream.InternalStream, num + num4, num2 + (num7 * 1.5));
                        }

                        if (pdfFormattedTextBlock.Font.Strikethrough)
                        {
                            PaneAttribute.MoveTo((Stream)contentStream.InternalStream, num, num2 - (pdfFormattedTextBlock.Font.CapHeight / 2.0));
                            PaneAttribute.LineTo((Stream)contentStream.InternalStream, num + num4, num2 - (pdfFormattedTextBlock.Font.CapHeight / 2.0));
                        }

                        // A single stroke paints both the underline and the strikethrough segments
                        // of a block.
                        PaneAttribute.ListCommand((Stream)contentStream.InternalStream);
                    }

                    num += num4;
                }

                // The vertical advance matches DrawBlockBackgrounds exactly.
                double step;
                if (TryGetRowStep(lines, i, lineCount, out step))
                {
                    num2 += step;
                }

                if (lines[i].IsLast)
                {
                    num2 += lines[i].Original.SpacingAfter;
                }
            }
        }

        /// <summary>
        /// Creates a link annotation for each block that has an action. It follows the same line
        /// walk as the other passes, in page coordinates offset by x and y.
        /// </summary>
        private void AddBlockLinks(PdfFormattedRowCollection lines, double x, double y, int lineCount, double maxWidth)
        {
            PdfFormattedTextBlock pdfFormattedTextBlock = null;
            PdfFormattedBlockCollection blocks = null;
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;

            for (int i = 0; i < lineCount; i++)
            {
                blocks = lines[i].Blocks;
                num = lines[i].Metrics;

                if (lines[i].IsOrigin)
                {
                    num2 += lines[i].Original.SpacingBefore;
                }

                for (num3 = 0; num3 < blocks.Count; num3++)
                {
                    pdfFormattedTextBlock = blocks[num3] as PdfFormattedTextBlock;

                    double num4 = IsStretched(lines[i]) ? blocks[num3].Width : blocks[num3].NominalWidth;

                    if (pdfFormattedTextBlock != null && pdfFormattedTextBlock.Action != null)
                    {
                        PdfFormattedFillTextBlock toolboxSite = pdfFormattedTextBlock as PdfFormattedFillTextBlock;

                        if (toolboxSite != null)
                        {
                            // A fill block's link covers the rest of the line up to maxWidth.
                            num4 = maxWidth - num;
                        }

                        // Links are added only when the container is a page. On other containers,
                        // actions are dropped.
                        PdfPage pdfPage = graphicsContainer as PdfPage;

                        if (pdfPage != null)
                        {
                            PdfLinkAnnotation pdfLinkAnnotation = new PdfLinkAnnotation();

                            // The annotation is added to the page before its properties are set.
                            pdfPage.Annotations.Add(pdfLinkAnnotation);

                            // No border and no highlight, so the link is invisible over the text.
                            pdfLinkAnnotation.BorderWidth = 0;
                            pdfLinkAnnotation.BorderColor = null;
                            pdfLinkAnnotation.Action = pdfFormattedTextBlock.Action;
                            pdfLinkAnnotation.HighlightStyle = PdfLinkAnnotationHighlightStyle.None;

                            // The rectangle's origin is placed one line height before the
                            // accumulated y, so it covers the line the block sits on.
                            pdfLinkAnnotation.VisualRectangle = new PdfVisualRectangle(x + num, y + num2 - lines[i].ActualHeight, num4, lines[i].ActualHeight);
                        }
                    }

                    num += num4;
                }

                // The vertical advance matches the drawing passes, so links line up with the text.
                double step;
                if (TryGetRowStep(lines, i, lineCount, out step))
                {
                    num2 += step;
                }

                if (lines[i].IsLast)
                {
                    num2 += lines[i].Original.SpacingAfter;
                }
            }
        }

		/// <summary>
		/// Draws the specified shading.
		/// </summary>
		/// <param name="shading">
		/// A PDF shading.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// shading is null.
		/// </exception>
		public void DrawShading(PdfShading shading)
		{
			// A null shading is rejected before any resource is registered.
			if (shading == null)
			{
				throw new ArgumentNullException(SR.ShadingIsNull, SR.ShadingIsNull);
			}

			// The shading is registered with the container to get its resource name.
			string text = graphicsContainer.AddShadingResource(shading);

            PaneAttribute.DrawShading((Stream)contentStream.InternalStream, text);
		}

		/// <summary>
		/// Sets the clipping region to the specified path.
		/// </summary>
		/// <param name="path">
		/// A PDF path.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		public void SetClip(PdfPath path)
		{
			SetClip(path, PdfFillMode.NonZeroWinding);
		}

		/// <summary>
		/// Sets the clipping region to the specified path.
		/// </summary>
		/// <param name="path">
		/// A PDF path.
		/// </param>
		/// <param name="fillMode">
		/// The specified rule that determines the interior of a path.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// path is null.
		/// </exception>
		public void SetClip(PdfPath path, PdfFillMode fillMode)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path", SR.PathIsNull);
			}

            // The path is written first, then the clip operator chosen by fill mode.
            path.PathStream.WriteTo((Stream)contentStream.InternalStream);

			// Nonzero winding and even-odd use different clip operators.
			if (fillMode == PdfFillMode.NonZeroWinding)
			{
                PaneAttribute.ClipNonZero((Stream)contentStream.InternalStream);
			}
			else
			{
                PaneAttribute.ClipEvenOdd((Stream)contentStream.InternalStream);
			}
		}

		/// <summary>
		/// Saves the current state of the graphics.
		/// </summary>
		/// <seealso cref="Mivoza.Pdf.Graphics.PdfGraphics.RestoreGraphicsState()"></seealso>
		public void SaveGraphicsState()
		{
			// The new state starts as a copy of the current one, so later changes affect only the
			// copy.
			PdfGraphicsState graphicsState = new PdfGraphicsState(CurrentState);
			graphicsStates.Push(graphicsState);

            PaneAttribute.SaveGraphicsState((Stream)contentStream.InternalStream);
		}

		/// <summary>
		/// Restores the last saved state of the graphics.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">
		/// Unable to restore graphics state.
		/// </exception>
		/// <seealso cref="Mivoza.Pdf.Graphics.PdfGraphics.SaveGraphicsState()"></seealso>
		public void RestoreGraphicsState()
		{
			// The base state pushed by the constructor is never popped, so the stack is never
			// empty. This keeps CurrentState valid at all times.
			if (graphicsStates.Count == 1)
			{
				throw new InvalidOperationException(SR.UnableToRestoreState);
			}

            // The stream restore is written before the pop, which keeps the stream and the stack
            // the same depth.
            PaneAttribute.RestoreGraphicsState((Stream)contentStream.InternalStream);
			graphicsStates.Pop();
		}

		/// <summary>
		/// Compresses the current graphics content.
		/// </summary>
		public void CompressAndClose()
		{
			// The filter entry and the compressed stream are set together. ClearContent later
			// clears the filter and truncates the stream for reuse.
			contentStream[PdfNames.Filter] = PdfNames.FlateDecode;
			contentStream.InternalStream = ClientList.CompressFlate(contentStream.InternalStream);
		}

		/// <summary>
		/// Applies a PDF extended graphic state.
		/// </summary>
		/// <param name="extendedGraphicState">
		/// A PDF extended graphics state.
		/// </param>
		public void SetExtendedGraphicState(PdfExtendedGraphicState extendedGraphicState)
		{
			// The graphics state is registered as a resource, and its name is written to the
			// stream.
			string text = graphicsContainer.AddGraphicsStateResource(extendedGraphicState);

            PaneAttribute.SetGraphicsState((Stream)contentStream.InternalStream, text);
		}
		
		/// <summary>
		/// Multiplies the current transformation matrix by the given values.
		/// </summary>
		/// <param name="m11">
		/// An element of the transformation matrix.
		/// </param>
		/// <param name="m12">
		/// An element of the transformation matrix.
		/// </param>
		/// <param name="m21">
		/// An element of the transformation matrix.
		/// </param>
		/// <param name="m22">
		/// An element of the transformation matrix.
		/// </param>
		/// <param name="tx">
		/// An element of the transformation matrix.
		/// </param>
		/// <param name="ty">
		/// An element of the transformation matrix.
		/// </param>
		public void MultiplyTransform(double m11, double m12, double m21, double m22, double tx, double ty)
		{
            // This writes a relative matrix, so successive transforms compound; the current state
            // keeps the product, which a pattern drawn in this user space takes as its matrix.
            PaneAttribute.UnregisterDisk((Stream)contentStream.InternalStream, m11, m12, m21, m22, tx, ty);
            CurrentState.CTM.Multiply(new PdfMatrix(m11, m12, m21, m22, tx, ty));
		}

		/// <summary>
		/// Applies a translation with the specified pair of coordinates.
		/// </summary>
		/// <param name="tx">
		/// Returns the Translation on the X axis.
		/// </param>
		/// <param name="ty">
		/// Returns the Translation on the Y axis.
		/// </param>
		public void TranslateTransform(double tx, double ty)
		{
			// A translation is the identity with offsets tx and ty.
			MultiplyTransform(1.0, 0.0, 0.0, 1.0, tx, ty);
		}

		/// <summary>
		/// Applies the specified scale vector to this matrix.
		/// </summary>
		/// <param name="sx">
		/// The scale factor on the X axis.
		/// </param>
		/// <param name="sy">
		/// The scale factor on the Y axis.
		/// </param>
		public void ScaleTransform(double sx, double sy)
		{
			// A scale uses no rotation and no translation.
			MultiplyTransform(sx, 0.0, 0.0, sy, 0.0, 0.0);
		}

		/// <summary>
		/// Applies the specified rotation to this matrix.
		/// </summary>
		/// <param name="rotate">
		/// The rotation in degrees.
		/// </param>
		public void RotateTransform(double rotate)
		{
			// The angle is negated before sin and cos are taken, and the results are narrowed to
			// float. For example, 90 degrees gives the matrix (0, -1, 1, 0).
			float num = (float)Math.Sin((0.0 - rotate) * Math.PI / 180.0);
			float num2 = (float)Math.Cos((0.0 - rotate) * Math.PI / 180.0);
			MultiplyTransform(num2, num, 0.0 - num, num2, 0.0, 0.0);
		}

		/// <summary>
		/// Draws the specified barcode at the specified location.
		/// </summary>
		/// <param name="barcode">
		/// A barcode.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the upper-left corner of the rendered barcode.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the upper-left corner of the rendered barcode.
		/// </param>
		public void DrawBarcode(PdfBarcode barcode, double x, double y)
		{
			// The barcode gets its position and this graphics object, then renders itself through
			// it.
			barcode.Left = x;
			barcode.Top = y;
			barcode.Graphics = this;

			barcode.Render();
		}
		
		/// <summary>
		/// Fits a box given as a negative width and height: both sides become positive, and the
		/// longer one shrinks so that the size keeps the aspect ratio (width over height) and fits
		/// inside abs(width) by abs(height). With ratio 2 and a box of 300 by 100, the
		/// width-driven height 150 is taller than 100, so height wins and width becomes 200. With
		/// a box of 300 by 200, height becomes 150 and width stays 300.
		/// </summary>
		private static void FitInBox(double ratio, ref double width, ref double height)
		{
			width = -width;
			height = -height;

			double ratio2 = width / ratio;
			if (ratio2 > height)
			{
				width = height * ratio;
			}
			else
			{
				height = ratio2;
			}
		}

		/// <summary>
		/// Draws the specified form xobject.
		/// </summary>
		/// <param name="formXObject">
		/// A PDF form xobject.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the PDF xobject is scaled uniformly.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// form xobject is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is 0.
		/// </exception>
		public void DrawFormXObject(PdfFormXObject formXObject, double x, double y, double width, double height)
		{
			DrawFormXObject(formXObject, x, y, width, height, 0.0);
		}
		
		/// <summary>
		/// Draws the specified form xobject.
		/// </summary>
		/// <param name="formXObject">
		/// A PDF form xobject.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the PDF xobject.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// form xobject is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is 0.
		/// </exception>
		public void DrawFormXObject(PdfFormXObject formXObject, double x, double y, double width, double height, double rotation)
		{
			DrawFormXObject(formXObject, x, y, width, height, rotation, PdfFlipDirection.NoFlip);
		}
		
		/// <summary>
		/// Draws the specified form xobject.
		/// </summary>
		/// <param name="formXObject">
		/// A PDF form xobject.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="flipDirection">
		/// A PDF flip direction.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// form xobject is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is 0.
		/// </exception>
		public void DrawFormXObject(PdfFormXObject formXObject, double x, double y, double width, double height, PdfFlipDirection flipDirection)
		{
			DrawFormXObject(formXObject, x, y, width, height, 0, flipDirection);
		}
		
		/// <summary>
		/// Draws the specified form xobject.
		/// </summary>
		/// <param name="formXObject">
		/// A PDF form xobject.
		/// </param>
		/// <param name="x">
		/// The x-coordinate of the destination rectangle.
		/// </param>
		/// <param name="y">
		/// The y-coordinate of the destination rectangle.
		/// </param>
		/// <param name="width">
		/// The width of the destination rectangle.
		/// If negative, abs(width) is used as the maximum width and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="height">
		/// The height of the destination rectangle.
		/// If negative, abs(height) is used as the maximum height and the PDF xobject is scaled uniformly.
		/// </param>
		/// <param name="rotation">
		/// The angle, in degrees, to rotate the PDF xobject.
		/// </param>
		/// <param name="flipDirection">
		/// A PDF flip direction.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// form xobject is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// width is 0.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// height is 0.
		/// </exception>
		public void DrawFormXObject(PdfFormXObject formXObject, double x, double y, double width, double height, double rotation, PdfFlipDirection flipDirection)
		{
			if (formXObject == null)
			{
				throw new ArgumentNullException(SR.IgnorableIsNull, SR.FormXObjectIsNull);
			}

			// Zero is rejected because the size is divided by the form's own width and height to
			// get the scale.
			if (width == 0)
			{
				throw new ArgumentOutOfRangeException("width", SR.InvalidZeroValue);
			}

			if (height == 0)
			{
				throw new ArgumentOutOfRangeException("height", SR.InvalidZeroValue);
			}

			// Both sides negative means fit inside a box of abs(width) by abs(height) and keep the
			// form's aspect ratio, as in DrawImage.
			if (width < 0 && height < 0)
			{
				FitInBox(formXObject.Width / formXObject.Height, ref width, ref height);
			}

			PdfSvgDrawing drawing = formXObject as PdfSvgDrawing;

			// An SVG drawing is rendered into its content only when this flag is not set, so a
			// drawing already rendered is not rendered again.
			if (drawing != null && !drawing.IsRendered)
			{
				drawing.RenderSvgDrawing();
			}

            // The form's container is registered to get its resource name.
            string text2 = graphicsContainer.AddXObjectResource(formXObject.ContentStreamContainer);

			// The flip factors follow the same rule as in DrawImage.
			int num2 = ((flipDirection & PdfFlipDirection.VerticalFlip) == PdfFlipDirection.VerticalFlip) ? -1 : 1;
			int num3 = ((flipDirection & PdfFlipDirection.HorizontalFlip) == PdfFlipDirection.HorizontalFlip) ? -1 : 1;

            // Scale is the target size over the form's size. For example, a form 100 wide drawn at
            // width 50 gets a scale of 0.5.
            PaneAttribute.DrawXObject((Stream)contentStream.InternalStream, text2, x, y, width, height, rotation, width / formXObject.Width, height / formXObject.Height, num2, num3);
		}

		/// <summary>
		/// Open new marked content.
		/// </summary>
		/// <param name="tag">
		/// The tag.
		/// </param>
		public void BeginMarkedContent(string tag)
		{
            // Opens marked content. Every call must be matched by EndMarkedContent.
            PaneAttribute.BeginMarkedContent((Stream)contentStream.InternalStream, tag);
		}

		/// <summary>
		/// Open new marked content with the specified inline dictionary.
		/// </summary>
		/// <param name="tag">
		/// The tag.
		/// </param>
		/// <param name="inlineDictionary">
		/// The properties dictionary.
		/// </param>
		public void BeginMarkedContent(string tag, PdfCosDictionary inlineDictionary)
		{
            PaneAttribute.BeginMarkedContent((Stream)contentStream.InternalStream, tag, inlineDictionary);
		}

		/// <summary>
		/// Closes marked content.
		/// </summary>
		public void EndMarkedContent()
		{
            // Closes the most recently opened marked content.
            PaneAttribute.EndMarkedContent((Stream)contentStream.InternalStream);
		}
	}
}
