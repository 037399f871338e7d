/*
 * Walks a content stream operator by operator, keeping a stack of graphics states, and copies into
 * an output stream only the operators inside a marked-content section tagged /OC whose property
 * list Name equals OptionalContentGroupName. While such a section is open, windowCount holds its
 * nesting depth. When the section opens at depth zero, the enclosing saved states and any open
 * text object are replayed first, so the copy starts with the same settings; when it closes,
 * matching Q operators are written. Resources named by the handled operators are looked up in the
 * parser's context and collected into per-category dictionaries reachable through Resources.
 * Inline images are read straight from the underlying stream and echoed byte by byte while inside
 * the section.
 */
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using System;
using System.Collections.Generic;
using System.IO;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Represents content parser that extracts marked sub content of a content stream.
	/// </summary>
	internal class PartitionDesigner : PdfContentParser
	{
		/// <summary>
		/// Holds the name of the wanted optional content group; an /OC section whose property list
		/// has that Name starts the copy.
		/// </summary>
		private string windowInstance;
		/// <summary>
		/// Nesting depth of marked content inside the wanted section: 0 outside it, 1 right after
		/// the matching BDC, and one more for each BDC or BMC nested within. Every operator handled
		/// while it is above 0 is copied.
		/// </summary>
		private int windowCount;
		/// <summary>
		/// True between BT and ET in the source, so a section that starts or ends inside a text
		/// object can open or close one in the copy.
		/// </summary>
		private bool parentId;
		/// <summary>
		/// Writer over the stream created in the constructor; COS objects such as operands and
		/// inline image entries serialize themselves through it.
		/// </summary>
		private MenuItemConverter keywordsID;
		private PdfBlockStream parentLock;
		/// <summary>
		/// Resources dictionary whose XObject, Font, ColorSpace, ExtGState, Shading, Pattern and
		/// Properties entries are the seven dictionaries below. Each holds resource objects keyed
		/// by the name used in the content stream, and a repeated name overwrites the same entry.
		/// </summary>
		private PdfCosDictionary cancelPosition;
		private PdfCosDictionary firstLine;
		private PdfCosDictionary firstId;
		private PdfCosDictionary previousLock;
		private PdfCosDictionary nodeToken;
		private PdfCosDictionary rootFont;
		private PdfCosDictionary lineCollection;
		private PdfCosDictionary reasonList;

		/// <summary>
		/// Create new instance of sub content parser.
		/// </summary>
		internal PartitionDesigner()
			: this(new PdfGraphicsState())
		{
		}

		/// <summary>
		/// Starts at depth 0 and outside any text object, and wires each empty category dictionary
		/// into the Resources dictionary under its standard key, so later additions to a category
		/// show up through Resources.
		/// </summary>
		internal PartitionDesigner(PdfGraphicsState optionsSet)
			: base(optionsSet)
		{
			parentLock = new PdfBlockStream();
			keywordsID = new MenuItemConverter(0, parentLock, new RegistryTable(), false);
			windowCount = 0;
			parentId = false;
			firstLine = new PdfCosDictionary();
			firstId = new PdfCosDictionary();
			previousLock = new PdfCosDictionary();
			nodeToken = new PdfCosDictionary();
			rootFont = new PdfCosDictionary();
			lineCollection = new PdfCosDictionary();
			reasonList = new PdfCosDictionary();
			cancelPosition = new PdfCosDictionary();
			cancelPosition[PdfNames.XObject] = firstLine;
			cancelPosition[PdfNames.Font] = firstId;
			cancelPosition[PdfNames.ColorSpace] = previousLock;
			cancelPosition[PdfNames.ExtGState] = nodeToken;
			cancelPosition[PdfNames.Shading] = rootFont;
			cancelPosition[PdfNames.Pattern] = lineCollection;
			cancelPosition[PdfNames.Properties] = reasonList;
		}

		/// <summary>
		/// Gets or sets the id of the sub content to extract.
		/// </summary>
		internal string OptionalContentGroupName
		{
			get
			{
				return windowInstance;
			}
			// Only a property list whose Name equals this value exactly, by string comparison,
			// starts a section.
			set
			{
				windowInstance = value;
			}
		}

		/// <summary>
		/// Gets or sets stream for building sub content stream data.
		/// </summary>
		internal PdfBlockStream OutputStream
		{
			get
			{
				return parentLock;
			}
			set
			{
				parentLock = value;
			}
		}

		/// <summary>
		/// Gets or sets required resources for sub content (fonts, xobjects, etc.).
		/// </summary>
		internal PdfCosDictionary Resources
		{
			get
			{
				return cancelPosition;
			}
			set
			{
				cancelPosition = value;
			}
		}

		/// <summary>
		/// Handle content stream operator.
		/// </summary>
		public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
		{
			// The state that is current before this operator; the q branch pushes a copy, so later
			// changes affect only the new top.
			PdfGraphicsState state = graphicsState.Peek();
			if (op == PdfContentStreamOperatorType.SaveGraphicsState)
			{
				graphicsState.Push(new PdfGraphicsState(state));
			}
			else if (op == PdfContentStreamOperatorType.RestoreGraphicsState)
			{
				graphicsState.Pop();
			}
			else if (op == PdfContentStreamOperatorType.ConcatenateMatrix)
			{
				HandleConcatenateMatrix(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetLineWidth)
			{
				HandleSetLineWidth(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetLineCap)
			{
				HandleSetLineCap(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetLineJoin)
			{
				HandleSetLineJoin(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.DisplayXObject)
			{
				// XObjects and shadings are collected only inside the section; each name is looked
				// up in the parser's context resources and kept only when found.
				if (windowCount > 0)
				{
					PdfCosName resourceName = objectOperands[0] as PdfCosName;
					PdfCosStream obj = FindXObjectInResources(context as PdfCosDictionary, resourceName);
					if (obj != null)
						firstLine[resourceName] = obj;
				}
			}
			else if (op == PdfContentStreamOperatorType.BeginText)
			{
				parentId = true;
				HandleBeginText(state);
			}
			else if (op == PdfContentStreamOperatorType.EndText)
			{
				parentId = false;
			}
			else if (op == PdfContentStreamOperatorType.SetTextRendering)
			{
				HandleSetTextRendering(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetTextMatrix)
			{
				HandleSetTextMatrix(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.MoveStartNextTextLine)
			{
				HandleMoveStartNextTextLine(state);
			}
			else if (op == PdfContentStreamOperatorType.MoveTextPosition)
			{
				HandleMoveTextPosition(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.MoveTextPositionSetLeading)
			{
				HandleMoveTextPositionSetLeading(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetTextFontAndSize)
			{
				// The Tf font is collected even outside the section, because a section that begins
				// later writes this font name from the saved state when it replays the text state.
				PdfCosName resourceName = objectOperands[0] as PdfCosName;
				PdfCosDictionary dict = FindFontInResources(context as PdfCosDictionary, resourceName);
				if (dict != null)
					firstId[resourceName] = dict;
				// doubleOperands[0] holds the count of numeric operands, which start at index 1,
				// so index 1 is the size.
				state.FontSize = doubleOperands[1];
				state.FontDictionaryID = resourceName.Value;
			}
			else if (op == PdfContentStreamOperatorType.SetGraphicsState)
			{
				PdfCosName resourceName = objectOperands[0] as PdfCosName;
				PdfCosDictionary dict = FindExtGStateInResources(context as PdfCosDictionary, resourceName);
				if (dict != null)
					nodeToken[resourceName] = dict;
			}
			else if (op == PdfContentStreamOperatorType.SetStrokeColorSpace)
			{
				HandleSetStrokeColorSpace(state, context as PdfCosDictionary, objectOperands[0] as PdfCosName);
				PdfCosName id = objectOperands[0] as PdfCosName;
				state.StrokeColorSpaceID = id.Value;
				// The three device color spaces need no resource entry; any other name is looked
				// up and, if found, added to the ColorSpace category.
				if (id.Value != PdfNames.DeviceRGB &&
					 id.Value != PdfNames.DeviceCMYK &&
					 id.Value != PdfNames.DeviceGray)
				{
					PdfCosObject obj = FindColorSpaceInResources(context as PdfCosDictionary, id);
					if (obj != null)
						previousLock[id] = obj;
				}
			}
			else if (op == PdfContentStreamOperatorType.SetFillColorSpace)
			{
				HandleSetFillColorSpace(state, context as PdfCosDictionary, objectOperands[0] as PdfCosName);
				PdfCosName id = objectOperands[0] as PdfCosName;
				state.FillColorSpaceID = id.Value;
				if (id.Value != PdfNames.DeviceRGB &&
					 id.Value != PdfNames.DeviceCMYK &&
					 id.Value != PdfNames.DeviceGray)
				{
					PdfCosObject obj = FindColorSpaceInResources(context as PdfCosDictionary, id);
					if (obj != null)
						previousLock[id] = obj;
				}
			}
			else if (op == PdfContentStreamOperatorType.SetShading)
			{
				if (windowCount > 0)
				{
					PdfCosName id = objectOperands[0] as PdfCosName;
					PdfCosDictionary dict = FindShadingInResources(context as PdfCosDictionary, id);
					if (dict != null)
						rootFont[id] = dict;
				}
			}
			else if (op == PdfContentStreamOperatorType.BeginImage)
			{
				// The inline image dictionary is read before anything else; inside the section it
				// is written back between BI and ID, and the data up to EI follows.
				PdfCosDictionary params_ = this.optionsSet.ParseDictionary(workBuffer, 0L, 0);

				// The image is written only inside the section; outside it the bytes are still
				// consumed, so parsing resumes after EI.
				if (windowCount > 0)
				{
					TreeNodeSerializer.WriteString(parentLock, "BI ");
					params_.WriteEntries(keywordsID, 0);
					TreeNodeSerializer.WriteString(parentLock, " ID");
				}

				// Reads the single whitespace byte after ID, plus the LF when it is CR followed by
				// LF, so the data starts at the next byte.
				int v = this.optionsSet.Stream.ReadByte();
				if (windowCount > 0)
					parentLock.WriteByte((byte)v);

				if ((char)v == '\r' && ((char)this.optionsSet.Stream.Peek()) == '\n')
				{
					v = this.optionsSet.Stream.ReadByte();
					if (windowCount > 0)
						parentLock.WriteByte((byte)v);
				}

				// A data length is derived only for these combinations. For example, W 10, H 2,
				// BPC 8 and DeviceRGB give 10*2*3 = 60 bytes, and W 10, H 2, BPC 1 give
				// ((10+7)/8)*2 = 4 bytes, with each row padded to a whole byte. Any other
				// combination leaves 0, and the scan for EI alone finds the end.
				long imageDataLength = 0;
				int compLength = params_.GetIntegerOrDefault(PdfNames.W, 0);
				int heightLength = params_.GetIntegerOrDefault(PdfNames.H, 0);
				int bpcLength = params_.GetIntegerOrDefault(PdfNames.BPC, 0);
				// A missing /CS yields PdfNames.ColorSpace, which the one-bit case accepts just
				// like DeviceGray.
				string colorspace_ = params_.GetStringOrDefault(PdfNames.CS, PdfNames.ColorSpace);
				if (compLength > 0 && heightLength > 0 && bpcLength > 0)
				{
					if (bpcLength == 8)
					{
						if (colorspace_ == PdfNames.DeviceRGB)
							imageDataLength = (long)compLength * heightLength * 3;
						else if (colorspace_ == PdfNames.DeviceCMYK)
							imageDataLength = (long)compLength * heightLength * 4;
						else if (colorspace_ == PdfNames.DeviceGray)
							imageDataLength = (long)compLength * heightLength;
					}
					else if (bpcLength == 1)
					{
						if (colorspace_ == PdfNames.DeviceGray || colorspace_ == PdfNames.ColorSpace)
							imageDataLength = (((long)compLength + 7) / 8) * heightLength;
					}
				}

				if (imageDataLength > 0)
				{
					// Copies the data through a buffer of at most 4096 bytes; a read that returns
					// nothing stops the copy instead of looping.
					byte[] imageData = new byte[(int)Math.Min(imageDataLength, 4096L)];
					long remaining = imageDataLength;
					while (remaining > 0)
					{
						int read = this.optionsSet.Stream.Read(imageData, 0, (int)Math.Min(remaining, (long)imageData.Length));
						if (read <= 0)
							break;
						if (windowCount > 0)
							parentLock.Write(imageData, 0, read);
						remaining -= read;
					}
				}
				else
				{
					// Without a known length, the scan for EI starts at the first data byte.
					v = this.optionsSet.Stream.ReadByte();
					if (windowCount > 0)
						parentLock.WriteByte((byte)v);
				}

				// EI only counts as the end when it is followed by a byte IsWhitespace accepts and
				// preceded by such a byte, '>' or '~'. v2 holds the byte read before the current
				// one.
				int v2 = 0;
				// After a known-length copy, v still holds the byte read before the data, so the
				// scan continues with the bytes that follow the image data.
				while (v != -1)
				{
					if (v == 'E')
					{
						v = this.optionsSet.Stream.ReadByte();
						if (windowCount > 0)
							parentLock.WriteByte((byte)v);
						if (v == 'I' && DirectoryDictionary.IsWhitespace(this.optionsSet.Stream.Peek()))
						{
							if (DirectoryDictionary.IsWhitespace(v2) || v2 == '>' || v2 == '~')
							{
								// The matched EI is followed by a newline in the copy, which
								// separates it from the next operator.
								if (windowCount > 0)
									parentLock.WriteByte((byte)'\n');
								break;
							}
						}
					}
					v2 = v;
					v = this.optionsSet.Stream.ReadByte();
					if (windowCount > 0)
						parentLock.WriteByte((byte)v);
				}
			}
			else if (op == PdfContentStreamOperatorType.SetStrokeColor)
			{
				HandleSetStrokeColor(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetStrokeColorN)
			{
				HandleSetStrokeColor(state, doubleOperands);

				// SCN and scn carry a name only for pattern colors; without one, only the
				// components are applied.
				if (objectOperands.Count > 0)
				{
					PdfCosName resourceName = objectOperands[0] as PdfCosName;
					PdfCosDictionary dict = FindPatternInResources(context as PdfCosDictionary, resourceName);
					if (dict != null)
						lineCollection[resourceName] = dict;

					// The pattern name is stored on the state so that a later replay of this state
					// can write it.
					state.StrokePatternColorID = resourceName.Value;
				}
			}
			else if (op == PdfContentStreamOperatorType.SetFillColor)
			{
				HandleSetFillColor(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetFillColorN)
			{
				HandleSetFillColor(state, doubleOperands);

				if (objectOperands.Count > 0)
				{
					PdfCosName resourceName = objectOperands[0] as PdfCosName;
					PdfCosDictionary dict = FindPatternInResources(context as PdfCosDictionary, resourceName);
					if (dict != null)
						lineCollection[resourceName] = dict;

					state.FillPatternColorID = resourceName.Value;
				}
			}
			else if (op == PdfContentStreamOperatorType.SetRgbStroke)
			{
				HandleSetRgbStroke(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetRgbFill)
			{
				HandleSetRgbFill(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetCmykStroke)
			{
				HandleSetCmykStroke(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetCmykFill)
			{
				HandleSetCmykFill(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetGrayStroke)
			{
				HandleSetGrayStroke(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.SetGrayFill)
			{
				HandleSetGrayFill(state, doubleOperands);
			}
			else if (op == PdfContentStreamOperatorType.BeginMarkedContentPropertyList)
			{
				// Inside the section any BDC deepens the nesting; outside it, only a matching OC
				// section starts the count.
				bool increaseCounter = windowCount > 0;
				PdfCosDictionary pdfProperty = null;
				PdfCosName p1 = objectOperands[0] as PdfCosName;
				PdfCosName p2 = objectOperands[1] as PdfCosName;
				if (p2 != null)
					pdfProperty = FindPropertyInResources(context as PdfCosDictionary, p2);

				// Only an /OC tag whose second operand is a name found in the resources can start
				// the section; an inline dictionary operand is not a PdfCosName, so it never does.
				if (p1.Value == PdfNames.OC && pdfProperty != null)
				{
					string v = pdfProperty.GetStringOrDefault(PdfNames.Name, "");
					if (v == windowInstance)
					{
						increaseCounter = true;
						if (windowCount == 0)
						{
							// A section that starts at depth zero first rebuilds every enclosing
							// saved state: a "q " opens the replay and each outer level's settings
							// are written and followed by "q ", so the copied stream opens with the
							// same nesting of saved states as the source and one "Q " a level
							// closes it.
							TreeNodeSerializer.WriteString(parentLock, " q ");
							int count = graphicsState.Count;
							List<PdfGraphicsState> states = new List<PdfGraphicsState>();
							while (graphicsState.Count > 0)
								states.Insert(0, graphicsState.Pop());
							// With three states on the stack (two unclosed q), this writes the
							// bottom state relative to the identity, then "q ", then the middle
							// state relative to the bottom's CTM, then "q ". The top state is
							// written after the loop, relative to the middle's CTM. With one
							// state, the loop writes nothing.
							for (int i = 0; i < count - 1; i++)
							{
								WriteGraphicsState(parentLock, states[i], i > 0 ? states[i - 1].CTM : new PdfMatrix());
								TreeNodeSerializer.WriteString(parentLock, "q ");
							}

							// The popped states are pushed back in bottom-to-top order, leaving
							// the stack exactly as it was.
							for (int i = 0; i < states.Count; i++)
								graphicsState.Push(states[i]);

							WriteGraphicsState(parentLock, state, count > 1 ? states[count - 2].CTM : new PdfMatrix());
							// If the section starts inside a text object, a BT with the current
							// font, rendering mode and text matrix opens one in the copy, so the
							// section's text operators remain valid.
							if (parentId)
							{
								TreeNodeSerializer.WriteString(parentLock, "BT ");
								if (!string.IsNullOrEmpty(state.FontDictionaryID))
								{
									TreeNodeSerializer.WriteString(parentLock, state.FontDictionaryID + " ");
									TreeNodeSerializer.WriteNumbers((Stream)parentLock, new double[] { state.FontSize });
									TreeNodeSerializer.WriteString(parentLock, " Tf ");
								}
								TreeNodeSerializer.WriteIntegers(parentLock, new long[] { (long)state.TextRenderingMode });
								TreeNodeSerializer.WriteString(parentLock, " Tr ");
								TreeNodeSerializer.WriteNumbers((Stream)parentLock, new double[] { state.Tm.M11, state.Tm.M12, state.Tm.M21, state.Tm.M22, state.Tm.TX, state.Tm.TY });
								TreeNodeSerializer.WriteString(parentLock, " Tm ");
							}
						}
					}
				}

				// The depth is raised before the general copy step below, so the BDC that starts
				// the section is itself written into the output.
				if (increaseCounter)
					windowCount++;
				// Property lists named inside the section, including the one that starts it, go
				// into the Properties category.
				if (windowCount > 0 && pdfProperty != null)
					reasonList[p2] = pdfProperty;
			}
			else if (op == PdfContentStreamOperatorType.BeginMarkedContent)
			{
				// A BMC inside the section deepens it, so its own EMC does not close the section.
				if (windowCount > 0)
					windowCount++;
			}
			else if (op == PdfContentStreamOperatorType.EndMarkedContent)
			{
				// Depth 1 means this EMC closes the wanted section: write the EMC, close any open
				// text object, then one "Q " for the current state and one for each outer saved
				// level written when the section began.
				if (windowCount == 1)
				{
					TreeNodeSerializer.WriteString(parentLock, "EMC ");
					if (parentId)
						TreeNodeSerializer.WriteString(parentLock, "ET ");
					TreeNodeSerializer.WriteString(parentLock, "Q ");
					// Writes graphicsState.Count minus one extra Q. With three states on the
					// stack, as when the section began under two q, three Q are written in all,
					// matching the " q " and the two "q " of the replay, provided the stack depth
					// is the same as when the section began.
					for (int i = 0; i < graphicsState.Count - 1; i++)
						TreeNodeSerializer.WriteString(parentLock, "Q ");
				}
				// An EMC outside the section leaves the depth at zero. At depth 1 it drops to zero
				// here, so the general copy step below does not write the EMC a second time.
				if (windowCount > 0)
					windowCount--;
			}
			// Inline images are skipped here because their bytes were already written as they were
			// read.
			if (windowCount > 0 && op != PdfContentStreamOperatorType.BeginImage)
			{
				// For SCN and scn the numeric components come before the pattern name, and for "
				// the two spacings before the string, as the operators expect; other operators
				// write names first.
				if (op == PdfContentStreamOperatorType.SetStrokeColorN ||
					op == PdfContentStreamOperatorType.SetFillColorN ||
					op == PdfContentStreamOperatorType.ShowText4)
				{
					if (doubleOperands[0] > 0)
						TreeNodeSerializer.WriteNumbers((Stream)parentLock, doubleOperands, 1, (int)doubleOperands[0]);
					for (int i = 0; i < objectOperands.Count; i++)
					{
						objectOperands[i].Write(keywordsID, 0);
						parentLock.WriteByte((byte)' ');
					}
				}
				else
				{
					for (int i = 0; i < objectOperands.Count; i++)
					{
						objectOperands[i].Write(keywordsID, 0);
						parentLock.WriteByte((byte)' ');
					}
					if (doubleOperands[0] > 0)
						TreeNodeSerializer.WriteNumbers((Stream)parentLock, doubleOperands, 1, (int)doubleOperands[0]);
				}
				// The operator keyword follows its operands, with a trailing space as a separator.
				string op_str = PdfContentStreamOperator.GetOperatorText(op);
				TreeNodeSerializer.WriteString(parentLock, op_str + " ");
			}
		}

		/// <summary>
		/// Write graphics state options to stream; the cm takes the state's CTM relative to
		/// outerCTM, the CTM of the level it is written in.
		/// </summary>
		private void WriteGraphicsState(Stream optionsSet, PdfGraphicsState managerInstance, PdfMatrix outerCTM)
		{
			//CTM
			PdfMatrix ctm = new PdfMatrix(outerCTM);
			// Inverting outerCTM and multiplying by the state's CTM gives the matrix that, applied
			// inside the outer level, produces the state's CTM; with an identity outerCTM it is
			// simply the CTM itself.
			ctm.Invert();
			ctm.Multiply(managerInstance.CTM);
			PaneAttribute.UnregisterDisk(optionsSet, ctm.M11, ctm.M12, ctm.M21, ctm.M22, ctm.TX, ctm.TY);
			//LineCap
			PaneAttribute.SetLineCap(optionsSet, (int)managerInstance.LineCap);
			//LineJoin
			PaneAttribute.SetLineJoin(optionsSet, (int)managerInstance.LineJoin);
			//LineWidth
			PaneAttribute.SetLineWidth(optionsSet, managerInstance.LineWidth);
			//MiterLimit
			PaneAttribute.SetMiterLimit(optionsSet, managerInstance.MiterLimit);
			//StrokeColorSpace
			PaneAttribute.SetStrokeColorSpace(optionsSet, managerInstance.StrokeColorSpaceID);
			// A Pattern color space, whether named directly or resolved to pattern type, is
			// written with its pattern name along with the color components; any other space gets
			// only the components.
			if (managerInstance.StrokeColorSpaceID == PdfNames.Pattern ||
				(managerInstance.StrokeColorSpace != null && managerInstance.StrokeColorSpace.Type == PdfColorSpaceType.Pattern))
			{
				PaneAttribute.SetStrokePatternColor(optionsSet, managerInstance.StrokeColorSpace, managerInstance.StrokePatternColorID, managerInstance.StrokeColor, 0, managerInstance.StrokeColor.Length);
			}
			else
			{
				PaneAttribute.SetStrokeColor(optionsSet, managerInstance.StrokeColorSpace, managerInstance.StrokeColor, 0, managerInstance.StrokeColor.Length);
			}
			//FillColorSpace
			PaneAttribute.SetFillColorSpace(optionsSet, managerInstance.FillColorSpaceID);
			if (managerInstance.FillColorSpaceID == PdfNames.Pattern ||
				 (managerInstance.FillColorSpace != null && managerInstance.FillColorSpace.Type == PdfColorSpaceType.Pattern))
			{
				PaneAttribute.SetFillPatternColor(optionsSet, managerInstance.FillColorSpace, managerInstance.FillPatternColorID, managerInstance.FillColor, 0, managerInstance.FillColor.Length);
			}
			else
			{
				PaneAttribute.SetFillColor(optionsSet, managerInstance.FillColorSpace, managerInstance.FillColor, 0, managerInstance.FillColor.Length);
			}
			//dash
			PaneAttribute.SetDashPattern(optionsSet, managerInstance.DashPattern, managerInstance.DashPhase);
			//font and font size
			TreeNodeSerializer.WriteString(optionsSet, "BT ");
			// Tf and Tr are text state parameters that persist after ET, so this BT/ET pair sets
			// them without leaving a text object open; Tf is written only when a font name has
			// been recorded on the state.
			if (!string.IsNullOrEmpty(managerInstance.FontDictionaryID))
			{
				TreeNodeSerializer.WriteString(optionsSet, managerInstance.FontDictionaryID + " ");
				TreeNodeSerializer.WriteNumbers(optionsSet, new double[] { managerInstance.FontSize });
				TreeNodeSerializer.WriteString(optionsSet, " Tf ");
			}
			TreeNodeSerializer.WriteIntegers(optionsSet, new long[] { (long)managerInstance.TextRenderingMode });
			TreeNodeSerializer.WriteString(optionsSet, " Tr ");
			//text matrix
			TreeNodeSerializer.WriteNumbers(optionsSet, new double[] { managerInstance.Tm.M11, managerInstance.Tm.M12, managerInstance.Tm.M21, managerInstance.Tm.M22, managerInstance.Tm.TX, managerInstance.Tm.TY });
			TreeNodeSerializer.WriteString(optionsSet, " Tm ");
			TreeNodeSerializer.WriteString(optionsSet, "ET ");
		}
	}
}
