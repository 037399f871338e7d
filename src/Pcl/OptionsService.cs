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
		/// The text operator whose string HandleShowText writes: Tj, ' or ".
		/// </summary>
		PdfContentStreamOperatorType textOperator;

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
		internal PdfBlockStream OutputStream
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
			//graphics showing operators not pass (to substitute low permission fonts)
			if (op == PdfContentStreamOperatorType.ShowText || op == PdfContentStreamOperatorType.ShowText3 || op == PdfContentStreamOperatorType.ShowText4)
			{
				// These text operators are passed to the base handler and reach HandleShowText from
				// there. Copying their bytes here as well would write them twice.
				this.textOperator = op;
				base.HandleOperator(op, doubleOperands, objectOperands);
				return;
			}
			if (op == PdfContentStreamOperatorType.BeginImage)
			{
				// The image dictionary and data belong to BI, so they are copied with it and an
				// operator after it that is written anew does not take them along. EI ends the
				// data only before white space, so a line break keeps it apart from what follows.
				this.IncludeInlineImage();
				this.CopySource(this.outputStream, this.operatorStartIndex, this.operatorEndIndex, this.copyBuffer);
				TreeNodeSerializer.WriteString(this.outputStream, "\n");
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
				PdfCosDictionary resources = manager.Resources;
				PdfCosName xObjectName = objectOperands[0] as PdfCosName;
				PdfCosStream xObject = this.FindXObjectInResources(resources, xObjectName);

				if (xObject != null)
				{
					string subtype = xObject.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
					if (subtype == XmlFileSite.SaveToolbox(33233)) // Image
					{
						// The image stream is clipped in place, then its name is written back
						// together with the operator text.
						this.ClipImage(this.graphicsState.Peek(), this.context as PdfContentLegacyConverter, xObject);
						TreeNodeSerializer.WriteString(this.outputStream, xObjectName.Value + XmlFileSite.SaveToolbox(1213));

						return;
					}

				}
			}

			// Every other operator, a form XObject among them, goes to the base handler and its
			// original bytes are copied, so a form stays on the page.
			base.HandleOperator(op, doubleOperands, objectOperands);
			//add original operator bytes
			this.CopySource(this.outputStream, this.operatorStartIndex, this.operatorEndIndex, this.copyBuffer);
		}

		/// <summary>
		/// Writes a text string, split around the parts that lie inside the clip paths.
		/// </summary>
		protected internal override void HandleShowText(PdfGraphicsState state, AssistantManager manager, PdfCosString text)
		{
			// Null means no glyph lies inside a clip path or the font cannot be split. In that
			// case the original bytes are kept.
			PdfCosArray array = this.SplitTextString(state, manager, text, 0);

			if (array != null)
			{
				WriteLineMove(this.outputStream, this.textOperator, state);
				MenuItemConverter cs = new MenuItemConverter(0, this.outputStream, new RegistryTable(), false);
				array.Write(cs, 0);
				TreeNodeSerializer.WriteString(this.outputStream, XmlFileSite.SaveToolbox(285615)); //TJ
			}
			else
			{
				//add original operator bytes
				this.CopySource(this.outputStream, this.operatorStartIndex, this.operatorEndIndex, this.copyBuffer);
			}
		}

		/// <summary>
		/// Writes what a text operator does besides showing its string, ahead of the TJ that
		/// replaces it: ' moves to the next line, and " sets the word and character spacing first
		/// as well; Tj does neither.
		/// </summary>
		internal static void WriteLineMove(System.IO.Stream output, PdfContentStreamOperatorType op, PdfGraphicsState state)
		{
			if (op == PdfContentStreamOperatorType.ShowText4)
			{
				TreeNodeSerializer.WriteString(output, " ");
				TreeNodeSerializer.WriteNumbers(output, state.WordSpacing);
				TreeNodeSerializer.WriteString(output, "Tw ");
				TreeNodeSerializer.WriteNumbers(output, state.CharacterSpacing);
				TreeNodeSerializer.WriteString(output, "Tc");
			}
			if (op != PdfContentStreamOperatorType.ShowText)
			{
				TreeNodeSerializer.WriteString(output, " T* ");
			}
		}

		private void ProcessTextArray(PdfGraphicsState state, AssistantManager manager, PdfCosArray textArray)
		{
			// BT
			TreeNodeSerializer.WriteString(this.outputStream, XmlFileSite.SaveToolbox(3233));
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
			// operator is placed where it is drawn.
			if (state.FontDictionary != null && manager.FontMetrics.ContainsKey(state.FontDictionary))
			{
				MoveLineByAdjustments(state, advance);
			}

			MenuItemConverter cs = new MenuItemConverter(0, this.outputStream, new RegistryTable(), false);
			array.Write(cs, 0);
			TreeNodeSerializer.WriteString(this.outputStream, XmlFileSite.SaveToolbox(285615)); 
		}

		private PdfCosArray SplitTextString(PdfGraphicsState state, AssistantManager manager, PdfCosString text, double startX)
		{
			PdfCosArray array = null;
			byte[] bytes = text.BinaryValue;
			PdfContentLegacyConverter serializer = manager as PdfContentLegacyConverter;
			// Only fonts that have a text engine are split. For other fonts the method returns
			// null and the text is kept.
			if (manager.FontEncodings.ContainsKey(state.FontDictionary)) //don't substitute low permission fonts
			{
				PdfTextDecoder textEngine = manager.FontEncodings[state.FontDictionary];
				List<PdfTextGlyph> glyphs = textEngine.DecodeGlyphs(bytes);

				for (int j = 0; j < glyphs.Count; j++)
				{
					// Every glyph starts from startX, and ComputeGlyphBoxes then lays out the positions
					// from that value.
					glyphs[j].GlyphCorners[0].X = startX;
				}

				PdfTextFragment fragment = new PdfTextFragment();
				fragment.FontSize = state.FontSize;
				fragment.Glyphs = new PdfTextGlyphCollection(glyphs);

				if (manager.FontMetrics.ContainsKey(state.FontDictionary))
				{
					PdfFontMetrics metric = manager.FontMetrics[state.FontDictionary];

					this.ComputeGlyphBoxes(fragment, state, metric);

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
							if (PaneAttribute.RectangleIntersectsPolygon(serializer.RedactionAreas[k], glyphs[j].GlyphCorners))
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

							// The run's advance in thousandths of text space, taken as ComputeGlyphBoxes
							// takes it: glyph width, character spacing and word spacing.
							advance = 0;
							for (int k = partIndex; k < partIndex + partCount; k++)
							{
								advance += metric.GetGlyphWidth(glyphs[k].CharCode) + state.CharacterSpacing * 1000 / state.FontSize;
								if (glyphs[k].CharCode == 32 && glyphs[k].Text == XmlFileSite.SaveToolbox(13304))
									advance += state.WordSpacing * 1000 / state.FontSize;
							}

							if (advance > 0)
							{
								// A clipped run is replaced by a TJ adjustment of minus its
								// advance. For example, a 500-unit glyph gives -500, which moves
								// past the run without drawing it.
								PdfCosNumber number = new PdfCosNumber(-advance);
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
						image = PdfImageDecoder.DecodeWithoutMask(imageStream, true);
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
							image.ClearImage();
						}
						else
						{
							image.ClearRectangle(left, top, right, bottom);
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
							// Rows that no edge reached stay null, and ClearRowSpan is not called for
							// them.
							if (scanLineIntersections[j] != null)
							{
								image.ClearRowSpan(scanLineIntersections[j][0], scanLineIntersections[j][1], j + top);
							}
						}
					}
				}
			}

			if (image != null)
			{
				// A one-bit image that was CCITT-coded is encoded with CCITT again. Everything
				// else is Flate-coded, and DecodeParms is dropped because the old parameters no
				// longer apply. A stencil mask has no colour space and one component. The
				// samples were decoded through the Decode entry, so it goes, but a mask keeps 1
				// for the pixels it paints and is marked so with [1 0] when written as it stands.
				if (image.BitsPerComponent * (image.IsImageMask ? 1 : image.ColorSpace.ColorComponentCount) == 1)
				{
					string filter = imageStream.GetStringOrDefault(XmlFileSite.SaveToolbox(157970), "");
					if (filter.IndexOf(XmlFileSite.SaveToolbox(285622)) != -1 || filter.IndexOf(XmlFileSite.SaveToolbox(285633)) != -1)
					{
						CcittEncoder encoder = new CcittEncoder(image.Width, image.Height, image.ImageStream);
						imageStream.InternalStream = encoder.Encode();

						imageStream[PdfNames.Filter] = PdfNames.CCITTFaxDecode;
						// The encoder writes Group 4 data with 1 coded as black, so 1 bits come
						// back as they are with BlackIs1; a mask was inverted when decoded and
						// reads back inverted without it, 0 painting as with no Decode entry.
						PdfCosDictionary parameters = new PdfCosDictionary();
						parameters[PdfNames.K] = new PdfCosNumber(-1);
						parameters[PdfNames.Columns] = new PdfCosNumber(image.Width);
						parameters[PdfNames.BlackIs1] = new PdfCosBoolean(!image.IsImageMask);
						imageStream[PdfNames.DecodeParms] = parameters;
						imageStream[PdfNames.Decode] = null;
					}
					else
					{
						imageStream.InternalStream = ClientList.CompressFlate(image.ImageStream);

						imageStream[PdfNames.Filter] = PdfNames.FlateDecode;
						imageStream[PdfNames.DecodeParms] = null;
						imageStream[PdfNames.Decode] = image.IsImageMask ? new PdfCosArray(new double[] { 1, 0 }) : null;
					}
				}
				else
				{
					imageStream.InternalStream = ClientList.CompressFlate(image.ImageStream);

					imageStream[PdfNames.Filter] = PdfNames.FlateDecode;
					imageStream[PdfNames.DecodeParms] = null;
					imageStream[PdfNames.Decode] = null;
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
