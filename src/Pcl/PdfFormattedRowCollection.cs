/*
 * Keeps layout rows in order and gives their plain total height, the sum of each row's
 * ActualHeight with no paragraph spacing or line spacing added.
 */
using System.Collections.ObjectModel;
using Mivoza.Pdf.Graphics.FormattedContent;

namespace Mivoza.Pdf.Pcl
{
    internal class PdfFormattedRowCollection : Collection<PdfFormattedRow>
    {
        internal PdfFormattedRowCollection()
        { }

        /// <summary>
        /// Actual height
        /// </summary>
        internal double ActualHeight
        {
            get
            {
                double result = 0;

                for (var i = 0; i < this.Count; i++)
                {
                    result += this[i].ActualHeight;
                }

                return result;
            }
        }
    }
}
