using System.IO;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the cm operator.
    /// </summary>
    public class PdfConcatenateMatrixOperator : PdfContentStreamOperator
    {
        #region fields
        /// <summary>
        /// The identity matrix is 1 0 0 1 0 0. A default-constructed instance holds all zeros,
        /// which collapses everything to a single point until values are set.
        /// </summary>
        double m11;
        double m12;
        double m21;
        double m22;
        double dx;
        double dy;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of cm operator.
        /// </summary>
        public PdfConcatenateMatrixOperator()
            : base(PdfContentStreamOperatorType.ConcatenateMatrix)
        {

        }
        /// <summary>
        /// Initializes new instance of cm operator with the specified transformation matrix.
        /// </summary>
        /// <param name="m11">M11.</param>
        /// <param name="m12">M12.</param>
        /// <param name="m21">M21.</param>
        /// <param name="m22">M22.</param>
        /// <param name="dx">X0.</param>
        /// <param name="dy">Y0.</param>
        public PdfConcatenateMatrixOperator(double m11, double m12, double m21, double m22, double dx, double dy)
            : base(PdfContentStreamOperatorType.ConcatenateMatrix)
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m21 = m21;
            this.m22 = m22;
            this.dx = dx;
            this.dy = dy;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets M11 value.
        /// </summary>
        public double M11
        {
            get
            {
                return m11;
            }
            set
            {
                m11 = value;
            }
        }
        /// <summary>
        /// Gets or sets M12 value.
        /// </summary>
        public double M12
        {
            get
            {
                return m12;
            }
            set
            {
                m12 = value;
            }
        }
        /// <summary>
        /// Gets or sets M21 value.
        /// </summary>
        public double M21
        {
            get
            {
                return m21;
            }
            set
            {
                m21 = value;
            }
        }
        /// <summary>
        /// Gets or sets M22 value.
        /// </summary>
        public double M22
        {
            get
            {
                return m22;
            }
            set
            {
                m22 = value;
            }
        }
        /// <summary>
        /// Gets or sets DX transformation value.
        /// </summary>
        public double DX
        {
            get
            {
                return dx;
            }
            set
            {
                dx = value;
            }
        }
        /// <summary>
        /// Gets or sets DY transformation value.
        /// </summary>
        public double DY
        {
            get
            {
                return dy;
            }
            set
            {
                dy = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Operand order must stay m11 m12 m21 m22 dx dy. Swapping any pair changes the transform
        /// that is written. For example, 1 0 0 1 10 20 moves by (10, 20), while 1 0 0 1 20 10 moves
        /// by (20, 10).
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { m11, m12, m21, m22, dx, dy });

            base.WriteTo(stream);
        }
        #endregion
    }
}
