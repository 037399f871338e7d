/*
 * Turns the operators of a PDF content stream into a flat list of visual objects: paths, images,
 * shadings, text runs and, when the context asks for it, containers for form XObjects. The base
 * parser calls HandleOperator once per operator. State operators change the graphics state on top
 * of the stack, and path construction operators queue items in reasonCache. Painting, image,
 * shading and text operators emit objects into addressInitialized, each with a copy of the CTM and
 * the current clipping path, alphas and ExtGState name. Text operators go to a CommandQueue, which
 * returns fragments. Form XObjects are parsed by a nested BuilderStack that shares the context and
 * the list of open forms, so a form that draws itself is skipped.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Imaging;

namespace Mivoza.Pdf.Pcl {
	/// <summary>
	/// Results build up in VisualObjects across every stream parsed with the same instance. Each
	/// form gets its own nested builder with its own list, and that list is then wrapped or copied
	/// into this one.
	/// </summary>
	internal class BuilderStack : PdfContentParser {
		/// <summary>
		/// Starts from a new default graphics state.
		/// </summary>
		internal BuilderStack() :
			this(new PdfGraphicsState()) {
		}

		/// <summary>
		/// The state given becomes the base parser's initial state and is also handed to the text
		/// queue. The form branch passes a copy here, so a form's changes stay local to it.
		/// </summary>
		internal BuilderStack(PdfGraphicsState optionsSet) : base(optionsSet) {
			this.addressInitialized = new List<PdfVisualObject>();
			this.pathCache = new CommandQueue(optionsSet);
			this.reasonCache = new List<PdfPathItem>();
			this.openForms = new List<object>();
		}

		/// <summary>
		/// Returns the live output list, not a copy, so callers also see objects added by later
		/// operators.
		/// </summary>
		internal List<PdfVisualObject> VisualObjects {
			get { return this.addressInitialized; }
		}

		/// <summary>
		/// Each branch handles one operator and returns, and an operator that no branch matches is
		/// ignored. Numeric operands are read from index 1 upward, and object operands from index
		/// 0.
		/// </summary>
		public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands) {
			// The context is expected to be a QueueScope. It supplies the resources and the image
			// and container options, and the text queue is given the same context.
			var connectionContent = this.context as QueueScope;

			this.pathCache.Context = connectionContent;

			var graphicsState = this.graphicsState.Peek();

			// q pushes a copy of the current state, so later changes affect only the copy until
			// the matching Q pops it.
			if (op == PdfContentStreamOperatorType.SaveGraphicsState) {
				this.graphicsState.Push(new PdfGraphicsState(graphicsState));
				return;
			}

			if (op == PdfContentStreamOperatorType.RestoreGraphicsState) {
				this.graphicsState.Pop();
				return;
			}

			// The ExtGState name is recorded even when the resources lack that dictionary. Alphas
			// are read only when the dictionary is found, and each keeps its present value if its
			// key is absent.
			if (op == PdfContentStreamOperatorType.SetGraphicsState) {
				var contentName = objectOperands[0] as PdfCosName;

				graphicsState.ExtGStateName = contentName.Value;

				var extGState = FindExtGStateInResources(connectionContent.Resources, contentName);

				if (extGState != null) {
					graphicsState.FillAlpha = extGState.GetKeyValueAsNumber(PdfNames.ca, graphicsState.FillAlpha);
					graphicsState.StrokeAlpha = extGState.GetKeyValueAsNumber(PdfNames.CA, graphicsState.StrokeAlpha);

					try {
						// The blend mode name loses its leading character and is parsed
						// case-insensitively into PdfBlendMode. A value that does not parse leaves
						// the previous blend mode in place, because the exception is swallowed.
						var blendMode = extGState.GetKeyValueAsString(PdfNames.BM, XmlFileSite.SaveToolbox(35653));
						graphicsState.BlendMode = (PdfBlendMode)System.Enum.Parse(typeof(PdfBlendMode), blendMode.Substring(1), true);
					}
					catch {
					}
				}
				return;
			}

			if (op == PdfContentStreamOperatorType.ConcatenateMatrix) {
				this.HandleConcatenateMatrix(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetLineWidth) {
				this.HandleSetLineWidth(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetLineCap) {
				this.HandleSetLineCap(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetLineJoin) {
				this.HandleSetLineJoin(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetLineDashPattern) {
				this.HandleSetLineDashPattern(graphicsState, doubleOperands, objectOperands);
				return;
			}

			// Path construction operators only queue items in user space. Nothing is emitted until
			// a painting, clipping or end-path operator arrives.
			if (op == PdfContentStreamOperatorType.MoveTo || op == PdfContentStreamOperatorType.LineTo) {
				var item = new PdfPathItem(op == PdfContentStreamOperatorType.MoveTo ? PdfPathItemType.MoveTo : PdfPathItemType.LineTo) {
					Points = new[] { new PdfPoint(doubleOperands[1], doubleOperands[2]) },
				};

				this.reasonCache.Add(item);
				return;
			}

			// c carries two control points and an end point, stored in operand order.
			if (op == PdfContentStreamOperatorType.CCurveTo) {
				var item = new PdfPathItem(PdfPathItemType.CCurveTo) {
					Points = new[] { new PdfPoint(doubleOperands[1], doubleOperands[2]), new PdfPoint(doubleOperands[3], doubleOperands[4]), new PdfPoint(doubleOperands[5], doubleOperands[6]) },
				};

				this.reasonCache.Add(item);
				return;
			}

			// v and y carry only two points; the item type records which control point is implied.
			if (op == PdfContentStreamOperatorType.VCurveTo || op == PdfContentStreamOperatorType.YCurveTo) {
				var item = new PdfPathItem(op == PdfContentStreamOperatorType.VCurveTo ? PdfPathItemType.VCurveTo : PdfPathItemType.YCurveTo) {
					Points = new[] { new PdfPoint(doubleOperands[1], doubleOperands[2]), new PdfPoint(doubleOperands[3], doubleOperands[4]) },
				};

				this.reasonCache.Add(item);
				return;
			}

			// A rectangle is stored as two opposite corners: for 10 20 30 40 re, these are (10,20)
			// and (40,60).
			if (op == PdfContentStreamOperatorType.Rectangle) {
				var item = new PdfPathItem(PdfPathItemType.Rectangle) {
					Points = new[] { new PdfPoint(doubleOperands[1], doubleOperands[2]), new PdfPoint(doubleOperands[1] + doubleOperands[3], doubleOperands[2] + doubleOperands[4]) },
				};

				this.reasonCache.Add(item);
				return;
			}

			if (op == PdfContentStreamOperatorType.CloseSubpath) {
				var item = new PdfPathItem(PdfPathItemType.CloseSubpath);
				this.reasonCache.Add(item);
				return;
			}

			if (op == PdfContentStreamOperatorType.Stroke) {
				this.AddStrokedPath(graphicsState);
				return;
			}

			// The closing variants append a CloseSubpath item first, so the painted path ends
			// closed just as if h had come before the operator.
			if (op == PdfContentStreamOperatorType.CloseStroke) {
				var item = new PdfPathItem(PdfPathItemType.CloseSubpath);
				this.reasonCache.Add(item);
				this.AddStrokedPath(graphicsState);
				return;
			}

			// AddFilledPath picks the fill rule from the operator, and only FillOddEven gives
			// even-odd.
			if (op == PdfContentStreamOperatorType.FillNonZero || op == PdfContentStreamOperatorType.FillNonZero2 || op == PdfContentStreamOperatorType.FillOddEven) {
				this.AddFilledPath(graphicsState, op);
				return;
			}

			if (op == PdfContentStreamOperatorType.FillNonZeroStroke || op == PdfContentStreamOperatorType.FillEvenOddStroke) {
				this.AddFilledStrokedPath(graphicsState, op);
				return;
			}

			if (op == PdfContentStreamOperatorType.CloseFillNonZeroStroke || op == PdfContentStreamOperatorType.CloseFillEvenOddStroke) {
				var item = new PdfPathItem(PdfPathItemType.CloseSubpath);
				this.reasonCache.Add(item);
				this.AddFilledStrokedPath(graphicsState, op);
				return;
			}

			if (op == PdfContentStreamOperatorType.EndPath) {
				this.AddUnpaintedPath(graphicsState);
				return;
			}

			// Clipping emits the path at once and makes it the clipping path of the current state.
			// The queued items stay for the painting or end-path operator that follows.
			if (op == PdfContentStreamOperatorType.SetClipNonZero || op == PdfContentStreamOperatorType.SetClipEvenOdd) {
				this.AddClippingPath(graphicsState, op);
				return;
			}

			// An unknown name, or a subtype that matches neither branch, produces no output.
			if (op == PdfContentStreamOperatorType.DisplayXObject) {
				var xObjectName = objectOperands[0] as PdfCosName;

				var xObject = FindXObjectInResources(connectionContent.Resources, xObjectName);

				if (xObject != null) {
					var subType = xObject.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");

					if (subType == XmlFileSite.SaveToolbox(33233)) {
						// Image data is decoded only when the context asks for it; otherwise an
						// empty image carries only the metadata set below.
						var image = connectionContent.IncludeImageData ? PdfImageDecoder.Decode(xObject, false, true) : new PdfVisualImage();

						image.ImageID = xObjectName.Value;

						// An image fills the unit square in user space, so mapping its four
						// corners through the CTM gives its placement on the page.
						var corners = new[] {
							new PdfPoint(0, 0), new PdfPoint(1, 0), new PdfPoint(1, 1), new PdfPoint(0, 1),
						};

						graphicsState.CTM.TransformPoints(corners);

						image.ImageCorners = corners;
						image.Width = xObject.GetIntegerOrDefault(PdfNames.Width, 0);
						image.Height = xObject.GetIntegerOrDefault(PdfNames.Height, 0);

						// Resolution is pixels per 72 units of displayed size: 300 pixels over a
						// display width of 150 gives 144. A zero display size leaves the DPI
						// unset.
						if (image.DisplayWidth != 0) {
							image.DpiX = image.Width * 72 / image.DisplayWidth;
						}
						if (image.DisplayHeight != 0) {
							image.DpiY = image.Height * 72 / image.DisplayHeight;
						}

						image.BitsPerComponent = xObject.GetIntegerOrDefault(PdfNames.BitsPerComponent, 0);

						if (xObject[PdfNames.ColorSpace] != null) {
							image.ColorSpace = PdfColorSpace.CreateFromCosColorSpace(xObject[PdfNames.ColorSpace]);
						}

						PdfVisualObject realImage = new PdfImageVisualObject(image);

						// The CTM is copied so later cm operators do not move this image, while
						// the clipping path is shared by reference.
						realImage.CTM = new PdfMatrix(graphicsState.CTM);
						realImage.GraphicsState = new PdfVisualObjectGraphicsState();
						realImage.GraphicsState.ClippingPath = graphicsState.ClippingPath;
						realImage.GraphicsState.FillAlpha = graphicsState.FillAlpha;
						realImage.GraphicsState.StrokeAlpha = graphicsState.StrokeAlpha;
						realImage.GraphicsState.ExtendedGraphicStateName = graphicsState.ExtGStateName;

						this.addressInitialized.Add(realImage);
						return;
					}

					if (subType == XmlFileSite.SaveToolbox(1229)) {
						// A form already being parsed further up this chain would recurse without
						// end, so it draws nothing.
						if (this.IsFormOpen(xObject)) {
							return;
						}

						var matrix = xObject[PdfNames.Matrix] as PdfCosArray;

						if (matrix != null) {
							var m = new PdfMatrix(matrix.ListCommand());

							// The Matrix is applied to a copy, so the state on the stack keeps its
							// CTM for objects drawn after the form.
							graphicsState = new PdfGraphicsState(graphicsState);
							graphicsState.CTM.Multiply(m);
						}

						// The form parses against a copy of the state, so what its content changes
						// at its top level does not carry over to objects drawn after it.
						var formBuilder = new BuilderStack(new PdfGraphicsState(graphicsState));

						// The open-form list is shared rather than copied, so nested builders see
						// every form above them.
						formBuilder.openForms = this.openForms;

						// While the form parses, its own dictionary serves as the current
						// resources, and the enclosing resources are stored under its Parent key.
						// Both changes are undone once parsing returns.
						xObject[PdfNames.Parent] = connectionContent.Resources;

						var OriginalResources = connectionContent.Resources;
						connectionContent.Resources = xObject;

						formBuilder.Context = connectionContent;

						// The form is pushed before parsing and removed in finally, so the list
						// stays balanced even when parsing throws.
						this.openForms.Add(xObject);
						try {
							formBuilder.ParseContent(xObject.DecodedStream, true, true);
						}
						finally {
							this.openForms.RemoveAt(this.openForms.Count - 1);
						}

						xObject[PdfNames.Parent] = null;

						connectionContent.Resources = OriginalResources;

						// When containers are kept, the form's objects are wrapped in one object;
						// otherwise they are appended to this list directly, in order.
						if (connectionContent.KeepGraphicContainers) {
							var corners = (PdfPoint[])null;

							var xMin = 0.0;
							var yMin = 0.0;
							var xMax = 0.0;
							var yMax = 0.0;

							// The BBox is normalised so reversed corners still give a positive
							// size: [100 50 0 0] yields xMin 0, yMin 0, xMax 100 and yMax 50,
							// hence width 100 and height 50. Without a BBox, the corners stay null
							// and the size is zero.
							var bbox = xObject[PdfNames.BBox] as PdfCosArray;

							if (bbox != null) {
								var b = bbox.ListCommand();

								xMin = System.Math.Min(b[0], b[2]);
								yMin = System.Math.Min(b[1], b[3]);

								xMax = System.Math.Max(b[0], b[2]);
								yMax = System.Math.Max(b[1], b[3]);

								corners = new[] {
									new PdfPoint(xMin, yMin), new PdfPoint(xMax, yMin), new PdfPoint(xMax, yMax), new PdfPoint(xMin, yMax),
								};

								// These corners are mapped with the CTM that already includes the
								// form Matrix.
								graphicsState.CTM.TransformPoints(corners);
							}

							var visual = new List<PdfVisualObject>();

							for (var n = 0; n < formBuilder.VisualObjects.Count; n++) {
								visual.Add(formBuilder.VisualObjects[n]);
							}

							var formX = new PdfFormXObjectVisualObject();

							formX.FormXObjectID = xObjectName.Value;
							formX.VisualObjects = new PdfVisualObjectCollection(visual);
							formX.CTM = new PdfMatrix(graphicsState.CTM);
							formX.GraphicsState = new PdfVisualObjectGraphicsState();
							formX.GraphicsState.FillAlpha = graphicsState.FillAlpha;
							formX.GraphicsState.StrokeAlpha = graphicsState.StrokeAlpha;
							formX.GraphicsState.ClippingPath = graphicsState.ClippingPath;
							formX.GraphicsState.ExtendedGraphicStateName = graphicsState.ExtGStateName;
							formX.FormXObjectCorners = corners;
							formX.Width = xMax - xMin;
							formX.Height = yMax - yMin;

							// A Group dictionary is turned into a transparency group and stored on
							// the container.
							var group = xObject[PdfNames.Group] as PdfCosDictionary;

							if (group != null) {
								formX.TransparencyGroup = PdfGroupXObject.CreateFromDictionary(group);
							}

							this.addressInitialized.Add(formX);
							return;
						}
						else {
							for (var n = 0; n < formBuilder.VisualObjects.Count; n++) {
								this.addressInitialized.Add(formBuilder.VisualObjects[n]);
							}
							return;
						}
					}
				}
				return;
			}

			// Inline images have no resource name, so ImageID stays null. Placement uses the same
			// unit-square mapping as XObject images.
			if (op == PdfContentStreamOperatorType.BeginImage) {
				// The inline image dictionary is parsed from the parser's work buffer.
				var imageDictionary = this.optionsSet.ParseDictionary(this.workBuffer, 0L, 0);

				var image = new PdfVisualImage();

				image.ImageID = null;

				var corners = new[] {
					new PdfPoint(0, 0), new PdfPoint(1, 0), new PdfPoint(1, 1), new PdfPoint(0, 1),
				};

				graphicsState.CTM.TransformPoints(corners);

				image.ImageCorners = corners;

				// Each dimension is read under one key first; if that gives 0 or the key is
				// missing, a second key is tried.
				image.Width = imageDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(33246), 0);

				if (image.Width == 0) {
					image.Width = imageDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(1827), 0);
				}

				image.Height = imageDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(33259), 0);

				if (image.Height == 0) {
					image.Height = imageDictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(203), 0);
				}

				if (image.DisplayWidth != 0) {
					image.DpiX = image.Width * 72 / image.DisplayWidth;
				}

				if (image.DisplayHeight != 0) {
					image.DpiY = image.Height * 72 / image.DisplayHeight;
				}

				var inlineImage = HandleInlineImage(new PdfContentStreamContainer(connectionContent.Resources as PdfCosDictionaryContainer), imageDictionary, connectionContent.IncludeImageData);

				// The parser hands on the data as it is encoded; it is decoded here through the
				// filters, named in full or abbreviated, each with its parameters. If decoding
				// yields nothing, the image is still emitted with its size and placement but
				// without data or colour space.
				if (inlineImage != null) {
					var filter = imageDictionary[PdfNames.F] ?? imageDictionary[PdfNames.Filter];
					var parms = imageDictionary[PdfNames.DP] ?? imageDictionary[PdfNames.DecodeParms];
					// A single filter name becomes a one-element array, and no filter at all
					// leaves the array empty, so no decoding filter is applied.
					var filters = filter as PdfCosArray ?? new PdfCosArray();
					var filterParms = new PdfCosArray();

					if (filter is PdfCosName) {
						filters.Add(filter);
					}

					// Parameters are lined up with the filters. An array supplies entry n, a lone
					// value applies only to the first filter, and any gap becomes PdfCosNull. With
					// filters [A B] and one parameter dictionary, the parameters become
					// [dictionary, null].
					for (var n = 0; n < filters.Length; n++) {
						var parmsArray = parms as PdfCosArray;
						var entry = parmsArray != null ? (n < parmsArray.Length ? parmsArray[n] : null) : (n == 0 ? parms : null);
						filterParms.Add(entry ?? PdfCosNull.Instance);
					}

					image.ImageStream = ClientList.DecodeStream(inlineImage.ImageStream, filters, filterParms);
					image.ColorSpace = inlineImage.ColorSpace;
					image.BitsPerComponent = inlineImage.BitsPerComponent;
				}

				// The abbreviated key is read first, with ImageMask as the fallback; the result is
				// false when both are absent.
				image.IsImageMask = imageDictionary.GetBooleanOrDefault("/IM", imageDictionary.GetKeyValueAsBool(PdfNames.ImageMask, false));

				// A stencil mask keeps 1 for the pixels it paints, as the image decoder gives it: the
				// samples are inverted unless the Decode array starts with 1.
				var maskDecode = (imageDictionary[PdfNames.D] ?? imageDictionary[PdfNames.Decode]) as PdfCosArray;
				if (image.IsImageMask && image.ImageStream != null && (maskDecode == null || maskDecode.GetElementAsNumber(0) != 1)) {
					PdfImageDecoder.InvertBytes(image.ImageStream);
				}

				// The inline image is wrapped and stamped with the current state in the same way
				// as an XObject image.
				PdfVisualObject realImage = new PdfImageVisualObject(image);

				realImage.CTM = new PdfMatrix(graphicsState.CTM);
				realImage.GraphicsState = new PdfVisualObjectGraphicsState();
				realImage.GraphicsState.ClippingPath = graphicsState.ClippingPath;
				realImage.GraphicsState.FillAlpha = graphicsState.FillAlpha;
				realImage.GraphicsState.StrokeAlpha = graphicsState.StrokeAlpha;
				realImage.GraphicsState.ExtendedGraphicStateName = graphicsState.ExtGStateName;

				this.addressInitialized.Add(realImage);
				return;
			}

			// The named colour space is resolved against the current resources.
			if (op == PdfContentStreamOperatorType.SetStrokeColorSpace) {
				this.HandleSetStrokeColorSpace(graphicsState, connectionContent.Resources, objectOperands[0] as PdfCosName);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetFillColorSpace) {
				this.HandleSetFillColorSpace(graphicsState, connectionContent.Resources, objectOperands[0] as PdfCosName);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetStrokeColor) {
				this.HandleSetStrokeColor(graphicsState, doubleOperands);
				return;
			}

			// SCN sets the components first. If the space is Pattern and a name follows, the
			// pattern name is recorded and the space is replaced by a pattern space named after
			// it. Otherwise no later branch matches, so the operator ends there.
			if (op == PdfContentStreamOperatorType.SetStrokeColorN) {
				this.HandleSetStrokeColor(graphicsState, doubleOperands);

				if (objectOperands.Count > 0 && graphicsState.StrokeColorSpace.Type == PdfColorSpaceType.Pattern) {
					var patternName = objectOperands[0] as PdfCosName;

					graphicsState.StrokePatternColorID = patternName.Value;
					graphicsState.StrokeColorSpace = new PdfPatternColorSpace(null);
					graphicsState.StrokeColorSpace.Name = patternName.Value;

					return;
				}
			}

			if (op == PdfContentStreamOperatorType.SetFillColor) {
				this.HandleSetFillColor(graphicsState, doubleOperands);
				return;
			}

			// The same as SCN, but for the fill colour.
			if (op == PdfContentStreamOperatorType.SetFillColorN) {
				this.HandleSetFillColor(graphicsState, doubleOperands);

				if (objectOperands.Count > 0 && graphicsState.FillColorSpace.Type == PdfColorSpaceType.Pattern) {
					var patternName = objectOperands[0] as PdfCosName;

					graphicsState.FillPatternColorID = patternName.Value;
					graphicsState.FillColorSpace = new PdfPatternColorSpace(null);
					graphicsState.FillColorSpace.Name = patternName.Value;

					return;
				}
			}

			if (op == PdfContentStreamOperatorType.SetRgbStroke) {
				this.HandleSetRgbStroke(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetRgbFill) {
				this.HandleSetRgbFill(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetCmykStroke) {
				this.HandleSetCmykStroke(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetCmykFill) {
				this.HandleSetCmykFill(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetGrayStroke) {
				this.HandleSetGrayStroke(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetGrayFill) {
				this.HandleSetGrayFill(graphicsState, doubleOperands);
				return;
			}

			// A shading found in the resources becomes an object painted with the current CTM and
			// clip. A missing operand or an unknown name produces nothing.
			if (op == PdfContentStreamOperatorType.SetShading) {
				if (objectOperands.Count > 0) {
					var shadingName = objectOperands[0] as PdfCosName;

					var shadingDictionary = FindShadingInResources(connectionContent.Resources, shadingName) as PdfCosDictionaryContainer;

					if (shadingDictionary != null) {
						var shading = PdfShading.CreateFromDictionary(shadingDictionary);

						PdfVisualObject shadingObject = new PdfShadingVisualObject();

						((PdfShadingVisualObject)shadingObject).Shading = shading;
						((PdfShadingVisualObject)shadingObject).ShadingID = shadingName.Value;

						shadingObject.CTM = new PdfMatrix(graphicsState.CTM);
						shadingObject.GraphicsState = new PdfVisualObjectGraphicsState();
						shadingObject.GraphicsState.ClippingPath = graphicsState.ClippingPath;
						shadingObject.GraphicsState.FillAlpha = graphicsState.FillAlpha;
						shadingObject.GraphicsState.StrokeAlpha = graphicsState.StrokeAlpha;
						shadingObject.GraphicsState.ExtendedGraphicStateName = graphicsState.ExtGStateName;

						this.addressInitialized.Add(shadingObject);
						return;
					}
				}
			}

			// Text state operators change only the current state through the base helpers. The
			// text queue reads those values when a font or show operator hands it the state.
			if (op == PdfContentStreamOperatorType.BeginText) {
				this.HandleBeginText(graphicsState);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetTextMatrix) {
				this.HandleSetTextMatrix(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.MoveTextPosition) {
				this.HandleMoveTextPosition(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.MoveTextPositionSetLeading) {
				this.HandleMoveTextPositionSetLeading(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.MoveStartNextTextLine) {
				this.HandleMoveStartNextTextLine(graphicsState);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetCharacterSpacing) {
				this.HandleSetCharacterSpacing(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetWordSpacing) {
				this.HandleSetWordSpacing(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetTextHorizontalScaling) {
				this.HandleSetTextHorizontalScaling(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetTextLeading) {
				this.HandleSetTextLeading(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetTextRendering) {
				this.HandleSetTextRendering(graphicsState, doubleOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.SetTextRise) {
				this.HandleSetTextRise(graphicsState, doubleOperands);
				return;
			}

			// The text queue is given the top-of-stack state before each font or show operator,
			// because q, Q and form parsing can change which state is current between operators.
			if (op == PdfContentStreamOperatorType.SetTextFontAndSize) {
				this.pathCache.ReplaceGraphicsState(graphicsState);
				this.pathCache.HandleOperator(op, doubleOperands, objectOperands);
				return;
			}

			if (op == PdfContentStreamOperatorType.ShowText || op == PdfContentStreamOperatorType.ShowText2 || op == PdfContentStreamOperatorType.ShowText3 || op == PdfContentStreamOperatorType.ShowText4) {
				this.pathCache.ReplaceGraphicsState(graphicsState);
				this.pathCache.HandleOperator(op, doubleOperands, objectOperands);

				// Each fragment from this show operator becomes a text object. It carries copies
				// of the CTM and text matrix and the current spacing, scaling, leading, rise and
				// font.
				for (var n = 0; n < this.pathCache.TextFragments.Count; n++) {
					var text = this.pathCache.TextFragments[n];

					var textObject = new PdfTextVisualObject(text);

					textObject.RenderingMode = graphicsState.TextRenderingMode;

					textObject.CTM = new PdfMatrix(graphicsState.CTM);
					textObject.TextMatrix = new PdfMatrix(graphicsState.Tm);
					textObject.GraphicsState = new PdfVisualObjectGraphicsState();
					textObject.GraphicsState.ClippingPath = graphicsState.ClippingPath;
					textObject.GraphicsState.FillAlpha = graphicsState.FillAlpha;
					textObject.GraphicsState.StrokeAlpha = graphicsState.StrokeAlpha;
					textObject.GraphicsState.ExtendedGraphicStateName = graphicsState.ExtGStateName;
					textObject.CharacterSpacing = graphicsState.CharacterSpacing;
					textObject.WordSpacing = graphicsState.WordSpacing;
					textObject.HorizontalScaling = graphicsState.HorizontalScaling;
					textObject.TextLeading = graphicsState.TextLeading;
					textObject.TextRise = graphicsState.TextRise;
					textObject.FontDictionary = graphicsState.FontDictionary;
					textObject.FontDictionaryID = graphicsState.FontDictionaryID;

					this.addressInitialized.Add(textObject);
				}

				// Clearing the fragments keeps the next show operator from emitting them again.
				this.pathCache.TextFragments.Clear();
				return;
			}
		}

		/// <summary>
		/// Compares by reference, so two distinct dictionaries with equal contents are both parsed.
		/// </summary>
		private bool IsFormOpen(object form) {
			for (var n = 0; n < this.openForms.Count; n++) {
				if (ReferenceEquals(this.openForms[n], form)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A Pattern stroke space gives a pattern pen, and any other space gives a plain pen
		/// coloured from the current components. Cap, join, dash pattern and dash phase are then
		/// copied from the state.
		/// </summary>
		private void SetStrokePen(PdfGraphicsState optionsSet, PdfPathVisualObject managerInstance) {
			if (optionsSet.StrokeColorSpace.Type == PdfColorSpaceType.Pattern) {
				managerInstance.Pen = new PdfPatternPen(optionsSet.StrokeColorSpace.CreateColor(optionsSet.StrokeColor) as PdfPatternColor, optionsSet.LineWidth);
			}
			else {
				managerInstance.Pen = new PdfPen(optionsSet.StrokeColorSpace.CreateColor(optionsSet.StrokeColor), optionsSet.LineWidth);
			}

			managerInstance.Pen.LineCap = optionsSet.LineCap;
			managerInstance.Pen.LineJoin = optionsSet.LineJoin;
			managerInstance.Pen.DashPattern = optionsSet.DashPattern;
			managerInstance.Pen.DashOffset = optionsSet.DashPhase;
		}

		/// <summary>
		/// Copies each queued item and maps its points through the CTM current at painting time,
		/// not at construction. With a CTM that scales by 2 and moves by (10,0), the point (5,5)
		/// becomes (20,10). Items without points, such as CloseSubpath, are copied as they are.
		/// </summary>
		private List<PdfPathItem> GetTransformedPathItems(PdfGraphicsState optionsSet) {
			var definition = new List<PdfPathItem>();

			for (var m = 0; m < this.reasonCache.Count; m++) {
				var item = new PdfPathItem(this.reasonCache[m]);

				if (item.Points != null) {
					for (var n = 0; n < item.Points.Length; n++) {
						item.Points[n] = optionsSet.CTM.TransformPoint(item.Points[n]);
					}
				}

				definition.Add(item);
			}
			return definition;
		}

		/// <summary>
		/// Emits the queued path with a pen only, then starts a new empty path.
		/// </summary>
		private void AddStrokedPath(PdfGraphicsState optionsSet) {
			var definition = this.GetTransformedPathItems(optionsSet);

			var item = new PdfPathVisualObject();

			item.PathItems = new PdfPathItemCollection(definition);

			this.SetStrokePen(optionsSet, item);

			item.CTM = new PdfMatrix(optionsSet.CTM);
			item.GraphicsState = new PdfVisualObjectGraphicsState();
			item.GraphicsState.ClippingPath = optionsSet.ClippingPath;
			item.GraphicsState.FillAlpha = optionsSet.FillAlpha;
			item.GraphicsState.StrokeAlpha = optionsSet.StrokeAlpha;
			item.GraphicsState.ExtendedGraphicStateName = optionsSet.ExtGStateName;

			this.addressInitialized.Add(item);

			this.reasonCache = new List<PdfPathItem>();
		}

		/// <summary>
		/// Emits the queued path with a brush only; a Pattern fill space gives a pattern brush.
		/// </summary>
		private void AddFilledPath(PdfGraphicsState optionsSet, PdfContentStreamOperatorType managerInstance) {
			var definition = this.GetTransformedPathItems(optionsSet);

			var item = new PdfPathVisualObject();

			item.PathItems = new PdfPathItemCollection(definition);

			item.FillMode = managerInstance == PdfContentStreamOperatorType.FillOddEven ? PdfFillMode.EvenOdd : PdfFillMode.NonZeroWinding;

			if (optionsSet.FillColorSpace.Type == PdfColorSpaceType.Pattern) {
				item.Brush = new PdfPatternBrush(optionsSet.FillColorSpace.CreateColor(optionsSet.FillColor) as PdfPatternColor);
			}
			else {
				item.Brush = new PdfBrush(optionsSet.FillColorSpace.CreateColor(optionsSet.FillColor));
			}

			item.CTM = new PdfMatrix(optionsSet.CTM);
			item.GraphicsState = new PdfVisualObjectGraphicsState();
			item.GraphicsState.ClippingPath = optionsSet.ClippingPath;
			item.GraphicsState.FillAlpha = optionsSet.FillAlpha;
			item.GraphicsState.StrokeAlpha = optionsSet.StrokeAlpha;
			item.GraphicsState.ExtendedGraphicStateName = optionsSet.ExtGStateName;

			this.addressInitialized.Add(item);

			this.reasonCache = new List<PdfPathItem>();
		}

		/// <summary>
		/// Emits the queued path with both pen and brush. Even-odd applies to both the plain and
		/// the closing even-odd operators.
		/// </summary>
		private void AddFilledStrokedPath(PdfGraphicsState optionsSet, PdfContentStreamOperatorType managerInstance) {
			var definition = this.GetTransformedPathItems(optionsSet);

			var item = new PdfPathVisualObject();

			item.PathItems = new PdfPathItemCollection(definition);

			item.FillMode = managerInstance == PdfContentStreamOperatorType.FillEvenOddStroke || managerInstance == PdfContentStreamOperatorType.CloseFillEvenOddStroke ? PdfFillMode.EvenOdd : PdfFillMode.NonZeroWinding;

			this.SetStrokePen(optionsSet, item);

			if (optionsSet.FillColorSpace.Type == PdfColorSpaceType.Pattern) {
				item.Brush = new PdfPatternBrush(optionsSet.FillColorSpace.CreateColor(optionsSet.FillColor) as PdfPatternColor);
			}
			else {
				item.Brush = new PdfBrush(optionsSet.FillColorSpace.CreateColor(optionsSet.FillColor));
			}

			item.CTM = new PdfMatrix(optionsSet.CTM);
			item.GraphicsState = new PdfVisualObjectGraphicsState();
			item.GraphicsState.ClippingPath = optionsSet.ClippingPath;
			item.GraphicsState.FillAlpha = optionsSet.FillAlpha;
			item.GraphicsState.StrokeAlpha = optionsSet.StrokeAlpha;
			item.GraphicsState.ExtendedGraphicStateName = optionsSet.ExtGStateName;

			this.addressInitialized.Add(item);

			this.reasonCache = new List<PdfPathItem>();
		}

		/// <summary>
		/// Emits the path flagged as clipping, itself clipped by the previous clip, and leaves the
		/// queue for n or a painting operator to clear.
		/// </summary>
		private void AddClippingPath(PdfGraphicsState optionsSet, PdfContentStreamOperatorType managerInstance) {
			var definition = this.GetTransformedPathItems(optionsSet);

			var item = new PdfPathVisualObject();

			item.PathItems = new PdfPathItemCollection(definition);

			item.FillMode = managerInstance == PdfContentStreamOperatorType.SetClipEvenOdd ? PdfFillMode.EvenOdd : PdfFillMode.NonZeroWinding;
			item.IsClippingPath = true;
			item.CTM = new PdfMatrix(optionsSet.CTM);
			item.GraphicsState = new PdfVisualObjectGraphicsState();
			item.GraphicsState.ClippingPath = optionsSet.ClippingPath;
			item.GraphicsState.FillAlpha = optionsSet.FillAlpha;
			item.GraphicsState.StrokeAlpha = optionsSet.StrokeAlpha;
			item.GraphicsState.ExtendedGraphicStateName = optionsSet.ExtGStateName;

			this.addressInitialized.Add(item);

			// Objects emitted later in this state point to this clip. Q restores the earlier clip,
			// because the state below the top was pushed aside unchanged.
			optionsSet.ClippingPath = item;
		}

		/// <summary>
		/// Handles n; an empty queue produces nothing.
		/// </summary>
		private void AddUnpaintedPath(PdfGraphicsState optionsSet) {
			if (this.reasonCache.Count == 0) {
				return;
			}

			PdfPathVisualObject clippingPath = null;

			// When the last emitted object is a clipping path, W or W* has already emitted the
			// queued items, so they are dropped rather than emitted a second time.
			if (this.addressInitialized.Count > 0) {
				clippingPath = this.addressInitialized[this.addressInitialized.Count - 1] as PdfPathVisualObject;

				if (clippingPath != null && clippingPath.IsClippingPath) {
					this.reasonCache = new List<PdfPathItem>();
					return;
				}
			}

			// Otherwise the path is emitted with neither pen nor brush.
			var definition = this.GetTransformedPathItems(optionsSet);

			clippingPath = new PdfPathVisualObject();

			clippingPath.PathItems = new PdfPathItemCollection(definition);
			clippingPath.CTM = new PdfMatrix(optionsSet.CTM);
			clippingPath.GraphicsState = new PdfVisualObjectGraphicsState();
			clippingPath.GraphicsState.ClippingPath = optionsSet.ClippingPath;
			clippingPath.GraphicsState.FillAlpha = optionsSet.FillAlpha;
			clippingPath.GraphicsState.StrokeAlpha = optionsSet.StrokeAlpha;
			clippingPath.GraphicsState.ExtendedGraphicStateName = optionsSet.ExtGStateName;

			this.addressInitialized.Add(clippingPath);
			this.reasonCache = new List<PdfPathItem>();
		}

		/// <summary>
		/// Handles font selection and text showing, and collects the fragments each show operator
		/// produces.
		/// </summary>
		CommandQueue pathCache;
		/// <summary>
		/// Path items queued in user space since the last painting or end-path operator.
		/// </summary>
		List<PdfPathItem> reasonCache;
		/// <summary>
		/// The output list returned by VisualObjects.
		/// </summary>
		List<PdfVisualObject> addressInitialized;
		/// <summary>
		/// The form XObject dictionaries now being parsed, innermost last; nested builders share
		/// this list.
		/// </summary>
		List<object> openForms;
	}
}
