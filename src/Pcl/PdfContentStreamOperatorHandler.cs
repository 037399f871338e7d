/*
 * Turns each operator that the content parser reports into a typed operator object and hands it to
 * the page transform that created this handler. The parser calls HandleOperator once per operator,
 * in stream order. Numbers arrive in doubleOperands starting at index 1, and index 0 holds their
 * count, as the colour cases use it. Names, strings and arrays arrive in objectOperands. Operators
 * that name colour spaces, shadings, XObjects or fonts are resolved against the parser's current
 * container at this point. PdfPageTransform.WriteOperator then runs each object through
 * TransformOperator and appends the result to the stream being rebuilt, so calls must reach it in
 * the source order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Transforms;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents operator handler for parsed page content stream operators. This class is used to handle parsed page content stream operators.
    /// </summary>
    internal class PdfContentStreamOperatorHandler : PdfContentParser
    {
        /// <summary>
        /// Receives every operator built here through WriteOperator, and also owns the stack of
        /// output streams and the current container; it is set only in the constructor, so a
        /// handler serves one transform.
        /// </summary>
        private PdfPageTransform pageTransform;

        /// <summary>
        /// Replaced on each font-and-size operator by a decoder over the selected font's
        /// dictionary. It becomes null when the name isn't found among the container's font
        /// resources, so a missing font also clears the decoder left by the previous selection.
        /// </summary>
        private PdfTextDecoder currentFontHelper;

        /// <summary>
        /// Initializes a new instance of the PdfContentStreamOperatorHandler class.
        /// </summary>
        /// <param name="pageTransform">PdfPageTransform instance for which this handler is used.</param>
        internal PdfContentStreamOperatorHandler(PdfPageTransform pageTransform) { this.pageTransform = pageTransform; }

        /// <summary>
        /// Handles parsed PDF page content stream operators.
        /// </summary>
        /// <param name="operatorType">Type of PDF content stream operator.</param>
        /// <param name="doubleOperands">Double operands of PDF content stream operator.</param>
        /// <param name="objectOperands">Object operands of PDF content stream operator.</param>
        public override void HandleOperator(PdfContentStreamOperatorType operatorType, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
            // Stays null for any operator type without a case below, and such an operator is then
            // not written to the output at all.
            PdfContentStreamOperator newOperator = null;

            // Fixed-arity cases read their numbers from index 1 onward in written order. The count
            // in index 0 is used only where the number of operands varies.
            switch (operatorType)
            {
                // None of these operators takes operands, so the plain operator object records
                // only its type.
                case PdfContentStreamOperatorType.CloseFillNonZeroStroke:
                case PdfContentStreamOperatorType.CloseFillEvenOddStroke:
                case PdfContentStreamOperatorType.FillNonZeroStroke:
                case PdfContentStreamOperatorType.FillEvenOddStroke:
                case PdfContentStreamOperatorType.BeginText:
                case PdfContentStreamOperatorType.BeginCompatibilitySection:
                case PdfContentStreamOperatorType.EndMarkedContent:
                case PdfContentStreamOperatorType.EndText:
                case PdfContentStreamOperatorType.EndCompatibilitySection:
                case PdfContentStreamOperatorType.FillNonZero:
                case PdfContentStreamOperatorType.FillNonZero2:
                case PdfContentStreamOperatorType.FillOddEven:
                case PdfContentStreamOperatorType.CloseSubpath:
                case PdfContentStreamOperatorType.EndPath:
                case PdfContentStreamOperatorType.SaveGraphicsState:
                case PdfContentStreamOperatorType.RestoreGraphicsState:
                case PdfContentStreamOperatorType.Stroke:
                case PdfContentStreamOperatorType.CloseStroke:
                case PdfContentStreamOperatorType.MoveStartNextTextLine:
                case PdfContentStreamOperatorType.SetClipNonZero:
                case PdfContentStreamOperatorType.SetClipEvenOdd:
                {
                    newOperator = new PdfContentStreamOperator(operatorType);
                    break;
                }

                case PdfContentStreamOperatorType.CCurveTo:
                {
                    // The six numbers are the two control points and the end point of a cubic
                    // Bézier segment, in their written order.
                    newOperator = new PdfCCurveToOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4],
                        doubleOperands[5], doubleOperands[6]);
                    break;
                }

                case PdfContentStreamOperatorType.ConcatenateMatrix:
                {
                    // The six numbers are the matrix entries a b c d e f in written order. They
                    // are kept as given, and nothing here multiplies them into a current matrix.
                    newOperator = new PdfConcatenateMatrixOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4],
                        doubleOperands[5], doubleOperands[6]);

                    break;
                }

                case PdfContentStreamOperatorType.SetType3GlyphWidth:
                {
                    // The two numbers are the glyph's horizontal and vertical advance width.
                    newOperator = new PdfSetType3GlyphWidthOperator(doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.SetType3GlyphWidthAndBoundingBox:
                {
                    // The two advance widths come first, then the glyph bounding box as lower-left
                    // x, y and upper-right x, y.
                    newOperator = new PdfSetType3GlyphWidthAndBoundingBoxOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3],
                        doubleOperands[4], doubleOperands[5], doubleOperands[6]);

                    break;
                }

                case PdfContentStreamOperatorType.SetGrayFill:
                {
                    newOperator = new PdfSetGrayFillOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetGrayStroke:
                {
                    newOperator = new PdfSetGrayStrokeOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetRgbFill:
                {
                    // Red, green and blue, in written order.
                    newOperator = new PdfSetRgbFillOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3]);
                    break;
                }

                case PdfContentStreamOperatorType.SetRgbStroke:
                {
                    newOperator = new PdfSetRgbStrokeOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3]);
                    break;
                }

                case PdfContentStreamOperatorType.SetCmykFill:
                {
                    // Cyan, magenta, yellow and black, in written order.
                    newOperator = new PdfSetCmykFillOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4]);
                    break;
                }

                case PdfContentStreamOperatorType.SetCmykStroke:
                {
                    newOperator = new PdfSetCmykStrokeOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4]);
                    break;
                }

                case PdfContentStreamOperatorType.SetFlatnessTolerance:
                {
                    newOperator = new PdfSetFlatnessToleranceOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetLineJoin:
                {
                    // The number is truncated to int before the enum cast, so both 1.0 and 1.9
                    // give 1. C# accepts any int in such a cast, so a value outside the defined
                    // joins passes through without an error here.
                    newOperator = new PdfSetLineJoinOperator((PdfLineJoin)((int)doubleOperands[1]));
                    break;
                }

                case PdfContentStreamOperatorType.SetLineCap:
                {
                    // Same truncating cast as the line join, giving the cap style.
                    newOperator = new PdfSetLineCapOperator((PdfLineCap)((int)doubleOperands[1]));
                    break;
                }

                case PdfContentStreamOperatorType.LineTo:
                {
                    newOperator = new PdfLineToOperator(doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.MoveTo:
                {
                    // MoveTo and LineTo both take x then y as written, and no coordinate transform
                    // is applied here.
                    newOperator = new PdfMoveToOperator(doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.SetMiterLimit:
                {
                    newOperator = new PdfSetMiterLimitOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.Rectangle:
                {
                    // The four numbers are x, y, width and height of the rectangle.
                    newOperator = new PdfRectangleOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4]);
                    break;
                }

                case PdfContentStreamOperatorType.SetFillColor:
                {
                    // The count in index 0 sizes the component array, then that many numbers are
                    // copied from index 1. For '1 0 0 sc', doubleOperands is {3, 1, 0, 0} and the
                    // components are {1, 0, 0}.
                    double[] colorComponents = new double[(int)(doubleOperands[0])];
                    Array.Copy(doubleOperands, 1, colorComponents, 0, colorComponents.Length);

                    newOperator = new PdfSetFillColorOperator(colorComponents);
                    break;
                }

                case PdfContentStreamOperatorType.SetStrokeColor:
                {
                    // Same copy as the fill case, applied to the stroking colour.
                    double[] colorComponents = new double[(int)(doubleOperands[0])];
                    Array.Copy(doubleOperands, 1, colorComponents, 0, colorComponents.Length);

                    newOperator = new PdfSetStrokeColorOperator(colorComponents);
                    break;
                }

                case PdfContentStreamOperatorType.SetFillColorN:
                {
                    // Components stay null rather than empty when there are no numbers, which is
                    // the case for a pattern given only by name, as in '/P1 scn'.
                    double[] colorComponents = null;
                    if (doubleOperands[0] > 0)
                    {
                        // For an uncoloured pattern, '0.5 /P1 scn' gives components {0.5} and the
                        // name P1.
                        colorComponents = new double[(int)(doubleOperands[0])];
                        Array.Copy(doubleOperands, 1, colorComponents, 0, colorComponents.Length);
                    }

                    PdfCosName nameOfSpecialColor = null;
                    // The first object operand is taken as the pattern name only when it is a
                    // name; any other object type gives null through the as-cast.
                    if (objectOperands.Count > 0)
                        nameOfSpecialColor = objectOperands[0] as PdfCosName;

                    newOperator = new PdfSetFillColorNOperator(colorComponents, nameOfSpecialColor);
                    break;
                }

                case PdfContentStreamOperatorType.SetStrokeColorN:
                {
                    // Same rules as the fill case: null components when no numbers were given, and
                    // the name only when the first object operand is a name.
                    double[] colorComponents = null;
                    if (doubleOperands[0] > 0)
                    {
                        colorComponents = new double[(int)(doubleOperands[0])];
                        Array.Copy(doubleOperands, 1, colorComponents, 0, colorComponents.Length);
                    }

                    PdfCosName nameOfSpecialColor = null;
                    if (objectOperands.Count > 0)
                        nameOfSpecialColor = objectOperands[0] as PdfCosName;

                    newOperator = new PdfSetStrokeColorNOperator(colorComponents, nameOfSpecialColor);
                    break;
                }

                case PdfContentStreamOperatorType.SetCharacterSpacing:
                {
                    newOperator = new PdfSetCharacterSpacingOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.MoveTextPosition:
                {
                    newOperator = new PdfMoveTextPositionOperator(doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.MoveTextPositionSetLeading:
                {
                    newOperator = new PdfMoveTextPositionSetLeadingOperator(doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.SetTextLeading:
                {
                    newOperator = new PdfSetTextLeadingOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetTextMatrix:
                {
                    // The six numbers are the new text matrix entries a b c d e f, kept as given.
                    newOperator = new PdfSetTextMatrixOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4],
                        doubleOperands[5], doubleOperands[6]);

                    break;
                }

                case PdfContentStreamOperatorType.SetTextRendering:
                {
                    // The rendering mode is truncated to int, so 2.7 gives 2.
                    newOperator = new PdfSetTextRenderingOperator((int)doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetTextRise:
                {
                    newOperator = new PdfSetTextRiseOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetWordSpacing:
                {
                    newOperator = new PdfSetWordSpacingOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.SetTextHorizontalScaling:
                {
                    // The number is a percentage of normal width, where 100 leaves glyphs
                    // unscaled.
                    newOperator = new PdfSetTextHorizontalScalingOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.VCurveTo:
                {
                    // The four numbers are the second control point and the end point; the first
                    // control point is the current point.
                    newOperator = new PdfVCurveToOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4]);
                    break;
                }

                case PdfContentStreamOperatorType.SetLineWidth:
                {
                    newOperator = new PdfSetLineWidthOperator(doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.YCurveTo:
                {
                    // The four numbers are the first control point and the end point; the second
                    // control point coincides with the end point.
                    newOperator = new PdfYCurveToOperator(doubleOperands[1], doubleOperands[2], doubleOperands[3], doubleOperands[4]);
                    break;
                }

                case PdfContentStreamOperatorType.SetFillColorSpace:
                {
                    // Both stay null when the operator has no object operand, and
                    // CreateFromCosColorSpace is then called with null.
                    PdfCosName nameOfColorSpace = null;
                    PdfCosObject colorSpace = null;

                    if (objectOperands.Count > 0)
                    {
                        nameOfColorSpace = objectOperands[0] as PdfCosName;

                        PdfContentStreamContainer container = (PdfContentStreamContainer)context;
                        // The name is looked up in the ColorSpace resources of the container being
                        // parsed. When nothing is found, as for a device family name such as
                        // /DeviceRGB that the resources need not define, the name itself is passed
                        // on and CreateFromCosColorSpace reads it as the space.
                        colorSpace = container.GetColorSpaceResource(nameOfColorSpace);

                        if (colorSpace == null)
                        {
                            colorSpace = nameOfColorSpace;
                        }
                    }

                    newOperator = new PdfSetFillColorSpaceOperator(nameOfColorSpace, PdfColorSpace.CreateFromCosColorSpace(colorSpace));
                    // WriteOperator later sets Context again, to the transform's current
                    // container. That is the same one, since TransformContent gives each handler
                    // the context it is transforming.
                    newOperator.Context = context as PdfContentStreamContainer;

                    break;
                }

                case PdfContentStreamOperatorType.SetStrokeColorSpace:
                {
                    PdfCosName nameOfColorSpace = null;
                    PdfCosObject colorSpace = null;

                    if (objectOperands.Count > 0)
                    {
                        nameOfColorSpace = objectOperands[0] as PdfCosName;

                        PdfContentStreamContainer container = (PdfContentStreamContainer)context;

                        // Same resolution as the fill colour space: the resource entry first, then
                        // the bare name.
                        colorSpace = container.GetColorSpaceResource(nameOfColorSpace);
                        if (colorSpace == null)
                        {
                            colorSpace = nameOfColorSpace;
                        }
                    }

                    newOperator = new PdfSetStrokeColorSpaceOperator(nameOfColorSpace, PdfColorSpace.CreateFromCosColorSpace(colorSpace));
                    newOperator.Context = context as PdfContentStreamContainer;

                    break;
                }

                case PdfContentStreamOperatorType.SetGraphicsState:
                {
                    PdfCosName nameOfGraphicsState = null;

                    if (objectOperands.Count > 0)
                    {
                        nameOfGraphicsState = objectOperands[0] as PdfCosName;
                    }

                    // Only the name is kept; the graphics state dictionary it refers to is not
                    // looked up here.
                    newOperator = new PdfSetGraphicsStateOperator(nameOfGraphicsState);
                    break;
                }

                case PdfContentStreamOperatorType.SetShading:
                {
                    PdfCosName nameOfShading = null;

                    PdfCosDictionaryContainer shading = null;

                    if (objectOperands.Count > 0)
                    {
                        nameOfShading = objectOperands[0] as PdfCosName;

                        PdfContentStreamContainer container = (PdfContentStreamContainer)context;
                        // The shading resource is kept only if it is a PdfCosDictionaryContainer.
                        // A missing name or another object type leaves shading null, while the
                        // name is still recorded.
                        shading = container.GetShadingResource(nameOfShading) as PdfCosDictionaryContainer;
                    }

                    newOperator = new PdfSetShadingOperator(nameOfShading, shading);
                    break;
                }

                case PdfContentStreamOperatorType.SetRenderingIntent:
                {
                    PdfCosName nameOfRenderingIntent = null;

                    if (objectOperands.Count > 0)
                    {
                        nameOfRenderingIntent = objectOperands[0] as PdfCosName;
                    }

                    newOperator = new PdfSetRenderingIntentOperator(nameOfRenderingIntent);
                    break;
                }

                case PdfContentStreamOperatorType.BeginMarkedContentPropertyList:
                {
                    PdfCosName tag = null;

                    if (objectOperands.Count > 0)
                    {
                        // The tag is the first object operand. The property list, an inline
                        // dictionary or a resource name, is the second and is indexed without a
                        // count check, so the parser must report both.
                        tag = objectOperands[0] as PdfCosName;
                    }

                    newOperator = new PdfBeginMarkedContentPropertyListOperator(tag, objectOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.BeginMarkedContent:
                {
                    PdfCosName tag = null;

                    if (objectOperands.Count > 0)
                    {
                        tag = objectOperands[0] as PdfCosName;
                    }

                    newOperator = new PdfBeginMarkedContentOperator(tag);
                    break;
                }

                case PdfContentStreamOperatorType.DefineMarkedContentPropertyList:
                {
                    PdfCosName tag = null;

                    if (objectOperands.Count > 0)
                    {
                        // As in the begin case, the property list is the second object operand and
                        // is read without a count check.
                        tag = objectOperands[0] as PdfCosName;
                    }

                    newOperator = new PdfDefineMarkedContentPropertyListOperator(tag, objectOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.DefineMarkedContent:
                {
                    PdfCosName tag = null;

                    if (objectOperands.Count > 0)
                    {
                        tag = objectOperands[0] as PdfCosName;
                    }

                    newOperator = new PdfDefineMarkedContentOperator(tag);
                    break;
                }

                case PdfContentStreamOperatorType.SetLineDashPattern:
                {
                    PdfCosArray dashArray = null;

                    if (objectOperands.Count > 0)
                    {
                        dashArray = objectOperands[0] as PdfCosArray;
                    }

                    // '[3 2] 0 d' arrives as the array [3 2] in objectOperands and the phase 0 in
                    // doubleOperands[1]. The array becomes doubles through ListCommand, and a
                    // missing or non-array operand gives null dashes.
                    double[] dashes = dashArray != null ? dashArray.ListCommand() : null;

                    newOperator = new PdfSetLineDashPatternOperator(dashes, doubleOperands[1]);
                    break;
                }

                case PdfContentStreamOperatorType.DisplayXObject:
                {
                    string type = null;

                    // The name is indexed without a count check, so this operator must carry its
                    // name operand. The stream is then found through GetXObjectResource on the
                    // current container.
                    PdfCosName name = objectOperands[0] as PdfCosName;
                    PdfContentStreamContainer container = (context as PdfContentStreamContainer);

                    PdfCosStream xobject = container.GetXObjectResource(name);
                    if (xobject != null)
                    {
                        // Stays null when no XObject is found or when it has no Subtype entry,
                        // since null is the default passed to GetStringOrDefault.
                        type = xobject.GetStringOrDefault(PdfNames.Subtype, null) as string;
                    }

                    // Only the Image subtype gets the image operator, with its stream attached.
                    // Every other outcome, including an unknown subtype and a name with no
                    // resource, becomes a form operator.
                    if (type == PdfNames.Image)
                        newOperator = new PdfDisplayImageXObjectOperator(objectOperands[0] as PdfCosName, xobject);
                    else
                    {
                        // The operator's own getter looks only in the container's own
                        // resources, so a form found through a Parent is handed over; for a name
                        // found nowhere the form stays null.
                        PdfDisplayFormXObjectOperator formOperator = new PdfDisplayFormXObjectOperator(objectOperands[0] as PdfCosName);
                        // Any subtype other than Form also leaves FormXObject null, so
                        // WriteOperator writes such an operator without rewriting a nested stream.
                        if (type == PdfNames.Form)
                            formOperator.FormXObject = new PdfFormXObject(xobject);
                        newOperator = formOperator;
                    }

                    // For a form, WriteOperator uses FormXObject to rewrite the form's own content
                    // before the next operator of this stream is handled.
                    newOperator.Context = container;
                    break;
                }

                case PdfContentStreamOperatorType.SetTextFontAndSize:
                {
                    PdfCosName nameOfFont = null;
                    PdfFont font = null;
                    if (objectOperands.Count > 0)
                    {
                        nameOfFont = objectOperands[0] as PdfCosName;
                        PdfContentStreamContainer container = (PdfContentStreamContainer)context;
                        // A font name missing from the container's Font resources leaves font
                        // null, and the operator is still written with its name and size.
                        PdfCosDictionary fontDictionary = container.GetFontResource(nameOfFont);
                        if (fontDictionary != null)
                        {
                            font = PdfFont.CreateFromFontDictionary(fontDictionary);
                        }
                    }
                    // The size is the single number operand, read from index 1.
                    PdfSetTextFontAndSizeOperator setFontOperator = new PdfSetTextFontAndSizeOperator(nameOfFont, doubleOperands[1], font);

                    setFontOperator.Context = context as PdfContentStreamContainer;
                    currentFontHelper = font != null ? new PdfTextDecoder(font.FontDictionary, null) : null;
                    newOperator = setFontOperator;
                    break;
                }

                case PdfContentStreamOperatorType.ShowText:
                {
                    PdfCosString text = null;
                    if (objectOperands.Count > 0)
                    {
                        // A non-string operand gives null text through the as-cast, and the
                        // operator is still built and written.
                        text = objectOperands[0] as PdfCosString;
                    }

                    newOperator = new PdfShowTextOperator(text);
                    break;
                }

                case PdfContentStreamOperatorType.ShowText2:
                {
                    PdfCosArray text = null;
                    if (objectOperands.Count > 0)
                    {
                        // The array operand is passed on whole; a non-array operand gives null.
                        text = objectOperands[0] as PdfCosArray;
                    }

                    newOperator = new PdfShowText2Operator(text);
                    break;
                }

                case PdfContentStreamOperatorType.ShowText3:
                {
                    PdfCosString text = null;
                    if (objectOperands.Count > 0)
                    {
                        text = objectOperands[0] as PdfCosString;
                    }

                    newOperator = new PdfShowText3Operator(text);
                    break;
                }

                case PdfContentStreamOperatorType.ShowText4:
                {
                    PdfCosString text = null;
                    if (objectOperands.Count > 0)
                    {
                        text = objectOperands[0] as PdfCosString;
                    }

                    // Besides the string, the first two numbers are passed on in their written
                    // order.
                    newOperator = new PdfShowText4Operator(text, doubleOperands[1], doubleOperands[2]);
                    break;
                }

                case PdfContentStreamOperatorType.BeginImage:
                {
                    // The inline image dictionary is parsed from the parser's workBuffer, and
                    // HandleInlineImage builds the image object whose ImageStream supplies the
                    // data.
                    PdfCosDictionary imageDictionary = optionsSet.ParseDictionary(workBuffer, 0, 0);

                    PdfVisualImage inlineImage = HandleInlineImage(context as PdfContentStreamContainer, imageDictionary, true);

                    // A MemoryStream built on an existing array cannot grow, so the array is sized
                    // to the image stream's length and WriteTo fills it exactly.
                    byte[] imageData = new byte[inlineImage.ImageStream.Length];
                    MemoryStream destinationStream = new MemoryStream(imageData);
                    inlineImage.ImageStream.WriteTo(destinationStream);

                    // The data operator writes the dictionary, ID and the data; BI and EI around
                    // it are operators of their own.
                    pageTransform.WriteOperator(new PdfContentStreamOperator(PdfContentStreamOperatorType.BeginImage));
                    pageTransform.WriteOperator(new PdfBeginImageDataOperator(imageDictionary, imageData));
                    // EI is left to the common write below so that it follows the data operator. A
                    // derived transform therefore sees BI, the data and EI as three separate
                    // operators, in that order.
                    newOperator = new PdfContentStreamOperator(PdfContentStreamOperatorType.EndImage);
                    break;
                }
            }

            // WriteOperator passes the operator through TransformOperator and appends each result,
            // followed by a newline, to the stream on top of the transform's stack.
            if (newOperator != null)
            {
                // For a form operator with a form attached, this call also rewrites that form's
                // own stream before returning, unless that form is the current container or one
                // already being transformed around it.
                pageTransform.WriteOperator(newOperator);
            }
        }
    }
}
