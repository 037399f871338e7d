using System.Reflection;
using Xunit;

namespace Mivoza.Pdf.Tests
{
    public class BuildTests
    {
        [Fact]
        public void LibraryAssemblyLoads()
        {
            Assembly library = typeof(Mivoza.Pdf.Pcl.XmlFileSite).Assembly;
            Assert.Equal("Mivoza.Pdf", library.GetName().Name);
        }
    }
}
