/*
 * Holds one gray component for a CalGray color space, kept between 0 and 1 by the Gray setter.
 * Equals needs both a matching color space and the same gray value. Copy makes a new color on the
 * same space, and CopyComponents feeds the single value into the base's component array.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    public class PdfCalGrayColor : PdfColor
    {
        private double gray;

        public PdfCalGrayColor(PdfCalGrayColorSpace colorSpace)
          : base(colorSpace)
        {
        }

        public double Gray
        {
            get
            {
                return this.gray;
            }
            set
            {
                // Out-of-range input such as 1.2 or -0.1 throws and leaves the stored value
                // unchanged.
                if (value < 0.0 || value > 1.0)
                    throw new ArgumentOutOfRangeException("Gray", "value");
                this.gray = value;
            }
        }

        public override bool Equals(object obj)
        {
            PdfCalGrayColor pdfCalGrayColor = obj as PdfCalGrayColor;
            if (pdfCalGrayColor == null)
                return false;
            if (!this.ColorSpace.Equals((object) pdfCalGrayColor.ColorSpace))
                return false;
            return pdfCalGrayColor.Gray == this.Gray;
        }

        public override int GetHashCode()
        {
            return this.gray.GetHashCode();
        }

        public override PdfColor Copy()
        {
            return (PdfColor) new PdfCalGrayColor(this.ColorSpace as PdfCalGrayColorSpace)
            {
                Gray = this.Gray
            };
        }

        internal override int CopyComponents(double[] values, int offset)
        {
            values[offset] = this.gray;
            // Reports one component written, which fills the single slot this value takes.
            return 1;
        }
    }
}
