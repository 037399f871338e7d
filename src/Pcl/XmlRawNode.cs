/*
 * An XmlTreeNode that writes its stored text to the XmlWriter as raw markup, without escaping it.
 */
namespace Mivoza.Pdf.Pcl {
    internal class XmlRawNode : XmlTreeNode {
        internal XmlRawNode(string rawXml) : base(new Deployment(XmlFileSite.SaveToolbox(211687))) {
            Text = rawXml;
        }
        internal override void WriteTo(System.Xml.XmlWriter writer) {
            writer.WriteRaw(Text);
        }
    }
}
