using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
	/// <summary>
	/// Class represents Type 3 font glyph
	/// </summary>
	public class PdfType3Glyph : PdfContentStreamContainer
	{
		private byte code;
		private PdfGraphics graphics;
		private PdfSize size;

		/// <summary>
		/// Instantiate new instance of PdfType3Glyph class
		/// </summary>
		/// <param name="code">Code of Type 3 font glyph</param>
		public PdfType3Glyph(byte code)
			: this(code, (PdfSize)null) { }

		/// <summary>
		/// Instantiate new instance of PdfType3Glyph class
		/// </summary>
		/// <param name="code">Code of Type 3 font glyph</param>
		/// <param name="size">Size of Type 3 font glyph</param>
		public PdfType3Glyph(byte code, PdfSize size)
			: this(code, size, (PdfStandardRectangle)null) { }

		/// <summary>
		/// Instantiate new instance of PdfType3Glyph class
		/// </summary>
		/// <param name="code">Code of Type 3 font glyph</param>
		/// <param name="size">Size of Type 3 font glyph</param>
		/// <param name="bbox">Bounding box of Type 3 font glyph</param>
		public PdfType3Glyph(byte code, PdfSize size, PdfStandardRectangle bbox)
			: this(code, size, bbox, false) { }

		/// <summary>
		/// Instantiate new instance of PdfType3Glyph class
		/// </summary>
		/// <param name="code">Code of Type 3 font glyph</param>
		/// <param name="size">Size of Type 3 font glyph</param>
		/// <param name="bbox">Bounding box of Type 3 font glyph</param>
		/// <param name="coloredGlyph">Must be true if the glyph colors are specified within a content stream</param>
		public PdfType3Glyph(byte code, PdfSize size, PdfStandardRectangle bbox, bool coloredGlyph)
			: base(new PdfCosStream())
		{
			// The code becomes the glyph name in the font's CharProcs table, so two glyphs with
			// the same code in one font map to the same entry.
			this.code = code;

			// A null size means a zero advance width and a zero-area clip rectangle.
			if (size == null)
			{
				size = new PdfSize(0, 0);
			}
			this.size = size;

			if (bbox == null)
			{
				bbox = new PdfStandardRectangle();
			}

			// The graphics object draws into this glyph's own content stream; every drawing call
			// appends after the d0 or d1 header written below.
			this.graphics = new PdfGraphics(this);

			this.graphics.ContentStream = contentStreamContainer as PdfCosStream;

			// A fresh block stream replaces the stream's content, so the glyph operator is the
			// first thing in it.
			this.graphics.ContentStream.InternalStream = new PdfBlockStream();

			// d0 gives the advance width (and a zero vertical advance) and lets the glyph set its own colours; d1 adds a
			// bounding box and requires the glyph to draw without colour operators.
			if (coloredGlyph)
			{
				TreeNodeSerializer.WriteNumbers(this.graphics.ContentStream.InternalStream, new double[] { size.Width, 0 });
				TreeNodeSerializer.WriteString(this.graphics.ContentStream.InternalStream, "d0\n");
			}
			else
			{
				// Operands for d1 are width, vertical advance (always 0 here), then the box
				// corners: a 10-wide glyph with an empty box writes "10 0 0 0 0 0 d1" when the
				// rectangle's corners are zero.
				TreeNodeSerializer.WriteNumbers(this.graphics.ContentStream.InternalStream, new double[] { size.Width, 0, bbox.LLX, bbox.LLY, bbox.URX, bbox.URY });
				TreeNodeSerializer.WriteString(this.graphics.ContentStream.InternalStream, "d1\n");
			}

			// Clips all later drawing to the box from the origin to width by height, so strokes
			// outside the glyph size are not shown.
			PaneAttribute.ExtractProcess(this.graphics.ContentStream.InternalStream, 0, 0, size.Width, size.Height, 0);
			TreeNodeSerializer.WriteString(this.graphics.ContentStream.InternalStream, "W\nn\n");
		}

		internal byte Code
		{
			get
			{
				return code;
			}
		}

		/// <summary>
		/// Gets the graphic.
		/// </summary>
		/// <value>
		/// The graphic.
		/// </value>
		public PdfGraphics Graphics
		{
			get
			{
				return graphics;
			}
		}

		/// <summary>
		/// Gets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		public PdfSize Size
		{
			get
			{
				return size;
			}
		}
	}
}
