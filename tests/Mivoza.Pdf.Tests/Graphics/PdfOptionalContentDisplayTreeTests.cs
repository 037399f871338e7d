/*
 * Builds a display tree with a labelled list nested in a labelled list, writes it as an order
 * array and reads it back. The test checks that each label keeps its own children, and that a
 * labelled array following a node becomes that node's sibling rather than its children.
 */
using System.Linq;
using Mivoza.Pdf.Graphics.OptionalContent;
using Xunit;

namespace Mivoza.Pdf.Tests.Graphics
{
    public class PdfOptionalContentDisplayTreeTests
    {
        [Fact]
        public void LabelledListAfterANodeIsReadBackAsItsSibling()
        {
            // A, then L1 holding C and L2, and L2 holding B, is written as
            // [(A) [(L1) (C) [(L2) (B)]]].
            PdfOptionalContentDisplayTreeNode inner = new PdfOptionalContentDisplayTreeNode("L2");
            inner.Nodes.Add(new PdfOptionalContentDisplayTreeNode("B"));
            PdfOptionalContentDisplayTreeNode outer = new PdfOptionalContentDisplayTreeNode("L1");
            outer.Nodes.Add(new PdfOptionalContentDisplayTreeNode("C"));
            outer.Nodes.Add(inner);
            PdfOptionalContentDisplayTree tree = new PdfOptionalContentDisplayTree();
            tree.Nodes.Add(new PdfOptionalContentDisplayTreeNode("A"));
            tree.Nodes.Add(outer);

            PdfOptionalContentDisplayTree read = new PdfOptionalContentDisplayTree(tree.ToOrderArray(), null);

            Assert.Equal(new[] { "A", "L1" }, read.Nodes.Select(n => n.Label));
            // A stays childless even though the L1 array follows it, because that array opens with
            // a label.
            Assert.Empty(read.Nodes[0].Nodes);
            Assert.Equal(new[] { "C", "L2" }, read.Nodes[1].Nodes.Select(n => n.Label));
            // In the same way, C takes no children from the L2 array that follows it.
            Assert.Empty(read.Nodes[1].Nodes[0].Nodes);
            Assert.Equal("B", Assert.Single(read.Nodes[1].Nodes[1].Nodes).Label);
        }
    }
}
