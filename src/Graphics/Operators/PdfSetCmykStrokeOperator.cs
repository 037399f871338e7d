using System.IO;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the K operator.
    /// </summary>
    public class PdfSetCmykStrokeOperator : PdfContentStreamOperator
    {
        #region fields
        private double c;
        private double m;
        private double y;
        private double k; 
        #endregion

        #region initialization
        /// <summary>
        /// Initializes new instance of K operator.
        /// </summary>
        public PdfSetCmykStrokeOperator()
            : base(PdfContentStreamOperatorType.SetCmykStroke)
        {
        }

        /// <summary>
        /// Initializes new instance of K operator with the specified CMYK color.
        /// </summary>
        /// <param name="c">Cyan component.</param>
        /// <param name="m">Magenta component.</param>
        /// <param name="y">Yellow component.</param>
        /// <param name="k">Black component.</param>
        public PdfSetCmykStrokeOperator(double c, double m, double y, double k)
            : base(PdfContentStreamOperatorType.SetCmykStroke)
        {
            // Assigning through the properties applies the clamp to the constructor arguments as
            // well.
            this.C = c;
            this.M = m;
            this.Y = y;
            this.K = k;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets CMYK cyan component.
        /// </summary>
        public double C
        {
            get
            {
                return this.c;
            }

            set
            {
                // Clamps to the range 0..1. For example, 1.3 is stored as 1.
                this.c = value < 0 ? 0 : value > 1.0 ? 1.0 : value;
            }
        }

        /// <summary>
        /// Gets or sets CMYK magenta component.
        /// </summary>
        public double M
        {
            get
            {
                return this.m;
            }

            set
            {
                this.m = value < 0 ? 0 : value > 1.0 ? 1.0 : value;
            }
        }

        /// <summary>
        /// Gets or sets CMYK yellow component.
        /// </summary>
        public double Y
        {
            get
            {
                return this.y;
            }

            set
            {
                this.y = value < 0 ? 0 : value > 1.0 ? 1.0 : value;
            }
        }

        /// <summary>
        /// Gets or sets CMYK black component.
        /// </summary>
        public double K
        {
            get
            {
                return this.k;
            }

            set
            {
                this.k = value < 0 ? 0 : value > 1.0 ? 1.0 : value;
            }
        } 
        #endregion

        #region methods
        /// <summary>
        /// Writes c m y k, then the stroking keyword.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, new[] { this.c, this.m, this.y, this.k });

            base.WriteTo(stream);
        } 
        #endregion
    }
}
