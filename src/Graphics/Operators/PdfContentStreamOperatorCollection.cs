using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represent operator collection.
    /// </summary>
    public class PdfContentStreamOperatorCollection : Collection<PdfContentStreamOperator>
    {
        #region initialization
        /// <summary>
        /// Initializes empty operator collection.
        /// </summary>
        public PdfContentStreamOperatorCollection()
            : base()
        {

        }
        #endregion
    }
}
