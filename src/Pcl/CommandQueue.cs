/*
 * Extends the text scanner with color and line-state tracking so that extracted text fragments
 * carry a brush and pen. HandleOperator handles color space, color, line width, cap, join and
 * matrix operators on the top graphics state and passes every other operator to the base scanner.
 * The base calls SetBrushAndPen on each fragment it creates, and this override turns the rendering
 * mode and current colors into those fields. The base also uses this type to scan nested forms.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Graphics.Text;

namespace Mivoza.Pdf.Pcl
{
    internal class CommandQueue : XmlFile
    {
        /// <summary>
        /// Initializes a new instance of the CommandQueue class.
        /// </summary>
        public CommandQueue()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandQueue class.
        /// </summary>
        internal CommandQueue(PdfGraphicsState state) :
            base(state)
        {
        }

        public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
            // Only the color space branches read the context, to resolve names against the current
            // resources, which inside a form are the form's own.
            AssistantManager control = context as AssistantManager;
            // Handlers change the state on top of the stack, so each change lasts until a restore
            // pops that state.
            var gs = graphicsState.Peek();
            if (op == PdfContentStreamOperatorType.SetStrokeColorSpace)
            {
                HandleSetStrokeColorSpace(gs, control.Resources, objectOperands[0] as PdfCosName);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetFillColorSpace)
            {
                HandleSetFillColorSpace(gs, control.Resources, objectOperands[0] as PdfCosName);
                return;
            }

            // The plain and N variants share one handler and receive only the numeric operands;
            // object operands are not forwarded.
            if (op == PdfContentStreamOperatorType.SetStrokeColor || op == PdfContentStreamOperatorType.SetStrokeColorN)
            {
                HandleSetStrokeColor(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetFillColor || op == PdfContentStreamOperatorType.SetFillColorN)
            {
                HandleSetFillColor(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetRgbStroke)
            {
                HandleSetRgbStroke(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetRgbFill)
            {
                HandleSetRgbFill(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetCmykStroke)
            {
                HandleSetCmykStroke(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetCmykFill)
            {
                HandleSetCmykFill(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetGrayStroke)
            {
                HandleSetGrayStroke(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetGrayFill)
            {
                HandleSetGrayFill(gs, doubleOperands);
                return;
            }

            // Because the matrix is handled here, the base scanner's own matrix branch is never
            // reached for this type.
            if (op == PdfContentStreamOperatorType.ConcatenateMatrix)
            {
                HandleConcatenateMatrix(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetLineWidth)
            {
                HandleSetLineWidth(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetLineCap)
            {
                HandleSetLineCap(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetLineJoin)
            {
                HandleSetLineJoin(gs, doubleOperands);
                return;
            }

            // Text, state stack, inline image and XObject operators are left to the base.
            base.HandleOperator(op, doubleOperands, objectOperands);
        }

        /// <summary>
        /// The four fill modes set a brush and the four stroke modes set a pen; the two combined
        /// fill-and-stroke modes appear in both lists and get both. Any other mode leaves both
        /// unset.
        /// </summary>
        protected override void SetBrushAndPen(PdfTextFragment fragment, PdfGraphicsState state)
        {
            //  Text rendering modes

            //  Fill text
            if (state.TextRenderingMode == PdfTextRenderingMode.FillText
               || state.TextRenderingMode == PdfTextRenderingMode.FillAndClipText
               || state.TextRenderingMode == PdfTextRenderingMode.FillStrokeText
               || state.TextRenderingMode == PdfTextRenderingMode.FillStrokeAndClipText)
            {
                // When either the color space or the color values are missing, no brush is
                // assigned.
                if (state.FillColorSpace != null && state.FillColor != null)
                {
                    fragment.Brush = new PdfBrush(state.FillColorSpace.CreateColor(state.FillColor));
                }
            }

            //  Stroke text
            if (state.TextRenderingMode == PdfTextRenderingMode.StrokeText
               || state.TextRenderingMode == PdfTextRenderingMode.StrokeAndClipText
               || state.TextRenderingMode == PdfTextRenderingMode.FillStrokeText
               || state.TextRenderingMode == PdfTextRenderingMode.FillStrokeAndClipText)
            {
                if (state.StrokeColorSpace != null && state.StrokeColor != null)
                {
                    // The pen takes the current line width, cap and join, so stroked text follows
                    // whichever line settings are in force when it is shown.
                    fragment.Pen = new PdfPen(state.StrokeColorSpace.CreateColor(state.StrokeColor), state.LineWidth);
                    fragment.Pen.LineCap = state.LineCap;
                    fragment.Pen.LineJoin = state.LineJoin;
                }
            }
        }
    }
}
