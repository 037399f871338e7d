using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System.IO;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the SCN operator.
    /// </summary>
    public class PdfSetFillColorNOperator : PdfContentStreamOperator
    {
        #region fields
        private double[] colorComponents;
        private PdfCosName patternID;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of SCN operator.
        /// </summary>
        public PdfSetFillColorNOperator()
            : base(PdfContentStreamOperatorType.SetFillColorN)
        {

        }
        /// <summary>
        /// Initializes new instance of SCN operator with the specified color components and pattern.
        /// </summary>
        /// <param name="colorComponents">Color components.</param>
        /// <param name="patternID">Pattern ID.</param>
        public PdfSetFillColorNOperator(double[] colorComponents, PdfCosName patternID)
            : base(PdfContentStreamOperatorType.SetFillColorN)
        {
            this.colorComponents = colorComponents;
            this.patternID = patternID;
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
            set
            {
                colorComponents = value;
            }
        }
        /// <summary>
        /// Gets or sets pattern ID.
        /// </summary>
        public PdfCosName PatternID
        {
            get
            {
                return patternID;
            }
            set
            {
                patternID = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Components come first, then the pattern name, then the keyword. Either part may be
        /// absent, and neither count nor content is checked against the current color space.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            if (colorComponents != null)
            {
                TreeNodeSerializer.WriteNumbers(stream, colorComponents);
            }
            if ((object)patternID != null)
            {
                TreeNodeSerializer.WriteString(stream, patternID.Value);

                stream.WriteByte((byte)32);
            }

            base.WriteTo(stream);
        }
        #endregion
    }
}
