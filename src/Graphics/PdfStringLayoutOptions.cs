/*
 * A mutable set of string layout values: the horizontal and vertical alignment, the box position
 * and size, the rotation and a line spacing adjustment. None of the setters validate, so negative
 * sizes are kept. The copy constructor copies all eight values, so the copy is independent of its
 * source.
 */
namespace Mivoza.Pdf.Graphics
{
    public class PdfStringLayoutOptions
    {
        public PdfStringLayoutOptions()
        {
            // The defaults are left and top alignment with a zero box and zero rotation.
            // lineSpacingAdjustment is not set here and keeps its default of 0.
            horizontalAlign = PdfStringHorizontalAlign.Left;
            verticalAlign = PdfStringVerticalAlign.Top;
            x = 0;
            y = 0;
            width = 0;
            height = 0;
            rotation = 0;
        }

        /// <summary>
        /// Initializes a new instance of the PdfStringLayoutOptions class from another PdfStringLayoutOptions instance.
        /// </summary>
        public PdfStringLayoutOptions(PdfStringLayoutOptions source)
        {
            // A null source throws on this first read. Every member is a value type, so nothing is
            // shared with the source after the copy.
            horizontalAlign = source.HorizontalAlign;
            verticalAlign = source.VerticalAlign;
            x = source.X;
            y = source.Y;
            width = source.Width;
            height = source.Height;
            rotation = source.Rotation;
            lineSpacingAdjustment = source.LineSpacingAdjustment;
        }

        #region Private Fields...

        private PdfStringHorizontalAlign horizontalAlign;
        private PdfStringVerticalAlign verticalAlign;

        private double x;
        private double y;
        private double width;
        private double height;
        private double rotation;

        /// <summary>
        /// Defaults to 0, and is carried over by the copy constructor.
        /// </summary>
        private double lineSpacingAdjustment;

        #endregion

        public PdfStringHorizontalAlign HorizontalAlign
        {
            get
            {
                return horizontalAlign;
            }

            set
            {
                horizontalAlign = value;
            }
        }

        public PdfStringVerticalAlign VerticalAlign
        {
            get
            {
                return verticalAlign;
            }

            set
            {
                verticalAlign = value;
            }
        }

        public double X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        /// <summary>
        /// Negative values are stored as given.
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

        public double Height
        {
            get
            {
                return height;
            }

            set
            {
                height = value;
            }
        }


        /// <summary>
        /// Any double is stored as given, with no range check.
        /// </summary>
        public double Rotation
        {
            get
            {
                return rotation;
            }

            set
            {
                rotation = value;
            }
        }

        public double LineSpacingAdjustment
        {
            get
            {
                return lineSpacingAdjustment;
            }

            set
            {
                lineSpacingAdjustment = value;
            }
        }
    }
}
