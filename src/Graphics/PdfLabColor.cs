/*
 * Holds one Lab color as L, A and B values tied to a PdfLabColorSpace. L is checked against 0 to
 * 100, and A and B are checked against the space's Range only when the space defines one. Copy
 * sends the values back through these setters, and CopyComponents writes them out in L, A, B
 * order.
 */
using System;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Graphics
{
    public class PdfLabColor : PdfColor
    {
        double m_L;
        double m_A;
        double m_B;

        public PdfLabColor(PdfLabColorSpace colorSpace)
            : base(colorSpace)
        {
        }

        public double L
        {
            get
            {
                return m_L;
            }
            set
            {
                // Both ends are inclusive, so 0 and 100 are accepted.
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must be withing 0 and 100 boundaries.");
                }

                m_L = value;
            }
        }

        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                var colorSpace = this.ColorSpace as PdfLabColorSpace;
                // If the space has no Range, any A value is accepted.
                if (colorSpace.Range != null)
                {
                    // Range elements 0 and 1 bound A; elements 2 and 3 bound B.
                    if (value < colorSpace.Range[0] || value > colorSpace.Range[1])
                    {
                        throw new ArgumentOutOfRangeException("value", "Value must be withing A range boundaries.");
                    }
                }


                m_A = value;
            }
        }

        public double B
        {
            get
            {
                return m_B;
            }
            set
            {
                var colorSpace = this.ColorSpace as PdfLabColorSpace;
                if (colorSpace.Range != null)
                {
                    if (value < colorSpace.Range[2] || value > colorSpace.Range[3])
                    {
                        throw new ArgumentOutOfRangeException("value", "Value must be withing B range boundaries.");
                    }
                }

                m_B = value;
            }
        }

        #region Public API

        public override bool Equals(object obj)
        {
            var labColor = obj as PdfLabColor;
            if (labColor == null)
            {
                return false;
            }

            // Colors from different color spaces are never equal, even with identical values.
            if (!this.ColorSpace.Equals(labColor.ColorSpace))
            {
                return false;
            }

            // Compares the doubles exactly, with no tolerance.
            return ((labColor.L == this.m_L) && (labColor.A == this.m_A) && (labColor.B == this.m_B));
        }

        public override int GetHashCode()
        {
            // Colors that are equal under Equals have identical values and so share this hash,
            // although different colors can collide.
            return ((this.m_L * 100) + (this.m_A * 10) + this.m_B).GetHashCode();
        }

        public override PdfColor Copy()
        {
            var clone = new PdfLabColor(this.ColorSpace as PdfLabColorSpace);
            // Values pass through the setters again, so the range checks are repeated against the
            // same space.
            clone.L = this.m_L;
            clone.A = this.m_A;
            clone.B = this.m_B;
            return clone;
        }

        #endregion

        #region Internal stuff

        internal override int CopyComponents(double[] destination, int destinationIndex)
        {
            destination[destinationIndex] = this.m_L;
            destination[destinationIndex + 1] = this.m_A;
            destination[destinationIndex + 2] = this.m_B;
            // Returns the number of slots written.
            return 3;
        }
        #endregion
    }
}
