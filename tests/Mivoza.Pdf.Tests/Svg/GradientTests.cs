/*
 * Parses an SVG whose linear gradient has no stops and checks that the private gradient-function
 * builder, reached by reflection, returns null for it.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Svg
{
    public class GradientTests
    {
        [Fact]
        public void AGradientWithNoStopsGivesNoFunction()
        {
            TreeNodeResolver resolver = new TreeNodeResolver();
            resolver.Load(new MemoryStream(Encoding.UTF8.GetBytes("<svg><defs><linearGradient></linearGradient></defs></svg>")));
            // SelectNodes walks the child path defs, then linearGradient, and the first match is
            // the empty gradient.
            XmlTreeNode gradient = resolver.Root.SelectNodes("defs", "linearGradient")[0];

            MethodInfo create = typeof(SelectionService).GetMethod("CreateGradientFunction", BindingFlags.NonPublic | BindingFlags.Static);

            // SVG paints nothing with a gradient that has no stops, as with "none".
            Assert.Null(create.Invoke(null, new object[] { gradient }));
        }
    }
}
