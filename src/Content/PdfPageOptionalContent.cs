using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represent content of page optional content group.
    /// </summary>
    public class PdfPageOptionalContent : PdfPageContent
    {
        #region Constructors

        /// <summary>
        /// Same layout rules as PdfPageContent. The dictionary it receives carries only one
        /// optional content group's operators.
        /// </summary>
        internal PdfPageOptionalContent( PdfCosDictionary parameters )
            : base( parameters )
        {

        }

        #endregion
    }
}
