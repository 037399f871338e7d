/*
 * A mutable x, y pair. The fields are internal, so code in the same assembly can read and write
 * them without the properties; nothing is validated.
 */
using System;
using System.Globalization;

namespace Mivoza.Pdf.Graphics
{
    public class PdfPoint
    {
        public PdfPoint()
        {
            x = 0;
            y = 0;
        }

        public PdfPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        #region Private Fields...

        internal double x;
        internal double y;

        #endregion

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

        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator, so (1.5, 2) always prints
            // as "1.5, 2".
            return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", x, y);
        }
    }
}
