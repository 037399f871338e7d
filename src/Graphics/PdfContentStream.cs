/*
 * Turns drawing calls into PDF content-stream syntax by writing operands and then an operator
 * keyword straight into the internal stream of the PdfGraphics given at construction. Plain
 * numbers and strings go through TreeNodeSerializer, while COS objects such as names,
 * dictionaries, strings and arrays write themselves through a MenuItemConverter built over that
 * same stream. Fonts, images, forms, patterns, shadings, colour spaces and graphics states are
 * first registered with the graphics container, and the resource name it returns is what gets
 * written. Apart from the graphics reference no state is kept, so the call order is exactly the
 * order of the emitted operators. Pairing begin with end, and save with restore, is left to the
 * caller.
 */
using System;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Graphics
{
	public class PdfContentStream
	{

		/// <summary>
		/// The only state of the class. Every write looks up ContentStream.InternalStream through
		/// it at call time and does not cache the stream, so output goes to whatever stream the
		/// graphics object exposes at that moment.
		/// </summary>
		private PdfGraphics _graphics;


		public PdfContentStream(PdfGraphics graphics)
		{
			// A null graphics is rejected here because every other member dereferences it without
			// checking.
			if (graphics == null)
				throw new ArgumentNullException("graphics");

			_graphics = graphics;
		}


		/// <summary>
		/// Raw output with no separator and no escaping. Callers who mix raw bytes with operators
		/// must supply their own whitespace so that tokens do not run together.
		/// </summary>
		public void WriteByte(byte b)
		{
			_graphics.ContentStream.InternalStream.WriteByte(b);
		}


		public void WriteBytes(byte[] buffer)
		{
			// The null check lives here because the three-argument overload forwards straight to
			// Stream.Write and checks nothing itself.
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			WriteBytes(buffer, 0, buffer.Length);
		}


		/// <summary>
		/// The operator writes itself directly to the underlying stream, then a line feed that
		/// parts it from the next. A null operator is not checked here.
		/// </summary>
		public void AddOperator(PdfContentStreamOperator op)
		{
			op.WriteTo(_graphics.ContentStream.InternalStream);
			_graphics.ContentStream.InternalStream.WriteByte((byte)'\n');
		}


		/// <summary>
		/// Delegates to PdfGraphics.ClearContent. Later writes look the stream up again, so they
		/// follow whatever stream the graphics object holds after clearing.
		/// </summary>
		public void Clear()
		{
			_graphics.ClearContent();
		}


		/// <summary>
		/// Delegates to the container's PrepareContent. RestoreVisualCoordinateSystem is its
		/// counterpart and calls CompleteContent.
		/// </summary>
		public void ResetPdfCoordinateSystem()
		{
			_graphics.Container.PrepareContent();
		}


        public void RestoreVisualCoordinateSystem()
		{
            _graphics.Container.CompleteContent();
		}


		/// <summary>
		/// Offset and count are passed through unchecked, so any range checking is whatever the
		/// underlying stream's Write performs.
		/// </summary>
		public void WriteBytes(byte[] buffer, int offset, int count)
		{
			_graphics.ContentStream.InternalStream.Write(buffer, offset, count);
		}


		/// <summary>
		/// Any fill mode other than NonZeroWinding picks the even-odd operator, so a new
		/// PdfFillMode value would fall into the even-odd branch. The same choice is made in
		/// FillNonZeroStroke, FillPath and SetClipPath.
		/// </summary>
		public void CloseFillNonZeroStroke(PdfFillMode fillMode)
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.CloseFillNonZeroPathAndStroke : PdfGraphicsCommandName.CloseFillEvenOddPathAndStroke);
		}


		public void FillNonZeroStroke(PdfFillMode fillMode)
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.FillNonZeroPathAndStroke : PdfGraphicsCommandName.FillEvenOddPathAndStroke);
		}


		public void BeginMarkedContentWithPropertyList(PdfCosName tag, PdfCosObject properties)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			if (properties == null)
				throw new ArgumentNullException("properties");

			// Only a name or an inline dictionary is accepted as the property operand. Anything
			// else throws before a byte is written, so a rejected call leaves the stream
			// unchanged.
			if (properties.Type != PdfCosObjectType.Name && properties.Type != PdfCosObjectType.Dictionary)
				throw new ArgumentOutOfRangeException("properties", "PDF Cos dictionary or Cos name object expected.");

			// A fresh MenuItemConverter over the content stream is made for each call, so the tag
			// and the property object serialize themselves in place, ahead of the operator, as
			// postfix content syntax needs.
			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			tag.Write(writer, 0);
			properties.Write(writer, 0);

			// Operands first and operator last; writing the operator earlier would leave it
			// without its operands.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginMarkedContentWithPropertyList);
		}


		/// <summary>
		/// Inline images need a fixed sequence: BeginInlineImage, the image dictionary entries
		/// written raw with WriteBytes, BeginInlineImageData, the raw sample bytes, and then
		/// EndInlineImage. Nothing here tracks that sequence.
		/// </summary>
		public void BeginInlineImage()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginInlineImage);
		}


		public void BeginMarkedContent(PdfCosName tag)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			string name = tag.Value;
			// The tag's value is escaped for name syntax before it is written, whereas the
			// property-list variant lets the name object serialize itself. The escaped name and
			// the operator constant are joined with no separator added here.
			name = DirectoryDictionary.EscapeName(name, true);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.BeginMarkedContent);
		}


		/// <summary>
		/// Must be balanced by EndText. Text-state and text-showing operators belong between the
		/// two, and nothing here enforces that.
		/// </summary>
		public void BeginText()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginText);
		}


		/// <summary>
		/// Pairs with EndCompatibilitySection. Nesting and balance are the caller's concern.
		/// </summary>
		public void BeginCompatibilitySection()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginCompatibilitySection);
		}


		public void CCurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			// Six operands: two control points and then the end point. The curve starts at the
			// current point left by the previous path operator, so a MoveTo or other segment must
			// come first.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[6]
			                                                    {
				                                                    x1,
				                                                    y1,
				                                                    x2,
				                                                    y2,
				                                                    x3,
				                                                    y3
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.CurveTo);
		}


		public void ConcatenateMatrix(double a, double b, double c, double d, double e, double f)
		{
			// Operands follow the PDF matrix order a b c d e f, so a translation by (10, 20) is
			// passed as 1, 0, 0, 1, 10, 20. The matrix is combined with the current transformation
			// and does not replace it.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[6]
			                                                    {
				                                                    a,
				                                                    b,
				                                                    c,
				                                                    d,
				                                                    e,
				                                                    f
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.ConcatenateMatrix);
		}


		public void SetFillColorSpace(PdfColorSpace colorSpace)
		{
			if (colorSpace == null)
				throw new ArgumentNullException("colorSpace");

			// The colour space is registered with the container, and the returned resource name is
			// what appears in the stream. That name only resolves against that container's
			// resources.
			string name = _graphics.Container.AddColorSpaceResource(colorSpace);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.SetFillColorSpace);
		}


		public void SetStrokeColorSpace(PdfColorSpace colorSpace)
		{
			if (colorSpace == null)
				throw new ArgumentNullException("colorSpace");

			// Same registration as SetFillColorSpace; only the operator differs.
			string name = _graphics.Container.AddColorSpaceResource(colorSpace);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.SetStrokeColorSpace);
		}


		public void SetLineDashPattern(double dashPhase, double[] dashPattern)
		{
			// Builds the array by hand: an opening token, the pattern numbers, a closing token,
			// then the phase and the operator. For example, pattern {3, 2} with phase 0 draws
			// dashes of 3 units with gaps of 2, starting at the head of the pattern.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginLineDashPattern);

			// A null or zero-length pattern skips WriteNumbers and leaves an empty array, which
			// PDF reads as a solid line.
			if (dashPattern != null && dashPattern.Length > 0)
				TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, dashPattern);

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndLineDashPattern);
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    dashPhase
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetLineDashPattern);
		}


		public void ShowImage(PdfImage image)
		{
			// The image's COS dictionary is registered as an XObject resource and invoked by name.
			// The image itself is not null-checked before its dictionary is read.
			string name = _graphics.Container.AddXObjectResource(image.CosDictionary);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.ShowImage);
		}


		public void ShowFormXObject(PdfFormXObject xObject)
		{
			// Form XObjects use the same operator constant as images, since both are painted as
			// named XObject resources.
			string name = _graphics.Container.AddXObjectResource(xObject.CosDictionary);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.ShowImage);
		}


		public void DefineMarkedContentPointWithPropertyList(PdfCosName tag, PdfCosObject properties)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			if (properties == null)
				throw new ArgumentNullException("properties");

			// Same validation as BeginMarkedContentWithPropertyList. This marks a single point, so
			// no EndMarkedContent is expected afterwards.
			if (properties.Type != PdfCosObjectType.Name && properties.Type != PdfCosObjectType.Dictionary)
				throw new ArgumentOutOfRangeException("properties", "PDF Cos dictionary or Cos name object expected.");

			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			tag.Write(writer, 0);
			properties.Write(writer, 0);

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.DefineMarkedContentPointWithPropertyList);
		}


		public void EndInlineImage()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndInlineImage);
		}


		public void EndMarkedContent()
		{
			// Closes the innermost open marked-content sequence from either BeginMarkedContent
			// variant. No nesting count is kept.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndMarkedContent);
		}


		public void EndText()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndText);
		}


		public void EndCompatibilitySection()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndCompatibilitySection);
		}


		public void FillPath(PdfFillMode fillMode)
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.FillNonZeroPath : PdfGraphicsCommandName.FillEvenOddPath);
		}


		public void SetGrayFillColor(double g)
		{
			// Clamped into 0..1 before writing: 1.7 becomes 1, -0.2 becomes 0, and 0.5 passes
			// unchanged. The RGB and CMYK setters below do no such clamping.
			g = g < 0 ? 0 : (g > 1 ? 1 : g);

			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    g
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetGrayFillColor);
		}


		public void SetGrayStrokeColor(double g)
		{
			// Same clamp as SetGrayFillColor; for example 3 is written as 1.
			g = g < 0 ? 0 : (g > 1 ? 1 : g);

			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    g
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetGrayStrokeColor);
		}


		public void SetExtendedGraphicsState(PdfExtendedGraphicState gs)
		{
			// The state is registered as a resource and referenced by the returned name. gs is not
			// null-checked here, so a null value reaches AddGraphicsStateResource.
			string graphicsStateName = _graphics.Container.AddGraphicsStateResource(gs);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, graphicsStateName + PdfGraphicsCommandName.SetExtendedGraphicsState);
		}


		public void CloseSubpath()
		{
			// Closes only the current subpath. Painting still needs a separate stroke or fill
			// operator.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.CloseSubpath);
		}


		public void SetFlatnessTolerance(double flatness)
		{
			// Clamped into 0..100: 250 becomes 100 and -3 becomes 0.
			flatness = flatness < 0 ? 0 : (flatness > 100 ? 100 : flatness);

			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    flatness
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetFlatnessTolerance);
		}


		public void BeginInlineImageData()
		{
			// Separates the inline image dictionary from its raw data; see BeginInlineImage for
			// the full order.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.BeginInlineImageData);
		}


		public void SetLineJoin(PdfLineJoin lineJoin)
		{
			// The enum is cast to its integer value and written as a number, so the enum's numeric
			// values are exactly what a reader of the PDF sees.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    (int) lineJoin
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetLineJoin);
		}


		public void SetLineCap(PdfLineCap lineCap)
		{
			// Same integer conversion as SetLineJoin, so the PdfLineCap values are written
			// directly as the cap code.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    (int) lineCap
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetLineCap);
		}


		public void SetCmykFillColor(double c, double m, double y, double k)
		{
			// The four components are written in c, m, y, k order exactly as given, without
			// clamping.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[4]
			                                                    {
				                                                    c,
				                                                    m,
				                                                    y,
				                                                    k
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetCmykFillColor);
		}


		public void SetCmykStrokeColor(double c, double m, double y, double k)
		{
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[4]
			                                                    {
				                                                    c,
				                                                    m,
				                                                    y,
				                                                    k
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetCmykStrokeColor);
		}


		public void LineTo(double x, double y)
		{
			// Appends a straight segment from the current point, so a subpath must already have
			// been started with MoveTo.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[2]
			                                                    {
				                                                    x,
				                                                    y
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.LineTo);
		}


		public void MoveTo(double x, double y)
		{
			// Starts a new subpath at (x, y). Segments and curves that follow begin from this
			// point.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[2]
			                                                    {
				                                                    x,
				                                                    y
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.MoveTo);
		}


		public void SetMiterLimit(double miterLimit)
		{
			// Written as given, without clamping.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    miterLimit
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetMiterLimit);
		}


		public void DefineMarkedContentPoint(PdfCosName tag)
		{
			if (tag == null)
				throw new ArgumentNullException("tag");

			string name = tag.Value;
			// Uses the same escaping as BeginMarkedContent, with no separator added between the
			// name and the operator.
			name = DirectoryDictionary.EscapeName(name, true);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.DefineMarkedContentPoint);
		}


		public void EndPath()
		{
			// Ends the path without painting it. It commonly follows SetClipPath so that the clip
			// takes effect without drawing anything.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.EndPath);
		}


		public void SaveGraphicsState()
		{
			// No depth counter is kept. Each save needs a matching RestoreGraphicsState from the
			// caller, or state leaks into later drawing.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SaveGraphicsState);
		}


		public void RestoreGraphicsState()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.RestoreGraphicsState);
		}


		public void Rectangle(double x, double y, double width, double height)
		{
			// Operands go in x, y, width, height order. The rectangle forms a complete closed
			// subpath on its own.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[4]
			                                                    {
				                                                    x,
				                                                    y,
				                                                    width,
				                                                    height
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.Rectangle);
		}


		public void SetRgbFillColor(double r, double g, double b)
		{
			// Components are written as given, without the clamping that the gray setters apply.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[3]
			                                                    {
				                                                    r,
				                                                    g,
				                                                    b
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetRgbFillColor);
		}


		public void SetRgbStrokeColor(double r, double g, double b)
		{
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[3]
			                                                    {
				                                                    r,
				                                                    g,
				                                                    b
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetRgbStrokeColor);
		}


		public void CloseAndStrokePath()
		{
			// Closes and strokes in one operator. StrokePath below leaves the subpath open.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.CloseAndStrokePath);
		}


		public void StrokePath()
		{
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.StrokePath);
		}


		public void SetFillColor(double[] color)
		{
			// The array is written as-is, so its length has to match the component count of the
			// current fill colour space; nothing checks that here.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, color);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetFillColor);
		}


		public void SetStrokeColor(double[] color)
		{
			// Same as SetFillColor but for stroking; the length is not checked here either.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, color);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetStrokeColor);
		}


		public void SetFillColorN(double[] color)
		{
			// Forwards with no pattern, so only the colour components and the operator are
			// written.
			SetFillColorN(color, null);
		}


		public void SetFillColorN(PdfPattern pattern)
		{
			// Forwards with no components, so only the pattern name and the operator are written.
			SetFillColorN(null, pattern);
		}


		public void SetFillColorN(double[] color, PdfPattern pattern)
		{
			// Either argument may be null. Components come first, then the pattern's resource name
			// with a trailing space so it stays apart from the operator. If both are null, only
			// the operator is written. For example {0.2, 0.4, 0.6} plus a pattern gives three
			// numbers, the pattern name, then the operator.
			if (color != null)
				TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, color);

			if (pattern != null)
			{
				string name = _graphics.Container.AddPatternResource(pattern);
				TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + " ");
			}

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetFillColorUsingColorSpace);
		}


		public void SetStrokeColorN(double[] color)
		{
			SetStrokeColorN(color, null);
		}


		public void SetStrokeColorN(PdfPattern pattern)
		{
			SetStrokeColorN(null, pattern);
		}


		public void SetStrokeColorN(double[] color, PdfPattern pattern)
		{
			// Same layout as the fill variant, but the operator sets the stroking colour.
			if (color != null)
				TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, color);

			if (pattern != null)
			{
				string name = _graphics.Container.AddPatternResource(pattern);
				TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + " ");
			}

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetStrokeColorUsingColorSpace);
		}


		public void ShowShading(PdfShading sh)
		{
			if (sh == null)
				throw new ArgumentNullException("shading");

			// The shading is registered as a resource and painted by name. It fills the current
			// clip region and needs no path.
			string name = _graphics.Container.AddShadingResource(sh);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + PdfGraphicsCommandName.ShowShading);
		}


		public void MoveToStartOfNextTextLine()
		{
			// Moves down by the current leading, which SetTextLeading or
			// MoveTextPositionAndSetLeading set earlier.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.MoveToStartOfNextTextLine);
		}


		public void SetCharacterSpacing(double characterSpacing)
		{
			// Written unchanged; a negative value brings glyphs closer together.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    characterSpacing
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetCharacterSpacing);
		}


		public void MoveTextPosition(double tx, double ty)
		{
			// The offsets are relative to the start of the current text line, not the last drawn
			// glyph.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[2]
			                                                    {
				                                                    tx,
				                                                    ty
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.MoveTextPosition);
		}


		public void MoveTextPositionAndSetLeading(double tx, double ty)
		{
			// Takes the same operands as MoveTextPosition, but it also sets the leading to the
			// negated ty. For example, a ty of -14 leaves a leading of 14 for
			// MoveToStartOfNextTextLine.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[2]
			                                                    {
				                                                    tx,
				                                                    ty
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.MoveTextPositionAndSetLeading);
		}


		public void SetTextFontAndSize(PdfFont font, double size)
		{
			if (font == null)
				throw new ArgumentNullException("font");

			// The font is registered with the container, and its resource name is written followed
			// by a space so that the name does not run into the size number.
			string name = _graphics.Container.AddFontResource(font);
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, name + " ");

			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    size
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextFontAndSize);
		}


		public void ShowText(PdfCosBinaryString text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// The string serializes itself through a per-call converter, so its escaping or
			// hexadecimal form is decided by the COS string and not here.
			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			text.Write(writer, 0);

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.ShowText);
		}


		public void ShowTextArray(PdfCosArray textArray)
		{
			if (textArray == null)
				throw new ArgumentNullException("textArray");

			MenuItemConverter writer = new MenuItemConverter(0, _graphics.ContentStream.InternalStream, new RegistryTable(), false);

			// The array, which can mix strings and spacing adjustments, is written whole as a
			// single operand before the operator.
			textArray.Write(writer, 0);

			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.ShowTextArray);
		}


		public void SetTextLeading(double textLeading)
		{
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    textLeading
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextLeading);
		}


		public void SetTextMatrix(double a, double b, double c, double d, double e, double f)
		{
			// Operands use the same a to f order as ConcatenateMatrix, but this sets the text
			// matrix outright instead of combining it with the current one.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[6]
			                                                    {
				                                                    a,
				                                                    b,
				                                                    c,
				                                                    d,
				                                                    e,
				                                                    f
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextMatrix);
		}


		public void SetTextRendering(PdfTextRenderingMode textRenderingMode)
		{
			// Written through WriteIntegers as a long, so the mode appears as a whole number. Line
			// join and cap go through WriteNumbers instead.
			TreeNodeSerializer.WriteIntegers(_graphics.ContentStream.InternalStream, new long[1]
			                                                     {
				                                                     (int) textRenderingMode
			                                                     });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextRenderingMode);
		}


		public void SetTextRise(double textRise)
		{
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    textRise
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextRise);
		}


		public void SetWordSpacing(double wordSpacing)
		{
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    wordSpacing
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetWordSpacing);
		}


		public void SetTextHorizontalScaling(double horizontalScaling)
		{
			// Written as given; PDF treats it as a percentage, so 100 means normal width.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    horizontalScaling
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetTextHorizontalScaling);
		}


		public void VCurveTo(double x2, double y2, double x3, double y3)
		{
			// Only the second control point and the end point are operands. The first control
			// point is not supplied, because this operator takes it from the current point.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[4]
			                                                    {
				                                                    x2,
				                                                    y2,
				                                                    x3,
				                                                    y3
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.VCurveTo);
		}


		public void SetLineWidth(double lineWidth)
		{
			// Written as given, without clamping.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[1]
			                                                    {
				                                                    lineWidth
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.SetLineWidth);
		}


		public void SetClipPath(PdfFillMode fillMode)
		{
			// Marks the path for clipping only. The clip applies after the next path-painting
			// operator, usually EndPath.
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, fillMode == PdfFillMode.NonZeroWinding ? PdfGraphicsCommandName.SetNonZeroClipPath : PdfGraphicsCommandName.SetEvenOddClipPath);
		}


		public void YCurveTo(double x1, double y1, double x3, double y3)
		{
			// Only the first control point and the end point are operands. The second control
			// point is not supplied, because this operator takes it from the end point.
			TreeNodeSerializer.WriteNumbers(_graphics.ContentStream.InternalStream, new double[4]
			                                                    {
				                                                    x1,
				                                                    y1,
				                                                    x3,
				                                                    y3
			                                                    });
			TreeNodeSerializer.WriteString(_graphics.ContentStream.InternalStream, PdfGraphicsCommandName.YCurveTo);
		}
	}
}
