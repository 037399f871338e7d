namespace Mivoza.Pdf.Graphics.Operators
{
    using System.IO;
    using Mivoza.Pdf.Pcl;

    /// <summary>
    /// Represents the re operator.
    /// </summary>
    public class PdfRectangleOperator : PdfContentStreamOperator
    {
        #region fields
        private double x;
        private double y;
        private double width;
        private double height; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of re operator.
        /// </summary>
        public PdfRectangleOperator()
            : base(PdfContentStreamOperatorType.Rectangle)
        {
        }

        /// <summary>
        /// Initializes new instance of re operator with the specified parameters.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public PdfRectangleOperator(double x, double y, double width, double height)
            : base(PdfContentStreamOperatorType.Rectangle)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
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

        /// <summary>
        /// Gets or sets rectangle width.
        /// </summary>
        public double Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// Gets or sets rectangle height.
        /// </summary>
        public double Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        } 
        #endregion

        #region methods
        /// <summary>
        /// Operand order is x y width height. For example, 10 20 100 50 gives corners at (10,20)
        /// and (110,70). Negative sizes are written unchanged.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.x, this.y, this.width, this.height });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
