/*
 * Unit tests that parse small XML strings into a node tree and check parent links, trimmed text,
 * name and path selection, prefix splitting and style parsing. Each test builds its own tree, so
 * no state is shared between them.
 */
using System.IO;
using System.Text;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.Svg
{
    public class XmlTreeTests
    {
        /// <summary>
        /// Encodes the markup as UTF-8 and loads it through a new resolver.
        /// </summary>
        private static XmlTreeNode Read(string xml)
        {
            TreeNodeResolver resolver = new TreeNodeResolver();
            resolver.Load(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            return resolver.Root;
        }

        [Fact]
        public void ReadingBuildsTheTreeWithParentsAndTrimmedText()
        {
            XmlTreeNode root = Read("<r><a><b/><b> x </b></a><a><b/></a><c/></r>");

            Assert.Equal("r", root.Name.Name);
            Assert.Equal(3, root.Children.Count);
            Assert.Same(root, root.Children[0].Parent);
            // The second b under the first a holds " x ", so trimming should leave "x".
            Assert.Equal("x", root.SelectNodes("a", "b")[1].Text);
        }

        [Fact]
        public void PrefixedNamesSplitIntoPrefixAndLocalNameAtTheColon()
        {
            // Read from a document, the xmlns attribute that a prefix needs reaches the string table.
            Deployment name = new Deployment("svg:rect");

            Assert.Equal("svg", name.Prefix);
            Assert.Equal("rect", name.LocalName);
        }

        [Fact]
        public void SelectNodesGoesOneLevelAPerNameAndFindsNothingOnAMissingLevel()
        {
            XmlTreeNode root = Read("<r><a><b/><b/></a><a><b/></a><c/></r>");

            // The first a has two b children and the second a has one, giving 3; c sits under r,
            // not under a.
            Assert.Equal(3, root.SelectNodes("a", "b").Count);
            Assert.Empty(root.SelectNodes("a", "c"));
            Assert.Empty(root.SelectNodes("x", "b"));
            Assert.Same(root.Children[2], root.SelectNode("c"));
            // The b nodes are two levels below r, so a one-level lookup finds nothing.
            Assert.Null(root.SelectNode("b"));
        }

        [Fact]
        public void SelectNodeByPathMatchesTheAttributeAndItsValue()
        {
            XmlTreeNode root = Read("<r><a><b/><b/><b/></a></r>");
            XmlTreeNode[] b = root.SelectNodes("a", "b").ToArray();
            b[1].Attributes[new Deployment("k")] = "1";
            b[2].Attributes[new Deployment("k")] = "2";

            // The first case has no attribute filter, so it gets the first b; a name with a null
            // value gets the first b that has k.
            Assert.Same(b[0], root.SelectNode("a/b", null, null));
            Assert.Same(b[1], root.SelectNode("a/b", "k", null));
            Assert.Same(b[2], root.SelectNode("a/b", "k", "2"));
            Assert.Null(root.SelectNode("a/b", "k", "3"));
        }

        [Fact]
        public void StyleDeclarationsSplitAtTheFirstColonAndTheLastOneWins()
        {
            // The empty declaration between the two semicolons is dropped, and the later fill
            // replaces red, leaving two entries.
            var style = SelectionService.ParseStyle(" fill : red ;stroke:url(a:b);; fill:blue;");

            Assert.Equal(2, style.Count);
            Assert.Equal("blue", style["fill"]);
            Assert.Equal("url(a:b)", style["stroke"]);
        }
    }
}
