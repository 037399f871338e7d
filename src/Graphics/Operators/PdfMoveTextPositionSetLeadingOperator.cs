namespace Mivoza.Pdf.Graphics.Operators
{
    using System.IO;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents the TD operator.
    /// </summary>
    public class PdfMoveTextPositionSetLeadingOperator : PdfContentStreamOperator
    {
        #region fields
        private double tx;
        private double ty; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of TD operator.
        /// </summary>
        public PdfMoveTextPositionSetLeadingOperator()
            : base(PdfContentStreamOperatorType.MoveTextPositionSetLeading)
        {
        }

        /// <summary>
        /// Initializes new instance of TD operator with the specified displacement.
        /// </summary>
        /// <param name="tx">Tx displacement.</param>
        /// <param name="ty">Ty displacement.</param>
        public PdfMoveTextPositionSetLeadingOperator(double tx, double ty)
            : base(PdfContentStreamOperatorType.MoveTextPositionSetLeading)
        {
            this.tx = tx;
            this.ty = ty;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets Tx displacement.
        /// </summary>
        public double TX
        {
            get
            {
                return this.tx;
            }

            set
            {
                this.tx = value;
            }
        }

        /// <summary>
        /// Gets or sets Ty displacement.
        /// </summary>
        public double TY
        {
            get
            {
                return this.ty;
            }

            set
            {
                this.ty = value;
            }
        } 
        #endregion

        #region methods
        /// <summary>
        /// Same operands as Td. This operator also sets the leading from ty, so a change to TY
        /// changes the spacing of later lines.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.tx, this.ty });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
