using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Stroke settings: colour, width, line join, line cap and dash pattern with its offset.
    /// </summary>
    public class PdfPen
    {
        #region Constructors/Destructors...

        /// <summary>
        /// Initializes a new instance of the PdfPen class.
        /// </summary>
        public PdfPen(PdfColor color, double width)
        {
            Color = color;
            Width = width;

            // Defaults are a miter join, flat caps and a solid line with no dash pattern.
            LineJoin = PdfLineJoin.Miter;
            LineCap = PdfLineCap.Flat;

            DashOffset = 0;
            DashPattern = null;
        }

        /// <summary>
        /// Initializes a new instance of the PdfPen class.
        /// </summary>
        public PdfPen()
            : this(new PdfRgbColor(), 1)
        {
        }

        /// <summary>
        /// Copy constructor. The colour and the dash array are copied so that later edits to the
        /// source pen do not reach this pen.
        /// </summary>
        public PdfPen(PdfPen pen)
        {
            if (pen == null)
            {
                throw new System.ArgumentNullException("pen");
            }

            // A pattern pen can only be copied into another PdfPatternPen, otherwise its pattern
            // colour would land in a plain pen.
            if (pen is PdfPatternPen && !(this is PdfPatternPen))
            {
                throw new System.ArgumentException(PdfResources.GetString("Exception_InvalidOperationCannotCreatePdfPenFromPatternPen"));
            }

            // A null source colour stays null in the copy.
            if (pen.Color != null)
            {
                color = pen.Color.Copy();
            }

            // Fields are assigned directly, skipping the Color setter checks, so PdfPatternPen can
            // reuse this constructor for pattern colours.
            width = pen.Width;
            lineJoin = pen.LineJoin;
            lineCap = pen.LineCap;

            if (pen.DashPattern != null)
            {
                dashPattern = (double[])pen.DashPattern.Clone();
            }

            dashOffset = pen.DashOffset;
        }

        #endregion

        #region Protected Fields...

        /// <summary>
        /// Contains color.
        /// </summary>
        protected PdfColor color;

        #endregion

        #region Private Fields...

        private double width;
        private PdfLineJoin lineJoin;
        private PdfLineCap lineCap;
        private double dashOffset;
        private double[] dashPattern;

        #endregion

        #region Properties...

        /// <summary>
        /// Gets or Sets the pen color.
        /// </summary>
        public virtual PdfColor Color
        {
            get
            {
                return color;
            }

            // Plain pens refuse pattern colours; null is stored as given.
            set
            {
                PdfPatternColor pcolor = value as PdfPatternColor;
                if (pcolor != null)
                {
                    throw new System.ArgumentException(PdfResources.GetString("Exception_PatternColorIsInvalidForBrush"));
                }

                color = value;
            }
        }

        /// <summary>
        /// Gets or Sets the pen width.
        /// </summary>
        public double Width
        {
            get
            {
                return width;
            }

            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Gets or Sets the pen Line Join property.
        /// </summary>
        public PdfLineJoin LineJoin
        {
            get
            {
                return lineJoin;
            }

            set
            {
                lineJoin = value;
            }
        }

        /// <summary>
        /// Gets or Sets the pen Line Cap property.
        /// </summary>
        public PdfLineCap LineCap
        {
            get
            {
                return lineCap;
            }

            set
            {
                lineCap = value;
            }
        }

        /// <summary>
        /// Gets or Sets the dash offset.
        /// </summary>
        public double DashOffset
        {
            get
            {
                return dashOffset;
            }

            set
            {
                dashOffset = value;
            }
        }


        /// <summary>
        /// Gets or Sets the dash pattern.
        /// </summary>
        public double[] DashPattern
        {
            get
            {
                return dashPattern;
            }

            set
            {
                // The array is stored by reference, so later edits by the caller change this pen.
                dashPattern = value;

                // Clearing the pattern also resets the offset to 0, since an offset has no meaning
                // without dashes.
                if (dashPattern == null)
                {
                    dashOffset = 0;
                }
            }
        }

        #endregion
    }
}
