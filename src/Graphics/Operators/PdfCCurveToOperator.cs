using System.IO;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the c operator.
    /// </summary>
    public class PdfCCurveToOperator : PdfContentStreamOperator
    {
        #region fields
        /// <summary>
        /// The first two pairs are the Bezier control points, and x3/y3 is where the curve ends.
        /// All values are written exactly as given, with no range check.
        /// </summary>
        double x1;
        double y1;
        double x2;
        double y2;
        double x3;
        double y3;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of c operator.
        /// </summary>
        public PdfCCurveToOperator()
            : base(PdfContentStreamOperatorType.CCurveTo)
        {

        }
        /// <summary>
        /// Initializes new instance of c operator with the specified coordinates.
        /// </summary>
        /// <param name="x1">X1.</param>
        /// <param name="y1">Y1.</param>
        /// <param name="x2">X2.</param>
        /// <param name="y2">Y2.</param>
        /// <param name="x3">X3.</param>
        /// <param name="y3">Y3.</param>
        public PdfCCurveToOperator(double x1, double y1, double x2, double y2, double x3, double y3)
            : base(PdfContentStreamOperatorType.CCurveTo)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            this.x3 = x3;
            this.y3 = y3;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets X1 coordinate.
        /// </summary>
        public double X1
        {
            get
            {
                return x1;
            }
            set
            {
                x1 = value;
            }
        }
        /// <summary>
        /// Gets or sets Y1 coordinate.
        /// </summary>
        public double Y1
        {
            get
            {
                return y1;
            }
            set
            {
                y1 = value;
            }
        }
        /// <summary>
        /// Gets or sets X2 coordinate.
        /// </summary>
        public double X2
        {
            get
            {
                return x2;
            }
            set
            {
                x2 = value;
            }
        }
        /// <summary>
        /// Gets or sets Y2 coordinate.
        /// </summary>
        public double Y2
        {
            get
            {
                return y2;
            }
            set
            {
                y2 = value;
            }
        }
        /// <summary>
        /// Gets or sets X3 coordinate.
        /// </summary>
        public double X3
        {
            get
            {
                return x3;
            }
            set
            {
                x3 = value;
            }
        }
        /// <summary>
        /// Gets or sets Y3 coordinate.
        /// </summary>
        public double Y3
        {
            get
            {
                return y3;
            }
            set
            {
                y3 = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Writes the six operands in order: two control points, then the end point. The current
        /// point is the implicit start of the curve and is not stored here.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { x1, y1, x2, y2, x3, y3 });

            base.WriteTo(stream);
        }
        #endregion
    }
}
