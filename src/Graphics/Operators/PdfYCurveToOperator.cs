using System.IO;

using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents 'y' (append curved segment to current path from current point to specified point) operator.
    /// </summary>
    public class PdfYCurveToOperator : PdfContentStreamOperator
    {
        /// <summary>
        /// For this operator the second control point equals the end point, so only the first
        /// control point and the end point are stored.
        /// </summary>
        private double x1;
        private double y1;
        private double x3;
        private double y3;

        /// <summary>
        /// Initializes a new instance of the 'PdfYCurveToOperator' class.
        /// </summary>
        public PdfYCurveToOperator()
            : base(PdfContentStreamOperatorType.YCurveTo)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfYCurveToOperator" /> class.
        /// </summary>
        /// <param name="x1">The x coordinate of the first control point.</param>
        /// <param name="y1">The y coordinate of the first control point.</param>
        /// <param name="x3">The x coordinate of the second control point.</param>
        /// <param name="y3">The y coordinate of the second control point.</param>
        public PdfYCurveToOperator(double x1, double y1, double x3, double y3)
            : base(PdfContentStreamOperatorType.YCurveTo)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x3 = x3;
            this.y3 = y3;
        }

        /// <summary>
        /// Gets or sets the x coordinate of the first control point.
        /// </summary>
        public double X1
        {
            get
            {
                return this.x1;
            }
            set
            {
                this.x1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the y coordinate of the first control point.
        /// </summary>
        public double Y1
        {
            get
            {
                return this.y1;
            }
            set
            {
                this.y1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the x coordinate of the second control point.
        /// </summary>
        public double X3
        {
            get
            {
                return this.x3;
            }
            set
            {
                this.x3 = value;
            }
        }

        /// <summary>
        /// Gets or sets the y coordinate of the second control point.
        /// </summary>
        public double Y3
        {
            get
            {
                return this.y3;
            }
            set
            {
                this.y3 = value;
            }
        }

        /// <summary>
        /// The operand order x1 y1 x3 y3 is required. Swapping the pairs would move the curve.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { this.x1, this.y1, this.x3, this.y3 });
            base.WriteTo(stream);
        }
    }
}
