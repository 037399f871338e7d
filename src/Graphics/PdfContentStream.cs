using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Each method appends one operator, with its operands written first, to the content stream of
	/// the graphics object it was created with. The class keeps no drawing state of its own, so
	/// pairing operators such as q/Q, BT/ET, BMC/EMC and BX/EX is left to the caller. Resources are
	/// registered with the owner, and the name the owner returns is what gets written.
	/// </summary>
	public class PdfContentStream
	{

		private PdfGraphics _graphics;


		/// <summary>
		/// A null graphics object is rejected here, so every other method can use it without
		/// checking.
		/// </summary>
		public PdfContentStream(PdfGraphics graphics)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");

			_graphics = graphics;
		}


		public void WriteByte(byte b)
		{
			_graphics.ContentStream.InternalStream.WriteByte(b);
		}


		public void WriteBytes(byte[] buffer)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			WriteBytes(buffer, 0, buffer.Length);
		}


		/// <summary>
		/// The operator writes itself directly to the underlying stream. A null operator is not
		/// checked here.
		/// </summary>
		public void AddOperator(PdfContentStreamOperator op)
		{
			op.WriteTo(_graphics.ContentStream.InternalStream);
		}


		public void Clear()
		{
			_graphics.ClearContent();
		}


		/// <summary>
		/// Delegates to the owner. This does not write any operator to this stream.
		/// </summary>
		public void ResetPdfCoordinateSystem()
		{
			_graphics.Owner.ResetPdfCoordinateSystem();
		}


        /// <summary>
        /// Delegates to the owner and undoes ResetPdfCoordinateSystem.
        /// </summary>
        public void RestoreVisualCoordinateSystem()
		{
            _graphics.Owner.RestoreVisualCoordinateSystem();
		}


		public void WriteBytes(byte[] buffer, int offset, int count)
		{
			_graphics.ContentStream.InternalStream.Write(buffer, offset, count);
		}


		/// <summary>
		/// Selects the closing fill-and-stroke operator according to the fill rule. Any mode other
		/// than nonzero winding selects even-odd.
		/// </summary>
		public void CloseFillNonZeroStroke(PdfFillMode fillMode)
		{
			_graphics.ContentStream.InternalStream.WriteString(fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.CloseFillNonZeroPathAndStroke : PdfGraphicsCommandName.CloseFillEvenOddPathAndStroke);
		}


		public void FillNonZeroStroke(PdfFillMode fillMode)
		{
			_graphics.ContentStream.InternalStream.WriteString(fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.FillNonZeroPathAndStroke : PdfGraphicsCommandName.FillEvenOddPathAndStroke);
		}


		public void BeginMarkedContentWithPropertyList(PdfCosName tag, PdfCosObject properties)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			if (properties == null)
				throw new ArgumentNullException("properties");

			// Only a name (a key into the page's Properties resources) or an inline dictionary may
			// follow the tag. Any other object type throws before anything is written, so the
			// stream never holds a half-written operator.
			if (properties.Type != PdfCosObjectType.Name && properties.Type != PdfCosObjectType.Dictionary)
				throw new ArgumentOutOfRangeException("properties", "PDF Cos dictionary or Cos name object expected.");

			// A fresh object table and a writer with no object number are used only to serialize
			// the tag and the property list inline into the content stream. No indirect object is
			// created here, so a dictionary is written as a direct dictionary after the tag.
			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			tag.QuoteForm(writer, 0);
			properties.QuoteForm(writer, 0);

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginMarkedContentWithPropertyList);
		}


		public void BeginInlineImage()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginInlineImage);
		}


		/// <summary>
		/// The tag's value is escaped as a PDF name before it is written, so characters not allowed
		/// in names are encoded rather than breaking the token.
		/// </summary>
		public void BeginMarkedContent(PdfCosName tag)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			string name = tag.Value;
			name = PdfName.EscapeString(name, true);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.BeginMarkedContent);
		}


		public void BeginText()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginText);
		}


		public void BeginCompatibilitySection()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginCompatibilitySection);
		}


		/// <summary>
		/// Writes a full cubic Bézier curve from the current point, with two control points and an
		/// end point.
		/// </summary>
		public void CCurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[6]
			                                                    {
				                                                    x1,
				                                                    y1,
				                                                    x2,
				                                                    y2,
				                                                    x3,
				                                                    y3
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.CurveTo);
		}


		public void ConcatenateMatrix(double a, double b, double c, double d, double e, double f)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[6]
			                                                    {
				                                                    a,
				                                                    b,
				                                                    c,
				                                                    d,
				                                                    e,
				                                                    f
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.ConcatenateMatrix);
		}


		public void SetFillColorSpace(PdfColorSpace colorSpace)
		{
			if (colorSpace == null)
				throw new ArgumentNullException("colorSpace");

			// The colour space is added to the page resources, and the returned resource name is
			// the operand, not the colour space object itself.
			string name = _graphics.Owner.AddColorSpace(colorSpace);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.SetFillColorSpace);
		}


		public void SetStrokeColorSpace(PdfColorSpace colorSpace)
		{
			if (colorSpace == null)
				throw new ArgumentNullException("colorSpace");

			string name = _graphics.Owner.AddColorSpace(colorSpace);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.SetStrokeColorSpace);
		}


		/// <summary>
		/// Writes the dash array in brackets, then the phase, then the operator. A null or empty
		/// array still writes empty brackets, which gives a solid line. For example, a pattern {3,
		/// 2} with phase 0 gives 3 on, 2 off, starting at the beginning of the pattern.
		/// </summary>
		public void SetLineDashPattern(double dashPhase, double[] dashPattern)
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginLineDashPattern);

			// Elements are written only when present, so null and an empty array produce the same
			// output.
			if (dashPattern != null && dashPattern.Length > 0)
				_graphics.ContentStream.InternalStream.WriteDoubles(dashPattern);

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndLineDashPattern);
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    dashPhase
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetLineDashPattern);
		}


		/// <summary>
		/// The image's dictionary is registered as an XObject. Only its resource name goes into the
		/// stream.
		/// </summary>
		public void ShowImage(PdfImage image)
		{
			string name = _graphics.Owner.AddXObject(image.CosDictionary);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.ShowImage);
		}


		/// <summary>
		/// Form XObjects are painted by the same Do operator as images, which is why the image
		/// command name is used here.
		/// </summary>
		public void ShowFormXObject(PdfFormXObject xObject)
		{
			string name = _graphics.Owner.AddXObject(xObject.CosDictionary);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.ShowImage);
		}


		public void DefineMarkedContentPointWithPropertyList(PdfCosName tag, PdfCosObject properties)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			if (properties == null)
				throw new ArgumentNullException("properties");

			// Both values are checked before the writer is created, so a bad property list leaves
			// the stream unchanged.
			if (properties.Type != PdfCosObjectType.Name && properties.Type != PdfCosObjectType.Dictionary)
				throw new ArgumentOutOfRangeException("properties", "PDF Cos dictionary or Cos name object expected.");

			// The writer serializes the tag and properties inline, the same way as in
			// BeginMarkedContentWithPropertyList.
			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			tag.QuoteForm(writer, 0);
			properties.QuoteForm(writer, 0);

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.DefineMarkedContentPointWithPropertyList);
		}


		public void EndInlineImage()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndInlineImage);
		}


		public void EndMarkedContent()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndMarkedContent);
		}


		public void EndText()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndText);
		}


		public void EndCompatibilitySection()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndCompatibilitySection);
		}


		/// <summary>
		/// Any fill mode other than nonzero winding falls through to the even-odd operator.
		/// </summary>
		public void FillPath(PdfFillMode fillMode)
		{
			_graphics.ContentStream.InternalStream.WriteString(fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.FillNonZeroPath : PdfGraphicsCommandName.FillEvenOddPath);
		}


		public void SetGrayFillColor(double g)
		{
			// Gray levels are clamped to the range 0 to 1, so -0.5 is written as 0 and 1.7 as 1.
			g = g < 0 ? 0 : (g > 1 ? 1 : g);

			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    g
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetGrayFillColor);
		}


		public void SetGrayStrokeColor(double g)
		{
			// Same clamp as the fill gray, applied to the stroke gray.
			g = g < 0 ? 0 : (g > 1 ? 1 : g);

			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    g
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetGrayStrokeColor);
		}


		public void SetExtendedGraphicsState(PdfExtendedGraphicState gs)
		{
			// The graphics state is added to the ExtGState resources, and the name the owner gives
			// it is written before the gs operator.
			string graphicsStateName = _graphics.Owner.AddExtendedGraphicState(gs);
			_graphics.ContentStream.InternalStream.WriteString(graphicsStateName + PdfGraphicsCommandName.SetExtendedGraphicsState);
		}


		public void CloseSubpath()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.CloseSubpath);
		}


		public void SetFlatnessTolerance(double flatness)
		{
			// Flatness is clamped to the range 0 to 100, so 150 is written as 100 and -3 as 0.
			flatness = flatness < 0 ? 0 : (flatness > 100 ? 100 : flatness);

			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    flatness
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetFlatnessTolerance);
		}


		public void BeginInlineImageData()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.BeginInlineImageData);
		}


		/// <summary>
		/// The enum value is the numeric operand of the operator, so the enum values must keep
		/// their numeric meaning.
		/// </summary>
		public void SetLineJoin(PdfLineJoin lineJoin)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    (int) lineJoin
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetLineJoin);
		}


		/// <summary>
		/// As with line join, the enum's numeric value is the operand.
		/// </summary>
		public void SetLineCap(PdfLineCap lineCap)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    (int) lineCap
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetLineCap);
		}


		public void SetCmykFillColor(double c, double m, double y, double k)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[4]
			                                                    {
				                                                    c,
				                                                    m,
				                                                    y,
				                                                    k
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetCmykFillColor);
		}


		public void SetCmykStrokeColor(double c, double m, double y, double k)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[4]
			                                                    {
				                                                    c,
				                                                    m,
				                                                    y,
				                                                    k
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetCmykStrokeColor);
		}


		public void LineTo(double x, double y)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[2]
			                                                    {
				                                                    x,
				                                                    y
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.LineTo);
		}


		public void MoveTo(double x, double y)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[2]
			                                                    {
				                                                    x,
				                                                    y
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.MoveTo);
		}


		public void SetMiterLimit(double miterLimit)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    miterLimit
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetMiterLimit);
		}


		/// <summary>
		/// The tag is escaped the same way as in BeginMarkedContent.
		/// </summary>
		public void DefineMarkedContentPoint(PdfCosName tag)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			string name = tag.Value;
			name = PdfName.EscapeString(name, true);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.DefineMarkedContentPoint);
		}


		public void EndPath()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.EndPath);
		}


		public void SaveGraphicsState()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SaveGraphicsState);
		}


		public void RestoreGraphicsState()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.RestoreGraphicsState);
		}


		/// <summary>
		/// Appends a closed rectangle subpath. The width and height may be negative.
		/// </summary>
		public void Rectangle(double x, double y, double width, double height)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[4]
			                                                    {
				                                                    x,
				                                                    y,
				                                                    width,
				                                                    height
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.Rectangle);
		}


		public void SetRgbFillColor(double r, double g, double b)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[3]
			                                                    {
				                                                    r,
				                                                    g,
				                                                    b
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetRgbFillColor);
		}


		public void SetRgbStrokeColor(double r, double g, double b)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[3]
			                                                    {
				                                                    r,
				                                                    g,
				                                                    b
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetRgbStrokeColor);
		}


		public void CloseAndStrokePath()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.CloseAndStrokePath);
		}


		public void StrokePath()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.StrokePath);
		}


		public void SetFillColor(double[] color)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(color);
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetFillColor);
		}


		public void SetStrokeColor(double[] color)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(color);
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetStrokeColor);
		}


		public void SetFillColorN(double[] color)
		{
			SetFillColorN(color, null);
		}


		public void SetFillColorN(PdfPattern pattern)
		{
			SetFillColorN(null, pattern);
		}


		/// <summary>
		/// Operands must come before the operator. Numeric components are written first, then the
		/// pattern's resource name, so an uncoloured pattern with a colour such as {1, 0, 0} comes
		/// out as the three numbers, then the pattern name, then the operator. If both arguments
		/// are null, only the operator is written, with no operands.
		/// </summary>
		public void SetFillColorN(double[] color, PdfPattern pattern)
		{
			if (color != null)
				_graphics.ContentStream.InternalStream.WriteDoubles(color);

			if (pattern != null)
			{
				// AddPattern registers the pattern in the page resources and returns the name the
				// page gives it. The trailing space keeps that name apart from the operator that
				// follows.
				string name = _graphics.Owner.AddPattern(pattern);
				_graphics.ContentStream.InternalStream.WriteString(name + PdfConstants.Space);
			}

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetFillColorUsingColorSpace);
		}


		public void SetStrokeColorN(double[] color)
		{
			SetStrokeColorN(color, null);
		}


		public void SetStrokeColorN(PdfPattern pattern)
		{
			SetStrokeColorN(null, pattern);
		}


		/// <summary>
		/// Same operand order as SetFillColorN, but for the stroking colour.
		/// </summary>
		public void SetStrokeColorN(double[] color, PdfPattern pattern)
		{
			if (color != null)
				_graphics.ContentStream.InternalStream.WriteDoubles(color);

			if (pattern != null)
			{
				// The pattern name is written after any numeric components, matching the operand
				// order the operator expects.
				string name = _graphics.Owner.AddPattern(pattern);
				_graphics.ContentStream.InternalStream.WriteString(name + PdfConstants.Space);
			}

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetStrokeColorUsingColorSpace);
		}


		/// <summary>
		/// The shading is added to the page resources and painted by name. It does not use the
		/// current path.
		/// </summary>
		public void ShowShading(PdfShading sh)
		{
			if (sh == null)
				throw new ArgumentNullException("shading");

			string name = _graphics.Owner.AddShading(sh);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfGraphicsCommandName.ShowShading);
		}


		public void MoveToStartOfNextTextLine()
		{
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.MoveToStartOfNextTextLine);
		}


		public void SetCharacterSpacing(double characterSpacing)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    characterSpacing
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetCharacterSpacing);
		}


		public void MoveTextPosition(double tx, double ty)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[2]
			                                                    {
				                                                    tx,
				                                                    ty
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.MoveTextPosition);
		}


		/// <summary>
		/// Besides moving the text position, this sets the leading to minus ty.
		/// </summary>
		public void MoveTextPositionAndSetLeading(double tx, double ty)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[2]
			                                                    {
				                                                    tx,
				                                                    ty
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.MoveTextPositionAndSetLeading);
		}


		public void SetTextFontAndSize(PdfFont font, double size)
		{
			if (font == null)
				throw new ArgumentNullException("font");

			// The font is referenced by its resource name. The size is written after the name
			// because the name is the first operand of Tf.
			string name = _graphics.Owner.AddFont(font);
			_graphics.ContentStream.InternalStream.WriteString(name + PdfConstants.Space);

			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    size
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextFontAndSize);
		}


		/// <summary>
		/// The string is serialized by the Cos writer so that its delimiters and escaping follow
		/// the string's own form.
		/// </summary>
		public void ShowText(PdfCosBinaryString text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			text.QuoteForm(writer, 0);

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.ShowText);
		}


		/// <summary>
		/// Strings and numeric adjustments in the array are serialized together as one array
		/// operand for TJ.
		/// </summary>
		public void ShowTextArray(PdfCosArray textArray)
		{
			if (textArray == null)
				throw new ArgumentNullException("textArray");

			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			textArray.QuoteForm(writer, 0);

			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.ShowTextArray);
		}


		public void SetTextLeading(double textLeading)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    textLeading
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextLeading);
		}


		public void SetTextMatrix(double a, double b, double c, double d, double e, double f)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[6]
			                                                    {
				                                                    a,
				                                                    b,
				                                                    c,
				                                                    d,
				                                                    e,
				                                                    f
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextMatrix);
		}


		/// <summary>
		/// The rendering mode is written as an integer, because that operand must not take a
		/// decimal form.
		/// </summary>
		public void SetTextRendering(PdfTextRenderingMode textRenderingMode)
		{
			_graphics.ContentStream.InternalStream.WriteIntegers(new long[1]
			                                                     {
				                                                     (int) textRenderingMode
			                                                     });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextRenderingMode);
		}


		public void SetTextRise(double textRise)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    textRise
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextRise);
		}


		public void SetWordSpacing(double wordSpacing)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    wordSpacing
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetWordSpacing);
		}


		public void SetTextHorizontalScaling(double horizontalScaling)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    horizontalScaling
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetTextHorizontalScaling);
		}


		/// <summary>
		/// The first control point is taken from the current point, so only the second control
		/// point and the end point are written.
		/// </summary>
		public void VCurveTo(double x2, double y2, double x3, double y3)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[4]
			                                                    {
				                                                    x2,
				                                                    y2,
				                                                    x3,
				                                                    y3
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.VCurveTo);
		}


		public void SetLineWidth(double lineWidth)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[1]
			                                                    {
				                                                    lineWidth
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.SetLineWidth);
		}


		/// <summary>
		/// The clip operator only marks the current path as the clip. It is normally followed by a
		/// path-painting operator such as EndPath.
		/// </summary>
		public void SetClipPath(PdfFillMode fillMode)
		{
			_graphics.ContentStream.InternalStream.WriteString(fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.SetNonZeroClipPath : PdfGraphicsCommandName.SetEvenOddClipPath);
		}


		/// <summary>
		/// The second control point equals the end point, so only the first control point and the
		/// end point are written.
		/// </summary>
		public void YCurveTo(double x1, double y1, double x3, double y3)
		{
			_graphics.ContentStream.InternalStream.WriteDoubles(new double[4]
			                                                    {
				                                                    x1,
				                                                    y1,
				                                                    x3,
				                                                    y3
			                                                    });
			_graphics.ContentStream.InternalStream.WriteString(PdfGraphicsCommandName.YCurveTo);
		}
	}
}
