namespace Mivoza.Pdf.Graphics.Operators
{
    using System.IO;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents the m operator.
    /// </summary>
    public class PdfMoveToOperator : PdfContentStreamOperator
    {
        #region fields
        private double x;
        private double y; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of m operator.
        /// </summary>
        public PdfMoveToOperator()
            : base(PdfContentStreamOperatorType.MoveTo)
        {
        }

        /// <summary>
        /// Initializes new instance of m operator with the specified coordinates.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        public PdfMoveToOperator(double x, double y)
            : base(PdfContentStreamOperatorType.MoveTo)
        {
            this.x = x;
            this.y = y;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets X coordinate.
        /// </summary>
        public double X
        {
            get
            {
                return this.x;
            }

            set
            {
                this.x = value;
            }
        }

        /// <summary>
        /// Gets or sets Y coordinate.
        /// </summary>
        public double Y
        {
            get
            {
                return this.y;
            }

            set
            {
                this.y = value;
            }
        } 
        #endregion

        #region methods
        /// <summary>
        /// Writes x, y, then the keyword, which starts a new subpath at this point.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.x, this.y });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
