using System.IO;

using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents 'v' (append curved segment to current path from current point to specified point) operator.
    /// </summary>
    public class PdfVCurveToOperator : PdfContentStreamOperator
    {
        /// <summary>
        /// For this operator the first control point is the current point, so only the second
        /// control point and the end point are stored. The field names follow the numbering of the
        /// operator's operands.
        /// </summary>
        private double x2;
        private double y2;
        private double x3;
        private double y3;

        /// <summary>
        /// Initializes a new instance of the 'PdfVCurveToOperator' class.
        /// </summary>
        public PdfVCurveToOperator()
            : base(PdfContentStreamOperatorType.VCurveTo)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfVCurveToOperator" /> class.
        /// </summary>
        /// <param name="x2">The x coordinate of the first control point.</param>
        /// <param name="y2">The y coordinate of the first control point.</param>
        /// <param name="x3">The x coordinate of the second control point.</param>
        /// <param name="y3">The y coordinate of the second control point.</param>
        public PdfVCurveToOperator(double x2, double y2, double x3, double y3)
            : base(PdfContentStreamOperatorType.VCurveTo)
        {
            this.x2 = x2;
            this.y2 = y2;
            this.x3 = x3;
            this.y3 = y3;
        }

        /// <summary>
        /// Gets or sets the x coordinate of the first control point.
        /// </summary>
        public double X2
        {
            get
            {
                return this.x2;
            }
            set
            {
                this.x2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the y coordinate of the first control point.
        /// </summary>
        public double Y2
        {
            get
            {
                return this.y2;
            }
            set
            {
                this.y2 = value;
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
        /// Writes four operands in fixed order, x2 y2 x3 y3, then the operator. The values are
        /// written as they stand, with no check for NaN or infinity.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new double[] { this.x2, this.y2, this.x3, this.y3 });
            base.WriteTo(stream);
        }
    }
}
