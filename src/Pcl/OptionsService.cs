namespace Mivoza.Pdf.Pcl
{
	using System.Collections.Generic;
	using Mivoza.Pdf.Content;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Core.Cos;
	using Mivoza.Pdf.Core.Filters;
	using Mivoza.Pdf.Graphics;
	using Mivoza.Pdf.Graphics.Operators;
	using Mivoza.Pdf.Imaging;

	/// <summary>
	/// Represents the content stream operator handler. Allows to change tags
	/// inside clip paths.
	/// </summary>
	internal class OptionsService : CommandQueue
	{
		/// <summary>
		/// Reused for copying unchanged operator bytes, at most 16384 bytes per read.
		/// </summary>
		byte[] copyBuffer;
		/// <summary>
		/// The rewritten content stream. Operators that are not changed are copied here byte for
		/// byte.
		/// </summary>
		PdfBlockStream outputStream;
		/// <summary>
		/// Where the path under construction starts in the source, or -1 when no path is pending.
		/// Its operators are held back until the painting operator shows whether it meets an area.
		/// </summary>
		long pathStartIndex = -1;
		/// <summary>
		/// The subpaths of the pending path in page space, curves flattened; the flag at the same
		/// index tells whether the subpath is closed.
		/// </summary>
		List<List<PdfPoint>> pathPoints = new List<List<PdfPoint>>();
		List<bool> pathClosed = new List<bool>();
		/// <summary>
		/// The current point and the start of the current subpath, in user space.
		/// </summary>
		PdfPoint pathCurrent = new PdfPoint();
		PdfPoint pathStart = new PdfPoint();
		/// <summary>
		/// True when W or W* stands between the path and its painting operator.
		/// </summary>
		bool pathClip;

		//*********************
		// Constructor
		//*********************
		#region Constructor

		/// <summary>
		/// Represents the content stream operator handler.
		/// </summary>
		internal OptionsService()
		{
			this.outputStream = new PdfBlockStream();
			this.copyBuffer = new byte[16384];
		}

		/// <summary>
		/// Represents the content stream operator handler.
		/// </summary>
		internal OptionsService(PdfGraphicsState state)
			: base(state)
		{
			this.outputStream = new PdfBlockStream();
			this.copyBuffer = new byte[16384];
		}

		#endregion

		//*************************
		// Internal Properties
		//*************************
		#region Internal Properties

		/// <summary>
		/// Gets the substitute block stream.
		/// </summary>
		internal PdfBlockStream ListServer
		{
            set { this.outputStream = value; }

			get { return this.outputStream; }
		}

		#endregion

		//******************
		// Event Handlers
		//******************
		#region Event Handlers

		/// <summary>
		/// Handles content stream operators.
		/// </summary>
		/// <param name="op">The Current operator.</param>
		/// <param name="doubleOperands">The List of Double operands.</param>
		/// <param name="objectOperands">The List of Object operands.</param>
		public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands,
			List<PdfCosObject> objectOperands)
		{
			// Path operators wait for the painting operator. A path that meets no area, or that
			// ends without being painted, is copied as it stands before the operator that ends it.
			if (this.AddPathOperator(op, doubleOperands))
			{
				return;
			}

			if (this.pathStartIndex >= 0)
			{
				bool cut = this.CutPath(op);

				this.EndPath(!cut);

				if (cut)
				{
					return;
				}
			}

			// The byte length of the current operator in the source, read before any handler runs.
			long length = this.operatorEndIndex - this.operatorStartIndex;

			//graphics showing operators not pass (to substitute low permission fonts)
			if (op == PdfContentStreamOperatorType.ShowText || op == PdfContentStreamOperatorType.ShowText3 || op == PdfContentStreamOperatorType.ShowText4)
			{
				// These text operators are passed to the base handler and reach CloseStream from
				// there. Copying their bytes here as well would write them twice.
				base.HandleOperator(op, doubleOperands, objectOperands);
				return;
			}
			// changed tags only inside clip path are not allow
			if (op == PdfContentStreamOperatorType.ShowText2)
			{
				// A TJ array is rebuilt string by string so that clipped runs can be cut out.
				this.ProcessTextArray(this.graphicsState.Peek(), this.context as AssistantManager, objectOperands[0] as PdfCosArray);
				return;
			}
			if (op == PdfContentStreamOperatorType.DisplayXObject) // Do
			{
				AssistantManager manager = this.context as AssistantManager;
				PdfCosDictionary resources = manager.CloneDialog;
				PdfCosName xObjectName = objectOperands[0] as PdfCosName;
				PdfCosStream xObject = this.FindXObjectInResources(resources, xObjectName);

				if (xObject != null)
				{
					string subtype = xObject.ConnectPath(XmlFileSite.SaveToolbox(471), "");
					if (subtype == XmlFileSite.SaveToolbox(33233)) // Image
					{
						// The image stream is clipped in place, then its name is written back
						// together with the operator text.
						this.ClipImage(this.graphicsState.Peek(), this.context as PdfContentLegacyConverter, xObject);
						TreeNodeSerializer.OrderPlugin(this.outputStream, xObjectName.Value + XmlFileSite.SaveToolbox(1213));

						return;
					}

				}
			}

			// Every other operator, a form XObject among them, goes to the base handler and its
			// original bytes are copied, so a form stays on the page.
			base.HandleOperator(op, doubleOperands, objectOperands);
			//add original operator bytes
			this.CopySource(this.outputStream, this.operatorStartIndex, this.operatorStartIndex + length, this.copyBuffer);
		}

		/// <summary>
		/// A path still waiting for its painting operator when the stream ends is copied as it
		/// stands, so the next stream starts with none pending.
		/// </summary>
		public override void HandleEndParsing()
		{
			if (this.pathStartIndex >= 0)
			{
				this.EndPath(true);
			}
		}

		/// <summary>
		/// Drops the pending path, first copying its operators from the source when asked.
		/// </summary>
		private void EndPath(bool copy)
		{
			if (copy)
			{
				this.CopySource(this.outputStream, this.pathStartIndex, this.operatorStartIndex, this.copyBuffer);
			}

			this.pathStartIndex = -1;
			this.pathPoints.Clear();
			this.pathClosed.Clear();
			this.pathClip = false;
		}

		/// <summary>
		/// Writes a text string, split around the parts that lie inside the clip paths.
		/// </summary>
		protected internal override void CloseStream(PdfGraphicsState state, AssistantManager manager, PdfCosString text)
		{
			// Null means no glyph lies inside a clip path or the font cannot be split. In that
			// case the original bytes are kept.
			PdfCosArray array = this.SplitTextString(state, manager, text, 0);

			if (array != null)
			{
				MenuItemConverter cs = new MenuItemConverter(0, this.outputStream, new RegistryTable(), false);
				array.QuoteForm(cs, 0);
				TreeNodeSerializer.OrderPlugin(this.outputStream, XmlFileSite.SaveToolbox(285615)); //TJ
			}
			else
			{
				//add original operator bytes
				this.CopySource(this.outputStream, this.operatorStartIndex, this.operatorEndIndex, this.copyBuffer);
			}
		}

		private void ProcessTextArray(PdfGraphicsState state, AssistantManager manager, PdfCosArray textArray)
		{
			// BT
			TreeNodeSerializer.OrderPlugin(this.outputStream, XmlFileSite.SaveToolbox(3233));
			// Strings are split in order and other entries are copied as they are. The whole array
			// is then written once, followed by the operator text.
			PdfCosArray array = new PdfCosArray();
			double advance = 0;
			for (int i = 0; i < textArray.Length; i++)
			{
				PdfCosString s = textArray[i] as PdfCosString;
				if (s != null)
				{
					PdfCosArray textarray = this.SplitTextString(state, manager, s, advance);
					if (textarray != null)
					{
						for (int j = 0; j < textarray.Length; j++)
						{
							array.Add(textarray[j]);
						}
					}
					else
					{
						array.Add(s);
					}
				}
				else
				{
					array.Add(textArray[i]);
					PdfCosNumber number = textArray[i] as PdfCosNumber;
					if (number != null)
					{
						// Numeric entries are added to the start offset passed for the strings
						// that follow.
						advance += number.Value;
					}
				}
			}

			// As in XmlFile, the adjustments also move the line matrix, so text after this
			// operator is placed where it is drawn; a positive value moves left.
			if (state.FontDictionary != null && manager.SplitSelection.ContainsKey(state.FontDictionary))
			{
				state.Tlm.Translate(-advance * state.FontSize / 1000 * state.HorizontalScaling, 0);
			}

			MenuItemConverter cs = new MenuItemConverter(0, this.outputStream, new RegistryTable(), false);
			array.QuoteForm(cs, 0);
			TreeNodeSerializer.OrderPlugin(this.outputStream, XmlFileSite.SaveToolbox(285615)); 
		}

		private PdfCosArray SplitTextString(PdfGraphicsState state, AssistantManager manager, PdfCosString text, double startX)
		{
			PdfCosArray array = null;
			byte[] bytes = text.BinaryValue;
			PdfContentLegacyConverter serializer = manager as PdfContentLegacyConverter;
			// Only fonts that have a text engine are split. For other fonts the method returns
			// null and the text is kept.
			if (manager.SelectClient.ContainsKey(state.FontDictionary)) //don't substitute low permission fonts
			{
				PdfTextDecoder textEngine = manager.SelectClient[state.FontDictionary];
				List<PdfTextGlyph> glyphs = textEngine.DecodeGlyphs(bytes);

				for (int j = 0; j < glyphs.Count; j++)
				{
					// Every glyph starts from startX, and AddCondition then lays out the positions
					// from that value.
					glyphs[j].GlyphCorners[0].X = startX;
				}

				PdfTextFragment fragment = new PdfTextFragment();
				fragment.FontSize = state.FontSize;
				fragment.Glyphs = new PdfTextGlyphCollection(glyphs);

				if (manager.SplitSelection.ContainsKey(state.FontDictionary))
				{
					PdfFontMetrics metric = manager.SplitSelection[state.FontDictionary];

					this.AddCondition(fragment, state, metric);

					// Walks backwards so that removing a glyph does not skip the one after it.
					for (int j = fragment.Glyphs.Count - 1; j >= 0; j--)
					{
						if (fragment.Glyphs[j].CharCode == 0 && fragment.Glyphs[j].Text == XmlFileSite.SaveToolbox(13304))
						{
							fragment.Glyphs.RemoveGlyph(j);
						}
					}

					List<int> result = new List<int>();

					//scan for character positions inside clip path
					for (int j = 0; j < glyphs.Count; j++)
					{
						for (int k = 0; k < serializer.RedactionAreas.Count; k++)
						{
							if (PaneAttribute.OrderPlugin(serializer.RedactionAreas[k], glyphs[j].GlyphCorners))
							{
								if (result.Count == 0)
								{
									result.Add(j);
									result.Add(1);
									break;
								}

								int count = result.Count;

								if (result[count - 2] + result[count - 1] == j)
								{
									result[count - 1] = result[count - 1] + 1;
								}
								else
								{
									result.Add(j);
									result.Add(1);
								}

								break;
							}
						}
					}

					if (result.Count > 0)
					{
						array = new PdfCosArray();
						PdfCosString textPart = null;
						List<byte> newString = new List<byte>();
						double advance = 0;

						int lastPartIndex = 0;
						for (int j = 0; j < result.Count; j += 2)
						{
							int partIndex = result[j];
							int partCount = result[j + 1];

							newString.Clear();
							for (int k = lastPartIndex; k < partIndex; k++)
							{
								// A glyph code is written most-significant byte first over
								// CharCodeLength bytes. For example, a 2-byte code 0x1234 gives 0x12
								// then 0x34.
								int shift = (glyphs[k].CharCodeLength - 1) * 8;

								for (int l = 0; l < glyphs[k].CharCodeLength; l++)
								{
									newString.Add((byte)((glyphs[k].CharCode >> shift) & 0xFF));
									shift -= 8;
								}
							}

							if (newString.Count > 0)
							{
								textPart = new PdfCosString();
								textPart.BinaryValue = newString.ToArray();

								array.Add(textPart);
							}

							advance = 0;
							for (int k = partIndex; k < partIndex + partCount; k++)
							{
								advance += glyphs[k].Width;
							}

							if (advance > 0)
							{
								// A clipped run is replaced by a TJ adjustment in thousandths of
								// the font size. For example, width 6 at size 12 gives -500, which
								// moves past the run without drawing it.
								PdfCosNumber number = new PdfCosNumber(-advance * 1000 / state.FontSize);
								array.Add(number);
							}

							lastPartIndex = partIndex + partCount;
						}

						advance = 0;
						newString.Clear();
						// Glyphs after the last clipped run are kept as a final string.
						for (int j = lastPartIndex; j < glyphs.Count; j++)
						{
							int shift = (glyphs[j].CharCodeLength - 1) * 8;

							for (int k = 0; k < glyphs[j].CharCodeLength; k++)
							{
								newString.Add((byte)((glyphs[j].CharCode >> shift) & 0xFF));
								shift -= 8;
							}
						}

						if (newString.Count > 0)
						{
							textPart = new PdfCosString();
							textPart.BinaryValue = newString.ToArray();

							array.Add(textPart);
						}
					}
				}
			}

			return array;
		}

		/// <summary>
		/// Records a path construction or clipping operator; false for any other operator.
		/// </summary>
		private bool AddPathOperator(PdfContentStreamOperatorType op, double[] operands)
		{
			switch (op)
			{
				case PdfContentStreamOperatorType.MoveTo:
					this.pathStart = new PdfPoint(operands[1], operands[2]);
					this.pathPoints.Add(new List<PdfPoint>());
					this.pathClosed.Add(false);
					this.AddPathPoint(operands[1], operands[2]);
					break;
				case PdfContentStreamOperatorType.LineTo:
					this.AddPathPoint(operands[1], operands[2]);
					break;
				case PdfContentStreamOperatorType.CCurveTo:
					this.AddCurve(operands[1], operands[2], operands[3], operands[4], operands[5], operands[6]);
					break;
				case PdfContentStreamOperatorType.VCurveTo:
					// v takes the current point as its first control point.
					this.AddCurve(this.pathCurrent.X, this.pathCurrent.Y, operands[1], operands[2], operands[3], operands[4]);
					break;
				case PdfContentStreamOperatorType.YCurveTo:
					// y takes the end point as its second control point.
					this.AddCurve(operands[1], operands[2], operands[3], operands[4], operands[3], operands[4]);
					break;
				case PdfContentStreamOperatorType.Rectangle:
					this.AddPathOperator(PdfContentStreamOperatorType.MoveTo, operands);
					this.AddPathPoint(operands[1] + operands[3], operands[2]);
					this.AddPathPoint(operands[1] + operands[3], operands[2] + operands[4]);
					this.AddPathPoint(operands[1], operands[2] + operands[4]);
					this.CloseSubpath();
					break;
				case PdfContentStreamOperatorType.CloseSubpath:
					this.CloseSubpath();
					break;
				case PdfContentStreamOperatorType.SetClipNonZero:
				case PdfContentStreamOperatorType.SetClipEvenOdd:
					this.pathClip = true;
					break;
				default:
					return false;
			}

			if (this.pathStartIndex < 0)
			{
				this.pathStartIndex = this.operatorStartIndex;
			}

			return true;
		}

		private void AddPathPoint(double x, double y)
		{
			// A segment after h starts a new subpath at the point the closed one started from.
			if (this.pathPoints.Count == 0 || this.pathClosed[this.pathClosed.Count - 1])
			{
				this.pathPoints.Add(new List<PdfPoint>());
				this.pathClosed.Add(false);
				this.pathPoints[this.pathPoints.Count - 1].Add(this.graphicsState.Peek().CTM.TransformPoint(this.pathCurrent.X, this.pathCurrent.Y));
			}

			this.pathCurrent = new PdfPoint(x, y);
			this.pathPoints[this.pathPoints.Count - 1].Add(this.graphicsState.Peek().CTM.TransformPoint(x, y));
		}

		/// <summary>
		/// Adds a Bezier curve from the current point as 16 line segments.
		/// </summary>
		private void AddCurve(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			double x0 = this.pathCurrent.X;
			double y0 = this.pathCurrent.Y;

			for (int i = 1; i <= 16; i++)
			{
				double t = i / 16.0;
				double u = 1 - t;
				this.AddPathPoint(u * u * u * x0 + 3 * u * u * t * x1 + 3 * u * t * t * x2 + t * t * t * x3,
					u * u * u * y0 + 3 * u * u * t * y1 + 3 * u * t * t * y2 + t * t * t * y3);
			}
		}

		private void CloseSubpath()
		{
			if (this.pathPoints.Count > 0)
			{
				this.pathClosed[this.pathClosed.Count - 1] = true;
				this.pathCurrent = this.pathStart;
			}
		}

		/// <summary>
		/// Writes the pending path without its parts inside the redaction areas, and the operator
		/// that paints it. False when the operator paints nothing or the path meets no area.
		/// </summary>
		private bool CutPath(PdfContentStreamOperatorType op)
		{
			bool evenOdd = op == PdfContentStreamOperatorType.FillOddEven || op == PdfContentStreamOperatorType.FillEvenOddStroke || op == PdfContentStreamOperatorType.CloseFillEvenOddStroke;
			bool fill = evenOdd || op == PdfContentStreamOperatorType.FillNonZero || op == PdfContentStreamOperatorType.FillNonZero2
				|| op == PdfContentStreamOperatorType.FillNonZeroStroke || op == PdfContentStreamOperatorType.CloseFillNonZeroStroke;
			bool close = op == PdfContentStreamOperatorType.CloseStroke || op == PdfContentStreamOperatorType.CloseFillNonZeroStroke || op == PdfContentStreamOperatorType.CloseFillEvenOddStroke;
			bool stroke = close || op == PdfContentStreamOperatorType.Stroke || op == PdfContentStreamOperatorType.FillNonZeroStroke || op == PdfContentStreamOperatorType.FillEvenOddStroke;
			List<PdfStandardRectangle> areas = (this.context as PdfContentLegacyConverter).RedactionAreas;

			if (close)
			{
				this.CloseSubpath();
			}

			if (!(fill || stroke) || !this.PathMeetsArea(areas, fill))
			{
				return false;
			}

			// The bytes copied before end at the last operator's keyword.
			TreeNodeSerializer.OrderPlugin(this.outputStream, "\n");

			if (this.pathClip)
			{
				// The clip is set by the path as written; n ends it without painting.
				this.CopySource(this.outputStream, this.pathStartIndex, this.operatorStartIndex, this.copyBuffer);
				TreeNodeSerializer.OrderPlugin(this.outputStream, " n\n");
			}

			if (fill)
			{
				List<PdfPoint[]> polygons = this.pathPoints.ConvertAll(points => points.ToArray());

				for (int i = 0; i < areas.Count; i++)
				{
					polygons = CutPolygons(polygons, areas[i]);
				}

				this.WritePath(polygons, true, evenOdd ? "f*\n" : "f\n");
			}

			if (stroke)
			{
				List<PdfPoint[]> lines = new List<PdfPoint[]>();

				for (int i = 0; i < this.pathPoints.Count; i++)
				{
					List<PdfPoint> line = new List<PdfPoint>(this.pathPoints[i]);

					if (this.pathClosed[i])
					{
						line.Add(line[0]);
					}

					lines.Add(line.ToArray());
				}

				for (int i = 0; i < areas.Count; i++)
				{
					lines = CutLines(lines, areas[i]);
				}

				this.WritePath(lines, false, "S\n");
			}

			return true;
		}

		private bool PathMeetsArea(List<PdfStandardRectangle> areas, bool fill)
		{
			for (int i = 0; i < this.pathPoints.Count; i++)
			{
				List<PdfPoint> points = this.pathPoints[i];

				for (int k = 0; k < areas.Count; k++)
				{
					// An area wholly inside a filled shape meets none of its edges, so a shape
					// that holds the area's corner meets it too.
					if (fill && ContainsPoint(points, areas[k].LLX, areas[k].LLY))
					{
						return true;
					}

					// A fill closes every subpath; a stroke draws the closing edge only after h.
					int edges = fill || this.pathClosed[i] ? points.Count : points.Count - 1;

					for (int j = 0; j < edges; j++)
					{
						double t0 = 0;
						double t1 = 1;

						if (ClipSegment(points[j], points[(j + 1) % points.Count], areas[k], ref t0, ref t1))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Even-odd test of a point against a closed polygon.
		/// </summary>
		private static bool ContainsPoint(List<PdfPoint> polygon, double x, double y)
		{
			bool inside = false;

			for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
			{
				if ((polygon[i].Y > y) != (polygon[j].Y > y) && x < (polygon[j].X - polygon[i].X) * (y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
				{
					inside = !inside;
				}
			}

			return inside;
		}

		/// <summary>
		/// Cuts an area out of filled polygons. The page outside the area is taken as four strips:
		/// left and right of it at full height, below and above it between them. Clipping each
		/// polygon to each strip keeps what lies outside the area, and as the strips do not
		/// overlap, the pieces fill what the polygon filled there under either fill rule.
		/// </summary>
		internal static List<PdfPoint[]> CutPolygons(List<PdfPoint[]> polygons, PdfStandardRectangle area)
		{
			double left = double.MaxValue;
			double bottom = double.MaxValue;
			double right = double.MinValue;
			double top = double.MinValue;

			foreach (PdfPoint[] polygon in polygons)
			{
				foreach (PdfPoint point in polygon)
				{
					left = System.Math.Min(left, point.X);
					bottom = System.Math.Min(bottom, point.Y);
					right = System.Math.Max(right, point.X);
					top = System.Math.Max(top, point.Y);
				}
			}

			double[][] strips = new double[][]
			{
				new double[] { left, bottom, area.LLX, top },
				new double[] { area.URX, bottom, right, top },
				new double[] { area.LLX, bottom, area.URX, area.LLY },
				new double[] { area.LLX, area.URY, area.URX, top },
			};

			List<PdfPoint[]> result = new List<PdfPoint[]>();

			foreach (double[] strip in strips)
			{
				if (strip[0] < strip[2] && strip[1] < strip[3])
				{
					PdfStandardRectangle stripRectangle = new PdfStandardRectangle(strip[0], strip[1], strip[2], strip[3]);

					foreach (PdfPoint[] polygon in polygons)
					{
						PdfPoint[] piece = stripRectangle.MapPoints(polygon);

						if (piece.Length > 2)
						{
							result.Add(piece);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Cuts an area out of stroked lines: each segment keeps its parts before and after the
		/// area, and a line goes on unbroken where the area does not touch it.
		/// </summary>
		internal static List<PdfPoint[]> CutLines(List<PdfPoint[]> lines, PdfStandardRectangle area)
		{
			List<List<PdfPoint>> pieces = new List<List<PdfPoint>>();

			foreach (PdfPoint[] line in lines)
			{
				List<PdfPoint> piece = null;

				for (int i = 1; i < line.Length; i++)
				{
					double t0 = 0;
					double t1 = 1;
					List<double> kept = new List<double>();

					if (!ClipSegment(line[i - 1], line[i], area, ref t0, ref t1))
					{
						kept.Add(0);
						kept.Add(1);
					}
					else
					{
						if (t0 > 0)
						{
							kept.Add(0);
							kept.Add(t0);
						}

						if (t1 < 1)
						{
							kept.Add(t1);
							kept.Add(1);
						}
					}

					for (int j = 0; j < kept.Count; j += 2)
					{
						if (piece == null || kept[j] > 0)
						{
							piece = new List<PdfPoint>();
							piece.Add(PointOnSegment(line[i - 1], line[i], kept[j]));
							pieces.Add(piece);
						}

						piece.Add(PointOnSegment(line[i - 1], line[i], kept[j + 1]));
					}

					// A segment that ends inside the area breaks the line.
					if (kept.Count == 0 || kept[kept.Count - 1] < 1)
					{
						piece = null;
					}
				}
			}

			return pieces.ConvertAll(piece => piece.ToArray());
		}

		private static PdfPoint PointOnSegment(PdfPoint a, PdfPoint b, double t)
		{
			return new PdfPoint(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
		}

		/// <summary>
		/// Narrows t0..t1 to the part of the segment from a to b inside the area (Liang-Barsky);
		/// false when no part of positive length lies inside.
		/// </summary>
		private static bool ClipSegment(PdfPoint a, PdfPoint b, PdfStandardRectangle area, ref double t0, ref double t1)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;
			double[] p = new double[] { -dx, dx, -dy, dy };
			double[] q = new double[] { a.X - area.LLX, area.URX - a.X, a.Y - area.LLY, area.URY - a.Y };

			for (int k = 0; k < 4; k++)
			{
				if (p[k] == 0)
				{
					if (q[k] < 0)
					{
						return false;
					}
				}
				else if (p[k] < 0)
				{
					t0 = System.Math.Max(t0, q[k] / p[k]);
				}
				else
				{
					t1 = System.Math.Min(t1, q[k] / p[k]);
				}
			}

			return t0 < t1;
		}

		/// <summary>
		/// Writes page-space polygons or lines in the current user space, then the painting
		/// operator; nothing when no piece is left.
		/// </summary>
		private void WritePath(List<PdfPoint[]> pieces, bool closed, string paintOperator)
		{
			for (int i = 0; i < pieces.Count; i++)
			{
				this.graphicsState.Peek().CTM.InverseTransformPoints(pieces[i]);

				for (int j = 0; j < pieces[i].Length; j++)
				{
					TreeNodeSerializer.ShowDatabase(this.outputStream, pieces[i][j].X, pieces[i][j].Y);
					TreeNodeSerializer.OrderPlugin(this.outputStream, j == 0 ? "m\n" : "l\n");
				}

				if (closed)
				{
					TreeNodeSerializer.OrderPlugin(this.outputStream, "h\n");
				}
			}

			if (pieces.Count > 0)
			{
				TreeNodeSerializer.OrderPlugin(this.outputStream, paintOperator);
			}
		}

		private void ClipImage(PdfGraphicsState state, PdfContentLegacyConverter serializer, PdfCosStream imageStream)
		{
			// The unit square, which is where every image is placed in its own space.
			PdfPoint[] corners = new PdfPoint[]
                {
                    new PdfPoint(0, 0),
                    new PdfPoint(1, 0),
                    new PdfPoint(1, 1),
                    new PdfPoint(0, 1)
                };

			// corners coordinates are defined in the coordinate system space
			state.CTM.TransformPoints(corners);

			PdfVisualImage image = null;

			// go through all the clip paths
			for (int i = 0; i < serializer.RedactionAreas.Count; i++)
			{
				// The clip path's intersection with the image outline. Null or empty means this
				// path does not touch the image.
				PdfPoint[] points = serializer.RedactionAreas[i].MapPoints(corners);
				if (points != null && points.Length > 0)
				{
					//calculate the points on image
					state.CTM.InverseTransformPoints(points);

					if (image == null)
					{
						// Decoded only once, and only when some path overlaps. JPEG 2000 images
						// return unchanged.
						image = PdfImageDecoder.UpdateResource(imageStream, true);
						if (image.ImageFormat == PdfVisualImageFormat.Jpeg2000)
						{
							return;
						}
					}

					// The bounds start inverted so that the loop can only tighten them.
					int top = image.Height - 1;
					int bottom = 0;
					int left = image.Width - 1;
					int right = 0;

					//optimize
					for (int j = 0; j < points.Length; j++)
					{
						// Converts unit coordinates to pixels, rounding and clamping to the image.
						// Y is flipped because rows run downward. For example, height 101 and y
						// 0.25 give row 75.
						points[j].X = (int)(points[j].X * (image.Width - 1) + 0.5);

						points[j].X = points[j].X < 0 ? 0 : points[j].X > image.Width - 1 ? image.Width - 1 : points[j].X;

						points[j].Y = (int)((1 - points[j].Y) * (image.Height - 1) + 0.5);
						points[j].Y = points[j].Y < 0 ? 0 : points[j].Y > image.Height - 1 ? image.Height - 1 : points[j].Y;

						if (points[j].X < left)
						{
							left = (int)points[j].X;
						}

						if (points[j].X > right)
						{
							right = (int)points[j].X;
						}

						if (points[j].Y < top)
						{
							top = (int)points[j].Y;
						}

						if (points[j].Y > bottom)
						{
							bottom = (int)points[j].Y;
						}
					}

					// Four points with equal diagonal extents are treated as an axis-aligned
					// rectangle. The image is cropped to its box, or released when the box covers
					// the whole image.
					if (points.Length == 4 && System.Math.Abs(points[0].X - points[2].X) == System.Math.Abs(points[1].X - points[3].X) && System.Math.Abs(points[0].Y - points[2].Y) == System.Math.Abs(points[1].Y - points[3].Y))
					{
						// do not handle undistorted images, scale and shift only
						if (left == 0 && right == image.Width - 1 && top == 0
							 && bottom == image.Height - 1)
						{
							image.UnregisterDisk();
						}
						else
						{
							image.EnableContext(left, top, right, bottom);
						}
					}
					else
					{
						// One slot per row from top to bottom. Each edge is rasterized, and the
						// closing edge is added last.
						int[][] scanLineIntersections = new int[bottom - top + 1][];

						for (int j = 0; j < points.Length - 1; j++)
						{
							this.ScanLineEdge((int)points[j].X, (int)points[j].Y, (int)points[j + 1].X, (int)points[j + 1].Y, scanLineIntersections, top);
						}

						this.ScanLineEdge((int)points[points.Length - 1].X, (int)points[points.Length - 1].Y, (int)points[0].X, (int)points[0].Y, scanLineIntersections, top);

						for (int j = 0; j < scanLineIntersections.Length; j++)
						{
							// Rows that no edge reached stay null, and ListPath is not called for
							// them.
							if (scanLineIntersections[j] != null)
							{
								image.ListPath(scanLineIntersections[j][0], scanLineIntersections[j][1], j + top);
							}
						}
					}
				}
			}

			if (image != null)
			{
				// A one-bit image that was CCITT-coded is encoded with CCITT again. Everything
				// else is Flate-coded, and DecodeParms is dropped because the old parameters no
				// longer apply. A stencil mask has no colour space and one component.
				if (image.BitsPerComponent * (image.IsImageMask ? 1 : image.ColorSpace.ColorComponentCount) == 1)
				{
					string filter = imageStream.ConnectPath(XmlFileSite.SaveToolbox(157970), "");
					if (filter.IndexOf(XmlFileSite.SaveToolbox(285622)) != -1 || filter.IndexOf(XmlFileSite.SaveToolbox(285633)) != -1)
					{
						CcittEncoder encoder = new CcittEncoder(image.Width, image.Height, image.ImageStream);
						imageStream.InternalStream = encoder.Encode();

						imageStream[PdfNames.Filter] = PdfNames.CCITTFaxDecode;
						// The encoder writes Group 4 data with 1 coded as black, so 1 bits come
						// back as they are with BlackIs1; a mask was inverted when decoded and
						// reads back inverted without it.
						PdfCosDictionary parameters = new PdfCosDictionary();
						parameters[PdfNames.K] = new PdfCosNumber(-1);
						parameters[PdfNames.Columns] = new PdfCosNumber(image.Width);
						parameters[PdfNames.BlackIs1] = new PdfCosBoolean(!image.IsImageMask);
						imageStream[PdfNames.DecodeParms] = parameters;
					}
					else
					{
						imageStream.InternalStream = ClientList.CloneDialog(image.ImageStream);

						imageStream[PdfNames.Filter] = PdfNames.FlateDecode;
						imageStream[PdfNames.DecodeParms] = null;
					}
				}
				else
				{
					imageStream.InternalStream = ClientList.CloneDialog(image.ImageStream);

					imageStream[PdfNames.Filter] = PdfNames.FlateDecode;
					imageStream[PdfNames.DecodeParms] = null;
				}

			}
		}

		/// <summary>
		/// Records the x of an edge for each row. The first hit goes in slot 0, and slot 1 stays -1
		/// until a second edge crosses that row. Each edge is oriented top to bottom first.
		/// </summary>
		private void ScanLineEdge(int x1, int y1, int x2, int y2, int[][] intersections, int top)
		{
			int delta_x;
			if (y1 > y2)
			{
				int t = y1;
				y1 = y2;
				y2 = t;
				t = x1;
				x1 = x2;
				x2 = t;
			}

			int x;
			int dir = (delta_x = x2 - x1) > 0 ? 1 : -1;
			int delta_y;

			// A horizontal edge touches only row y2, with x1.
			if ((delta_y = y2 - y1) <= 0)
			{
				if (intersections[y2 - top] == null)
				{
					intersections[y2 - top] = new int[2];
					intersections[y2 - top][0] = x1;
					intersections[y2 - top][1] = -1;
				}
				else
				{
					intersections[y2 - top][1] = x1;
				}

				return;
			}

			int inc_x;

			// The loops below fill rows y1 through y2-1. Row y2 is left to the adjoining edge.
			if ((inc_x = System.Math.Abs(delta_x)) == 0)
			{
				for (x = delta_y; x > 0; x--)
				{
					if (intersections[y1 - top + delta_y - x] == null)
					{
						intersections[y1 - top + delta_y - x] = new int[2];
						intersections[y1 - top + delta_y - x][0] = x1;
						intersections[y1 - top + delta_y - x][1] = -1;
					}
					else
					{
						intersections[y1 - top + delta_y - x][1] = x1;
					}
				}
			}
			else if (inc_x == delta_y)
			{
				for (x = delta_y; x > 0; x--)
				{
					if (intersections[y1 - top + delta_y - x] == null)
					{
						intersections[y1 - top + delta_y - x] = new int[2];
						intersections[y1 - top + delta_y - x][0] = x1;
						intersections[y1 - top + delta_y - x][1] = -1;
					}
					else
					{
						intersections[y1 - top + delta_y - x][1] = x1;
					}

					x1 += dir;
				}
			}
			else if (delta_y > inc_x)
			{
				int p = 0;

				if (delta_x >= 0)
				{
					p = 0;
				}
				else
				{
					p = -delta_y + 1;
				}

				for (x = delta_y; x > 0; x--)
				{
					if (intersections[y1 - top + delta_y - x] == null)
					{
						intersections[y1 - top + delta_y - x] = new int[2];
						intersections[y1 - top + delta_y - x][0] = x1;
						intersections[y1 - top + delta_y - x][1] = -1;
					}
					else
					{
						intersections[y1 - top + delta_y - x][1] = x1;
					}

					if ((p += inc_x) > 0)
					{
						x1 += dir;
						p -= delta_y;
					}
				}
			}
			else
			{
				// A shallow edge moves ddy whole pixels per row, plus one more pixel when the
				// accumulated remainder di passes zero.
				int ddy = (inc_x / delta_y) * dir;
				int di = inc_x % delta_y;
				int p = 0;
				if (delta_x >= 0)
				{
					p = 0;
				}
				else
				{
					p = -delta_y + 1;
				}
				for (x = delta_y; x > 0; x--)
				{
					if (intersections[y1 - top + delta_y - x] == null)
					{
						intersections[y1 - top + delta_y - x] = new int[2];
						intersections[y1 - top + delta_y - x][0] = x1;
						intersections[y1 - top + delta_y - x][1] = -1;
					}
					else
					{
						intersections[y1 - top + delta_y - x][1] = x1;
					}

					x1 += ddy;

					if ((p += di) > 0)
					{
						x1 += dir;
						p -= delta_y;
					}
				}
			}
		}

		#endregion
	}
}
