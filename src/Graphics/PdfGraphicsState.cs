/*
 * Keeps a drawing state, an affine matrix type and page-level content-stream control for writing
 * PDF page content. PdfGraphicsState caches the stroke and fill colors, line settings, matrices
 * and text parameters already in effect. Its HideIcon overloads compare a pen or brush against
 * that cache, register color-space and pattern resources with the container, write operators only
 * for the values that changed, and then update the cache. PdfMatrix stores six affine
 * coefficients, and each state holds its own matrix instances. PdfPageGraphics owns a page's
 * content streams, letting callers clear, compress and split them and wrap drawing in
 * optional-content markers.
 */
namespace Mivoza.Pdf.Graphics
{
    using System.ComponentModel;

    /// <summary>
    /// The fields stand for the values already in effect in the output stream. HideIcon writes an
    /// operator only when a new value differs from its field. A value changed here without writing
    /// its operator, or written without updating here, makes later output skip or repeat that
    /// operator.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfGraphicsState
    {
        /// <summary>
        /// Backs ClippingPath. The default constructor sets it to null, and the copy constructor
        /// shares it by reference instead of copying it.
        /// </summary>
        private Mivoza.Pdf.Content.PdfPathVisualObject _printArea;
        private string _changeGroup;

        /// <summary>
        /// Stroke color components last written. HideIcon compares a pen's color against this array
        /// and replaces it with the pen's SplitCommand components.
        /// </summary>
        private double[] _strokeColor;
        private PdfColorSpace _strokeColorSpace;
        private string _strokeColorSpaceID;
        private string _strokePatternColorID;

        private PdfColorSpace _fillColorSpace;
        private string _fillColorSpaceID;
        private double[] _fillColor;
        private string _fillPatternColorID;

        private double _lineWidth;
        private double _miterLimit;
        private PdfLineCap _lineCap;
        private PdfLineJoin _lineJoin;
        private PdfBlendMode _blendMode;

        private double _strokeAlpha;
        private double _fillAlpha;

        private double _dashPhase;
        /// <summary>
        /// Null means no dash. HideIcon stores a clone of the pen's array here.
        /// </summary>
        private double[] _dashPattern;

        private PdfMatrix _ctm;

        /// <summary>
        /// Shared by reference between copies, and GetPostScriptFontName reads its name entry. The
        /// default constructor does not set it, so it starts null, as FontDictionaryID does, and
        /// FontSize starts at 0.
        /// </summary>
        private Core.Cos.PdfCosDictionary _fontDictionary;
        private double _fontSize;
        private string _fontDictionaryID;

        private PdfMatrix _tm;
        private PdfMatrix _tlm;
        private double _characterSpacing;
        private double _wordSpacing;
        private double _horizontalScaling;
        private double _textLeading;
        private Text.PdfTextRenderingMode _textRenderingMode;
        private double _textRise;

        private int _clipDepth;

        /// <summary>
        /// Sets the starting values: a gray color space with one zero component for both stroke and
        /// fill, both alphas and the line width at 1, miter limit 10, flat caps, miter joins, no
        /// dash, identity matrices and horizontal scaling 1. Since HideIcon emits only differences
        /// from these fields, these values decide what the first pen or brush writes; a first pen
        /// of width 1 writes no width operator.
        /// </summary>
        public PdfGraphicsState()
        {
            _strokeColorSpace = new PdfGrayColorSpace();
            // Stroke and fill get the same stored color-space name from the same SaveToolbox call.
            _strokeColorSpaceID = Pcl.XmlFileSite.SaveToolbox(32647);
            _strokePatternColorID = "";
            PdfGraphicsState strokeState = this;
            // A single zero component, matching the one-channel gray space set above.
            double[] strokeColor = new double[1];
            strokeState._strokeColor = strokeColor;
            _fillColorSpace = new PdfGrayColorSpace();
            _fillColorSpaceID = Pcl.XmlFileSite.SaveToolbox(32647);
            _fillPatternColorID = "";
            PdfGraphicsState fillState = this;
            double[] fillColor = new double[1];
            fillState._fillColor = fillColor;
            _strokeAlpha = 1;
            _fillAlpha = 1;
            _lineWidth = 1;
            _lineCap = PdfLineCap.Flat;
            _lineJoin = PdfLineJoin.Miter;
            _dashPhase = 0;
            _dashPattern = null;
            _miterLimit = 10;
            _ctm = new PdfMatrix();
            _tm = new PdfMatrix();
            _tlm = new PdfMatrix();
            _characterSpacing = 0;
            _wordSpacing = 0;
            _horizontalScaling = 1;
            _textLeading = 0;
            _textRenderingMode = Text.PdfTextRenderingMode.FillText;
            _textRise = 0;
            _clipDepth = 0;
            _blendMode = PdfBlendMode.Normal;
            _changeGroup = "";
            _printArea = null;
        }

        /// <summary>
        /// Makes an independent copy for saving state. Arrays are cloned and matrices rebuilt,
        /// while the color-space objects, the font dictionary and the clipping path are shared with
        /// source, so changing those objects through either state affects both.
        /// </summary>
        public PdfGraphicsState(PdfGraphicsState source)
        {
            _strokeColorSpace = source.StrokeColorSpace;
            _strokeColorSpaceID = source.StrokeColorSpaceID;
            _strokePatternColorID = source.StrokePatternColorID;

            // A null array in source is skipped and stays null here.
            if (source.StrokeColor != null)
                _strokeColor = (double[]) source.StrokeColor.Clone();

            _fillColorSpace = source.FillColorSpace;
            _fillColorSpaceID = source.FillColorSpaceID;
            _fillPatternColorID = source.FillPatternColorID;

            if (source.FillColor != null)
                _fillColor = (double[]) source.FillColor.Clone();

            _strokeAlpha = source.StrokeAlpha;
            _fillAlpha = source.FillAlpha;

            _lineWidth = source.LineWidth;
            _lineCap = source.LineCap;
            _lineJoin = source.LineJoin;
            _dashPhase = source.DashPhase;

            if (source.DashPattern != null)
                _dashPattern = (double[]) source.DashPattern.Clone();

            _miterLimit = source.MiterLimit;

            // The PdfMatrix copy constructor gives a new instance, and it yields identity if the
            // source matrix is null.
            _ctm = new PdfMatrix(source.CTM);
            _tm = new PdfMatrix(source.Tm);
            _tlm = new PdfMatrix(source.Tlm);
            _characterSpacing = source.CharacterSpacing;
            _wordSpacing = source.WordSpacing;
            _horizontalScaling = source.HorizontalScaling;
            _textLeading = source.TextLeading;
            _textRenderingMode = source.TextRenderingMode;
            _textRise = source.TextRise;
            _fontSize = source.FontSize;
            _fontDictionaryID = source.FontDictionaryID;
            _fontDictionary = source.FontDictionary;
            _clipDepth = source.ClipDepth;
            _blendMode = source.BlendMode;
            _changeGroup = source.ExtGStateName;
            _printArea = source._printArea;
        }

        internal Content.PdfPathVisualObject ClippingPath
        {
            get { return _printArea; }
            set { _printArea = value; }
        }

        internal string ExtGStateName
        {
            get { return _changeGroup; }
            set { _changeGroup = value; }
        }

        /// <summary>
        /// Returns the cached array itself, not a copy, so editing its elements changes the state
        /// without any operator being written.
        /// </summary>
        public virtual double[] StrokeColor
        {
            get { return _strokeColor; }
            set { _strokeColor = value; }
        }

        public PdfColorSpace StrokeColorSpace
        {
            get { return _strokeColorSpace; }
            set { _strokeColorSpace = value; }
        }

        public string StrokePatternColorID
        {
            get { return _strokePatternColorID; }
            set { _strokePatternColorID = value; }
        }

        public string StrokeColorSpaceID
        {
            get { return _strokeColorSpaceID; }
            set { _strokeColorSpaceID = value; }
        }

        public virtual double[] FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        public PdfColorSpace FillColorSpace
        {
            get { return _fillColorSpace; }
            set { _fillColorSpace = value; }
        }

        public string FillPatternColorID
        {
            get { return _fillPatternColorID; }
            set { _fillPatternColorID = value; }
        }

        public string FillColorSpaceID
        {
            get { return _fillColorSpaceID; }
            set { _fillColorSpaceID = value; }
        }

        public double LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }

        public double MiterLimit
        {
            get { return _miterLimit; }
            set { _miterLimit = value; }
        }

        public PdfLineCap LineCap
        {
            get { return _lineCap; }
            set { _lineCap = value; }
        }

        public PdfLineJoin LineJoin
        {
            get { return _lineJoin; }
            set { _lineJoin = value; }
        }

        public PdfBlendMode BlendMode
        {
            get { return _blendMode; }
            set { _blendMode = value; }
        }

        public double StrokeAlpha
        {
            get { return _strokeAlpha; }
            set { _strokeAlpha = value; }
        }

        public double FillAlpha
        {
            get { return _fillAlpha; }
            set { _fillAlpha = value; }
        }

        public double DashPhase
        {
            get { return _dashPhase; }
            set { _dashPhase = value; }
        }

        public double[] DashPattern
        {
            get { return _dashPattern; }
            set { _dashPattern = value; }
        }

        public PdfMatrix CTM
        {
            get { return _ctm; }
            set { _ctm = value; }
        }

        public Core.Cos.PdfCosDictionary FontDictionary
        {
            get { return _fontDictionary; }
            set { _fontDictionary = value; }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public string FontDictionaryID
        {
            get { return _fontDictionaryID; }
            set { _fontDictionaryID = value; }
        }

        public PdfMatrix Tm
        {
            get { return _tm; }
            set { _tm = value; }
        }

        public PdfMatrix Tlm
        {
            get { return _tlm; }
            set { _tlm = value; }
        }

        public double CharacterSpacing
        {
            get { return _characterSpacing; }
            set { _characterSpacing = value; }
        }

        public double WordSpacing
        {
            get { return _wordSpacing; }
            set { _wordSpacing = value; }
        }

        public double HorizontalScaling
        {
            get { return _horizontalScaling; }
            set { _horizontalScaling = value; }
        }

        public double TextLeading
        {
            get { return _textLeading; }
            set { _textLeading = value; }
        }

        public Text.PdfTextRenderingMode TextRenderingMode
        {
            get { return _textRenderingMode; }
            set { _textRenderingMode = value; }
        }

        public double TextRise
        {
            get { return _textRise; }
            set { _textRise = value; }
        }

        public int ClipDepth
        {
            get { return _clipDepth; }
            set { _clipDepth = value; }
        }

        /// <summary>
        /// Brings the stroke side of the output in line with pen. It registers the pen color's
        /// resources, then writes color space, stroke color, line width, cap, join and dash
        /// operators only where the pen differs from the cached fields, updating each field as it
        /// writes. A null pen writes nothing, and a pen with a null color still has its line
        /// settings applied.
        /// </summary>
        internal void HideIcon(System.IO.Stream stream, PdfPen pen, PdfContentStreamContainer container)
        {
            if (pen == null)
                return;

            if (pen.Color != null)
            {
                string colorSpaceID = "";
                string patternID = null;
                double[] paintColor = null;

                // Pattern colors need both a pattern resource and a color-space name, while other
                // colors need only the color-space resource.
                if (pen.Color.ColorSpace.Type == PdfColorSpaceType.Pattern)
                {
                    PdfPattern newPattern = (pen.Color.ColorSpace as PdfPatternColorSpace).Pattern;

                    // An uncolored tiling pattern carries no color of its own, so the pen must
                    // supply a paint color. Other patterns use a fixed stored color-space name
                    // instead of registering one.
                    if (newPattern is PdfUncoloredTilingPattern)
                    {
                        PdfPatternPen uPen = pen as PdfPatternPen;

                        // Without a paint color the call fails with ArgumentException before
                        // anything is written for this pen.
                        if (uPen.UncoloredPatternPaintColor == null)
                            throw new System.ArgumentException(Pcl.XmlFileSite.SaveToolbox(276647));
                        
                        // These components become the operands that follow the pattern name when
                        // the color is written.
                        paintColor = uPen.UncoloredPatternPaintColor.SplitCommand;

                        // register color space
                        string uColorSpaceID = container.AddColorSpaceResource(uPen.UncoloredPatternPaintColor.ColorSpace);

                        colorSpaceID = container.AddColorSpaceResource(pen.Color.ColorSpace);

                        PdfPatternColorSpace ups = pen.Color.ColorSpace as PdfPatternColorSpace;
                        // Puts the paint color's resource name into entry 1 of the pattern color
                        // space's array. This edits the pen's own color-space object, so other
                        // users of that object see the new name.
                        ups.ColorSpaceArray[1] = new Core.Cos.PdfCosName(uColorSpaceID);
                    }
                    else
                        colorSpaceID = Pcl.XmlFileSite.SaveToolbox(32670);

                    //register pattern object
                    patternID = container.AddPatternResource(newPattern);
                }
                else
                {

                    // Non-pattern colors are registered with the container on every call, even
                    // when the comparison below finds the color unchanged.
                    colorSpaceID = container.AddColorSpaceResource(pen.Color.ColorSpace);
                }

                // Nothing is written when the components match the cache. For example, a cached
                // gray [0] and a pen color with components [0] skip both the color-space and the
                // color operators.
                if (pen.Color.HasSameComponents(this._strokeColor) == false)
                {
                    // The color-space operator goes out only when the space itself changed, and it
                    // is always written ahead of the color operands.
                    if (pen.Color.ColorSpace.Equals(_strokeColorSpace) == false)
                        Mivoza.Pdf.Pcl.PaneAttribute.SetStrokeColorSpace(stream, colorSpaceID);

                    this._strokeColor = pen.Color.SplitCommand;
                    _strokeColorSpace = pen.Color.ColorSpace;

                    // Plain colors write their components. Pattern colors write the pattern name,
                    // with the paint components for uncolored tiling patterns and with none
                    // otherwise.
                    if (patternID == null)
                        Mivoza.Pdf.Pcl.PaneAttribute.SetStrokeColor(stream, _strokeColorSpace, _strokeColor, 0, _strokeColor.Length);
                    else
                    {
                        if (paintColor == null)
                            Mivoza.Pdf.Pcl.PaneAttribute.SetStrokePatternColor(stream, _strokeColorSpace, patternID, null, 0, 0);
                        else
                            Mivoza.Pdf.Pcl.PaneAttribute.SetStrokePatternColor(stream, _strokeColorSpace, patternID, paintColor, 0, paintColor.Length);
                    }
                }
            }

            // Each line setting follows the same rule: update the cache and write the operator
            // only on a difference. For example, with a cached width of 1, a pen width of 0.5
            // writes the width and caches 0.5, and a second pen of 0.5 writes nothing.
            if (pen.Width != _lineWidth)
            {
                _lineWidth = pen.Width;
                Mivoza.Pdf.Pcl.PaneAttribute.SetLineWidth(stream, _lineWidth);
            }

            if (pen.LineCap != _lineCap)
            {
                _lineCap = pen.LineCap;
                // Cap and join are written as their integer enum values.
                Mivoza.Pdf.Pcl.PaneAttribute.SetLineCap(stream, (int)_lineCap);
            }

            if (pen.LineJoin != _lineJoin)
            {
                _lineJoin = pen.LineJoin;
                Mivoza.Pdf.Pcl.PaneAttribute.SetLineJoin(stream, (int)_lineJoin);
            }

            if (pen.DashOffset != _dashPhase || pen.DashPattern != _dashPattern)
            {
                _dashPhase = pen.DashOffset;
                // A clone is cached, so later edits to the pen's own array do not alter the stored
                // dash pattern.
                _dashPattern = pen.DashPattern != null ? (double[])pen.DashPattern.Clone() : null;
                Mivoza.Pdf.Pcl.PaneAttribute.SetDashPattern(stream, _dashPattern, _dashPhase);
            }
        }

        /// <summary>
        /// Fill-side counterpart of the pen overload, with the same resource registration and
        /// change detection against the fill fields. It returns without writing when the brush or
        /// its color is null, and it has no line settings to apply.
        /// </summary>
        internal void HideIcon(System.IO.Stream stream, PdfBrush brush, PdfContentStreamContainer container)
        {
            if (brush == null)
                return;

            if (brush.Color == null)
                return;

            string colorSpaceID = "";
            string patternID = null;
            double[] paintColor = null;

            if (brush.Color.ColorSpace.Type == PdfColorSpaceType.Pattern)
            {
                PdfPattern newPattern = (brush.Color.ColorSpace as PdfPatternColorSpace).Pattern;

                if (newPattern is PdfUncoloredTilingPattern)
                {
                    PdfPatternBrush uBrush = brush as PdfPatternBrush;

                    // An uncolored tiling pattern needs the brush's paint color; without one an
                    // ArgumentException is thrown before any output.
                    if (uBrush.UncoloredPatternPaintColor == null)
                        throw new System.ArgumentException(Pcl.XmlFileSite.SaveToolbox(276847));

                    paintColor = uBrush.UncoloredPatternPaintColor.SplitCommand;

                    // register color space
                    string uClorSpaceID = container.AddColorSpaceResource(uBrush.UncoloredPatternPaintColor.ColorSpace);

                    colorSpaceID = container.AddColorSpaceResource(brush.Color.ColorSpace);

                    PdfPatternColorSpace ups = brush.Color.ColorSpace as PdfPatternColorSpace;
                    // As with pens, this edits entry 1 of the brush's own pattern color space
                    // array so that it names the paint color's resource.
                    ups.ColorSpaceArray[1] = new Core.Cos.PdfCosName(uClorSpaceID);
                }
                else
                    colorSpaceID = Pcl.XmlFileSite.SaveToolbox(32670);

                //register pattern object
                patternID = container.AddPatternResource(newPattern);
            }
            else
            {
                colorSpaceID = container.AddColorSpaceResource(brush.Color.ColorSpace);
            }

            // Uses the same skip-if-equal rule as strokes, and the fill color-space operator is
            // written only when the space changed.
            if (brush.Color.HasSameComponents(_fillColor) == false)
            {
                if (brush.Color.ColorSpace.Equals(_fillColorSpace) == false)
                    Mivoza.Pdf.Pcl.PaneAttribute.SetFillColorSpace(stream, colorSpaceID);

                _fillColor = brush.Color.SplitCommand;
                _fillColorSpace = brush.Color.ColorSpace;

                if (patternID == null)
                    Mivoza.Pdf.Pcl.PaneAttribute.SetFillColor(stream, _fillColorSpace, _fillColor, 0, _fillColor.Length);
                else
                {
                    if (paintColor == null)
                        Mivoza.Pdf.Pcl.PaneAttribute.SetFillPatternColor(stream, _fillColorSpace, patternID, null, 0, 0);
                    else
                        Mivoza.Pdf.Pcl.PaneAttribute.SetFillPatternColor(stream, _fillColorSpace, patternID, paintColor, 0, paintColor.Length);
                }
            }
        }

        /// <summary>
        /// Derives a font name from the cached font dictionary by reading one string entry, which
        /// is empty if absent. If the value contains the separator, only the text after its first
        /// occurrence is kept; otherwise a single leading prefix character is dropped. For example,
        /// a 12-character value with the separator at index 6 returns its last 5 characters. With
        /// no font dictionary the result is empty.
        /// </summary>
        internal string GetPostScriptFontName()
        {
            string fontID = "";

            if (this._fontDictionary != null)
            {
                fontID = this._fontDictionary.GetStringOrDefault(Pcl.XmlFileSite.SaveToolbox(176767), "");

                int sepInd = fontID.IndexOf(Pcl.XmlFileSite.SaveToolbox(164103));

                // Only one of the two cases applies, and a value with neither the separator nor
                // the prefix is returned whole.
                if (sepInd >= 0)
                    fontID = fontID.Substring(sepInd + 1);
                else
                    if (fontID.StartsWith(Pcl.XmlFileSite.SaveToolbox(330)))
                        fontID = fontID.Substring(1);
            }

            return fontID;
        }
    }

    /// <summary>
    /// Two-dimensional affine transform held as six coefficients using row vectors, so a point (x,
    /// y) maps to (M11*x + M21*y + TX, M12*x + M22*y + TY). Multiply, Translate, Rotate, Scale and
    /// Invert change the matrix in place, while the static builders return new matrices.
    /// </summary>
    public class PdfMatrix
    {
        private double _m11;
        private double _m12;
        private double _m21;
        private double _m22;
        private double _tx;
        private double _ty;

        /// <summary>
        /// Starts as the identity, which maps every point to itself.
        /// </summary>
        public PdfMatrix()
        {
            _m11 = 1;
            _m12 = 0;
            _m21 = 0;
            _m22 = 1;
            _tx = 0;
            _ty = 0;
        }

        public PdfMatrix(double m11, double m12, double m21, double m22, double tx, double ty)
        {
            _m11 = m11;
            _m12 = m12;
            _m21 = m21;
            _m22 = m22;
            _tx = tx;
            _ty = ty;
        }

        /// <summary>
        /// Reads the six coefficients in the order M11, M12, M21, M22, TX, TY from the first six
        /// elements. An array shorter than six throws IndexOutOfRangeException.
        /// </summary>
        internal PdfMatrix(double[] source)
        {
            this._m11 = source[0];
            this._m12 = source[1];
            this._m21 = source[2];
            this._m22 = source[3];
            this._tx = source[4];
            this._ty = source[5];
        }

        /// <summary>
        /// Chains to the identity constructor first, so a null argument yields identity instead of
        /// throwing.
        /// </summary>
        public PdfMatrix(PdfMatrix matrix) : this()
        {
            if (matrix != null)
            {
                _m11 = matrix.M11;
                _m12 = matrix.M12;
                _m21 = matrix.M21;
                _m22 = matrix.M22;
                _tx = matrix.TX;
                _ty = matrix.TY;
            }
        }

        public double M11
        {
            get { return _m11; }
            set { _m11 = value; }
        }

        public double M12
        {
            get { return _m12; }
            set { _m12 = value; }
        }

        public double M21
        {
            get { return _m21; }
            set { _m21 = value; }
        }

        public double M22
        {
            get { return _m22; }
            set { _m22 = value; }
        }

        public double TX
        {
            get { return _tx; }
            set { _tx = value; }
        }

        public double TY
        {
            get { return _ty; }
            set { _ty = value; }
        }

        /// <summary>
        /// Square root of the absolute determinant, which is the square root of the factor by which
        /// areas scale. For example, Scale(2, 8) from identity gives a determinant of 16 and a
        /// factor of 4, and a rotation alone gives 1.
        /// </summary>
        internal double ScaleFactor
        {
            get { return System.Math.Sqrt(System.Math.Abs(_m11 * _m22 - _m12 * _m21)); }
        }

        /// <summary>
        /// True when both off-diagonal terms or both diagonal terms fall below a very small
        /// threshold. Rounding leftovers such as the cosine of 90 degrees count as zero, so
        /// scalings and quarter-turn rotations pass.
        /// </summary>
        internal bool IsAxisAligned
        {
            get { return (System.Math.Abs(_m12) < 2.220446049250313e-16 && System.Math.Abs(_m21) < 2.220446049250313e-16) || (System.Math.Abs(_m11) < 2.220446049250313e-16 && System.Math.Abs(_m22) < 2.220446049250313e-16); }
        }

        /// <summary>
        /// Replaces the matrix with its inverse, using the closed-form 2x2 inverse for the linear
        /// part and then inverting the translation through the new linear part. For example, M11 =
        /// M22 = 2 and TX = 4 becomes 0.5, 0.5 and TX = -2, so 3 maps to 10 and back to 3. A zero
        /// determinant is not checked and gives infinite or NaN coefficients.
        /// </summary>
        public void Invert()
        {
            double det = 1 / (_m11 * _m22 - _m12 * _m21);

            double m11 = _m22 * det;
            double m12 = -_m12 * det;
            double m21 = -_m21 * det;
            double m22 = _m11 * det;
            // Uses the new linear terms together with the old translation, so all six fields are
            // assigned only after every value is computed.
            double tx = -_tx * m11 - _ty * m21;
            double ty = -_tx * m12 - _ty * m22;

            _m11 = m11;
            _m12 = m12;
            _m21 = m21;
            _m22 = m22;
            _tx = tx;
            _ty = ty;
        }

        public void Multiply(PdfMatrix matrix)
        {
            this.Multiply(matrix, false);
        }

        /// <summary>
        /// With append false, the result applies matrix to a point first and then the old
        /// transform, which is matrix × this in row-vector form. With append true, the old
        /// transform runs first and matrix after it. Results go into locals before any field
        /// changes, because every term reads the old fields.
        /// </summary>
        public void Multiply(PdfMatrix matrix, bool append)
        {
            double m11, m12, m21, m22, tx, ty;

            if (append == false)
            {
                m11 = _m11 * matrix._m11 + _m21 * matrix._m12;
                m12 = _m12 * matrix._m11 + _m22 * matrix._m12;

                tx = _m11 * matrix._tx + _m21 * matrix._ty + _tx;

                m21 = _m11 * matrix._m21 + _m21 * matrix._m22;
                m22 = _m12 * matrix._m21 + _m22 * matrix._m22;
                ty = _m12 * matrix._tx + _m22 * matrix._ty + _ty;
            }
            else
            {
                m11 = _m11 * matrix._m11 + _m12 * matrix._m21;
                m12 = _m11 * matrix._m12 + _m12 * matrix._m22;
                m21 = _m21 * matrix._m11 + _m22 * matrix._m21;
                m22 = _m21 * matrix._m12 + _m22 * matrix._m22;
                tx = _tx * matrix._m11 + _ty * matrix._m21 + matrix._tx;
                ty = _tx * matrix._m12 + _ty * matrix._m22 + matrix._ty;
            }

            _m11 = m11;
            _m12 = m12;
            _m21 = m21;
            _m22 = m22;
            _tx = tx;
            _ty = ty;
        }

        /// <summary>
        /// Translate, Rotate and Scale all prepend, so the new step acts on points before the
        /// existing transform. For example, after Scale(2, 2), Translate(10, 0) sets TX to 20 and
        /// maps (1, 0) to (22, 0).
        /// </summary>
        public void Translate(double tx, double ty)
        {
            PdfMatrix newMatrix = new PdfMatrix(1, 0, 0, 1, tx, ty);
            Multiply(newMatrix, false);
        }

        /// <summary>
        /// Angle is in degrees. A positive angle maps (1, 0) to (cos, sin), which is
        /// counterclockwise when y points up.
        /// </summary>
        public void Rotate(double angle)
        {
            double cos = System.Math.Cos(System.Math.PI * angle / 180);
            double sin = System.Math.Sin(System.Math.PI * angle / 180);

            PdfMatrix newRotated = new PdfMatrix(cos, sin, -sin, cos, 0, 0);
            Multiply(newRotated, false);
        }

        public void Scale(double sx, double sy)
        {
            PdfMatrix newScale = new PdfMatrix(sx, 0, 0, sy, 0, 0);
            Multiply(newScale, false);
        }

        /// <summary>
        /// Each PdfPoint is changed in place, so the caller's own objects receive the results.
        /// </summary>
        public void TransformPoints(PdfPoint[] points)
        {
            // Applies the matrix transformation to an array of points.
            for (int p = 0; p < points.Length; p++)
                TransformPointInPlace(points[p]);
        }

        /// <summary>
        /// Treats the array as x, y pairs and overwrites each pair. With an odd length the last
        /// element is left as is; for length 5, the pairs at 0 and 2 are transformed and index 4 is
        /// untouched.
        /// </summary>
        public void TransformPoints(double[] points)
        {
            double x,y;

            for (int p = 0; p < points.Length - 1; p = p + 2)
            {
                x = _m11*points[p] + _m21*points[p + 1] + _tx;
                y = _m12*points[p] + _m22*points[p + 1] + _ty;

                points[p] = x;
                points[p + 1] = y;
            }
        }

        /// <summary>
        /// Unlike the PdfPoint overload of TransformPoints, this replaces each slot with a new
        /// point rather than changing it in place.
        /// </summary>
        public void TransformVectors(PdfPoint[] points)
        {
            // Applies to an array of points only the rotation and scaling elements of the matrix. The translation elements are ignored.
            for (int p = 0; p < points.Length; p++)
                points[p] = TransformVector(points[p]);
        }

        /// <summary>
        /// Builds a fresh point, so the inputs are not altered.
        /// </summary>
        public PdfPoint TransformPoint(double x, double y)
        {
            PdfPoint point = new PdfPoint(x, y);

            TransformPointInPlace(point);

            return point;
        }

        public PdfPoint TransformPoint(PdfPoint point)
        {
            return TransformPoint(point.x, point.y);
        }

        public PdfPoint TransformVector(double x, double y)
        {
            PdfPoint vector = new PdfPoint();

            vector.X = _m11 * x + _m21 * y;
            vector.Y = _m12 * x + _m22 * y;

            return vector;
        }

        public PdfPoint TransformVector(PdfPoint point)
        {
            return TransformVector(point.X, point.Y);
        }

        public PdfPoint InverseTransformPoint(PdfPoint point)
        {
            return InverseTransformPoint(point.X, point.Y);
        }

        /// <summary>
        /// Solves the two linear equations for the original point. X comes from Cramer's rule over
        /// the linear part's determinant, and Y comes from substituting X back into the x equation
        /// when M21 is nonzero, or into the y equation otherwise. For example, M11 = M22 = 2, TX =
        /// 4 and TY = 0 map (10, 6) back to (3, 3).
        /// </summary>
        public PdfPoint InverseTransformPoint(double x, double y)
        {
            PdfPoint point = new PdfPoint();

            point.X = (_m22 * (x - _tx) - _m21 * (y - _ty)) / (_m22 * _m11 - _m21 * _m12);

            if (_m21 != 0)
                point.Y = (x - _tx - _m11 * point.X) / _m21;
            else
                point.Y = (y - _ty - _m12 * point.X) / _m22;

            return point;
        }

        /// <summary>
        /// Replaces each slot with a new point mapped back through the inverse.
        /// </summary>
        public void InverseTransformPoints(PdfPoint[] points)
        {
            for (int p = 0; p < points.Length; p++)
                points[p] = InverseTransformPoint(points[p]);
        }

        // STATIC METHODS

        public static PdfMatrix TranslatedMatrix(double tx, double ty)
        {
            // The static builders return fresh matrices and leave any existing one unchanged, and
            // RotatedMatrix takes degrees like Rotate.
            return new PdfMatrix(1, 0, 0, 1, tx, ty);
        }

        public static PdfMatrix RotatedMatrix(double angle)
        {
            double cos = System.Math.Cos(System.Math.PI*angle/180);
            double sin = System.Math.Sin(System.Math.PI*angle/180);

            return new PdfMatrix(cos, sin, -sin, cos, 0, 0);
        }

        public static PdfMatrix ScaledMatrix(double sx, double sy)
        {
            return new PdfMatrix(sx, 0, 0, sy, 0, 0);
        }

        // other Useful Methods
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double[] TransformRectangle(double x1, double y1, double x2, double y2)
        {
            // Returns the axis-aligned bounding box {minX, minY, maxX, maxY} of the four
            // transformed corners. For example, a 90-degree rotation maps (0, 0, 2, 1) to about
            // (-1, 0, 0, 2). A rectangle with x1 > x2 is returned untransformed.
            double[] rectangle = new double[]{ x1, y1, x2, y2};

            // rect = {x1, y1, x2, y2} x2 > x1, y2 > y1
            if (x1 > x2) // rectangle is not normalized
                return rectangle;

            // Reaching here means x1 <= x2. The values y1 and y2 may be in either order, since min
            // and max are taken below.
            PdfPoint p1 = TransformPoint(x1, y1);
            PdfPoint p2 = TransformPoint(x1, y2);
            PdfPoint p3 = TransformPoint(x2, y2);
            PdfPoint p4 = TransformPoint(x2, y1);

            // Min and max are taken over all four corners because a rotation can move any corner
            // to an extreme.
            rectangle[0] = System.Math.Min(System.Math.Min(p1.X, p2.X), System.Math.Min(p3.X, p4.X));
            rectangle[1] = System.Math.Min(System.Math.Min(p1.Y, p2.Y), System.Math.Min(p3.Y, p4.Y));
            rectangle[2] = System.Math.Max(System.Math.Max(p1.X, p2.X), System.Math.Max(p3.X, p4.X));
            rectangle[3] = System.Math.Max(System.Math.Max(p1.Y, p2.Y), System.Math.Max(p3.Y, p4.Y));

            return rectangle;
        }

        /// <summary>
        /// Angle of the transformed x axis, computed as atan2 of M12 and M11, in radians between -π
        /// and π. For example, RotatedMatrix(30) returns about 0.5236.
        /// </summary>
        internal double GetRotationAngle()
        {
            double angle_rad = System.Math.Atan2(_m12, _m11);

            return angle_rad; // rotation angle in radians
        }

        /// <summary>
        /// Estimates the per-axis scale with rotation removed. It rotates (1, 1) by this matrix's
        /// own angle, maps (1, 1) through the full linear part, and divides the results component
        /// by component as absolute values. For example, Scale(2, 3) from identity has angle 0 and
        /// gives (2, 3).
        /// </summary>
        internal PdfPoint GetScaleWithoutRotation()
        {
            PdfPoint[] startPoints = new PdfPoint[] { new PdfPoint(1, 1) }; // start of the unit vector
            PdfPoint[] testPoints = new PdfPoint[] { new PdfPoint(1, 1) }; // test of the unit vector

            double angle_deg = GetRotationAngle() * 180 / System.Math.PI; // rotation agle in degrees

            PdfMatrix rotation = new PdfMatrix();

            // Rotate takes degrees, which is why the radian angle is converted above.
            rotation.Rotate((float) angle_deg);

            rotation.TransformVectors(startPoints);

            TransformVectors(testPoints);

            PdfPoint result = new PdfPoint(1,1);

            // A zero component in the rotated start vector yields 1 instead of dividing by zero.
            result.X = startPoints[0].X != 0 ? System.Math.Abs(testPoints[0].X / startPoints[0].X) : 1;
            result.Y = startPoints[0].Y != 0 ? System.Math.Abs(testPoints[0].Y / startPoints[0].Y) : 1;

            // If one axis comes out zero it takes the other axis value; if both are zero, both
            // stay zero.
            if (result.Y == 0)
                result.Y = result.X;

            if (result.X == 0)
                result.X = result.Y;

            return result;
        }

        /// <summary>
        /// Returns the lengths of the transformed unit x and unit y vectors, so rotation does not
        /// change them. Values within 1e-7 of 1 are snapped to exactly 1 to drop rounding noise.
        /// For example, a 30-degree rotation after Scale(2, 2) gives (2, 2).
        /// </summary>
        internal PdfPoint GetScaleFactors()
        {
            PdfPoint[] startPoints = new PdfPoint[] { new PdfPoint(1, 0) }; // start of the unit vector

            TransformVectors(startPoints);

            double xScale = System.Math.Sqrt(startPoints[0].X * startPoints[0].X + startPoints[0].Y * startPoints[0].Y);

            if (System.Math.Abs(1 - xScale) < 1e-7)
                xScale = 1;

            PdfPoint[] testPoints = new PdfPoint[] { new PdfPoint(0, 1) }; // test of the unit vector

            TransformVectors(testPoints);

            double yScale = System.Math.Sqrt(testPoints[0].X * testPoints[0].X + testPoints[0].Y * testPoints[0].Y);

            if (System.Math.Abs(1 - yScale) < 1e-7)
                yScale = 1;

            PdfPoint result = new PdfPoint(xScale, yScale);

            return result;
        }

        /// <summary>
        /// Overwrites the point's coordinates. Both new values are computed before either is
        /// stored, since each uses the old x and y.
        /// </summary>
        internal void TransformPointInPlace(PdfPoint point)
        {
            double x = _m11 * point.x + _m21 * point.y + _tx;
            double y = _m12 * point.x + _m22 * point.y + _ty;

            point.x = x;
            point.y = y;
        }
    }

    /// <summary>
    /// Page graphics hold two extra streams, a visual one and a print one. Both are set to
    /// IsNewStream, as are the main content streams it creates.
    /// </summary>
    public class PdfPageGraphics : PdfGraphics
    {
        private Core.Cos.PdfCosStream _visualStream = null;
        private Core.Cos.PdfCosStream _printStream = null;

        internal PdfPageGraphics(PdfPage page) : base(page)
        {
            _visualStream = new Core.Cos.PdfCosStream();
            _visualStream.InternalStream = new Core.PdfBlockStream();
            _visualStream.IsNewStream = true;

            _printStream = new Core.Cos.PdfCosStream();
            _printStream.InternalStream = new Core.PdfBlockStream();
            _printStream.IsNewStream = true;

            // The print stream gets a fixed stored prefix as soon as it is created, while the
            // visual stream stays empty until RebuildVisualStream fills it.
            Pcl.TreeNodeSerializer.WriteString(_printStream.InternalStream, Pcl.XmlFileSite.SaveToolbox(1222));
        }

        internal Core.Cos.PdfCosStream VisualStream
        {
            get { return _visualStream; }
            set { _visualStream = value; }
        }

        internal Core.Cos.PdfCosStream PrintStream
        {
            get { return _printStream; }
            set { _printStream = value; }
        }


        /// <summary>
        /// Discards whatever the visual stream held and rewrites it from scratch: a fixed prefix,
        /// then a coordinate transform built from the crop box corners and the page rotation.
        /// Requires the graphics container to be a PdfPage.
        /// </summary>
        internal void RebuildVisualStream(PdfStandardRectangle cropBox)
        {
            // The position is reset as well as the length, so writing begins at offset 0 with no
            // old bytes left behind.
            _visualStream.InternalStream.Position = 0;
            _visualStream.InternalStream.SetLength(0);

            Pcl.TreeNodeSerializer.WriteString(_visualStream.InternalStream, Pcl.XmlFileSite.SaveToolbox(1146));

            int pageRotation = (graphicsContainer as PdfPage).Rotation;

            Mivoza.Pdf.Pcl.PaneAttribute.WriteCoordinateTransform(_visualStream.InternalStream, cropBox.LLX, cropBox.LLY, cropBox.URX, cropBox.URY, pageRotation);
        }

        /// <summary>
        /// Resets the page to a single empty content stream. It clears the marked flag, puts the
        /// graphics position under existing content, drops the page's Graphics reference, empties
        /// Contents and adds a fresh stream that becomes ContentStream. Expects the container to be
        /// a PdfPage and its Contents entry to be an array.
        /// </summary>
        internal override void ClearContent()
        {
            (graphicsContainer as PdfPage).IsMarked = false;

            (graphicsContainer as PdfPage).SetGraphicsPosition(PdfPageGraphicsPosition.UnderExistingPageContent);

            (graphicsContainer as PdfPage).Graphics = null;

            Core.Cos.PdfCosArray contentsArray = (graphicsContainer.ContentStreamContainer[Core.PdfNames.Contents] as Core.Cos.PdfCosArray);

            contentsArray.Clear();

            ContentStream = new Core.Cos.PdfCosStream();
            ContentStream.InternalStream = new Core.PdfBlockStream();
            ContentStream.IsNewStream = true;

            contentsArray.Add(ContentStream);
        }

        /// <summary>
        /// Flate-compresses the current stream where it sits in Contents and starts a new empty
        /// stream right after it, so later drawing goes to an uncompressed stream and page order is
        /// kept. For example, Contents [A, B] with B current becomes [A, compressed B, C], and C is
        /// now current.
        /// </summary>
        public void Compress()
        {
            // The filter entry is set so that readers decode the compressed bytes that replace the
            // data next.
            ContentStream[Core.PdfNames.Filter] = Core.PdfNames.FlateDecode;

            ContentStream.InternalStream = Pcl.ClientList.CompressFlate(ContentStream.InternalStream);

            Core.Cos.PdfCosArray contentArray = (graphicsContainer.ContentStreamContainer[Core.PdfNames.Contents] as Core.Cos.PdfCosArray);

            // If the current stream is not in the array, IndexOf gives -1 and the new stream is
            // inserted at the front.
            int pos = contentArray.IndexOf(ContentStream);

            ContentStream = new Core.Cos.PdfCosStream();
            ContentStream.InternalStream = new Core.PdfBlockStream();
            ContentStream.IsNewStream = true;

            contentArray.Insert(pos + 1, ContentStream);
        }

        /// <summary>
        /// Opens a marked optional-content section in the current stream. The group is added to the
        /// page's Properties resources under its unique name and registered with the document and
        /// the page, and then a begin marker naming it is written. Each call must be closed by
        /// EndOptionalContentGroup, and sections close in reverse order of opening.
        /// </summary>
        public void BeginOptionalContentGroup(Graphics.OptionalContent.PdfOptionalContentGroup ocg)
        {
            PdfPage page = this.graphicsContainer as PdfPage;

            // The group is recorded in the document's list, so a page not yet in a document is
            // rejected with InvalidOperationException.
            if (page.Document == null)
                throw new System.InvalidOperationException(Pcl.XmlFileSite.SaveToolbox(277051));

            // Resources and Properties dictionaries are created when missing, so the first group
            // on a bare page still has a place to go.
            Core.Cos.PdfCosDictionary resources = graphicsContainer.ContentStreamContainer[Core.PdfNames.Resources] as Core.Cos.PdfCosDictionary;

            if (resources == null)
            {
                resources = new Core.Cos.PdfCosDictionary();
                graphicsContainer.ContentStreamContainer[Core.PdfNames.Resources] = resources;    
            }

            Core.Cos.PdfCosDictionary properties = resources[Core.PdfNames.Properties] as Core.Cos.PdfCosDictionary;

            if (properties == null)
            {
                properties = new Core.Cos.PdfCosDictionary();
                resources[Core.PdfNames.Properties] = properties;
            }

            // Assigning by name means a repeat call for the same group replaces its entry instead
            // of adding another.
            properties[ocg.UniqueName] = ocg.CosDictionary;

            page.Document.OptionalContentProperties.OptionalContentGroups.Add(ocg);

            // The IndexOf check keeps each group listed once per page. The list is switched to
            // editable only around the Add and set back afterwards.
            if (page.OptionalContentGroups.IndexOf(ocg) == -1)
            {
                page.OptionalContentGroups.Editable = true;
                page.OptionalContentGroups.Add(ocg);
                page.OptionalContentGroups.Editable = false;
            }

            // The marker uses the same unique name as the Properties key, which links the marked
            // section to its group dictionary.
            Pcl.PaneAttribute.BeginOptionalContent(this.ContentStream.InternalStream, ocg.UniqueName);
        }

        /// <summary>
        /// Writes an end marker that closes the most recently opened marked section, without
        /// checking that a group is open.
        /// </summary>
        public void EndOptionalContentGroup()
        {
            Pcl.PaneAttribute.EndMarkedContent(this.ContentStream.InternalStream);
        }
    }
}
