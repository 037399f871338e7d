using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics.OptionalContent;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class TemplateCollectionTests
    {
        // The array already holds a group's dictionary, as a loaded ON array does; the group joins
        // the collection once, and a second group object wrapping the same dictionary, as each
        // page extracted from a file makes, adds nothing.
        [Fact]
        public void GroupsStayInStepWithTheirDictionaries()
        {
            TemplateCollection groups = new TemplateCollection();
            PdfCosDictionary dictionary = new PdfCosDictionary();
            groups.CosArray.Add(dictionary);

            groups.Add(new PdfOptionalContentGroup(dictionary));
            groups.Add(new PdfOptionalContentGroup(dictionary));

            Assert.Single(groups);
            Assert.Equal(1, groups.CosArray.Length);
            Assert.Same(groups[0], groups.FindGroup(dictionary));
        }
    }
}
