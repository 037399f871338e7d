/*
 * A plain width and height pair with no validation, so negative sizes are kept as given.
 */
using System;

namespace Mivoza.Pdf.Graphics
{
    public class PdfSize
    {
        public PdfSize()
        {
            width = 0;
            height = 0;
        }

        public PdfSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        #region Private Fields...

        private double width;
        private double height;

        #endregion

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

        public override string ToString()
        {
            // No culture is passed, so the current culture formats the numbers, and 1.5 may print
            // as "1,5" under a comma-decimal culture.
            return String.Format("{0}, {1}", width, height);
        }
    }
}
