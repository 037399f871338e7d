/*
 * Holds a single tint for a Separation color space. The setter clamps the tint to 0 to 1, and
 * Equals, GetHashCode, Copy and CopyComponents all work from that one value.
 */
namespace Mivoza.Pdf.Graphics
{
    public class PdfSeparationColor : PdfColor
    {
        /// <summary>
        /// A new color starts at full tint.
        /// </summary>
        double m_Tint = 1;

        public PdfSeparationColor(PdfSeparationColorSpace colorSpace)
            : base(colorSpace)
        {
        }

        #region Public API

        public double Tint
        {
            get
            {
                return m_Tint;
            }
            set
            {
                // Clamped after assignment. Example: 1.5 becomes 1 and -0.2 becomes 0. NaN fails
                // both tests and is stored as is.
                m_Tint = value;

                if (m_Tint < 0)
                {
                    m_Tint = 0;
                }
                else if (m_Tint > 1)
                {
                    m_Tint = 1;
                }

            }
        }

        public override bool Equals(object obj)
        {
            var separationColor = obj as PdfSeparationColor;
            if (separationColor == null)
            {
                return false;
            }

            if (this.ColorSpace != separationColor.ColorSpace)
            {
                return false;
            }

            return (separationColor.Tint == m_Tint);
        }

        public override int GetHashCode()
        {
            // Only the tint is hashed, and equal colors always have equal tints.
            return m_Tint.GetHashCode();
        }

        #endregion

        #region Internal stuff

        internal override int CopyComponents(double[] destination, int destinationIndex)
        {
            destination[destinationIndex] = m_Tint;
            // One component was written.
            return 1;
        }
        #endregion

        public override PdfColor Copy()
        {
            var clone = new PdfSeparationColor(this.ColorSpace as PdfSeparationColorSpace);
            clone.Tint = this.Tint;
            return clone;
        }
    }
}
