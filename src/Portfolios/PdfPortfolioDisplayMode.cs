/*
 * Ways a viewer first shows a portfolio, read and set through PdfPortfolio.DisplayMode.
 */
using Mivoza.Pdf.PdfFunctions;
using Mivoza.Pdf.Portfolios;
using Mivoza.Pdf.Spatial;
using Mivoza.Pdf.Standards;

#region Portfolios
namespace Mivoza.Pdf.Portfolios
{
    public enum PdfPortfolioDisplayMode
    {
        Details = 0,
        Tile = 1,
        Hidden = 2
    }
}
#endregion
