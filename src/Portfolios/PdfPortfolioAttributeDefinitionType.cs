/*
 * Kinds of value a portfolio schema field holds; the values from String to Size index its subtype
 * names in order.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Portfolios
namespace Mivoza.Pdf.Portfolios
{
    public enum PdfPortfolioAttributeDefinitionType
    {
        /// <summary>
        /// Both negative values have no subtype name, so setting either removes the Subtype entry.
        /// </summary>
        NoType = -2,
        Unknown = -1,
        String = 0,
        Date = 1,
        Number = 2,
        FileName = 3,
        Description = 4,
        ModDate = 5,
        CreationDate = 6,
        Size = 7
    }
}
#endregion
