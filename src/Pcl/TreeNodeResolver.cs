/*
 * Reads an XML document into a tree of XmlTreeNode objects owned by this resolver, and writes the
 * tree back out. Load creates a NodeSet that maps each element and attribute name to a Deployment,
 * then reads the root. It walks the rest of the document with a stack of open elements, so each
 * new node is attached to the innermost unclosed one. Text becomes trimmed text nodes, and CDATA
 * inside a non-empty WP element is parsed as selector { key: value; } rules into StyleRules. The
 * NodeSet exists only during Load, so ReadRoot and ReadAttributes work only when called from it.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    class TreeNodeResolver
    {
        private XmlTreeNode root;
        /// <summary>
        /// Maps each selector to its property/value pairs. It stays null until Load meets a CDATA
        /// section inside WP, and later sections add to the same map.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> resources;
        private bool insideResources;
        private NodeSet tokens;

        internal TreeNodeResolver()
        {
        }

        internal XmlTreeNode Root
        {
            get { return root; }
            set { root = value; }
        }

        internal Dictionary<string, Dictionary<string, string>> StyleRules
        {
            get { return resources; }
            set { resources = value; }
        }

        internal void Save(Stream stream)
        {
            // The four bytes "LTR " precede the XML, which the XmlWriter then writes in UTF-8 to
            // the same stream.
            TreeNodeSerializer.WriteString(stream, "LTR ");
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            XmlWriter xmlw = XmlWriter.Create(stream, settings);
            this.root.WriteTo(xmlw);
            xmlw.Flush();
        }

        internal void Load(Stream stream)
        {
            tokens = new NodeSet();

            Stack<XmlTreeNode> containerStack = new Stack<XmlTreeNode>();

            XmlReaderSettings settings = new XmlReaderSettings();
            // With Ignore, a DOCTYPE is skipped instead of causing an exception.
            settings.DtdProcessing = DtdProcessing.Ignore;
            XmlReader xmlr = XmlReader.Create(stream, settings);

            ReadRoot(xmlr);
            containerStack.Push(this.root);

            XmlTreeNode parentContainer = null;

            while (xmlr.Read())
            {
                parentContainer = containerStack.Peek();

                if (xmlr.NodeType == XmlNodeType.Element)
                {
                    Deployment xmlToken = tokens.GetToken(xmlr.Name);

                    // A non-empty WP element is not added to the tree; it only turns on resource
                    // mode until its end tag. An empty WP element goes to the else branch and
                    // becomes an ordinary node.
                    if (xmlToken.Name == "WP" && !xmlr.IsEmptyElement)
                    {
                        insideResources = true;
                    }
                    else
                    {
                        XmlTreeNode newContainer = new XmlTreeNode(xmlToken);
                        newContainer.Owner = this;
                        newContainer.Parent = parentContainer;
                        newContainer.Children = new List<XmlTreeNode>();

                        if (xmlr.HasAttributes)
                        {
                            ReadAttributes(xmlr, newContainer);
                        }

                        newContainer.ResolveNamespaceAttribute();
                        parentContainer.Children.Add(newContainer);

                        // Only elements with content are pushed, since XmlReader reports no end
                        // tag for an empty element that could pop it.
                        if (!xmlr.IsEmptyElement)
                        {
                            containerStack.Push(newContainer);
                        }
                    }
                }
                else if (xmlr.NodeType == XmlNodeType.Text)
                {
                    // Text nodes take their token from a fixed name and are marked with
                    // StoreResolver.managerInstance as their node type. Their text is trimmed, so
                    // surrounding whitespace is dropped.
                    XmlTreeNode container = new XmlTreeNode(tokens.GetToken("\x83D\x83CX"));
                    container.NodeType = StoreResolver.managerInstance;
                    container.Owner = this;
                    container.Parent = parentContainer;
                    container.Text = xmlr.Value.Trim();
                    parentContainer.Children.Add(container);
                }
                else if (xmlr.NodeType == XmlNodeType.EndElement)
                {
                    // The WP end tag is skipped without popping, matching the non-empty WP start
                    // tag, which pushed nothing.
                    if (xmlr.Name == "WP")
                    {
                        insideResources = false;
                        continue;
                    }

                    containerStack.Pop();
                    // Popping the root empties the stack and ends reading, so anything after the
                    // root's end tag is ignored.
                    if (containerStack.Count == 0)
                        break;

                }
                else if (xmlr.NodeType == XmlNodeType.CDATA && insideResources)
                {
                    //Resources
                    if (resources == null)
                    {
                        resources = new Dictionary<string, Dictionary<string, string>>();
                    }

                    string propertyList = xmlr.Value;

                    string[] separatedByCurly = propertyList.Split(new char[] { '{', '}' });

                    // Splitting on both braces alternates selector and body: "p { color: red;
                    // margin: 0 }" gives "p ", " color: red; margin: 0 " and "". Pairs therefore
                    // start at even indexes, and a trailing unpaired piece is skipped.
                    for (int i = 0; i < separatedByCurly.Length - 1; i += 2)
                    {
                        Dictionary<string, string> props = new Dictionary<string, string>();

                        string[] separatedByColon = separatedByCurly[i + 1].Split(new char[] { ';' });

                        string key = "";
                        for (int j = 0; j < separatedByColon.Length; ++j)
                        {
                            string objectNameList = separatedByColon[j];

                            // Only the text between the first and second colon becomes the value.
                            // An empty key, such as the piece after the last semicolon, is
                            // skipped, but a non-empty piece without a colon makes keyValue[1]
                            // throw.
                            string[] keyValue = objectNameList.Split(new char[] { ':' });
                            key = keyValue[0].Trim();

                            if (key != "")
                            {
                                props[key] = keyValue[1].Trim();
                            }
                        }

                        // A repeated selector replaces its earlier property map rather than
                        // merging with it.
                        resources[separatedByCurly[i].Trim()] = props;
                    }
                }
            }
            tokens.Clear();
            tokens = null;
        }

        private void ReadRoot(XmlReader reader)
        {
            XmlNodeType xmlNodeType = XmlNodeType.None;

            try
            {
                xmlNodeType = reader.MoveToContent();
            }
            finally
            {
                // This runs even if MoveToContent throws. It reads forward to an element or to the
                // end of input, and the node at that position becomes the root.
                while (xmlNodeType != XmlNodeType.Element)
                {
                    if (!reader.Read())
                        break;

                    xmlNodeType = reader.NodeType;
                }

                Deployment xmlToken = tokens.GetToken(reader.Name);

                this.root = new XmlTreeNode(xmlToken);

                this.root.Children = new List<XmlTreeNode>();

                if (reader.HasAttributes)
                {
                    ReadAttributes(reader, this.root);
                }
            }

            this.root.ResolveNamespaceAttribute();
            this.root.Owner = this;
        }

        private void ReadAttributes(XmlReader reader, XmlTreeNode node)
        {
            node.Attributes = new Dictionary<Deployment, string>();

            while (reader.MoveToNextAttribute())
            {
                Deployment xmlToken = tokens.GetToken(reader.Name);

                node.Attributes[xmlToken] = reader.Value;
            }
            // Returning to the element lets Load's later IsEmptyElement check read the element
            // itself rather than its last attribute.
            reader.MoveToElement();
        }
    }

}
