/*
 * Holds the font, pen and brush used for a string's appearance. The default constructor leaves the
 * font and pen null and supplies a black RGB brush. The objects are kept by reference and not
 * validated.
 */
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.Graphics
{
    public class PdfStringAppearanceOptions
    {
        public PdfStringAppearanceOptions()
        {
            font = null;
            pen = null;
            // The brush is the only member that is not null by default.
            brush = new PdfBrush(new PdfRgbColor(0, 0, 0));
        }


        /// <summary>
        /// Initializes a new instance of the PdfStringAppearanceOptions class.
        /// </summary>
        public PdfStringAppearanceOptions(PdfFont font, PdfPen pen, PdfBrush brush)
        {
            // The references are stored as given, so null is accepted and later changes to these
            // objects are seen through the options.
            this.font = font;
            this.pen = pen;
            this.brush = brush;
        }

        #region Private Fields...

        private PdfFont font;
        private PdfPen pen;
        private PdfBrush brush;

        #endregion

        public PdfFont Font
        {
            get
            {
                return font;
            }

            set
            {
                font = value;
            }
        }

        public PdfPen Pen
        {
            get
            {
                return pen;
            }

            set
            {
                pen = value;
            }
        }

        public PdfBrush Brush
        {
            get
            {
                return brush;
            }

            set
            {
                brush = value;
            }
        }
    }
}
