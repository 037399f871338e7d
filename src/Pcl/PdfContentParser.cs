using System;
using System.Collections.Generic;
using Mivoza.Pdf.Content;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Operators;
using Mivoza.Pdf.Graphics.Text;
using Mivoza.Pdf.Imaging;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Reads the operands and operators of a content stream and hands each operator to
    /// HandleOperator. The base keeps the graphics state stack; derived parsers override
    /// HandleOperator and pick the Handle* members they need.
    /// </summary>
    internal class PdfContentParser
    {
        /// <summary>
        /// What the parser works against: a resource container dictionary, an AssistantManager or
        /// a PdfContentStreamContainer, as the derived parser expects.
        /// </summary>
        protected object context;

        /// <summary>
        /// The graphics state stack; the top is the current state.
        /// </summary>
        protected Stack<PdfGraphicsState> graphicsState;

        /// <summary>
        /// Object reader over the stream being parsed; its Stream is the stream itself.
        /// </summary>
        protected BookmarkSet optionsSet;

        /// <summary>
        /// Token buffer of the reader.
        /// </summary>
        protected byte[] workBuffer;

        /// <summary>
        /// Stream position where the bytes of the current operator start: the end of the previous
        /// operator, so the ranges of all operators follow each other without a gap.
        /// </summary>
        protected long operatorStartIndex;

        /// <summary>
        /// Stream position right after the keyword of the current operator.
        /// </summary>
        protected long operatorEndIndex;

        /// <summary>
        /// Numeric operands; element 0 holds their count and the values follow from index 1.
        /// </summary>
        private double[] doubleOperands;

        private List<PdfCosObject> objectOperands;

        /// <summary>
        /// Stream position after the data of an inline image read by HandleInlineImage during the
        /// current operator, or -1.
        /// </summary>
        private long inlineImageEnd;

        /// <summary>
        /// Initializes a new instance of the PdfContentParser class with a default graphics state.
        /// </summary>
        internal PdfContentParser()
            : this(new PdfGraphicsState())
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfContentParser class that starts from the given
        /// graphics state.
        /// </summary>
        internal PdfContentParser(PdfGraphicsState state)
        {
            this.graphicsState = new Stack<PdfGraphicsState>();
            this.graphicsState.Push(state);
            this.workBuffer = new byte[65536];
            this.doubleOperands = new double[64];
            this.objectOperands = new List<PdfCosObject>();
        }

        /// <summary>
        /// Gets or sets what the parser works against.
        /// </summary>
        public object Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        /// <summary>
        /// Parses a content stream from its current position to its end.
        /// </summary>
        /// <param name="content">The decoded content stream.</param>
        /// <param name="restoreState">When true, states pushed and not popped by this stream are
        /// dropped at its end, so the stream leaves the state stack as it found it.</param>
        /// <param name="endParsing">When true, HandleEndParsing is called after this stream.</param>
        public void ParseContent(PdfStream content, bool restoreState, bool endParsing)
        {
            int depth = this.graphicsState.Count;
            DatabaseQueue token;
            int length;

            this.optionsSet = new BookmarkSet(content);
            this.operatorStartIndex = content.Position;
            this.doubleOperands[0] = 0;
            this.objectOperands.Clear();

            while ((length = this.optionsSet.Tokenizer.ListResource(this.workBuffer, out token)) >= 0)
            {
                if (token == DatabaseQueue.optionsSet || token == DatabaseQueue.managerInstance)
                {
                    this.AddNumber(VectorDictionary.ParseNumber(this.workBuffer, 0, length));
                }
                else if (token == DatabaseQueue.windowCount)
                {
                    this.DispatchOperator(PdfContentStreamOperator.GetOperatorType(this.workBuffer, length));
                }
                else if (token == DatabaseQueue.keywordsID)
                {
                    // A byte that starts no token is left unread by the reader and passed over
                    // here.
                    this.optionsSet.Stream.ReadByte();
                }
                else
                {
                    PdfCosObject operand = this.ReadOperand(token, length);

                    if (operand != null)
                    {
                        this.objectOperands.Add(operand);
                    }
                }
            }

            if (restoreState)
            {
                while (this.graphicsState.Count > depth)
                {
                    this.graphicsState.Pop();
                }
            }

            if (endParsing)
            {
                this.HandleEndParsing();
            }
        }

        /// <summary>
        /// Called once after the last content stream. The base parser has nothing left to finish.
        /// </summary>
        public virtual void HandleEndParsing()
        {
        }

        /// <summary>
        /// Reads past the inline image after BI and ends BI's byte range after its EI, so the
        /// image dictionary and data are copied or dropped with BI.
        /// </summary>
        protected void IncludeInlineImage()
        {
            this.HandleInlineImage(null, null, false);
            this.operatorEndIndex = this.optionsSet.Stream.Position;
        }

        /// <summary>
        /// Copies the source bytes from start to end to the output as they stand, through the
        /// caller's buffer; the source is left at the end.
        /// </summary>
        protected void CopySource(System.IO.Stream output, long start, long end, byte[] buffer)
        {
            PdfStream source = this.optionsSet.Stream;
            source.Position = start;

            while (end > start)
            {
                int read = source.Read(buffer, 0, (int)Math.Min(end - start, buffer.Length));

                if (read <= 0)
                {
                    break;
                }

                output.Write(buffer, 0, read);
                start += read;
            }
        }

        /// <summary>
        /// Makes the given state the current one, so this parser continues with a state kept by
        /// another parser.
        /// </summary>
        internal void ReplaceGraphicsState(PdfGraphicsState state)
        {
            this.graphicsState.Pop();
            this.graphicsState.Push(state);
        }

        /// <summary>
        /// Handles one operator. The base parser handles none: each derived parser picks the
        /// operators it needs and calls the Handle* members for them.
        /// </summary>
        /// <param name="op">The operator.</param>
        /// <param name="doubleOperands">Numeric operands; element 0 holds their count.</param>
        /// <param name="objectOperands">The other operands, in stream order.</param>
        public virtual void HandleOperator(PdfContentStreamOperatorType op, double[] doubleOperands, List<PdfCosObject> objectOperands)
        {
        }

        /// <summary>
        /// cm: the operand matrix is applied before the current transformation.
        /// </summary>
        protected virtual void HandleConcatenateMatrix(PdfGraphicsState state, double[] operands)
        {
            state.CTM.Multiply(new PdfMatrix(operands[1], operands[2], operands[3], operands[4], operands[5], operands[6]));
        }

        /// <summary>
        /// w: sets the line width.
        /// </summary>
        protected virtual void HandleSetLineWidth(PdfGraphicsState state, double[] operands)
        {
            state.LineWidth = operands[1];
        }

        /// <summary>
        /// J: sets the line cap; the operand is the PDF cap number.
        /// </summary>
        protected virtual void HandleSetLineCap(PdfGraphicsState state, double[] operands)
        {
            state.LineCap = (PdfLineCap)(int)operands[1];
        }

        /// <summary>
        /// j: sets the line join; the operand is the PDF join number.
        /// </summary>
        protected virtual void HandleSetLineJoin(PdfGraphicsState state, double[] operands)
        {
            state.LineJoin = (PdfLineJoin)(int)operands[1];
        }

        /// <summary>
        /// d: the dash array is the first object operand and the phase the number.
        /// </summary>
        protected virtual void HandleSetLineDashPattern(PdfGraphicsState state, double[] operands, List<PdfCosObject> objectOperands)
        {
            PdfCosArray dashArray = objectOperands.Count > 0 ? objectOperands[0] as PdfCosArray : null;

            state.DashPattern = dashArray != null && dashArray.Length > 0 ? dashArray.ListCommand() : null;
            state.DashPhase = operands[0] > 0 ? operands[1] : 0;
        }

        /// <summary>
        /// CS: the space is looked up by name in the resources, else the name is taken as a device
        /// space; the colour starts with zero components.
        /// </summary>
        protected virtual void HandleSetStrokeColorSpace(PdfGraphicsState state, PdfCosDictionary resources, PdfCosName name)
        {
            PdfColorSpace colorSpace = this.CreateColorSpace(resources, name);

            if (colorSpace != null)
            {
                state.StrokeColorSpace = colorSpace;
                state.StrokeColorSpaceID = name.Value;
                state.StrokeColor = new double[colorSpace.ColorComponentCount];
            }
        }

        /// <summary>
        /// cs: as HandleSetStrokeColorSpace, for the fill.
        /// </summary>
        protected virtual void HandleSetFillColorSpace(PdfGraphicsState state, PdfCosDictionary resources, PdfCosName name)
        {
            PdfColorSpace colorSpace = this.CreateColorSpace(resources, name);

            if (colorSpace != null)
            {
                state.FillColorSpace = colorSpace;
                state.FillColorSpaceID = name.Value;
                state.FillColor = new double[colorSpace.ColorComponentCount];
            }
        }

        /// <summary>
        /// SC and SCN: the numeric operands become the stroke colour.
        /// </summary>
        protected virtual void HandleSetStrokeColor(PdfGraphicsState state, double[] operands)
        {
            state.StrokeColor = CopyOperands(operands);
        }

        /// <summary>
        /// sc and scn: the numeric operands become the fill colour.
        /// </summary>
        protected virtual void HandleSetFillColor(PdfGraphicsState state, double[] operands)
        {
            state.FillColor = CopyOperands(operands);
        }

        /// <summary>
        /// RG: DeviceRGB stroke colour.
        /// </summary>
        protected virtual void HandleSetRgbStroke(PdfGraphicsState state, double[] operands)
        {
            state.StrokeColorSpace = new PdfRgbColorSpace();
            state.StrokeColorSpaceID = PdfNames.DeviceRGB.Value;
            state.StrokeColor = CopyOperands(operands);
        }

        /// <summary>
        /// rg: DeviceRGB fill colour.
        /// </summary>
        protected virtual void HandleSetRgbFill(PdfGraphicsState state, double[] operands)
        {
            state.FillColorSpace = new PdfRgbColorSpace();
            state.FillColorSpaceID = PdfNames.DeviceRGB.Value;
            state.FillColor = CopyOperands(operands);
        }

        /// <summary>
        /// K: DeviceCMYK stroke colour.
        /// </summary>
        protected virtual void HandleSetCmykStroke(PdfGraphicsState state, double[] operands)
        {
            state.StrokeColorSpace = new PdfCmykColorSpace();
            state.StrokeColorSpaceID = PdfNames.DeviceCMYK.Value;
            state.StrokeColor = CopyOperands(operands);
        }

        /// <summary>
        /// k: DeviceCMYK fill colour.
        /// </summary>
        protected virtual void HandleSetCmykFill(PdfGraphicsState state, double[] operands)
        {
            state.FillColorSpace = new PdfCmykColorSpace();
            state.FillColorSpaceID = PdfNames.DeviceCMYK.Value;
            state.FillColor = CopyOperands(operands);
        }

        /// <summary>
        /// G: DeviceGray stroke colour.
        /// </summary>
        protected virtual void HandleSetGrayStroke(PdfGraphicsState state, double[] operands)
        {
            state.StrokeColorSpace = new PdfGrayColorSpace();
            state.StrokeColorSpaceID = PdfNames.DeviceGray.Value;
            state.StrokeColor = CopyOperands(operands);
        }

        /// <summary>
        /// g: DeviceGray fill colour.
        /// </summary>
        protected virtual void HandleSetGrayFill(PdfGraphicsState state, double[] operands)
        {
            state.FillColorSpace = new PdfGrayColorSpace();
            state.FillColorSpaceID = PdfNames.DeviceGray.Value;
            state.FillColor = CopyOperands(operands);
        }

        /// <summary>
        /// BT: Tm, the matrix of the current line, and Tlm, the matrix that the shown glyphs
        /// advance, both start as the identity.
        /// </summary>
        protected virtual void HandleBeginText(PdfGraphicsState state)
        {
            state.Tm = new PdfMatrix();
            state.Tlm = new PdfMatrix();
        }

        /// <summary>
        /// Tm: sets the line matrix and starts the glyph matrix from it.
        /// </summary>
        protected virtual void HandleSetTextMatrix(PdfGraphicsState state, double[] operands)
        {
            state.Tm = new PdfMatrix(operands[1], operands[2], operands[3], operands[4], operands[5], operands[6]);
            state.Tlm = new PdfMatrix(state.Tm);
        }

        /// <summary>
        /// Td: moves to the start of the next line, offset from the start of the current one.
        /// Example: after 1 0 0 1 10 20 Tm, 5 -12 Td starts the line at 15, 8.
        /// </summary>
        protected virtual void HandleMoveTextPosition(PdfGraphicsState state, double[] operands)
        {
            state.Tm.Translate(operands[1], operands[2]);
            state.Tlm = new PdfMatrix(state.Tm);
        }

        /// <summary>
        /// TD: as Td, and the leading becomes the negated vertical offset.
        /// </summary>
        protected virtual void HandleMoveTextPositionSetLeading(PdfGraphicsState state, double[] operands)
        {
            state.TextLeading = -operands[2];
            this.HandleMoveTextPosition(state, operands);
        }

        /// <summary>
        /// T*: moves down by the leading to the start of the next line.
        /// </summary>
        protected virtual void HandleMoveStartNextTextLine(PdfGraphicsState state)
        {
            state.Tm.Translate(0, -state.TextLeading);
            state.Tlm = new PdfMatrix(state.Tm);
        }

        /// <summary>
        /// Tc: character spacing in unscaled text space units.
        /// </summary>
        protected virtual void HandleSetCharacterSpacing(PdfGraphicsState state, double[] operands)
        {
            state.CharacterSpacing = operands[1];
        }

        /// <summary>
        /// Tw: word spacing in unscaled text space units.
        /// </summary>
        protected virtual void HandleSetWordSpacing(PdfGraphicsState state, double[] operands)
        {
            state.WordSpacing = operands[1];
        }

        /// <summary>
        /// Tz: the operand is a percentage and is kept as a factor, so 50 gives 0.5.
        /// </summary>
        protected virtual void HandleSetTextHorizontalScaling(PdfGraphicsState state, double[] operands)
        {
            state.HorizontalScaling = operands[1] / 100;
        }

        /// <summary>
        /// TL: sets the leading.
        /// </summary>
        protected virtual void HandleSetTextLeading(PdfGraphicsState state, double[] operands)
        {
            state.TextLeading = operands[1];
        }

        /// <summary>
        /// Tr: sets the text rendering mode.
        /// </summary>
        protected virtual void HandleSetTextRendering(PdfGraphicsState state, double[] operands)
        {
            state.TextRenderingMode = (PdfTextRenderingMode)(int)operands[1];
        }

        /// <summary>
        /// Ts: sets the text rise.
        /// </summary>
        protected virtual void HandleSetTextRise(PdfGraphicsState state, double[] operands)
        {
            state.TextRise = operands[1];
        }

        /// <summary>
        /// Reads an inline image after BI: its dictionary up to ID when none is given, then its data
        /// up to EI. EI ends the data only when it stands between white space (or the '&gt;' and '~'
        /// that end hex and ASCII85 data) and white space or the end of the stream.
        /// </summary>
        /// <param name="container">Resources for a named colour space; may be null.</param>
        /// <param name="imageDictionary">The dictionary when already read, else null.</param>
        /// <param name="includeImageData">When false the data is skipped and null returned.</param>
        /// <returns>The image with its raw data, colour space and bits per component.</returns>
        protected virtual PdfVisualImage HandleInlineImage(PdfContentStreamContainer container, PdfCosDictionary imageDictionary, bool includeImageData)
        {
            if (imageDictionary == null)
            {
                imageDictionary = this.optionsSet.ParseDictionary(this.workBuffer, 0L, 0);
            }

            PdfStream stream = this.optionsSet.Stream;
            List<byte> data = new List<byte>();

            // One white-space byte separates ID from the data; CR LF counts as one.
            int current = stream.ReadByte();

            if (current == '\r' && stream.Peek() == '\n')
            {
                stream.ReadByte();
            }

            while ((current = stream.ReadByte()) != -1)
            {
                data.Add((byte)current);
                int count = data.Count;

                if (current == 'I' && count >= 2 && data[count - 2] == 'E'
                    && (count == 2 || DirectoryDictionary.IsWhitespace(data[count - 3]) || data[count - 3] == '>' || data[count - 3] == '~')
                    && (stream.Peek() == -1 || DirectoryDictionary.IsWhitespace(stream.Peek())))
                {
                    // EI and the white space in front of it are not image data.
                    count -= 2;

                    if (count > 0 && DirectoryDictionary.IsWhitespace(data[count - 1]))
                    {
                        count--;
                    }

                    data.RemoveRange(count, data.Count - count);
                    break;
                }
            }

            this.inlineImageEnd = stream.Position;

            if (!includeImageData)
            {
                return null;
            }

            PdfVisualImage image = new PdfVisualImage();
            PdfBlockStream imageStream = new PdfBlockStream();
            imageStream.Write(data.ToArray(), 0, data.Count);
            imageStream.Position = 0;
            image.ImageStream = imageStream;
            image.BitsPerComponent = imageDictionary.GetIntegerOrDefault(PdfNames.BPC, imageDictionary.GetIntegerOrDefault(PdfNames.BitsPerComponent, 0));

            PdfCosObject colorSpace = imageDictionary[PdfNames.CS] ?? imageDictionary[PdfNames.ColorSpace];
            PdfCosName colorSpaceName = colorSpace as PdfCosName;

            if (colorSpaceName != null && container != null)
            {
                colorSpace = container.GetColorSpaceResource(colorSpaceName) ?? colorSpace;
            }

            if (colorSpace != null)
            {
                image.ColorSpace = PdfColorSpace.CreateFromCosColorSpace(colorSpace);
            }

            return image;
        }

        /// <summary>
        /// Finds an XObject by name in the container's resources or those of its Parent chain.
        /// </summary>
        protected PdfCosStream FindXObjectInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.XObject, name) as PdfCosStream;
        }

        /// <summary>
        /// Finds a font dictionary by name.
        /// </summary>
        protected PdfCosDictionary FindFontInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.Font, name) as PdfCosDictionary;
        }

        /// <summary>
        /// Finds an ExtGState dictionary by name.
        /// </summary>
        protected PdfCosDictionary FindExtGStateInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.ExtGState, name) as PdfCosDictionary;
        }

        /// <summary>
        /// Finds a colour space by name; a colour space need not be a dictionary.
        /// </summary>
        protected PdfCosObject FindColorSpaceInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.ColorSpace, name);
        }

        /// <summary>
        /// Finds a pattern by name.
        /// </summary>
        protected PdfCosDictionary FindPatternInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.Pattern, name) as PdfCosDictionary;
        }

        /// <summary>
        /// Finds a shading by name.
        /// </summary>
        protected PdfCosDictionary FindShadingInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.Shading, name) as PdfCosDictionary;
        }

        /// <summary>
        /// Finds a marked-content property list by name.
        /// </summary>
        protected PdfCosDictionary FindPropertyInResources(PdfCosDictionary container, PdfCosName name)
        {
            return FindResource(container, PdfNames.Properties, name) as PdfCosDictionary;
        }

        /// <summary>
        /// Looks in the container's Resources, then in those of each Parent; a repeated container
        /// ends the search. Null when the container or the name is missing.
        /// </summary>
        private static PdfCosObject FindResource(PdfCosDictionary container, PdfCosName category, PdfCosName name)
        {
            if (container == null || name == null)
            {
                return null;
            }

            return PdfContentStreamContainer.FindResource(container, category, name);
        }

        /// <summary>
        /// The named space from the resources or as a device name; a bare Pattern name gives a
        /// pattern space.
        /// </summary>
        private PdfColorSpace CreateColorSpace(PdfCosDictionary resources, PdfCosName name)
        {
            if (name == null)
            {
                return null;
            }

            PdfColorSpace colorSpace = PdfColorSpace.CreateFromCosColorSpace(this.FindColorSpaceInResources(resources, name) ?? name);

            if (colorSpace == null && name.Value == PdfNames.Pattern.Value)
            {
                colorSpace = new PdfPatternColorSpace(null);
            }

            return colorSpace;
        }

        /// <summary>
        /// Reads the object that starts with the token just read; null for a token that is no
        /// operand.
        /// </summary>
        private PdfCosObject ReadOperand(DatabaseQueue token, int length)
        {
            switch (token)
            {
                case DatabaseQueue.rootFont:
                    return PdfNames.GetMatchingName("/" + PageService.Instance.Decode(this.workBuffer, 0, length));
                case DatabaseQueue.lineCollection:
                    byte[] data = new byte[length];
                    Array.Copy(this.workBuffer, data, length);
                    PdfCosString text = new PdfCosString(VectorDictionary.DecodeString(data, 0, data.Length));
                    text.BinaryValue = data;
                    return text;
                case DatabaseQueue.firstLine:
                    return this.optionsSet.ParseArray(this.workBuffer, 0L, 0);
                case DatabaseQueue.parentLock:
                    return this.optionsSet.ParseDictionary(this.workBuffer, 0L, 0);
                case DatabaseQueue.handlerSet:
                    return new PdfCosBoolean(true);
                case DatabaseQueue.namesList:
                    return new PdfCosBoolean(false);
                case DatabaseQueue.optionsToken:
                    return PdfCosNull.Instance;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hands the operator and its operands on, then starts the next operator where this one
        /// ended. An inline image nobody read is skipped, so its data is not taken for operators.
        /// </summary>
        private void DispatchOperator(PdfContentStreamOperatorType op)
        {
            long keywordEnd = this.optionsSet.Stream.Position;

            this.operatorEndIndex = keywordEnd;
            this.inlineImageEnd = -1;

            this.HandleOperator(op, this.doubleOperands, this.objectOperands);

            if (op == PdfContentStreamOperatorType.BeginImage)
            {
                if (this.inlineImageEnd >= 0)
                {
                    this.optionsSet.Stream.Position = this.inlineImageEnd;
                }
                else if (this.optionsSet.Stream.Position == keywordEnd)
                {
                    this.HandleInlineImage(null, null, false);
                }
            }

            this.operatorStartIndex = this.operatorEndIndex;
            this.doubleOperands[0] = 0;
            this.objectOperands.Clear();
        }

        private void AddNumber(double value)
        {
            int count = (int)this.doubleOperands[0] + 1;

            if (count == this.doubleOperands.Length)
            {
                Array.Resize(ref this.doubleOperands, count * 2);
            }

            this.doubleOperands[count] = value;
            this.doubleOperands[0] = count;
        }

        /// <summary>
        /// The numeric operands without the leading count.
        /// </summary>
        private static double[] CopyOperands(double[] operands)
        {
            double[] values = new double[(int)operands[0]];
            Array.Copy(operands, 1, values, 0, values.Length);

            return values;
        }
    }
}
