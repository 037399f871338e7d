using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Every color carries a non-null color space that sets how many components it writes.
    /// </summary>
    public abstract class PdfColor
    {
        private PdfColorSpace colorSpace;

        public PdfColor(PdfColorSpace colorSpace)
        {
            if (colorSpace == null)
                throw new ArgumentNullException("colorSpace", "value");
            this.colorSpace = colorSpace;
        }

        public PdfColorSpace ColorSpace
        {
            get
            {
                return this.colorSpace;
            }
        }

        internal double[] SplitCommand
        {
            get
            {
                // Array length comes from the color space, so CopyComponents must never write more
                // than ColorComponentCount values.
                double[] components = new double[this.colorSpace.ColorComponentCount];
                this.CopyComponents(components, 0);
                return components;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal abstract int CopyComponents(double[] values, int offset);

        internal bool HasSameComponents(double[] values)
        {
            int num = 0;
            // Always returns false; the values argument is ignored.
            return num != 0;
        }

        /// <summary>
        /// Converts color space representation from color space of current PdfColor instance to RGB.
        /// </summary>
        /// <returns>Equivalent RGB color representation</returns>
        public virtual PdfRgbColor ToRgbColor()
        {
            // The color space does the conversion from this color's component values.
            return this.colorSpace.ToRgbColor(this.SplitCommand);
        }

        public abstract PdfColor Copy();
    }
}
