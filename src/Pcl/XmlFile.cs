/*
 * Walks a PDF content stream and turns its text-show operators into text fragments with decoded
 * glyphs, per-glyph boxes and extracted text. HandleOperator tracks the graphics state stack, the
 * text matrices and the text state. It loads a decoder and metrics per font through the shared
 * AssistantManager context, and it recurses into forms with a nested CommandQueue whose fragments
 * are appended here. For each shown string, ComputeGlyphBoxes places glyphs from font widths and
 * spacing, maps their boxes through the matrices, advances the line matrix, and inserts extra
 * glyphs where positioning gaps exceed a threshold. Operators matched by no branch are ignored.
 */
using System.Collections.Generic;
using System.Text;

using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// The base parser supplies the graphics state stack, the context and the operator dispatch;
    /// fragments accumulate in the order their strings are shown, with a form's fragments added
    /// once that form has been parsed.
    /// </summary>
    internal class XmlFile : PdfContentParser
    {
        /// <summary>
        /// Initializes a new instance of the XmlFile class.
        /// </summary>
        public XmlFile()
        {
            childUserData = (new List<PdfTextFragment>());
        }

        /// <summary>
        /// Initializes a new instance of the XmlFile class.
        /// </summary>
        internal XmlFile(PdfGraphicsState state) : 
            base(state)
        {
            childUserData = new List<PdfTextFragment>();
        }

        internal List<PdfTextFragment> TextFragments
        {
            get
            {
                return childUserData;
            }
        }

        /// <summary>
        /// Exposed as TextFragments; the form branch reads a nested scanner's list through it and
        /// copies the items into this one.
        /// </summary>
        protected List<PdfTextFragment> childUserData;

        /// <summary>
        /// Forms being parsed along the current chain of scanners. Nested scanners share this same
        /// list, so a form that draws itself, directly or through another form, is skipped instead
        /// of recursing without end.
        /// </summary>
        private List<PdfCosStream> openForms = new List<PdfCosStream>();

        public override void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
            // Branches that use it assume the context is an AssistantManager.
            AssistantManager control = context as AssistantManager;
            PdfGraphicsState gs = graphicsState.Peek();

            if (op == PdfContentStreamOperatorType.SaveGraphicsState)
            {
                // A copy of the current state is pushed, so changes made after the save are
                // dropped when the matching restore pops it.
                graphicsState.Push(new PdfGraphicsState(gs));
                return;
            }

            if (op == PdfContentStreamOperatorType.RestoreGraphicsState)
            {
                graphicsState.Pop();
                return;
            }

            if (op == PdfContentStreamOperatorType.ConcatenateMatrix)
            {
                HandleConcatenateMatrix(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.BeginText)
            {
                HandleBeginText(gs);
                return;
            }

            //  Text state operators
            if (op == PdfContentStreamOperatorType.SetTextMatrix)
            {
                HandleSetTextMatrix(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.MoveTextPosition)
            {
                HandleMoveTextPosition(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.MoveTextPositionSetLeading)
            {
                HandleMoveTextPositionSetLeading(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.MoveStartNextTextLine)
            {
                HandleMoveStartNextTextLine(gs);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetCharacterSpacing)
            {
                HandleSetCharacterSpacing(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetWordSpacing)
            {
                HandleSetWordSpacing(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetTextHorizontalScaling)
            {
                HandleSetTextHorizontalScaling(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetTextLeading)
            {
                HandleSetTextLeading(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetTextRendering)
            {
                HandleSetTextRendering(gs, doubleOperands);
                return;
            }

            if (op == PdfContentStreamOperatorType.SetTextRise)
            {
                HandleSetTextRise(gs, doubleOperands);
                return;
            }

            //  Inline image operators

            if (op == PdfContentStreamOperatorType.BeginImage)
            {
                // Inline image data goes to the base together with the current resources wrapped
                // as a container.
                HandleInlineImage(new PdfContentStreamContainer(control.Resources as PdfCosDictionaryContainer), null, false);
                return;
            }

            //  XObject operators

            if (op == PdfContentStreamOperatorType.DisplayXObject)
            {
                control = context as AssistantManager;

                PdfCosDictionary resources = control.Resources;
                PdfCosName name = objectOperands[0] as PdfCosName;
                // When the name resolves to no stream, the operator has no effect.
                PdfCosStream xobject = FindXObjectInResources(resources, name);

                if (xobject != null)
                {
                    // Only when the entry read under the key SaveToolbox(471) equals
                    // SaveToolbox(1229) is the stream parsed as nested content. Any other value
                    // falls through the remaining branches, none of which match, so the operator
                    // has no effect.
                    string subtype = xobject.GetStringOrDefault(XmlFileSite.SaveToolbox(471), "");
                    if (subtype == XmlFileSite.SaveToolbox(1229))
                    {
                        // form xobject
                        if (openForms.Contains(xobject))
                        {
                            // Re-entering a form that is already open contributes no fragments.
                            return;
                        }

                        PdfCosArray matrix = xobject[PdfNames.Matrix] as PdfCosArray;

                        if (matrix != null)
                        {
                            // With a Matrix entry, a copy of the state gets its CTM multiplied by
                            // it, leaving the caller's state untouched. Without one, the nested
                            // scanner is built from the current state as it is.
                            PdfMatrix m = new PdfMatrix(matrix.ListCommand());
                            gs = new PdfGraphicsState(gs);
                            gs.CTM.Multiply(m);
                        }

                        // Nested content is always scanned by a CommandQueue, whichever scanner
                        // type reaches here, so colors are tracked inside forms; the next line
                        // makes it share this openForms list.
                        CommandQueue scanner = new CommandQueue(gs);
                        ((XmlFile)scanner).openForms = openForms;
                        // The form carries a Parent entry pointing at the enclosing resources only
                        // while it is parsed; the entry is cleared afterwards.
                        xobject[PdfNames.Parent] = resources;

                        // The form's own dictionary resolves names inside it, and the outer
                        // resources are put back after the parse.
                        control.Resources = xobject;
                        scanner.Context = control;
                        openForms.Add(xobject);
                        try
                        {
                            scanner.ParseContent(xobject.DecodedStream, true, true);
                        }
                        finally
                        {
                            // The form leaves the open list even when parsing throws, so a later
                            // display of it is not taken for recursion.
                            openForms.Remove(xobject);
                        }
                        xobject[PdfNames.Parent] = null;

                        control.Resources = resources;
                        // Nested fragments go after everything this scanner has already collected.
                        for (int i = 0; i < scanner.TextFragments.Count; i++)
                        {
                            childUserData.Add(scanner.TextFragments[i]);
                        }

                        return;
                    }
                }
            }



            if (op == PdfContentStreamOperatorType.SetTextFontAndSize)
            {
                control = context as AssistantManager;

                // The size comes from numeric operand 1 and the name from object operand 0; a
                // missing name stores an empty ID.
                gs.FontSize = doubleOperands[1];

                PdfCosName name = objectOperands[0] as PdfCosName;
                gs.FontDictionaryID = name != null ? name.Value : "";
                gs.FontDictionary = FindFontInResources(control.Resources, name);

                if (gs.FontDictionary != null)
                {
                    // A decoder is built once per font dictionary with the shared encodings.
                    // Metrics are stored only when CreateFromFontDictionary returns some, so a
                    // font without metrics is tried again on each font-and-size operator, and its
                    // strings get no boxes or text.
                    if (!control.FontEncodings.ContainsKey(gs.FontDictionary))
                    {
                        control.FontEncodings[gs.FontDictionary] = new PdfTextDecoder(gs.FontDictionary, control.Encodings);
                    }

                    if (!control.FontMetrics.ContainsKey(gs.FontDictionary))
                    {
                        PdfFontMetrics fontMetrics = PdfFontMetrics.CreateFromFontDictionary(gs.FontDictionary);

                        if (fontMetrics != null)
                        {
                            control.FontMetrics[gs.FontDictionary] = fontMetrics;
                        }
                    }
                }

                return;
            }

            // Text show operators
            if (op == PdfContentStreamOperatorType.ShowText)
            {
                PdfCosString text = objectOperands[0] as PdfCosString;
                HandleShowText(gs, context as AssistantManager, text);
                return;
            }

            if (op == PdfContentStreamOperatorType.ShowText3)
            {
                // Moves to the next line first, then shows the string exactly as the plain show
                // operator does.
                HandleMoveStartNextTextLine(gs);

                PdfCosString text = objectOperands[0] as PdfCosString;
                HandleShowText(gs, context as AssistantManager, text);
                return;
            }

            if (op == PdfContentStreamOperatorType.ShowText4)
            {
                // Word and character spacing come from numeric operands 1 and 2 and are set before
                // the line move, so they already apply to this string and stay in force
                // afterwards.
                gs.WordSpacing = doubleOperands[1];
                gs.CharacterSpacing = doubleOperands[2];
                HandleMoveStartNextTextLine(gs);
                PdfCosString text = objectOperands[0] as PdfCosString;
                HandleShowText(gs, context as AssistantManager, text);
                return;
            }

            // The whole array yields one fragment; the numbers between its strings do not split
            // it. Nothing is produced unless the current font has a cached decoder.
            if (op == PdfContentStreamOperatorType.ShowText2)
            {
                PdfCosArray array = objectOperands[0] as PdfCosArray;
                control = context as AssistantManager;

                if (gs.FontDictionary != null && control.FontEncodings.ContainsKey(gs.FontDictionary))
                {
                    List<PdfTextGlyph> glyphs = new List<PdfTextGlyph>();
                    PdfTextDecoder fontEncoding = control.FontEncodings[gs.FontDictionary];
                    // Running sum of the array's numeric adjustments; each glyph from a later
                    // string has its first corner X set to the sum reached so far, and
                    // ComputeGlyphBoxes subtracts that value from its advance.
                    double glyphDisplacement = 0;

                    for (int i = 0; i < array.Length; i++)
                    {
                        // Elements that are neither strings nor numbers are skipped.
                        PdfCosString text = array[i] as PdfCosString;

                        if (text != null)
                        {
                            List<PdfTextGlyph> renderedString = fontEncoding.DecodeGlyphs(text.BinaryValue);

                            for (int j = 0; j < renderedString.Count; j++)
                            {
                                // This overwrites the decoder's first-corner X, which
                                // ComputeGlyphBoxes reads back before replacing it. For [(a) -200
                                // (b)], a's glyphs get 0 and b's get -200.
                                renderedString[j].GlyphCorners[0].X = glyphDisplacement;
                            }

                            glyphs.AddRange(renderedString);
                        }
                        else
                        {
                            PdfCosNumber number = array[i] as PdfCosNumber;
                            if (number != null)
                            {
                                glyphDisplacement += number.Value;
                            }
                        }
                    }

                    // TransformedFontSize scales the size by the text matrix's vertical scale
                    // without rotation: size 10 with a scale of 2 gives 20.
                    PdfPoint textOrigin = gs.Tm.GetScaleWithoutRotation();
                    PdfTextFragment fragment = new PdfTextFragment();
                    fragment.FontSize = gs.FontSize;
                    fragment.TransformedFontSize = gs.FontSize * textOrigin.Y;
                    fragment.PostScriptFontName = gs.GetPostScriptFontName();
                    fragment.FontDictionary = gs.FontDictionary;
                    fragment.Glyphs = new PdfTextGlyphCollection(glyphs);
                    childUserData.Add(fragment);
                    // The base leaves brush and pen unset; CommandQueue fills them in from the
                    // current state.
                    SetBrushAndPen(fragment, gs);

                    // Without cached metrics the fragment keeps its glyphs but gets no boxes or
                    // text, and the line matrix is moved neither by the advances nor by the
                    // adjustments.
                    if (control.FontMetrics.ContainsKey(gs.FontDictionary))
                    {
                        PdfFontMetrics fontMetric = control.FontMetrics[gs.FontDictionary];
                        ComputeGlyphBoxes(fragment, gs, fontMetric);
                        // The array's adjustments move the line matrix as well.
                        MoveLineByAdjustments(gs, glyphDisplacement);
                    }
                }

                return;
            }
            // end of Text show operators
        }

        /// <summary>
        /// Builds a fragment in the same way as the array branch, but for one string without
        /// adjustments. Each glyph's first-corner X is whatever DecodeGlyphs left there, and
        /// ComputeGlyphBoxes subtracts it from the position. Nothing is produced when no decoder is
        /// cached for the font, for example when no font-and-size operator came before or its name
        /// did not resolve.
        /// </summary>
        protected internal virtual void HandleShowText(PdfGraphicsState state, AssistantManager manager, PdfCosString textString)
        {
            byte[] text = textString.BinaryValue;

            if (state.FontDictionary != null && manager.FontEncodings.ContainsKey(state.FontDictionary))
            {
                PdfTextDecoder fontEncoding = manager.FontEncodings[state.FontDictionary];
                List<PdfTextGlyph> glyphs = fontEncoding.DecodeGlyphs(text);
                PdfPoint textOrigin = state.Tm.GetScaleWithoutRotation();
                PdfTextFragment fragment = new PdfTextFragment();
                fragment.FontSize = state.FontSize;
                fragment.TransformedFontSize = state.FontSize * textOrigin.Y;
                fragment.PostScriptFontName = state.GetPostScriptFontName();
                fragment.FontDictionary = state.FontDictionary;
                fragment.Glyphs = new PdfTextGlyphCollection(glyphs);
                childUserData.Add(fragment);
                SetBrushAndPen(fragment, state);

                if (manager.FontMetrics.ContainsKey(state.FontDictionary))
                {
                    PdfFontMetrics fontMetric = manager.FontMetrics[state.FontDictionary];
                    ComputeGlyphBoxes(fragment, state, fontMetric);
                }
            }
        }

        /// <summary>
        /// Moves the line matrix by the sum of a TJ array's numeric adjustments, given in
        /// thousandths of text space; a positive value moves left.
        /// </summary>
        protected static void MoveLineByAdjustments(PdfGraphicsState state, double adjustments)
        {
            // Example: adjustments of -200 at font size 10 with HorizontalScaling 1 move the line
            // matrix 2 units in x.
            state.Tlm.Translate(-adjustments * state.FontSize / 1000 * state.HorizontalScaling, 0);
        }

        /// <summary>
        /// Hook called after each fragment is added; here it does nothing.
        /// </summary>
        protected virtual void SetBrushAndPen(PdfTextFragment fragment, PdfGraphicsState state)
        {
        }

        /// <summary>
        /// Lays the glyphs out in thousandths of text space. Each advance is the metric width plus
        /// character spacing, with word spacing added for the matching space glyph. Boxes are
        /// scaled by FontSize/1000 and HorizontalScaling, mapped through CTM, Tlm and rise, and the
        /// line matrix is advanced by the total. Then fragment.Text is built, and an extra glyph is
        /// inserted wherever positioning leaves a gap above 170 units.
        /// </summary>
        protected void ComputeGlyphBoxes(PdfTextFragment fragment, PdfGraphicsState state, PdfFontMetrics fontMetrics)
        {
            PdfTextGlyphCollection glyphs = fragment.Glyphs;
            double x = 0;
            double w = 0;
            // Box height is the font ascent when above 1, else 750, so fonts without a usable
            // ascent still get boxes; at size 12 a 750 height gives a top at 9 text units.
            double h = (fontMetrics.Ascent > 1) ? fontMetrics.Ascent : 750;
            double k = state.FontSize / 1000;
            // Two slots per glyph, both in thousandths: the glyph's start minus its adjustment,
            // then its advance.
            double[] displacement = new double[glyphs.Count * 2];
            PdfPoint[] corners = null;

            PdfMatrix matrix = new PdfMatrix(state.CTM);
            matrix.Multiply(state.Tlm);
            matrix.Translate(0, state.TextRise);

            int i;
            for (i = 0; i < glyphs.Count; i++)
            {
                corners = glyphs[i].GlyphCorners;
                // Spacing set by operators is in text space units, so it is converted to
                // thousandths: character spacing 0.5 at size 10 adds 50.
                w = fontMetrics.GetGlyphWidth(glyphs[i].CharCode) + state.CharacterSpacing * 1000 / state.FontSize;

                // Code 32 alone is not enough; its decoded text must also equal the
                // SaveToolbox(13304) string.
                if (glyphs[i].CharCode == 32 && glyphs[i].Text == XmlFileSite.SaveToolbox(13304))
                {
                    w += state.WordSpacing * 1000 / state.FontSize;
                }

                // corners[0].X still holds the adjustment here and is subtracted, so a negative
                // adjustment moves the glyph right; it is read before the next lines overwrite it.
                displacement[2 * i] = x - corners[0].X;
                displacement[2 * i + 1] = w;

                // Corners run bottom-left, bottom-right, top-right, top-left, relative to the line
                // start, before the matrix maps them.
                corners[0].X = (x - corners[0].X) * k * state.HorizontalScaling;
                corners[0].Y = 0;
                corners[1].X = corners[0].X + w * k * state.HorizontalScaling;
                corners[1].Y = 0;
                corners[2].X = corners[1].X;
                corners[2].Y = h * k;
                corners[3].X = corners[0].X;
                corners[3].Y = h * k;

                x += w;

                // Each glyph's corners are mapped right away, while x keeps running in unscaled
                // thousandths.
                matrix.TransformPoints(corners);
            }

            // Only the summed advances move the line matrix here: widths 500 and 250 at size 10
            // and scaling 1 move it 7.5. The array branch adds the adjustments separately.
            state.Tlm.Translate(x * k * state.HorizontalScaling, 0);

            StringBuilder buffer = new StringBuilder();
            List<int> indices = new List<int>();

            // For later glyphs the gap reduces to the previous adjustment minus this one, since x
            // grows by exactly the previous advance. In [(a) -200 (b)] with a 500 wide, b's slot
            // is 700 against 0+500, a gap of 200. That is over 170, so a marker goes before b,
            // unless either glyph's own text already equals the marker string.
            for (int j = 0; j < displacement.Length; j += 2)
            {
                if (j == 0)
                {
                    // A leading gap exists when the first glyph's adjustment is below -170, as
                    // when the array starts with -200.
                    if (displacement[j] > 170)
                    {
                        buffer.Append(XmlFileSite.SaveToolbox(13304));
                        indices.Add(j / 2);
                    }
                }
                else if (displacement[j] - (displacement[j - 2] + displacement[j - 1]) > 170
                         && glyphs[j / 2].Text != XmlFileSite.SaveToolbox(13304) && glyphs[(j - 2) / 2].Text != XmlFileSite.SaveToolbox(13304))
                {
                    // The recorded index is the glyph's index, not its place in the buffer.
                    buffer.Append(XmlFileSite.SaveToolbox(13304));
                    indices.Add(j / 2);
                }

                // Each glyph's text follows any marker put before it, so Text and the glyph list
                // match once the insertions below are made.
                buffer.Append(glyphs[j / 2].Text);
            }

            // The bottom and top of the string's start, where a gap before the first glyph begins.
            PdfPoint[] origin = new PdfPoint[] { new PdfPoint(0, 0), new PdfPoint(0, h * k) };
            // The start points are mapped with the same matrix as the glyph corners, so they share
            // the glyphs' space.
            matrix.TransformPoints(origin);

            for (int j = 0; j < indices.Count; j++)
            {
                // Each earlier insertion shifts later glyphs one place right, so the stored index
                // is offset by j: indices 2 and 5 become 2 and 6.
                InsertSpaceGlyph(glyphs, indices[j] + j, origin);
            }

            fragment.Text = buffer.ToString();
        }

        /// <summary>
        /// Inserts a synthetic space glyph with code 0 before the glyph at index, boxed over the
        /// gap it stands for: from the end of the glyph before it, or from origin (the string's
        /// start, bottom and top) for the first glyph, to the start of the glyph after it.
        /// </summary>
        private void InsertSpaceGlyph(PdfTextGlyphCollection glyphs, int index, PdfPoint[] origin)
        {
            PdfPoint[] next = glyphs[index].GlyphCorners;
            // The gap starts at the previous glyph's bottom-right and top-right corners, which are
            // already mapped, so the new box lies in the same space.
            PdfPoint[] start = index > 0 ? new PdfPoint[] { glyphs[index - 1].GlyphCorners[1], glyphs[index - 1].GlyphCorners[2] } : origin;
            PdfTextGlyph icon = new PdfTextGlyph();
            icon.Text = XmlFileSite.SaveToolbox(13304);
            icon.CharCode = 0;
            icon.CharCodeLength = 1;
            // Corners follow the real glyphs' order: the gap start at the bottom, the next glyph's
            // bottom-left, its top-left, then the gap start at the top.
            icon.GlyphCorners = new PdfPoint[] { new PdfPoint(start[0].X, start[0].Y), new PdfPoint(next[0].X, next[0].Y), new PdfPoint(next[3].X, next[3].Y), new PdfPoint(start[1].X, start[1].Y) };
            glyphs.InsertGlyph(index, icon);
        }
    }
}
