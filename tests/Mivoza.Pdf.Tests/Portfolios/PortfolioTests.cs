using Mivoza.Pdf.Core.Cos;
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

        // Attachments and portfolio items share one embedded files tree, sorted by name; a file
        // loaded into both lists is written once.
        [Fact]
        public void AttachmentsAndItemsMergeInNameOrder()
        {
            PdfCosString sharedName = new PdfCosString("b");
            PdfCosArray sharedFile = new PdfCosArray();
            PdfCosArray attachments = Pairs(new PdfCosString("a"), new PdfCosArray(), sharedName, sharedFile, new PdfCosString("d"), new PdfCosArray());
            PdfCosArray items = Pairs(sharedName, sharedFile, new PdfCosString("c"), new PdfCosArray());

            PdfCosArray merged = PdfPortfolio.MergeNames(attachments, items);

            Assert.Equal(8, merged.Length);
            for (int i = 0; i < 4; i++)
                Assert.Equal("abcd".Substring(i, 1), ((PdfCosString)merged[i * 2]).Value);
            Assert.Same(sharedFile, merged[3]);
        }

        private static PdfCosArray Pairs(params PdfCosObject[] entries)
        {
            PdfCosArray array = new PdfCosArray();
            foreach (PdfCosObject entry in entries)
                array.Add(entry);

            return array;
        }
    }
}
