/*
 * Holds an in-memory tree of named nodes that can be searched by name path and written out through
 * an XmlWriter. Nodes of type optionsSet act as elements with a name, attributes and children,
 * while managerInstance nodes carry text. Element text is stored in a child text node, not on the
 * element. SelectNodes walks the tree one level per name, and WriteTo emits nodes recursively.
 * Call ResolveNamespaceAttribute before WriteTo so that a prefixed element can take its namespace
 * URI from its own attributes rather than from an ancestor.
 */
namespace Mivoza.Pdf.Pcl {
    internal class XmlTreeNode {
        private TreeNodeResolver owner;
        private Deployment name;
        private StoreResolver nodeType;
        private string text;
        private Deployment namespaceAttribute;
        private System.Collections.Generic.Dictionary<Deployment, string> attributes;
        private System.Collections.Generic.Dictionary<string, string> styles;
        private XmlTreeNode parent;
        private System.Collections.Generic.List<XmlTreeNode> children;
        /// <summary>
        /// Every new node starts as an optionsSet element with an empty child list, and the Name
        /// setter rejects a null name.
        /// </summary>
        internal XmlTreeNode(Deployment name) {
            Name = name;
            children = new System.Collections.Generic.List<XmlTreeNode>();
            nodeType = StoreResolver.optionsSet;
        }
        internal TreeNodeResolver Owner {
            get {
                return owner;
            }
            set {
                owner = value;
            }
        }
        internal Deployment Name {
            get {
                return name;
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException(XmlFileSite.SaveToolbox(1608));
                }
                name = value;
            }
        }
        internal StoreResolver NodeType {
            get {
                return nodeType;
            }
            set {
                nodeType = value;
            }
        }
        /// <summary>
        /// A managerInstance node returns its own text, while any other node returns the Text of
        /// its first managerInstance child, or "" if it has none. Later text children are not
        /// included.
        /// </summary>
        internal string Text {
            get {
                if (nodeType == StoreResolver.managerInstance) {
                    return text;
                }
                string result = "";
                for (int i = 0; i < children.Count; i++) {
                    if (children[i].NodeType == StoreResolver.managerInstance) {
                        result = children[i].Text;
                        break;
                    }
                }
                return result;
            }
            // If no text child exists, one is created with the same owner and appended after the
            // existing children, so it is written after them. Its Parent is left unset.
            set {
                if (nodeType == StoreResolver.managerInstance) {
                    text = value;
                    return;
                }
                XmlTreeNode textNode = null;
                for (int i = 0; i < children.Count; i++) {
                    if (children[i].NodeType == StoreResolver.managerInstance) {
                        textNode = children[i];
                        break;
                    }
                }
                if (textNode == null) {
                    textNode = new XmlTreeNode(new Deployment(XmlFileSite.SaveToolbox(146746)));
                    textNode.NodeType = StoreResolver.managerInstance;
                    textNode.Owner = owner;
                    children.Add(textNode);
                }
                textNode.Text = value;
            }
        }
        internal Deployment NamespaceAttribute {
            get {
                return namespaceAttribute;
            }
            set {
                namespaceAttribute = value;
            }
        }
        /// <summary>
        /// Reading this property creates an empty dictionary. After that, Styles and WriteTo see a
        /// non-null attributes field.
        /// </summary>
        internal System.Collections.Generic.Dictionary<Deployment, string> Attributes {
            get {
                if (attributes == null) {
                    attributes = new System.Collections.Generic.Dictionary<Deployment, string>();
                }
                return attributes;
            }
            set {
                attributes = value;
            }
        }
        /// <summary>
        /// Parsing happens only when the attributes field exists and holds the style key. If it
        /// does not, null is returned and the lookup is tried again on the next read. Once parsed,
        /// the same dictionary is returned on every later read.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, string> Styles {
            get {
                if (styles == null && attributes != null) {
                    string styleValue = null;
                    if (attributes.TryGetValue(new Deployment(XmlFileSite.SaveToolbox(211641)), out styleValue)) {
                        styles = SelectionService.ParseStyle(styleValue);
                    }
                }
                return styles;
            }
        }
        internal XmlTreeNode Parent {
            get {
                return parent;
            }
            set {
                parent = value;
            }
        }
        internal System.Collections.Generic.List<XmlTreeNode> Children {
            get {
                return children;
            }
            set {
                children = value;
            }
        }
        /// <summary>
        /// Looks for the first attribute whose key prefix is the fixed string and whose local name
        /// equals this element's prefix. If none matches, the current namespaceAttribute is kept.
        /// </summary>
        internal void ResolveNamespaceAttribute() {
            string prefix = name.Prefix;
            if (attributes != null) {
                foreach (System.Collections.Generic.KeyValuePair<Deployment, string> attribute in attributes) {
                    if (attribute.Key.Prefix == XmlFileSite.SaveToolbox(211663) && attribute.Key.LocalName == prefix) {
                        namespaceAttribute = attribute.Key;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first match in tree order, or null when nothing matches.
        /// </summary>
        internal XmlTreeNode SelectNode(params string[] names) {
            System.Collections.Generic.List<XmlTreeNode> nodes = SelectNodes(names);
            if (nodes.Count <= 0) {
                return null;
            }
            return nodes[0];
        }
        internal XmlTreeNode SelectNode(string path, string attributeName, string attributeValue) {
            XmlTreeNode result = null;
            char[] separators = new char[1];
            separators[0] = '/';
            // For example, "a/b" becomes ["a", "b"]. A leading '/' adds an empty first name, which
            // must then match a child name exactly.
            string[] names = path.Split(separators);
            System.Collections.Generic.List<XmlTreeNode> nodes = SelectNodes(names);
            // A null attributeName takes the first path match. Otherwise the first match that has
            // the key is taken, and with a null attributeValue any value of that key is accepted.
            if (attributeName == null) {
                result = nodes.Count > 0 ? nodes[0] : null;
            } else {
                Deployment key = new Deployment(attributeName);
                for (int i = 0; i < nodes.Count; i++) {
                    if (nodes[i].Attributes != null && nodes[i].Attributes.ContainsKey(key)) {
                        if (attributeValue == null || nodes[i].Attributes[key] == attributeValue) {
                            result = nodes[i];
                            break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Matches breadth-first, one name per level, comparing Name.Name as an exact string. For
        /// ["a", "b"], level 0 collects this node's children named a, and level 1 collects their
        /// children named b. This node itself is never returned, and an empty names array yields an
        /// empty list.
        /// </summary>
        internal System.Collections.Generic.List<XmlTreeNode> SelectNodes(params string[] names) {
            System.Collections.Generic.List<XmlTreeNode> current = new System.Collections.Generic.List<XmlTreeNode>();
            current.Add(this);
            System.Collections.Generic.List<XmlTreeNode> matches = new System.Collections.Generic.List<XmlTreeNode>();
            for (int level = 0; level < names.Length; level++) {
                for (int i = 0; i < current.Count; i++) {
                    for (int j = 0; j < current[i].Children.Count; j++) {
                        if (current[i].Children[j].Name.Name == names[level]) {
                            matches.Add(current[i].Children[j]);
                        }
                    }
                }
                // If any level finds nothing, the walk stops and returns the empty list.
                if (matches.Count == 0) {
                    break;
                }
                // The matches from the last level are kept as the result. Earlier levels become
                // the parents for the next level.
                if (level != names.Length - 1) {
                    current = matches;
                    matches = new System.Collections.Generic.List<XmlTreeNode>();
                }
            }
            return matches;
        }
        /// <summary>
        /// Only optionsSet nodes produce start and end tags. Other node types write just their text
        /// and children, so a text node contributes its string in place.
        /// </summary>
        internal virtual void WriteTo(System.Xml.XmlWriter writer) {
            if (nodeType == StoreResolver.optionsSet) {
                int colon = name.Name.IndexOf(':');
                if (colon != -1) {
                    string prefix = name.Prefix;
                    string localName = name.LocalName;
                    // The URI comes from the attribute that ResolveNamespaceAttribute chose.
                    // Without that attribute, the nearest ancestor holding the key built from the
                    // prefix supplies the URI, and "" is used if no ancestor has it.
                    if (namespaceAttribute != null) {
                        string namespaceUri = attributes[namespaceAttribute];
                        writer.WriteStartElement(prefix, localName, namespaceUri);
                    } else {
                        string inheritedUri = "";
                        Deployment namespaceKey = new Deployment(XmlFileSite.SaveToolbox(211674) + prefix);
                        for (XmlTreeNode ancestor = parent; ancestor != null; ancestor = ancestor.parent) {
                            if (ancestor.Attributes != null && ancestor.Attributes.ContainsKey(namespaceKey)) {
                                inheritedUri = ancestor.Attributes[namespaceKey];
                                break;
                            }
                        }
                        writer.WriteStartElement(prefix, localName, inheritedUri);
                    }
                } else {
                    writer.WriteStartElement(name.Name);
                }
                if (attributes != null) {
                    foreach (System.Collections.Generic.KeyValuePair<Deployment, string> attribute in attributes) {
                        // The declaring attribute is skipped by reference, since it was already
                        // used in WriteStartElement. This relies on namespaceAttribute being the
                        // very key object stored in the dictionary.
                        if (namespaceAttribute == null || !object.ReferenceEquals(attribute.Key, namespaceAttribute)) {
                            int attributeColon = attribute.Key.Name.IndexOf(':');
                            if (attributeColon != -1) {
                                string attributePrefix = attribute.Key.Name.Substring(0, attributeColon);
                                string attributeLocalName = attribute.Key.Name.Substring(attributeColon + 1);
                                // A null namespace leaves it to the writer to map the attribute
                                // prefix to a URI already in scope.
                                writer.WriteAttributeString(attributePrefix, attributeLocalName, null, attribute.Value);
                            } else {
                                writer.WriteAttributeString(attribute.Key.Name, attribute.Value);
                            }
                        }
                    }
                }
            }
            // Text stored directly on a node is written before its children.
            if (!string.IsNullOrEmpty(text)) {
                writer.WriteString(text);
            }
            for (int i = 0; i < children.Count; i++) {
                children[i].WriteTo(writer);
            }
            if (nodeType == StoreResolver.optionsSet) {
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Elements show their full name and other nodes show their text, which may be null.
        /// </summary>
        public override string ToString() {
            if (nodeType == StoreResolver.optionsSet) {
                return name.Name;
            }
            return text;
        }
    }
}
