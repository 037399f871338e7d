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
        /// For an element, the text is that of the first text child, or empty when it has none.
        /// Setting text creates a text child when one is missing.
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
        internal System.Collections.Generic.Dictionary<string, string> Styles {
            get {
                // Styles are parsed once from the style attribute, splitting on ';' and then ':'.
                // For example, "a:1; b :2;" gives a=1 and b=2. This is null when there are no
                // attributes or no style attribute. Later changes to the attribute are not picked
                // up.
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
        /// Picks the attribute whose prefix equals the constant and whose local part equals the
        /// element's own prefix, if there is one.
        /// </summary>
        internal void ResolveNamespaceAttribute() {
            string prefix = name.DetachMenu;
            if (attributes != null) {
                foreach (System.Collections.Generic.KeyValuePair<Deployment, string> attribute in attributes) {
                    if (attribute.Key.DetachMenu == XmlFileSite.SaveToolbox(211663) && attribute.Key.OrderPlugin == prefix) {
                        namespaceAttribute = attribute.Key;
                        break;
                    }
                }
            }
        }
        internal XmlTreeNode SelectNode(params string[] names) {
            System.Collections.Generic.List<XmlTreeNode> nodes = SelectNodes(names);
            if (nodes.Count <= 0) {
                return null;
            }
            return nodes[0];
        }
        /// <summary>
        /// The path is split on '/'. With a null attribute name the first match is returned; with a
        /// null attribute value, any node carrying the attribute matches.
        /// </summary>
        internal XmlTreeNode SelectNode(string path, string attributeName, string attributeValue) {
            XmlTreeNode result = null;
            char[] separators = new char[1];
            separators[0] = '/';
            string[] names = path.Split(separators);
            System.Collections.Generic.List<XmlTreeNode> nodes = SelectNodes(names);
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
        /// Each name goes one level deeper from this node. The search stops early on an empty
        /// level. It returns the matches at the deepest level reached, which is empty when a level
        /// finds nothing.
        /// </summary>
        internal System.Collections.Generic.List<XmlTreeNode> SelectNodes(params string[] names) {
            System.Collections.Generic.List<XmlTreeNode> current = new System.Collections.Generic.List<XmlTreeNode>();
            current.Add(this);
            System.Collections.Generic.List<XmlTreeNode> matches = new System.Collections.Generic.List<XmlTreeNode>();
            for (int level = 0; level < names.Length; level++) {
                for (int i = 0; i < current.Count; i++) {
                    for (int j = 0; j < current[i].Children.Count; j++) {
                        if (current[i].Children[j].Name.SaveToolbox == names[level]) {
                            matches.Add(current[i].Children[j]);
                        }
                    }
                }
                if (matches.Count == 0) {
                    break;
                }
                if (level != names.Length - 1) {
                    current = matches;
                    matches = new System.Collections.Generic.List<XmlTreeNode>();
                }
            }
            return matches;
        }
        internal virtual void WriteTo(System.Xml.XmlWriter writer) {
            if (nodeType == StoreResolver.optionsSet) {
                // A prefixed name takes its namespace from its own attribute, or else from the
                // nearest ancestor that declares the prefix, or else an empty namespace.
                int colon = name.SaveToolbox.IndexOf(':');
                if (colon != -1) {
                    string prefix = name.DetachMenu;
                    string localName = name.OrderPlugin;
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
                    writer.WriteStartElement(name.SaveToolbox);
                }
                if (attributes != null) {
                    foreach (System.Collections.Generic.KeyValuePair<Deployment, string> attribute in attributes) {
                        // The namespace attribute is skipped by reference, so it is not written
                        // twice.
                        if (namespaceAttribute == null || !object.ReferenceEquals(attribute.Key, namespaceAttribute)) {
                            int attributeColon = attribute.Key.SaveToolbox.IndexOf(':');
                            if (attributeColon != -1) {
                                string attributePrefix = attribute.Key.SaveToolbox.Substring(0, attributeColon);
                                string attributeLocalName = attribute.Key.SaveToolbox.Substring(attributeColon + 1);
                                writer.WriteAttributeString(attributePrefix, attributeLocalName, null, attribute.Value);
                            } else {
                                writer.WriteAttributeString(attribute.Key.SaveToolbox, attribute.Value);
                            }
                        }
                    }
                }
            }
            // Text is written before the children. Non-element nodes write no tags of their own.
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
        public override string ToString() {
            if (nodeType == StoreResolver.optionsSet) {
                return name.SaveToolbox;
            }
            return text;
        }
    }

    internal class XmlRawNode : XmlTreeNode {
        /// <summary>
        /// The raw XML is kept as this node's text and written out unescaped.
        /// </summary>
        internal XmlRawNode(string rawXml) : base(new Deployment(XmlFileSite.SaveToolbox(211687))) {
            Text = rawXml;
        }
        internal override void WriteTo(System.Xml.XmlWriter writer) {
            writer.WriteRaw(Text);
        }
    }
}

namespace Mivoza.Pdf.Destinations {
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A new destination starts as [null, XYZ, 0, 792, 1]: no page, left 0, top 792, and zoom
    /// factor 1, which the Zoom property reports as 100.
    /// </summary>
    public abstract class PdfDestination {
        private PdfCosArray destinationArray;
        protected PdfDestinationType type;

        public PdfDestination() {
            destinationArray = new PdfCosArray();
            destinationArray.Add(PdfCosNull.AttachAssistant);
            destinationArray.Add(PdfNames.XYZ);
            destinationArray.Add(new PdfCosNumber(0d));
            destinationArray.Add(new PdfCosNumber(792d));
            destinationArray.Add(new PdfCosNumber(1d));
        }

        internal PdfCosArray DestinationArray {
            get { return destinationArray; }
            set { destinationArray = value; }
        }

        public PdfDestinationType Type { get { return type; } }
    }

    public class PdfNamedDestination : PdfDestination {
        private PdfCosDictionary dictionary;
        private PdfCosString nameString;
        private PdfDestination destination;

        public PdfNamedDestination() {
            // A named destination has no array of its own. Its target is kept in the dictionary
            // under D.
            DestinationArray = null;
            // With no name given, the current clock ticks are used so that separate instances are
            // likely to get different names.
            nameString = new PdfCosString(DateTime.Now.Ticks.ToString());
            dictionary = new PdfCosDictionaryContainer();
            type = PdfDestinationType.NamedDestination;
        }

        public PdfNamedDestination(string name) {
            // A name that is null or only whitespace is rejected.
            if (name == null || name.Trim() == "") {
                throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211717));
            }

            DestinationArray = null;
            nameString = new PdfCosString(name);
            dictionary = new PdfCosDictionaryContainer();
            type = PdfDestinationType.NamedDestination;
        }

        internal PdfNamedDestination(PdfCosDictionary namedDestination) {
            DestinationArray = null;

            dictionary = namedDestination;

            PdfCosArray destinationArray = namedDestination[PdfNames.D] as PdfCosArray;

            if (destinationArray != null) {
                // A number in the first element means a page index; anything else is read as a
                // page reference.
                if (destinationArray[0] is PdfCosNumber) {
                    destination = new PdfPageNumberDestination(destinationArray);
                }
                else {
                    destination = new PdfPageDirectDestination(destinationArray);
                }
            }

            type = PdfDestinationType.NamedDestination;
        }

        internal PdfCosDictionary DestinationDictionary { get { return dictionary; } }

        internal PdfCosString NameString {
            get { return nameString; }
            set { nameString = value; }
        }

        public string Name {
            get { return nameString.Value; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(1608));
                }

                nameString.Value = value;
            }
        }

        public PdfDestination Destination {
            get { return destination; }
            set {
                if (value == null) {
                    throw new ArgumentNullException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211694));
                }

                destination = value;

                // The dictionary takes the target's own array, so later edits to the target show
                // up in it.
                dictionary[PdfNames.D] = destination.DestinationArray;
            }
        }
    }

    public class PdfNamedDestinationCollection : Collection<PdfNamedDestination> {
        private Dictionary<string, PdfNamedDestination> nameLookup;

        private PdfCosArray namesArray;

        internal PdfNamedDestinationCollection(PdfCosDictionary document, bool useLookup) {
            PdfCosDictionary dests = document[PdfNames.Dests] as PdfCosDictionary;

            if (dests != null) {
                namesArray = new PdfCosArray();

                // A Dests dictionary is turned into the same flat string/value layout a name tree
                // gives. Each name key becomes a string of the name's text, without its "/".
                foreach (KeyValuePair<PdfCosName, PdfCosObject> kvp in dests.DisposeMemory) {
                    namesArray.Add(new PdfCosString(kvp.Key.Value.Substring(1)));
                    namesArray.Add(kvp.Value);
                }
            }
            else {
                PdfCosDictionary names = document[PdfNames.Names] as PdfCosDictionary;

                if (names != null) {
                    dests = names[PdfNames.Dests] as PdfCosDictionary;

                    if (dests != null) {
                        namesArray = FlattenNameTree(dests);
                    }
                }
            }

            if (namesArray == null) {
                namesArray = new PdfCosArray();
            }

            int pos = 0;

            // namesArray is read in key/value steps of 2. Each value is either a dictionary or a
            // bare array; a bare array is wrapped in a new dictionary under D so that
            // PdfNamedDestination sees one shape.
            for (int i = 0; i < namesArray.Length; i += 2) {
                PdfCosDictionary dictionary = namesArray[i + 1] as PdfCosDictionary;

                if (dictionary == null) {
                    PdfCosArray array = namesArray[i + 1] as PdfCosArray;

                    if (array != null) {
                        dictionary = new PdfCosDictionary();
                        dictionary[PdfNames.D] = array;
                    }
                }

                if (dictionary != null) {
                    PdfNamedDestination dest = new PdfNamedDestination(dictionary);
                    dest.NameString = namesArray[i] as PdfCosString;

                    // base.InsertItem is called directly so the overridden InsertItem does not
                    // insert the pair into namesArray a second time.
                    base.InsertItem(pos, dest);

                    // pos only counts the entries that were kept. Skipped pairs leave namesArray
                    // with more pairs than the collection has items, so index*2 in later edits can
                    // point at a different pair.
                    pos++;
                }
            }

            // When names repeat, the later entry wins in the lookup. A linear search by name finds
            // the first one instead.
            if (useLookup) {
                nameLookup = new Dictionary<string, PdfNamedDestination>();

                for (int i = 0; i < base.Count; i++) {
                    nameLookup[base[i].Name] = base[i];
                }
            }
        }

        internal PdfCosArray NamesArray { get { return namesArray; } }

        private PdfCosArray FlattenNameTree(PdfCosDictionary namesSubTree) {
            PdfCosArray array = new PdfCosArray();

            CollectNames(array, namesSubTree);

            return array;
        }

        private void CollectNames(PdfCosArray namesArray, PdfCosDictionary namesSubTree) {
            CollectNames(namesArray, namesSubTree, new List<PdfCosDictionary>());
        }

        private void CollectNames(PdfCosArray namesArray, PdfCosDictionary namesSubTree, List<PdfCosDictionary> ancestors) {
            for (int a = 0; a < ancestors.Count; a++) {
                if (object.ReferenceEquals(ancestors[a], namesSubTree)) {
                    return;
                }
            }

            // The ancestor list is a path stack. Each call pushes its node here and pops it at the
            // end, so only the chain from the root to the current node counts as a cycle.
            ancestors.Add(namesSubTree);

            PdfCosArray names = namesSubTree[PdfNames.Names] as PdfCosArray;

            if (names != null) {
                // Entries come in key/value pairs, so an odd trailing element is ignored. For
                // example, a length of 7 gives 3 pairs.
                int nameCount = names.Length / 2;

                for (int i = 0; i < nameCount; i++) {
                    PdfCosString key = names[2 * i] as PdfCosString;
                    PdfCosObject val = names[2 * i + 1] as PdfCosDictionary;

                    if (val == null) {
                        val = names[2 * i + 1] as PdfCosArray;
                    }

                    // Pairs whose value is neither a dictionary nor an array are dropped. The key
                    // goes in along with its value, so the flat array always keeps an even length.
                    if (val != null) {
                        namesArray.Add(key);
                        namesArray.Add(val);
                    }
                }
            }

            PdfCosArray kids = namesSubTree[PdfNames.Kids] as PdfCosArray;

            if (kids != null) {
                for (int i = 0; i < kids.Length; i++) {
                    // A kid that is not a dictionary arrives here as null. CollectNames then
                    // indexes into it.
                    PdfCosDictionary kidsSubTree = kids[i] as PdfCosDictionary;
                    CollectNames(namesArray, kidsSubTree, ancestors);
                }
            }

            // This pops what this call pushed, so sibling subtrees are not mistaken for cycles. It
            // is only reached when the method did not return early, which keeps the push and pop
            // balanced.
            ancestors.RemoveAt(ancestors.Count - 1);
        }

        /// <summary>
        /// A destination already in the collection is skipped without error. Otherwise the item
        /// goes at index and its pair goes at index*2 and index*2+1, which keeps item i matched to
        /// pair i.
        /// </summary>
        protected override void InsertItem(int index, PdfNamedDestination newItem) {
            if (base.IndexOf(newItem) == -1) {
                base.InsertItem(index, newItem);

                // An item without a name gets a generated key from the clock ticks plus the new
                // count. The item's own NameString is left unchanged.
                if (string.IsNullOrEmpty(newItem.Name)) {
                    namesArray.Insert(index * 2, new PdfCosString(DateTime.Now.Ticks.ToString() + base.Count.ToString()));
                }
                else {
                    namesArray.Insert(index * 2, newItem.NameString);
                }

                namesArray.Insert(index * 2 + 1, newItem.DestinationDictionary);
            }
        }

        protected override void SetItem(int index, PdfNamedDestination newItem) {
            base.SetItem(index, newItem);

            namesArray[index * 2] = newItem.NameString;
            namesArray[index * 2 + 1] = newItem.DestinationDictionary;
        }

        /// <summary>
        /// The value at index*2+1 is removed first so that the key at index*2 stays at the same
        /// position for the second removal.
        /// </summary>
        protected override void RemoveItem(int index) {
            base.RemoveItem(index);

            namesArray.RemoveAt(index * 2 + 1);
            namesArray.RemoveAt(index * 2);
        }

        /// <summary>
        /// namesArray is cleared before the base list.
        /// </summary>
        protected override void ClearItems() {
            namesArray.Clear();

            base.ClearItems();
        }

        /// <summary>
        /// This is a bubble sort using ordinal comparison, the byte order a name tree needs. It swaps through the base indexer,
        /// so SetItem runs on each swap and namesArray is reordered in step with the items. Passes
        /// repeat until one pass makes no swap.
        /// </summary>
        internal void SortByName() {
            bool finish = false;

            while (!finish) {
                finish = true;

                for (int i = 0; i < base.Count - 1; i++) {
                    if (string.CompareOrdinal(base[i].Name, base[i + 1].Name) > 0) {
                        PdfNamedDestination nd = base[i];
                        base[i] = base[i + 1];
                        base[i + 1] = nd;

                        finish = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no destination has this name. With a lookup, name changes made after
        /// construction are not reflected, and items added later are not in it.
        /// </summary>
        public PdfNamedDestination this[string name] {
            get {
                PdfNamedDestination dest = null;

                if (nameLookup != null) {
                    if (nameLookup.ContainsKey(name)) {
                        dest = nameLookup[name];
                    }
                }
                else {
                    for (int i = 0; i < base.Count; i++) {
                        if (base[i].Name == name) {
                            dest = base[i];
                            break;
                        }
                    }
                }

                return dest;
            }
        }
    }

    public abstract class PdfPageDestination : PdfDestination {
        public PdfPageDestination() {
        }

        public PdfDestinationZoomMode ZoomMode {
            get {
                PdfDestinationZoomMode zoomMode = PdfDestinationZoomMode.XYZ;

                // An array whose second element is not a name is reported as XYZ. A name that
                // matches none of the modes is also reported as XYZ.
                PdfCosName mode = DestinationArray[1] as PdfCosName;

                if (mode != null) {
                    string modeValue = mode.Value;

                    if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(184798)) {
                        zoomMode = PdfDestinationZoomMode.XYZ;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179069)) {
                        zoomMode = PdfDestinationZoomMode.Fit;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179078)) {
                        zoomMode = PdfDestinationZoomMode.FitH;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179089)) {
                        zoomMode = PdfDestinationZoomMode.FitV;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179111)) {
                        zoomMode = PdfDestinationZoomMode.FitB;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179100)) {
                        zoomMode = PdfDestinationZoomMode.FitR;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179122)) {
                        zoomMode = PdfDestinationZoomMode.FitBH;
                    }
                    else if (modeValue == Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(179135)) {
                        zoomMode = PdfDestinationZoomMode.FitBV;
                    }
                }

                return zoomMode;
            }
            set {
                // Element 1 gets a new mode name, so a name shared with other arrays (such as
                // the XYZ of a new destination) stays as it is; then the array is padded or
                // trimmed to the length that mode needs.
                if (value != ZoomMode) {
                    DestinationArray[1] = new PdfCosName(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(330) + value.ToString());

                    AdjustArrayLength();
                }
            }
        }

        /// <summary>
        /// The position of top in the array depends on the mode: index 3 for XYZ, 2 for FitH and
        /// FitBH, 5 for FitR. Other modes read 0 and ignore any write.
        /// </summary>
        public virtual double Top {
            get {
                double top = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        top = DestinationArray.GetElementAsNumber(3);
                        break;
                    case PdfDestinationZoomMode.FitH:
                    case PdfDestinationZoomMode.FitBH:
                        top = DestinationArray.GetElementAsNumber(2);
                        break;
                    case PdfDestinationZoomMode.FitR:
                        top = DestinationArray.GetElementAsNumber(5);
                        break;
                }
                return top;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        DestinationArray[3] = new PdfCosNumber(value);
                        break;
                    case PdfDestinationZoomMode.FitH:
                    case PdfDestinationZoomMode.FitBH:
                        DestinationArray[2] = new PdfCosNumber(value);
                        break;
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[5] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Left {
            get {
                double left = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                    case PdfDestinationZoomMode.FitV:
                    case PdfDestinationZoomMode.FitR:
                    case PdfDestinationZoomMode.FitBV:
                        left = DestinationArray.GetElementAsNumber(2);
                        break;
                }
                return left;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                    case PdfDestinationZoomMode.FitV:
                    case PdfDestinationZoomMode.FitR:
                    case PdfDestinationZoomMode.FitBV:
                        DestinationArray[2] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Bottom {
            get {
                double bottom = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        bottom = DestinationArray.GetElementAsNumber(3);
                        break;
                }

                return bottom;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[3] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Right {
            get {
                double right = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        right = DestinationArray.GetElementAsNumber(4);
                        break;
                }
                return right;
            }
            set {
                switch (ZoomMode) {
                    case PdfDestinationZoomMode.FitR:
                        DestinationArray[4] = new PdfCosNumber(value);
                        break;
                }
            }
        }

        public double Zoom {
            get {
                double zoom = 0;

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        zoom = DestinationArray.GetElementAsNumber(4);
                        break;
                }

                // The stored factor is shown as a percent. For example, 1.5 reads as 150.
                return zoom * 100;
            }
            set {
                // Negative values are clamped to 0. For example, setting 150 stores 1.5. The value
                // is only written in XYZ mode.
                if (value < 0) {
                    value = 0;
                }

                switch (ZoomMode) {
                    case PdfDestinationZoomMode.XYZ:
                        DestinationArray[4] = new PdfCosNumber(value / 100);
                        break;
                }
            }
        }

        /// <summary>
        /// Array lengths per mode: XYZ has 5, Fit and FitB have 2, the H and V variants have 3, and
        /// FitR has at least 6. FitR never trims; the other modes trim extra trailing values.
        /// </summary>
        private void AdjustArrayLength() {
            switch (ZoomMode) {
                case PdfDestinationZoomMode.XYZ:
                    for (; DestinationArray.Length > 5; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }

                    for (; DestinationArray.Length < 5; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
                case PdfDestinationZoomMode.Fit:
                case PdfDestinationZoomMode.FitB:
                    for (; DestinationArray.Length > 2; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }
                    break;
                case PdfDestinationZoomMode.FitH:
                case PdfDestinationZoomMode.FitV:
                case PdfDestinationZoomMode.FitBH:
                case PdfDestinationZoomMode.FitBV:
                    for (; DestinationArray.Length > 3; ) {
                        DestinationArray.RemoveAt(DestinationArray.Length - 1);
                    }

                    for (; DestinationArray.Length < 3; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
                case PdfDestinationZoomMode.FitR:
                    for (; DestinationArray.Length < 6; ) {
                        DestinationArray.Add(new PdfCosNumber(0d));
                    }
                    break;
            }
        }
    }

    public class PdfPageDirectDestination : PdfPageDestination {
        private PdfPage page;

        public PdfPageDirectDestination() {
            type = PdfDestinationType.PageDestination;
        }

        internal PdfPageDirectDestination(PdfCosArray directDestination) {
            DestinationArray = directDestination;

            type = PdfDestinationType.PageDestination;
        }

        public PdfPage Page {
            get { return page; }
            set {
                // The first element holds the page's container, or a null object when the page is
                // cleared.
                if (page != value) {
                    page = value;

                    if (page == null) {
                        DestinationArray[0] = new PdfCosNull();
                    }
                    else {
                        DestinationArray[0] = page.ContentStreamContainer;
                    }
                }
            }
        }

        public override double Top {
            get {
                double top = base.Top;

                if (Page != null) {
                    // Top is returned as a distance from the top edge of the page. For example,
                    // stored 692 on a page of height 792 reads as 100.
                    top = Page.Height - top;
                }

                return top;
            }
            set {
                // With a page, the stored top and left depend on the page rotation. A rotation
                // outside 0/90/180/270 stores top 0 and keeps left. Without a page, the value is
                // stored as is.
                double top = 0;
                double left = Left;

                if (Page != null) {
                    switch (Page.Rotation) {
                        case 0:
                            top = Page.Height - value;
                            break;
                        case 90:
                            left = value;
                            top = 0;
                            break;
                        case 180:
                            left = Page.Width;
                            top = value;
                            break;
                        case 270:
                            top = Page.Width;
                            left = Page.Height - value;
                            break;
                        default:
                            break;
                    }
                }
                else {
                    top = value;
                }

                base.Top = top;
                Left = left;
            }
        }
    }

    public class PdfPageNumberDestination : PdfPageDestination {
        public PdfPageNumberDestination() {
            type = PdfDestinationType.PageNumberDestination;
        }

        internal PdfPageNumberDestination(PdfCosArray destination) {
            DestinationArray = destination;

            type = PdfDestinationType.PageNumberDestination;
        }

        public int PageNumber {
            get {
                PdfCosNumber pageNumber = DestinationArray[0] as PdfCosNumber;

                // The getter assumes the first element is a number.
                return (int)pageNumber.Value;
            }
            set {
                // Negative page numbers are rejected. A first element that is not a number is
                // replaced with a new number.
                if (value < 0) {
                    throw new ArgumentOutOfRangeException(Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211726), Mivoza.Pdf.Pcl.XmlFileSite.SaveToolbox(211747));
                }

                PdfCosNumber pageNumber = DestinationArray[0] as PdfCosNumber;

                if (pageNumber == null) {
                    pageNumber = new PdfCosNumber();
                    DestinationArray[0] = pageNumber;
                }

                pageNumber.Value = value;
            }
        }
    }
}

namespace Mivoza.Pdf.Pcl {
    internal class VersionInfo {
        private const string ProductVersion = "6.3.0";
        internal const string AssemblyVersion = "6.3.0.1";
        internal const string FileVersion = "6.3.0";
    }
}
