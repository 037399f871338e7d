using System.Linq;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Forms
{
    /// <summary>
    /// Class that represents PDF widget used for checkbox field.
    /// </summary>
    /// <remarks>PdfCheckBoxWidget inherits from PdfCheckWidget class.</remarks>
    public class PdfCheckBoxWidget : PdfCheckWidget
	{
		#region constructors
		
		/// <summary>
        /// PdfCheckBoxWidget constructor.
		/// </summary>
        public PdfCheckBoxWidget()
        {
        }

        /// <summary>
        /// PdfCheckBoxWidget constructor.
        /// </summary>
        /// <param name="widgetDictionary">widget dictionary.</param>
        internal PdfCheckBoxWidget(PdfCosDictionary widgetDictionary)
            : base(widgetDictionary)
        {
        }

        #endregion
	}
}
