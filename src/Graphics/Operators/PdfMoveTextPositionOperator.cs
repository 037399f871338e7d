namespace Mivoza.Pdf.Graphics.Operators
{
    using System.IO;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents the Td operator.
    /// </summary>
    public class PdfMoveTextPositionOperator : PdfContentStreamOperator
    {
        #region fields
        private double tx;
        private double ty; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of Td operator.
        /// </summary>
        public PdfMoveTextPositionOperator()
            : base(PdfContentStreamOperatorType.MoveTextPosition)
        {
        }

        /// <summary>
        /// Initializes new instance of Td operator with the specified displacement.
        /// </summary>
        /// <param name="tx">Tx displacement.</param>
        /// <param name="ty">Ty displacement.</param>
        public PdfMoveTextPositionOperator(double tx, double ty)
            : base(PdfContentStreamOperatorType.MoveTextPosition)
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
        /// Writes tx, ty, then the keyword. The values are offsets from the start of the current
        /// line, not absolute positions.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.tx, this.ty });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
