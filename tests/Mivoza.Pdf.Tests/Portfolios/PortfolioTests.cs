using Mivoza.Pdf.Portfolios;
using Xunit;

namespace Mivoza.Pdf.Tests.Portfolios
{
    public class PortfolioTests
    {
        // A file inside a portfolio folder is named after the folder's ID in angle brackets.
        [Theory]
        [InlineData("<3>report.pdf", 3)]
        [InlineData("<12>a<1>b", 12)]
        [InlineData("report.pdf", -1)]
        [InlineData("<>report.pdf", -1)]
        [InlineData("<x>report.pdf", -1)]
        public void ItemNameGivesItsFolderID(string name, int folderID)
        {
            Assert.Equal(folderID, PdfPortfolio.GetFolderID(name));
        }
    }
}
