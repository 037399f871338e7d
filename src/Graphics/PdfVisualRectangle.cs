using System;
using System.Globalization;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Rectangle given by its top-left corner and size; width and height are never negative.
    /// </summary>
    public class PdfVisualRectangle
    {
        #region Constructors / Destructor...

        /// <summary>
        /// Initializes a new instance of the PdfVisualRectangle class.
        /// </summary>
        public PdfVisualRectangle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfVisualRectangle class.
        /// </summary>
        public PdfVisualRectangle(double left, double top, double width, double height)
        {
            this.left = left;
            this.top = top;
            // Goes through the setters so that negative sizes throw.
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Initializes a new instance of the PdfVisualRectangle class from another PdfVisualRectangle instance.
        /// </summary>
        public PdfVisualRectangle(PdfVisualRectangle source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Copies the fields directly; the source already holds valid values.
            left = source.left;
            top = source.top;
            width = source.width;
            height = source.height;
        }

        #endregion

        #region Private Fields...

        private double left;
        private double top;
        private double width;
        private double height;

        #endregion

        /// <summary>
        /// Gets or sets the left position.
        /// </summary>
        public double Left
        {
            get
            {
                return left;
            }

            set
            {
                left = value;
            }
        }

        /// <summary>
        /// Gets or sets the top position.
        /// </summary>
        public double Top
        {
            get
            {
                return top;
            }

            set
            {
                top = value;
            }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double Width
        {
            get
            {
                return width;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Width");
                }

                width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double Height
        {
            get
            {
                return height;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Height");
                }

                height = value;
            }
        }

        #region Methods...

        /// <summary>
        /// Indicates whether the visual rectangle intersects with another visual rectangle.
        /// </summary>
        /// <param name="visualRectangle">Another visual rectangle.</param>
        /// <returns>Indication whether the visual rectangle intersects with another visual rectangle.</returns>
        public bool IntersectsWith(PdfVisualRectangle visualRectangle)
        {
            bool result = false;

            // Null never intersects. Edges that only touch count as intersecting, e.g. a rectangle
            // at Left 0 with Width 10 meets one at Left 10.
            if (visualRectangle != null)
            {
                result = visualRectangle.Left <= Left + Width &&
                         visualRectangle.Left + visualRectangle.Width >= Left &&
                         visualRectangle.Top <= Top + Height &&
                         visualRectangle.Top + visualRectangle.Height >= Top;
            }

            return result;
        }

        /// <summary>
        /// Converts PdfVisualRectangle to the string.
        /// </summary>
        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "Left: {0}, Top: {1}, Width: {2}, Height: {3}", left, top, width, height);
        }

        #endregion
    }
}
