using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Pcl;
using System.IO;
using System;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the SC operator.
    /// </summary>
    public class PdfSetFillColorOperator : PdfContentStreamOperator
    {
        #region fields
        double[] colorComponents;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of SC operator.
        /// </summary>
        public PdfSetFillColorOperator()
            : base(PdfContentStreamOperatorType.SetFillColor)
        {

        }
        /// <summary>
        /// Initializes new instance of SC operator with the specified color components.
        /// </summary>
        /// <param name="colorComponents">Color components.</param>
        public PdfSetFillColorOperator(double[] colorComponents)
            : base(PdfContentStreamOperatorType.SetFillColor)
        {
            this.colorComponents = colorComponents;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets color components.
        /// </summary>
        public double[] ColorComponents
        {
            get
            {
                return colorComponents;
            }
            // Null is rejected here, but the constructor may still store null.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                colorComponents = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// No null check is made here, so a null array from the constructor reaches the writer.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            TreeNodeSerializer.WriteNumbers(stream, colorComponents);

            base.WriteTo(stream);
        }
        #endregion
    }
}
