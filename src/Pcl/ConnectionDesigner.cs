/*
 * Reads a PDF file's cross-reference data and turns its objects into in-memory COS objects on
 * demand. LoadXref checks the header, finds the startxref offset in the file tail and follows the
 * chain of xref tables and xref streams. It fills xrefEntries by object number and appends one
 * trailer per section, while RebuildXrefTable fills the same state by scanning the file token by
 * token. LoadIndirectObject is the one path from a reference to an object: it seeks and parses the
 * object, or unpacks an object stream, and caches the result in the entry so later calls reuse it.
 * LoadXref or RebuildXrefTable must run before anything that reads trailers[0] or xrefEntries,
 * LoadCatalog before the catalog-based loaders, and LoadPageTreeRoot before GetPage and the page
 * extractors, since it sets pageCount.
 */
namespace Mivoza.Pdf.Pcl {
    using Mivoza.Pdf;
    using Mivoza.Pdf.Core;
    using Mivoza.Pdf.Core.Cos;
    using Mivoza.Pdf.Core.Security;
    using System;
    using System.Collections.Generic;
    using System.IO;
    
    /// <summary>
    /// Holds one document's reading state: the stream reader, the parser bound to it, the xref
    /// entries with their cached objects, the trailers, and the catalog and page data derived from
    /// them. Methods change the loaded COS objects in place, replacing references with the objects
    /// they point to.
    /// </summary>
    internal class ConnectionDesigner {
        
        /// <summary>
        /// Token kind accepted as numeric: every comparison against it is followed by ParseNumber
        /// on the token bytes. It is the default value of DatabaseQueue.
        /// </summary>
        private const DatabaseQueue NumberToken = default(DatabaseQueue);
        
        /// <summary>
        /// Scratch space shared by the tokenizer, the parser, stream-data reads, the header read
        /// and object-stream unpacking; any call may overwrite what an earlier one left in it.
        /// </summary>
        private byte[] buffer = new byte[65536];
        
        /// <summary>
        /// Reader over the document stream, shared by the parser and by the direct seeks and reads
        /// in this class.
        /// </summary>
        private ContextResolver reader;
        
        /// <summary>
        /// Parser that tokenizes from the reader above; LoadSecurityHandler gives it the document's
        /// security handler, so objects parsed afterwards are read through that handler.
        /// </summary>
        private BookmarkSet parser;
        
        /// <summary>
        /// Null until LoadSecurityHandler or CheckPassword runs; both set RegistryTable first and
        /// replace it only when an encryption dictionary is found.
        /// </summary>
        private PdfSecurityHandler securityHandler;
        
        /// <summary>
        /// Set only by LoadSecurityHandler, and only when the trailer's reference resolves to a
        /// dictionary container.
        /// </summary>
        private PdfCosDictionaryContainer encryptDictionary;
        
        /// <summary>
        /// Offset parsed after the last startxref keyword in the file tail; -1 when none was found.
        /// </summary>
        private long startXRef;
        
        /// <summary>
        /// Becomes true when any section of the xref chain is an xref stream, even if table
        /// sections were also read.
        /// </summary>
        private bool isXRefStream;
        
        /// <summary>
        /// One entry per xref section in the order read, starting with the section at startXRef;
        /// table trailers are converted to streams so both kinds share a type. RebuildXrefTable
        /// appends one synthesized trailer, and trailers[0] is the one the loaders read.
        /// </summary>
        private List<PdfCosStream> trailers;
        
        /// <summary>
        /// Wrapper built over the root dictionary by LoadCatalog or SetCatalogFromTrailer; the
        /// page, name-tree and outline loaders all start from it.
        /// </summary>
        private MenuItemFactory catalog;
        
        /// <summary>
        /// Optional-content dictionary set by LoadOptionalContentProperties; null when the catalog
        /// has none.
        /// </summary>
        private PdfCosDictionary ocProperties;
        
        /// <summary>
        /// Info dictionary from the trailer, or null when absent or not a dictionary container.
        /// </summary>
        private PdfCosDictionaryContainer info;
        
        /// <summary>
        /// Indexed by object number, and a null slot has no entry. Sections are read newest first
        /// and slots are filled only while null, so the first section that lists an object decides
        /// its entry. Each entry's ResolvedObject caches the loaded object.
        /// </summary>
        private DiskDictionary[] xrefEntries;
        
        /// <summary>
        /// Page-tree leaves in tree order, filled by LoadPageTree; CollectPages also appends to it.
        /// </summary>
        private List<PdfCosObject> pageList;
        
        /// <summary>
        /// GenerateXmlFile values of page leaves in tree order; GetPageIndex returns a position in
        /// this list.
        /// </summary>
        private List<long> pageObjectNumbers;
        
        /// <summary>
        /// Read by LoadPageTreeRoot; GetPage and the extractors reject any index outside 0 to
        /// pageCount - 1.
        /// </summary>
        private int pageCount;

        /// <summary>
        /// Set only by ReadHeader.
        /// </summary>
        private string headerVersion;
        
        /// <summary>
        /// xrefEntries and catalog stay null here; methods that index them need the xref and the
        /// catalog loaded first.
        /// </summary>
        internal ConnectionDesigner(Stream stream) {
            this.reader = new ContextResolver(stream);
            this.parser = new BookmarkSet(this.reader);
            this.trailers = new List<PdfCosStream>();
            this.pageList = new List<PdfCosObject>();
            this.pageObjectNumbers = new List<long>();
        }
        
        /// <summary>
        /// Loads the encryption dictionary through a RegistryTable handler, then replaces that
        /// handler with a standard security handler authenticated against password and the first
        /// document identifier bytes. The handler is also given to the parser, so every object
        /// parsed afterwards goes through it. When the trailer entry is missing, is not an indirect
        /// reference, or does not resolve to a dictionary container, RegistryTable stays in place
        /// and the parser is left unchanged.
        /// </summary>
        internal void LoadSecurityHandler(string password) {
            // Set before the lookup so that the encryption dictionary itself is loaded with
            // RegistryTable, since the standard handler is built from that dictionary.
            this.securityHandler = new RegistryTable();
            // Only an indirect reference under this key is accepted; a direct value leaves
            // RegistryTable in place.
            DockingPaneProvider encryptReference = this.trailers[0][XmlFileSite.SaveToolbox(156340)] as DockingPaneProvider;
            if ((encryptReference != null)) {
                PdfCosDictionaryContainer encryptDictionary = this.LoadIndirectObject(encryptReference, this.securityHandler) as PdfCosDictionaryContainer;
                if ((encryptDictionary != null)) {
                    PdfCosArray documentId = this.trailers[0][XmlFileSite.SaveToolbox(156357)] as PdfCosArray;
                    // Takes the first element of the array under the SaveToolbox(156357) key as
                    // raw bytes for the handler.
                    byte[] idBytes = (documentId[0] as PdfCosString).BinaryValue;
                    // Assigned before authentication, so the field stays set even if
                    // CreateAndAuthenticate throws.
                    this.encryptDictionary = encryptDictionary;
                    this.securityHandler = PdfStandardSecurityHandler.CreateAndAuthenticate(encryptDictionary, idBytes, password);
                    // Only this method gives the handler to the parser; CheckPassword replaces the
                    // field but leaves the parser as it was.
                    this.parser.SecurityHandler = this.securityHandler;
                }
            }
        }
        
        /// <summary>
        /// Tests a password without installing it for parsing. passwordType 1 checks it as a user
        /// password and 2 as an owner password, each with the first two keys the handler derivation
        /// returns; any other value, or a file without an encryption reference, returns true. Only
        /// the securityHandler field changes; encryptDictionary and the parser's handler are left
        /// alone.
        /// </summary>
        internal bool CheckPassword(string password, int passwordType) {
            bool result = true;
            this.securityHandler = new RegistryTable();
            DockingPaneProvider encryptReference = this.trailers[0][XmlFileSite.SaveToolbox(156340)] as DockingPaneProvider;
            if ((encryptReference != null)) {
                PdfCosDictionaryContainer encryptDictionary = this.LoadIndirectObject(encryptReference, this.securityHandler) as PdfCosDictionaryContainer;
                if ((encryptDictionary != null)) {
                    PdfCosArray documentId = this.trailers[0][XmlFileSite.SaveToolbox(156357)] as PdfCosArray;
                    byte[] idBytes = (documentId[0] as PdfCosString).BinaryValue;
                    byte[] firstKey;
                    byte[] secondKey;
                    byte[] thirdKey;
                    byte[] fourthKey;
                    byte[] fifthKey;
                    // Derives five keys from the dictionary and the password; only firstKey and
                    // secondKey are used below.
                    this.securityHandler = PdfStandardSecurityHandler.CreateFromEncryptionDictionary(encryptDictionary, idBytes, password, out firstKey, out secondKey, out thirdKey, out fourthKey, out fifthKey);
                    int kind = passwordType;
                    switch (kind) {
                        case 1:
                            result = (this.securityHandler as PdfStandardSecurityHandler).CheckUserPassword(firstKey, secondKey);
                            break;
                        case 2:
                            result = (this.securityHandler as PdfStandardSecurityHandler).CheckOwnerPassword(firstKey, secondKey);
                            break;
                    }
                }
            }
            // Also true when the trailer reference does not resolve to a dictionary container,
            // since no check runs then.
            return result;
        }
        
        /// <summary>
        /// Throws NodeAttribute when the trailer's Root is not an indirect reference or does not
        /// load as a dictionary container. The catalog keeps the root's DisconnectPane in both
        /// DisconnectPane and GenerateXmlFile.
        /// </summary>
        internal void LoadCatalog() {
            DockingPaneProvider rootReference = this.trailers[0][PdfNames.Root] as DockingPaneProvider;
            if ((rootReference == null)) {
                throw new NodeAttribute(XmlFileSite.SaveToolbox(156364));
            }
            PdfCosDictionaryContainer root = this.LoadIndirectObject(rootReference, this.securityHandler) as PdfCosDictionaryContainer;
            if ((root == null)) {
                throw new NodeAttribute(XmlFileSite.SaveToolbox(156441));
            }
            this.catalog = new MenuItemFactory(root);
            this.catalog.DisconnectPane = root.DisconnectPane;
            this.catalog.GenerateXmlFile = root.DisconnectPane;
            // Replaces the cached root with the catalog wrapper, so later LoadIndirectObject calls
            // for the root number return this MenuItemFactory and not the plain container.
            this.xrefEntries[((int)(root.DisconnectPane))].ResolvedObject = this.catalog;
        }
        
        /// <summary>
        /// Loads the optional-content dictionary, whether the catalog holds it directly or by
        /// reference, and keeps it in ocProperties. Inside it, the D dictionary and that
        /// dictionary's ON, OFF and Locked arrays are resolved and written back in place of their
        /// references, so later readers find direct values. An indirect OCProperties is not written
        /// back into the catalog, and a value of the wrong type is skipped without error.
        /// </summary>
        internal void LoadOptionalContentProperties() {
            this.ocProperties = this.catalog[PdfNames.OCProperties] as PdfCosDictionary;
            if ((this.ocProperties == null)) {
                DockingPaneProvider ocReference = this.catalog[PdfNames.OCProperties] as DockingPaneProvider;
                if ((ocReference != null)) {
                    this.ocProperties = this.LoadIndirectObject(ocReference, this.securityHandler) as PdfCosDictionary;
                }
            }
            if ((this.ocProperties != null)) {
                PdfCosDictionary defaultConfig = this.ocProperties[PdfNames.D] as PdfCosDictionary;
                if ((defaultConfig == null)) {
                    DockingPaneProvider defaultReference = this.ocProperties[PdfNames.D] as DockingPaneProvider;
                    if ((defaultReference != null)) {
                        defaultConfig = this.LoadIndirectObject(defaultReference, this.securityHandler) as PdfCosDictionary;
                        if ((defaultConfig != null)) {
                            // Written back only when the reference loads as a dictionary;
                            // otherwise the reference stays and the ON, OFF and Locked steps are
                            // skipped.
                            this.ocProperties[PdfNames.D] = defaultConfig;
                        }
                    }
                }
                if ((defaultConfig != null)) {
                    PdfCosArray onArray = defaultConfig[PdfNames.ON] as PdfCosArray;
                    if ((onArray == null)) {
                        DockingPaneProvider onReference = defaultConfig[PdfNames.ON] as DockingPaneProvider;
                        if ((onReference != null)) {
                            onArray = this.LoadIndirectObject(onReference, this.securityHandler) as PdfCosArray;
                            if ((onArray != null)) {
                                defaultConfig[PdfNames.ON] = onArray;
                            }
                        }
                    }
                    // Same resolve-and-store step as ON; the three arrays are handled
                    // independently, so a missing one does not stop the others.
                    PdfCosArray offArray = defaultConfig[PdfNames.OFF] as PdfCosArray;
                    if ((offArray == null)) {
                        DockingPaneProvider offReference = defaultConfig[PdfNames.OFF] as DockingPaneProvider;
                        if ((offReference != null)) {
                            offArray = this.LoadIndirectObject(offReference, this.securityHandler) as PdfCosArray;
                            if ((offArray != null)) {
                                defaultConfig[PdfNames.OFF] = offArray;
                            }
                        }
                    }
                    PdfCosArray lockedArray = defaultConfig[PdfNames.Locked] as PdfCosArray;
                    if ((lockedArray == null)) {
                        DockingPaneProvider lockedReference = defaultConfig[PdfNames.Locked] as DockingPaneProvider;
                        if ((lockedReference != null)) {
                            lockedArray = this.LoadIndirectObject(lockedReference, this.securityHandler) as PdfCosArray;
                            if ((lockedArray != null)) {
                                defaultConfig[PdfNames.Locked] = lockedArray;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only an indirect Info reference is followed; a direct dictionary or a missing key leaves
        /// info null.
        /// </summary>
        internal void LoadInfo() {
            DockingPaneProvider infoReference = this.trailers[0][PdfNames.Info] as DockingPaneProvider;
            if ((infoReference != null)) {
                this.info = this.LoadIndirectObject(infoReference, this.securityHandler) as PdfCosDictionaryContainer;
            }
        }
        
        /// <summary>
        /// Expects catalog Pages to already hold a dictionary, as LoadPageTreeRoot stores it.
        /// CollectPages runs first to replace referenced kids with loaded objects; its entries in
        /// pageList are then discarded, and LoadPageTree walks the tree again to fill pageList and
        /// pageObjectNumbers with the leaves.
        /// </summary>
        internal void LoadFullPageTree() {
            PdfCosDictionary pages = this.catalog[PdfNames.Pages] as PdfCosDictionary;
            this.CollectPages(pages);
            this.pageList.Clear();
            this.LoadPageTree(pages);
        }
        
        /// <summary>
        /// Loads the page-tree root and stores it back into the catalog in place of the reference.
        /// A loaded plain dictionary is wrapped in a new container carrying the reference's object
        /// number; a Cos-typed object is already a container and is used as it is. Throws
        /// NodeAttribute when Pages is not a reference, fails to load, or loads as any other type.
        /// </summary>
        internal PdfCosDictionary LoadPageTreeRoot() {
            DockingPaneProvider pagesReference = this.catalog[PdfNames.Pages] as DockingPaneProvider;
            if ((pagesReference == null)) {
                throw new NodeAttribute(XmlFileSite.SaveToolbox(156512));
            }
            PdfCosDictionaryContainer pages = null;
            PdfCosObject pagesObject = this.LoadIndirectObject(pagesReference, this.securityHandler);
            if (((pagesObject == null) 
                        || ((pagesObject.Type != PdfCosObjectType.Dictionary) 
                        && (pagesObject.Type != PdfCosObjectType.Cos)))) {
                throw new NodeAttribute(XmlFileSite.SaveToolbox(156599));
            }
            if ((pagesObject.Type == PdfCosObjectType.Dictionary)) {
                pages = new PdfCosDictionaryContainer(pagesObject as PdfCosDictionary);
                pages.DisconnectPane = pagesReference.ObjectNumber;
                pages.GenerateXmlFile = pagesReference.ObjectNumber;
            }
            else {
                pages = pagesObject as PdfCosDictionaryContainer;
            }
            this.catalog[PdfNames.Pages] = pages;
            // An indirect Count is loaded and stored directly on the root.
            if (((pages[PdfNames.Count] != null) 
                        && (pages[PdfNames.Count].Type == PdfCosObjectType.IndirectReference))) {
                PdfCosObject count = this.LoadIndirectObject(pages[PdfNames.Count] as DockingPaneProvider, this.securityHandler);
                pages[PdfNames.Count] = count;
            }
            // A missing or non-integer value gives 0, and then every page index is out of range
            // for GetPage.
            this.pageCount = pages.GetIntegerOrDefault(XmlFileSite.SaveToolbox(156672), 0);
            return pages;
        }
        
        /// <summary>
        /// Walks the page tree and replaces each referenced kid with its loaded object. A node
        /// whose kids length differs from its count value is treated as holding subtrees and is
        /// descended; when the two are equal the kids are taken as pages and appended to pageList
        /// as they stand, possibly still references. For example, a root with count 5 and two kids
        /// recurses, while a node with count 3 and three kids is appended without loading. A kid
        /// held directly is not descended.
        /// </summary>
        private void CollectPages(PdfCosDictionary node) {
            // The marker key is set while a node is being visited, so reaching the same node again
            // through a cycle returns at once.
            if ((node[XmlFileSite.SaveToolbox(156685)] != null)) {
                return;
            }
            node[XmlFileSite.SaveToolbox(156685)] = PdfCosNull.Instance;
            PdfCosArray kids = node[PdfNames.Kids] as PdfCosArray;
            if ((kids == null)) {
                DockingPaneProvider kidsReference = node[PdfNames.Kids] as DockingPaneProvider;
                if ((kidsReference != null)) {
                    kids = this.LoadIndirectObject(kidsReference, this.securityHandler) as PdfCosArray;
                }
            }
            int count = node.GetIntegerOrDefault(XmlFileSite.SaveToolbox(156672), 0);
            if ((kids != null)) {
                if ((kids.Length != count)) {
                    for (int i = 0; (i 
                                < kids.Length); i = (i + 1)) {
                        DockingPaneProvider kidReference = kids[i] as DockingPaneProvider;
                        if ((kidReference != null)) {
                            PdfCosObject kid = this.LoadIndirectObject(kidReference, this.securityHandler);
                            if ((kid != null)) {
                                kids[i] = kid;
                                this.CollectPages(kid as PdfCosDictionaryContainer);
                            }
                        }
                    }
                    // Cleared after the replacements so resolving references here is not left
                    // marked as a change; the node is cleared the same way once its marker is
                    // removed.
                    kids.IsModified = false;
                }
                else {
                    for (int i = 0; (i 
                                < kids.Length); i = (i + 1)) {
                        this.pageList.Add(kids[i]);
                    }
                }
            }
            node.RemoveKey(XmlFileSite.SaveToolbox(156685));
            node.IsModified = false;
        }
        
        /// <summary>
        /// Walks the page tree depth-first, replacing the Kids and Parent references and each
        /// referenced kid with loaded objects. A node without a Kids array is a leaf: it is
        /// appended to pageList and its GenerateXmlFile to pageObjectNumbers. A kid that cannot be
        /// loaded as a dictionary is removed from Kids, and the Count of this node and of every
        /// ancestor is lowered by one.
        /// </summary>
        private void LoadPageTree(PdfCosDictionary node) {
            if ((node[XmlFileSite.SaveToolbox(156685)] != null)) {
                return;
            }
            node[XmlFileSite.SaveToolbox(156685)] = PdfCosNull.Instance;
            PdfCosArray kids = node[PdfNames.Kids] as PdfCosArray;
            if ((kids == null)) {
                DockingPaneProvider kidsReference = node[PdfNames.Kids] as DockingPaneProvider;
                if ((kidsReference != null)) {
                    kids = this.LoadIndirectObject(kidsReference, this.securityHandler) as PdfCosArray;
                }
            }
            DockingPaneProvider parentReference = node[PdfNames.Parent] as DockingPaneProvider;
            if ((parentReference != null)) {
                // Resolved before the kids so that, when a kid is removed below, the Count walk
                // finds Parent as a direct dictionary on this node and on the ancestors already
                // visited.
                node[PdfNames.Parent] = this.LoadIndirectObject(parentReference, this.securityHandler);
            }
            if ((kids != null)) {
                for (int i = 0; (i 
                            < kids.Length); i = (i + 1)) {
                    PdfCosDictionary kid = kids[i] as PdfCosDictionary;
                    if ((kid == null)) {
                        DockingPaneProvider kidReference = kids[i] as DockingPaneProvider;
                        if ((kidReference != null)) {
                            kid = this.LoadIndirectObject(kidReference, this.securityHandler) as PdfCosDictionary;
                        }
                    }
                    if ((kid != null)) {
                        kids[i] = kid;
                        this.LoadPageTree(kid as PdfCosDictionaryContainer);
                    }
                    else {
                        // The index steps back one so the element that moved into slot i is
                        // examined next.
                        kids.RemoveAt(i);
                        i = (i - 1);
                        PdfCosDictionary current = node;
                        PdfCosDictionary parent = node;
                        // Lowers each nonzero Count up the Parent chain. Example: a missing kid
                        // under a node with Count 4 whose parent has Count 10 leaves them at 3 and
                        // 9; a Count of 0 stays 0. The walk ends at a node without Parent.
                        for (; (current != null); current = parent) {
                            int count = current.GetIntegerOrDefault(PdfNames.Count, 0);
                            if ((count != 0)) {
                                count = (count - 1);
                                current[PdfNames.Count] = new PdfCosNumber(((double)(count)));
                            }
                            parent = current[PdfNames.Parent] as PdfCosDictionary;
                            if ((parent == null)) {
                                DockingPaneProvider currentParentReference = (current[PdfNames.Parent] as DockingPaneProvider);
                                if ((currentParentReference != null)) {
                                    // A Parent still held by reference is loaded for the walk but
                                    // not written back.
                                    parent = (this.LoadIndirectObject(currentParentReference, this.securityHandler) as PdfCosDictionary);
                                }
                            }
                        }
                    }
                }
                kids.IsModified = false;
            }
            else {
                this.pageList.Add(node);
                // The cast requires each leaf to be a PdfCosDictionaryContainer.
                this.pageObjectNumbers.Add((node as PdfCosDictionaryContainer).GenerateXmlFile);
            }
            node.RemoveKey(XmlFileSite.SaveToolbox(156685));
            node.IsModified = false;
        }
        
        /// <summary>
        /// Descends the page tree from the catalog's Pages dictionary, through LoadPageKids at the
        /// root and LoadPageTree below it.
        /// </summary>
        internal void LoadPages() {
            PdfCosDictionary pages = this.catalog[PdfNames.Pages] as PdfCosDictionary;
            this.LoadPageKids(pages);
        }
        
        /// <summary>
        /// Like LoadPageTree at the root level, except that kids which fail to load are kept,
        /// Parent is not resolved, and a root without Kids adds only its number to
        /// pageObjectNumbers, not to pageList. Each loaded kid is handed to LoadPageTree, which
        /// fills pageList and pageObjectNumbers for its subtree.
        /// </summary>
        private void LoadPageKids(PdfCosDictionary node) {
            if ((node[XmlFileSite.SaveToolbox(156685)] != null)) {
                return;
            }
            node[XmlFileSite.SaveToolbox(156685)] = PdfCosNull.Instance;
            PdfCosArray kids = node[PdfNames.Kids] as PdfCosArray;
            if ((kids == null)) {
                DockingPaneProvider kidsReference = (node[PdfNames.Kids] as DockingPaneProvider);
                if ((kidsReference != null)) {
                    kids = (this.LoadIndirectObject(kidsReference, this.securityHandler) as PdfCosArray);
                }
            }
            if ((kids != null)) {
                for (int i = 0; (i 
                            < kids.Length); i = (i + 1)) {
                    PdfCosDictionary kid = kids[i] as PdfCosDictionary;
                    if ((kid == null)) {
                        DockingPaneProvider kidReference = kids[i] as DockingPaneProvider;
                        if ((kidReference != null)) {
                            kid = this.LoadIndirectObject(kidReference, this.securityHandler) as PdfCosDictionary;
                        }
                    }
                    if ((kid != null)) {
                        kids[i] = kid;
                        this.LoadPageTree(kid as PdfCosDictionaryContainer);
                    }
                }
                kids.IsModified = false;
            }
            else {
                this.pageObjectNumbers.Add((node as PdfCosDictionaryContainer).GenerateXmlFile);
            }
            node.RemoveKey(XmlFileSite.SaveToolbox(156685));
            node.IsModified = false;
        }
        
        /// <summary>
        /// Loads every xref entry that has no cached object yet, in object-number order. Plain
        /// entries are parsed at their offsets, object-stream entries are unpacked from their
        /// container, and free entries become PdfCosNull; entries of any other kind stay uncached.
        /// Unlike LoadIndirectObject, dictionaries unpacked here are not wrapped in containers.
        /// </summary>
        internal void LoadAllObjects() {
            for (int i = 0; (i 
                        < this.xrefEntries.Length); i = (i + 1)) {
                if (((this.xrefEntries[i] != null) 
                            && (this.xrefEntries[i].ResolvedObject == null))) {
                    switch (this.xrefEntries[i].Kind) {
                        case 'n':
                            this.reader.Seek(this.xrefEntries[i].Offset, SeekOrigin.Begin);
                            this.xrefEntries[i].ResolvedObject = this.parser.ParseIndirectObject(this.buffer);
                            PdfCosStream stream = this.xrefEntries[i].ResolvedObject as PdfCosStream;
                            // Streams whose data was already read, or that have no data offset,
                            // need no further work.
                            if (((stream == null) 
                                        || ((stream.DataOffset <= 0) 
                                        || (stream.InternalStream != null)))) {
                                continue;
                            }
                            // Only a Length given by reference is read here; a stream with a
                            // direct Length is left as parsed.
                            DockingPaneProvider lengthReference = stream[PdfNames.Length] as DockingPaneProvider;
                            if ((lengthReference == null)) {
                                continue;
                            }
                            PdfCosNumber length = this.LoadIndirectObject(lengthReference, this.securityHandler) as PdfCosNumber;
                            if ((length == null)) {
                                // When the referenced Length does not load as a number, the length
                                // is estimated as Width times Height times 3; for example 100 by
                                // 50 gives 15000 bytes, and a stream without those keys gets 0.
                                int width = stream.GetIntegerOrDefault(PdfNames.Width, 0);
                                int height = stream.GetIntegerOrDefault(PdfNames.Height, 0);
                                length = new PdfCosNumber(((width * height) 
                                                * 3));
                            }
                            if ((length == null)) {
                                continue;
                            }
                            this.reader.Seek(stream.DataOffset, SeekOrigin.Begin);
                            // The stream's own object and generation numbers go to the handler's
                            // stream decoder, and the data is read from DataOffset using the
                            // shared buffer.
                            stream.InternalStream = this.parser.ReadStreamData(((int)(length.Value)), ((int)(stream.DisconnectPane)), ((int)(stream.GenerationNumber)), this.securityHandler.StreamHandler(stream), this.buffer);
                            break;
                        case 'o':
                            // For an object-stream entry the Offset field holds the containing
                            // stream's object number, which is loaded as generation 0 before its
                            // objects are unpacked.
                            DockingPaneProvider containerReference = new DockingPaneProvider(((int)(this.xrefEntries[i].Offset)), 0);
                            PdfCosStream objectStream = this.LoadIndirectObject(containerReference, this.securityHandler) as PdfCosStream;
                            this.LoadObjectStream(objectStream, i);
                            break;
                        case 'f':
                            this.xrefEntries[i].ResolvedObject = PdfCosNull.Instance;
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Finds name in the catalog, or failing that in the Names dictionary, loading Names and
        /// storing it into the catalog when needed. A referenced value is loaded and written back
        /// to whichever dictionary held it, and a dictionary or array value then has its nested
        /// references resolved without detaching. Nothing changes when name is in neither place.
        /// </summary>
        internal void ResolveCatalogEntry(string name) {
            PdfCosDictionary owner = this.catalog;
            PdfCosObject value = owner[name];
            if ((value == null)) {
                PdfCosDictionary names = this.catalog[PdfNames.Names] as PdfCosDictionary;
                if ((names == null)) {
                    DockingPaneProvider namesReference = this.catalog[PdfNames.Names] as DockingPaneProvider;
                    if ((namesReference != null)) {
                        names = (this.LoadIndirectObject(namesReference, this.securityHandler) as PdfCosDictionary);
                        if ((names != null)) {
                            this.catalog[PdfNames.Names] = names;
                        }
                    }
                }
                if ((names != null)) {
                    owner = names;
                    value = owner[name];
                }
            }
            if (((value != null) 
                        && (value.Type == PdfCosObjectType.IndirectReference))) {
                value = this.LoadIndirectObject(value as DockingPaneProvider, this.securityHandler);
            }
            if ((value != null)) {
                owner[name] = value;
                if ((((value.Type == PdfCosObjectType.Cos) 
                            || (value.Type == PdfCosObjectType.Dictionary)) 
                            || (value.Type == PdfCosObjectType.Array))) {
                    this.ResolveReferences(value, false);
                }
            }
        }
        
        /// <summary>
        /// Runs CollectPages over the catalog's Pages first, so referenced page-tree kids are
        /// loaded and cached before the outline references are resolved. The outline dictionary is
        /// resolved with detach set and returned; when it was found by reference it is not written
        /// back into the catalog. Returns null when there is no outline dictionary.
        /// </summary>
        internal PdfCosDictionary LoadOutlines() {
            this.CollectPages(this.catalog[PdfNames.Pages] as PdfCosDictionary);
            PdfCosDictionary outlines = this.catalog[PdfNames.Outlines] as PdfCosDictionary;
            if ((outlines == null)) {
                DockingPaneProvider outlinesReference = this.catalog[PdfNames.Outlines] as DockingPaneProvider;
                if ((outlinesReference != null)) {
                    outlines = (this.LoadIndirectObject(outlinesReference, this.securityHandler) as PdfCosDictionary);
                }
            }
            if ((outlines != null)) {
                this.ResolveReferences(outlines, true);
            }
            return outlines;
        }
        
        /// <summary>
        /// Resolves the JavaScript name tree under the catalog's Names dictionary. A referenced
        /// Names dictionary and a referenced subtree are each loaded and written back, and the
        /// subtree's nested references are then resolved with detach set. Missing entries leave
        /// everything unchanged.
        /// </summary>
        internal void LoadJavaScript() {
            PdfCosDictionary names = this.catalog[PdfNames.Names] as PdfCosDictionary;
            if ((names == null)) {
                DockingPaneProvider namesReference = this.catalog[PdfNames.Names] as DockingPaneProvider;
                if ((namesReference != null)) {
                    names = (this.LoadIndirectObject(namesReference, this.securityHandler) as PdfCosDictionary);
                    if ((names != null)) {
                        this.catalog[PdfNames.Names] = names;
                    }
                }
            }
            if ((names != null)) {
                PdfCosDictionary javaScript = names[PdfNames.JavaScript] as PdfCosDictionary;
                if ((javaScript == null)) {
                    DockingPaneProvider javaScriptReference = names[PdfNames.JavaScript] as DockingPaneProvider;
                    if ((javaScriptReference != null)) {
                        javaScript = (this.LoadIndirectObject(javaScriptReference, this.securityHandler) as PdfCosDictionary);
                    }
                }
                if ((javaScript != null)) {
                    names[PdfNames.JavaScript] = javaScript;
                    this.ResolveReferences(javaScript, true);
                }
            }
        }
        
        /// <summary>
        /// Same steps as LoadJavaScript, applied to the EmbeddedFiles tree under Names.
        /// </summary>
        internal void LoadEmbeddedFiles() {
            PdfCosDictionary names = this.catalog[PdfNames.Names] as PdfCosDictionary;
            if ((names == null)) {
                DockingPaneProvider namesReference = (this.catalog[PdfNames.Names] as DockingPaneProvider);
                if ((namesReference != null)) {
                    names = (this.LoadIndirectObject(namesReference, this.securityHandler) as PdfCosDictionary);
                    if ((names != null)) {
                        this.catalog[PdfNames.Names] = names;
                    }
                }
            }
            if ((names != null)) {
                PdfCosDictionary embeddedFiles = (names[PdfNames.EmbeddedFiles] as PdfCosDictionary);
                if ((embeddedFiles == null)) {
                    DockingPaneProvider embeddedFilesReference = (names[PdfNames.EmbeddedFiles] as DockingPaneProvider);
                    if ((embeddedFilesReference != null)) {
                        embeddedFiles = (this.LoadIndirectObject(embeddedFilesReference, this.securityHandler) as PdfCosDictionary);
                    }
                }
                if ((embeddedFiles != null)) {
                    names[PdfNames.EmbeddedFiles] = embeddedFiles;
                    this.ResolveReferences(embeddedFiles, true);
                }
            }
        }
        
        /// <summary>
        /// Same steps as LoadJavaScript, applied to the Dests tree under Names.
        /// </summary>
        internal void LoadNamedDestinations() {
            PdfCosDictionary names = this.catalog[PdfNames.Names] as PdfCosDictionary;
            if ((names == null)) {
                DockingPaneProvider namesReference = this.catalog[PdfNames.Names] as DockingPaneProvider;
                if ((namesReference != null)) {
                    names = (this.LoadIndirectObject(namesReference, this.securityHandler) as PdfCosDictionary);
                    if ((names != null)) {
                        this.catalog[PdfNames.Names] = names;
                    }
                }
            }
            if ((names != null)) {
                PdfCosDictionary dests = names[PdfNames.Dests] as PdfCosDictionary;
                if ((dests == null)) {
                    DockingPaneProvider destsReference = names[PdfNames.Dests] as DockingPaneProvider;
                    if ((destsReference != null)) {
                        dests = this.LoadIndirectObject(destsReference, this.securityHandler) as PdfCosDictionary;
                    }
                }
                if ((dests != null)) {
                    names[PdfNames.Dests] = dests;
                    this.ResolveReferences(dests, true);
                }
            }
        }
        
        /// <summary>
        /// Resolves one level of the page's entries in place and returns the page. Annotations are
        /// resolved recursively when resolveAnnotations is set, Resources and six of its
        /// subdictionaries are loaded, and every other referenced value is replaced by its object.
        /// With wrapContents, a Contents reference to a Cos-typed object is replaced by a
        /// one-element array holding the same reference. The page and its resources have IsModified
        /// cleared afterwards.
        /// </summary>
        internal PdfCosDictionary ResolvePageEntries(int pageIndex, bool resolveAnnotations, bool wrapContents) {
            if (((pageIndex < 0) 
                        || (pageIndex >= this.pageCount))) {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(156702));
            }
            PdfCosDictionary page = this.GetPage(pageIndex);
            // Iterates over a snapshot of the keys, since the loop writes values back into the
            // page.
            string[] keys = page.Keys;
            foreach (string key in keys) {
                if ((key == XmlFileSite.SaveToolbox(156723))) {
                    if (resolveAnnotations) {
                        this.ResolveReferences(page[PdfNames.Annots], false);
                    }
                    continue;
                }
                // Keys are matched by SaveToolbox strings while values are read through PdfNames;
                // each branch ends with continue, so a matched key never reaches the general step
                // at the end of the loop.
                if ((key == XmlFileSite.SaveToolbox(588))) {
                    if (wrapContents) {
                        PdfCosObject contents = page[PdfNames.Contents];
                        if ((contents.Type != PdfCosObjectType.IndirectReference)) {
                            continue;
                        }
                        DockingPaneProvider contentsReference = contents as DockingPaneProvider;
                        long contentsNumber = contentsReference.ObjectNumber;
                        contents = this.LoadIndirectObject(contentsReference, this.securityHandler);
                        if ((contents.Type != PdfCosObjectType.Cos)) {
                            continue;
                        }
                        // Clears the cached object for the contents number, so the next
                        // LoadIndirectObject for it parses the object again from the file.
                        this.xrefEntries[((int)(contentsNumber))].ResolvedObject = null;
                        PdfCosArray contentsArray = new PdfCosArray();
                        contentsArray.Add(contentsReference);
                        // The array holds the original reference, not the loaded object.
                        page[PdfNames.Contents] = contentsArray;
                    }
                    continue;
                }
                if ((key == XmlFileSite.SaveToolbox(156738))) {
                    PdfCosObject resourcesObject = page[PdfNames.Resources];
                    // A referenced Resources value is loaded; a direct one is used as it is.
                    if ((resourcesObject.Type == PdfCosObjectType.IndirectReference)) {
                        resourcesObject = this.LoadIndirectObject(resourcesObject as DockingPaneProvider, this.securityHandler);
                    }
                    if ((resourcesObject == null)) {
                        continue;
                    }
                    page[PdfNames.Resources] = resourcesObject;
                    PdfCosDictionary resources = resourcesObject as PdfCosDictionary;
                    DockingPaneProvider fontReference = (resources[PdfNames.Font] as DockingPaneProvider);
                    if ((fontReference != null)) {
                        resources[PdfNames.Font] = this.LoadIndirectObject(fontReference, this.securityHandler);
                    }
                    DockingPaneProvider xObjectReference = (resources[PdfNames.XObject] as DockingPaneProvider);
                    if ((xObjectReference != null)) {
                        resources[PdfNames.XObject] = this.LoadIndirectObject(xObjectReference, this.securityHandler);
                    }
                    DockingPaneProvider colorSpaceReference = (resources[PdfNames.ColorSpace] as DockingPaneProvider);
                    if ((colorSpaceReference != null)) {
                        resources[PdfNames.ColorSpace] = this.LoadIndirectObject(colorSpaceReference, this.securityHandler);
                    }
                    DockingPaneProvider patternReference = (resources[PdfNames.Pattern] as DockingPaneProvider);
                    if ((patternReference != null)) {
                        resources[PdfNames.Pattern] = this.LoadIndirectObject(patternReference, this.securityHandler);
                    }
                    DockingPaneProvider shadingReference = (resources[PdfNames.Shading] as DockingPaneProvider);
                    if ((shadingReference != null)) {
                        resources[PdfNames.Shading] = this.LoadIndirectObject(shadingReference, this.securityHandler);
                    }
                    DockingPaneProvider propertiesReference = (resources[PdfNames.Properties] as DockingPaneProvider);
                    if ((propertiesReference != null)) {
                        resources[PdfNames.Properties] = this.LoadIndirectObject(propertiesReference, this.securityHandler);
                    }
                    // The reset comes after all six substitutions.
                    resources.IsModified = false;
                    continue;
                }
                // Any other referenced value is replaced by its loaded object, which is null when
                // the reference does not resolve.
                PdfCosObject value = (page[key]);
                if ((value.Type == PdfCosObjectType.IndirectReference)) {
                    value = this.LoadIndirectObject(value as DockingPaneProvider, this.securityHandler);
                    page[key] = value;
                }
            }
            // Cleared so the substitutions made here are not left marked as changes.
            page.IsModified = false;
            return page;
        }
        
        /// <summary>
        /// Returns a standalone copy of one page: a new container over the page that keeps its
        /// GenerateXmlFile, with all nested references resolved and detached, and with the five
        /// page boxes copied down from ancestors when the page lacks them. While this runs,
        /// xrefEntries is swapped for an array of DiskDictionary copies, so objects cached during
        /// the resolution land in those copies; the original array is put back before returning.
        /// </summary>
        internal PdfCosDictionary ExtractPageDictionary(int pageIndex) {
            if (((pageIndex < 0) 
                        || (pageIndex >= this.pageCount))) {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(156702));
            }
            DiskDictionary[] originalEntries = this.xrefEntries;
            DiskDictionary[] copiedEntries = new DiskDictionary[this.xrefEntries.Length];
            for (int i = 0; (i 
                        < copiedEntries.Length); i = (i + 1)) {
                // Each slot is built with the DiskDictionary copy constructor, so assignments to
                // ResolvedObject during this call go to the new entries.
                copiedEntries[i] = new DiskDictionary(this.xrefEntries[i]);
            }
            this.xrefEntries = copiedEntries;
            PdfCosDictionary page = this.GetPage(pageIndex);
            long objectNumber = (page as PdfCosDictionaryContainer).GenerateXmlFile;
            // The container is new, so setting DisconnectPane to 0 at the root of the detaching
            // walk affects this copy, not the page returned by GetPage.
            page = new PdfCosDictionaryContainer(page);
            (page as PdfCosDictionaryContainer).GenerateXmlFile = objectNumber;
            this.ResolveReferences(page, true);
            // Runs after resolution, so a Parent that became a direct dictionary is followed by
            // the second loop of InheritAttribute.
            this.InheritAttribute(page, PdfNames.MediaBox);
            this.InheritAttribute(page, PdfNames.CropBox);
            this.InheritAttribute(page, PdfNames.TrimBox);
            this.InheritAttribute(page, PdfNames.BleedBox);
            this.InheritAttribute(page, PdfNames.ArtBox);
            // Restoring the array drops the cache built during this call; later loads use the
            // original entries.
            this.xrefEntries = originalEntries;
            return page;
        }
        
        /// <summary>
        /// Copies an inherited page attribute onto a page that lacks it. Only array values count:
        /// the walk goes up the Parent chain and stops at the first ancestor holding an array under
        /// attributeName. For a Parent held by reference, the chain is followed through cached xref
        /// entries only, never loading, and stops at a missing entry or an uncached object; for a
        /// Parent held as a dictionary, it is followed directly. At most one of the two loops runs.
        /// Example: a page without MediaBox whose grandparent has one receives the grandparent's
        /// array.
        /// </summary>
        private void InheritAttribute(PdfCosDictionary page, PdfCosName attributeName) {
            if ((page[attributeName] == null)) {
                PdfCosArray inherited = null;
                if ((page[PdfNames.Parent] != null)) {
                    DockingPaneProvider parentReference = page[PdfNames.Parent] as DockingPaneProvider;
                    for (; (parentReference != null); ) {
                        DiskDictionary entry = this.XrefEntries[((int)(parentReference.ObjectNumber))];
                        if ((entry == null)) {
                            break;
                        }
                        PdfCosDictionary parentNode = (entry.ResolvedObject as PdfCosDictionary);
                        if ((parentNode == null)) {
                            break;
                        }
                        inherited = (parentNode[attributeName] as PdfCosArray);
                        if ((inherited != null)) {
                            break;
                        }
                        parentReference = (parentNode[PdfNames.Parent] as DockingPaneProvider);
                    }
                    PdfCosDictionary parent = page[PdfNames.Parent] as PdfCosDictionary;
                    for (; (parent != null); ) {
                        inherited = (parent[attributeName] as PdfCosArray);
                        if ((inherited != null)) {
                            break;
                        }
                        parent = (parent[PdfNames.Parent] as PdfCosDictionary);
                    }
                }
                if ((inherited != null)) {
                    page[attributeName] = inherited;
                }
            }
        }
        
        /// <summary>
        /// Builds a new dictionary from the page's MediaBox, CropBox, Rotate, Contents and
        /// Resources, after first copying inherited MediaBox and CropBox onto the live page, and
        /// resolves all its nested references with detach set. The result carries no Parent entry.
        /// </summary>
        internal PdfCosDictionary ExtractPageContentDictionary(int pageIndex) {
            if (((pageIndex < 0) 
                        || (pageIndex >= this.pageCount))) {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(156702));
            }
            PdfCosDictionary page = this.GetPage(pageIndex);
            // These calls change the page held in the tree, not a copy.
            this.InheritAttribute(page, PdfNames.MediaBox);
            this.InheritAttribute(page, PdfNames.CropBox);
            PdfCosDictionary result = new PdfCosDictionary();
            result[PdfNames.MediaBox] = page[PdfNames.MediaBox];
            result[PdfNames.CropBox] = page[PdfNames.CropBox];
            result[PdfNames.Rotate] = page[PdfNames.Rotate];
            result[PdfNames.Contents] = page[PdfNames.Contents];
            result[PdfNames.Resources] = page[PdfNames.Resources];
            this.ResolveReferences(result, true);
            this.InheritAttribute(result, PdfNames.MediaBox);
            this.InheritAttribute(result, PdfNames.CropBox);
            return result;
        }
        
        internal BookmarkSet Parser {
            get {
                return this.parser;
            }
        }
        
        internal PdfSecurityHandler SecurityHandler {
            get {
                return this.securityHandler;
            }
        }
        
        /// <summary>
        /// Gets the loaded file's encryption dictionary, or null when the file is not encrypted.
        /// </summary>
        internal PdfCosDictionaryContainer EncryptDictionary {
            get {
                return this.encryptDictionary;
            }
        }
        
        internal long StartXRef {
            get {
                return this.startXRef;
            }
        }
        
        internal bool IsXRefStream {
            get {
                return this.isXRefStream;
            }
        }
        
        internal MenuItemFactory Catalog {
            get {
                return this.catalog;
            }
        }
        
        internal PdfCosDictionary OptionalContentProperties {
            get {
                return this.ocProperties;
            }
        }
        
        internal PdfCosDictionaryContainer Info {
            get {
                return this.info;
            }
        }
        
        /// <summary>
        /// Returns the live array, not a copy; writes through it change what LoadIndirectObject
        /// returns.
        /// </summary>
        internal DiskDictionary[] XrefEntries {
            get {
                return this.xrefEntries;
            }
        }
        
        internal List<PdfCosObject> PageList {
            get {
                return this.pageList;
            }
        }
        
        /// <summary>
        /// Gets the version written in the file header, or null when no header was found.
        /// </summary>
        internal string HeaderVersion {
            get {
                return this.headerVersion;
            }
        }
        
        internal int PageCount {
            get {
                return this.pageCount;
            }
        }
        
        /// <summary>
        /// Throws NullReferenceException before any xref has been read, since xrefEntries is null
        /// until then.
        /// </summary>
        internal long XrefEntryCount {
            get {
                return this.xrefEntries.Length;
            }
        }
        
        /// <summary>
        /// Returns true only when the header marker is found, startxref gives a positive offset,
        /// the whole xref chain parses, and every plain entry's offset lies inside the file. For
        /// example, in a 1000-byte file an entry at offset 1000 fails the check. On false, whatever
        /// entries and trailers were read stay in place.
        /// </summary>
        internal bool LoadXref() {
            bool valid = false;
            if (this.ReadHeader()) {
                this.startXRef = this.FindStartXRef();
                if (((this.startXRef > 0) 
                            && this.ReadXrefChain(this.buffer, this.startXRef))) {
                    valid = true;
                    for (int i = 0; (i 
                                < this.xrefEntries.Length); i = (i + 1)) {
                        if (((this.xrefEntries[i] != null) 
                                    && (this.xrefEntries[i].Kind == 'n'))) {
                            if (((this.xrefEntries[i].Offset < 0) 
                                        || (this.xrefEntries[i].Offset >= this.reader.Length))) {
                                valid = false;
                                break;
                            }
                        }
                    }
                }
            }
            return valid;
        }
        
        /// <summary>
        /// Accepts sizes from 0 to the file length plus one; for a 500-byte file, 0 to 501. Callers
        /// check each claimed size against it before allocating, so a size larger than this cannot
        /// grow the array.
        /// </summary>
        private bool IsValidXrefSize(long size) {
            return ((size >= 0) 
                        && (size <= (this.reader.Length + 1)));
        }
        
        /// <summary>
        /// Creates the array on first use and afterwards only grows it, copying the old slots
        /// across so entries from sections already read keep priority. A smaller size leaves the
        /// array as it is.
        /// </summary>
        private void EnsureXrefCapacity(long size) {
            if ((this.xrefEntries == null)) {
                this.xrefEntries = new DiskDictionary[size];
            }
            else if ((size 
                        > this.xrefEntries.Length)) {
                DiskDictionary[] entries = new DiskDictionary[size];
                Array.Copy(this.xrefEntries, 0, entries, 0, this.xrefEntries.Length);
                this.xrefEntries = entries;
            }
        }
        
        /// <summary>
        /// Reads up to the first 1024 bytes into the shared buffer and returns true when the
        /// five-byte header marker occurs in the buffer. The version is taken only when the bytes
        /// after the marker lie within the buffer; otherwise headerVersion keeps its previous
        /// value.
        /// </summary>
        internal bool ReadHeader() {
            this.reader.Seek(0, SeekOrigin.Begin);
            this.reader.Read(this.buffer, 0, 1024);
            byte[] header = new byte[] {
                    37,
                    80,
                    68,
                    70,
                    45};
            int position = DirectoryDictionary.IndexOf(this.buffer, 0, header);
            if ((0 <= position) && (position + 8 <= this.buffer.Length)) {
                // The three characters after the %PDF- marker give the header version, as "1.7".
                this.headerVersion = System.Text.Encoding.ASCII.GetString(this.buffer, position + 5, 3);
            }
            return (0 <= position);
        }
        
        /// <summary>
        /// Reads the last 1024 bytes, or the whole file when it is shorter, and searches backwards
        /// so the last occurrence of the nine-byte keyword wins. After the keyword it skips
        /// whitespace and parses the following digit run as the offset. Returns -1 when nothing is
        /// read or the keyword is absent. Example: for a 5000-byte file the tail starts at 3976;
        /// for a 300-byte file it starts at 0 with 300 bytes read.
        /// </summary>
        internal long FindStartXRef() {
            byte[] tail = new byte[1024];
            long offset = -1;
            long tailStart = ((this.reader.Length < tail.Length) 
                        ? 0 
                        : (this.reader.Length - tail.Length));
            this.reader.Seek(tailStart, SeekOrigin.Begin);
            int read = this.reader.Read(tail, 0, tail.Length);
            if ((0 < read)) {
                byte[] keyword = new byte[] {
                        115,
                        116,
                        97,
                        114,
                        116,
                        120,
                        114,
                        101,
                        102};
                
                // Starting at read minus the keyword length keeps the comparison inside the bytes
                // actually read.
                for (int i = (read - keyword.Length); (0 <= i); i = (i - 1)) {
                    if (DirectoryDictionary.BytesEqual(tail, i, keyword, 0, keyword.Length)) {
                        // Moves past the keyword, whose length is nine.
                        i = (i + 9);
                        for (; ((i < read) && DirectoryDictionary.IsWhitespace(tail[i])); i = (i + 1)) {
                        }
                        int numberStart = i;
                        for (; ((i < read) 
                                    && ((tail[i] >= 48) && (tail[i] <= 57))); i = (i + 1)) {
                        }
                        offset = ((long)(VectorDictionary.ParseNumber(tail, numberStart, (i - numberStart))));
                        break;
                    }
                }
            }
            return offset;
        }
        
        /// <summary>
        /// Reads the section at offset, then follows the two offsets stored in the trailer that
        /// section appended, the SaveToolbox(156776) entry first and the SaveToolbox(156759) entry
        /// second. Because slots are filled only while empty, whatever is read earlier takes
        /// priority, so this order decides which section wins for an object listed twice. Each
        /// nested section adds one recursion level, and a failure anywhere returns false.
        /// </summary>
        internal bool ReadXrefChain(byte[] tokenBuffer, long offset) {
            if (this.ReadXrefSection(tokenBuffer, offset)) {
                // The offsets are read before recursing, since nested calls append more trailers.
                PdfCosStream trailer = this.trailers[(this.trailers.Count - 1)];
                long previousOffset = ((long)(trailer.GetNumberOrDefault(XmlFileSite.SaveToolbox(156759), -1)));
                long streamOffset = ((long)(trailer.GetNumberOrDefault(XmlFileSite.SaveToolbox(156776), -1)));
                if (((0 < streamOffset) 
                            && !this.ReadXrefChain(tokenBuffer, streamOffset))) {
                    return false;
                }
                if (((0 < previousOffset) 
                            && !this.ReadXrefChain(tokenBuffer, previousOffset))) {
                    return false;
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Skips leading whitespace, then steps back one byte so the chosen reader starts on the
        /// first non-whitespace byte. A byte of 120 selects the table reader, a digit selects the
        /// stream reader, and anything else gives false.
        /// </summary>
        internal bool ReadXrefSection(byte[] tokenBuffer, long offset) {
            bool result = false;
            this.reader.Seek(offset, SeekOrigin.Begin);
            int current = this.reader.ReadByte();
            for (; DirectoryDictionary.IsWhitespace(current); ) {
                current = this.reader.ReadByte();
            }
            this.reader.Seek(-1, SeekOrigin.Current);
            if ((current == 120)) {
                result = this.ReadXrefTable(tokenBuffer);
            }
            else if (((current >= 48) 
                        && (current <= 57))) {
                result = this.ReadXrefStream(tokenBuffer);
            }
            return result;
        }
        
        /// <summary>
        /// Parses a classic xref table: the keyword line, then subsections of a first object number
        /// and a count followed by offset, generation and type triples, then the trailer
        /// dictionary. Returns false on a non-numeric token where a number is required, on a
        /// subsection outside IsValidXrefSize, or when the trailer tokens or dictionary are
        /// missing. Only empty slots receive entries, and the trailer is converted to a stream and
        /// appended.
        /// </summary>
        private bool ReadXrefTable(byte[] tokenBuffer) {
            byte[] keyword = new byte[] {
                    120,
                    114,
                    101,
                    102};
            // The keyword may appear anywhere in the first line read.
            this.reader.ReadLine(tokenBuffer);
            if ((DirectoryDictionary.IndexOf(tokenBuffer, 0, keyword) == -1)) {
                return false;
            }
            DatabaseQueue tokenType;
            int length;
            while (true) {
                this.parser.Tokenizer.SkipWhiteSpaceAndComments();
                int next = this.reader.Peek();
                // A subsection header starts with a digit; anything else ends the subsection loop
                // and leads to the trailer checks.
                if (((next < 48) 
                            || (next > 57))) {
                    break;
                }
                length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
                if ((tokenType != NumberToken)) {
                    return false;
                }
                int firstObject = ((int)(VectorDictionary.ParseNumber(tokenBuffer, 0, length)));
                length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
                if ((tokenType != NumberToken)) {
                    return false;
                }
                int objectCount = ((int)(VectorDictionary.ParseNumber(tokenBuffer, 0, length)));
                if (((firstObject < 0) 
                            || ((objectCount < 0) 
                            || !this.IsValidXrefSize((((long)(firstObject)) + objectCount))))) {
                    return false;
                }
                // For example, a header of 0 and 6 grows the array to at least six slots, 0
                // through 5.
                this.EnsureXrefCapacity((firstObject + objectCount));
                for (int i = firstObject; (i 
                            < (firstObject + objectCount)); i = (i + 1)) {
                    length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
                    if ((tokenType != NumberToken)) {
                        return false;
                    }
                    long offset = ((long)(VectorDictionary.ParseNumber(tokenBuffer, 0, length)));
                    length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
                    if ((tokenType != NumberToken)) {
                        return false;
                    }
                    int generation = ((int)(VectorDictionary.ParseNumber(tokenBuffer, 0, length)));
                    length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
                    // The entry type is the first byte of the third token.
                    char entryType = ((char)(tokenBuffer[0]));
                    // With firstObject 0, an entry at i 1 that reads as offset 0, generation 65535
                    // and type f sends i back to 0: slot 0 is written only if still empty, and the
                    // following triple then goes to slot 1, so the subsection consumes one triple
                    // more than its count.
                    if (((((offset == 0) 
                                && (generation == 65535)) 
                                && ((entryType == 'f') 
                                && (i == 1))) 
                                && (firstObject == 0))) {
                        i = 0;
                    }
                    if ((this.xrefEntries[i] == null)) {
                        this.xrefEntries[i] = new DiskDictionary(offset, generation, entryType);
                    }
                }
            }
            length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
            // After the entries the tokenizer must yield previousManager and then parentLock
            // before the dictionary is parsed.
            if ((tokenType != DatabaseQueue.previousManager)) {
                return false;
            }
            length = this.parser.Tokenizer.ListResource(tokenBuffer, out tokenType);
            if ((tokenType != DatabaseQueue.parentLock)) {
                return false;
            }
            PdfCosDictionary trailerDictionary = this.parser.ParseDictionary(tokenBuffer, 0, 0);
            if ((trailerDictionary == null)) {
                return false;
            }
            PdfCosStream trailer = trailerDictionary.ToStream();
            this.trailers.Add(trailer);
            return true;
        }
        
        /// <summary>
        /// Parses an xref stream object at the current position. It sets isXRefStream and appends
        /// the stream to trailers before validating its size and object number, so a rejected
        /// stream still leaves both changes. Entries are decoded with the three widths from the
        /// SaveToolbox(1827) array, run by run from the index pairs when present, or as one run
        /// from 0 to size otherwise. Returns false when the object is not a stream, a size check
        /// fails, the widths array is absent, or a run fails.
        /// </summary>
        internal bool ReadXrefStream(byte[] tokenBuffer) {
            bool result = false;
            PdfCosStream xrefStream = (this.parser.ParseIndirectObject(tokenBuffer) as PdfCosStream);
            if ((xrefStream != null)) {
                this.isXRefStream = true;
                this.trailers.Add(xrefStream);
                int size = xrefStream.GetIntegerOrDefault(XmlFileSite.SaveToolbox(156787), 0);
                if ((!this.IsValidXrefSize(size) 
                            || ((xrefStream.DisconnectPane < 0) 
                            || !this.IsValidXrefSize((xrefStream.DisconnectPane + 1))))) {
                    return false;
                }
                this.EnsureXrefCapacity(size);
                // The array also grows to hold the xref stream's own DisconnectPane number when
                // that exceeds the declared size.
                if ((xrefStream.DisconnectPane >= this.xrefEntries.Length)) {
                    this.EnsureXrefCapacity((xrefStream.DisconnectPane + 1));
                }
                PdfCosArray widths = xrefStream[XmlFileSite.SaveToolbox(1827)] as PdfCosArray;
                if ((widths != null)) {
                    int typeWidth = widths.GetElementAsInteger(0);
                    int offsetWidth = widths.GetElementAsInteger(1);
                    int generationWidth = widths.GetElementAsInteger(2);
                    PdfBlockStream data = xrefStream.DecodedStream as PdfBlockStream;
                    PdfCosArray index = (xrefStream[XmlFileSite.SaveToolbox(156798)] as PdfCosArray);
                    if ((index == null)) {
                        result = this.ReadXrefStreamEntries(data, 0, size, typeWidth, offsetWidth, generationWidth);
                    }
                    else {
                        // Runs are read one after another from the same decoded data; for example,
                        // an index of 0 5 10 3 reads entries 0 to 4 and then 10 to 12.
                        for (int i = 0; (i 
                                    < index.Length); i = (i + 2)) {
                            int firstObject = index.GetElementAsInteger(i);
                            int objectCount = index.GetElementAsInteger((i + 1));
                            result = this.ReadXrefStreamEntries(data, firstObject, objectCount, typeWidth, offsetWidth, generationWidth);
                            if (!result) {
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Reads objectCount fixed-width records from the decoded data, each field big-endian over
        /// its width. Example: widths 1, 2 and 1 with bytes 01 00 0A 00 give type 1, offset 10,
        /// generation 0, a plain entry at offset 10. A type width of 0 means type 1; type 2 becomes
        /// 'o', whose offset field holds the containing stream's object number, type 0 becomes 'f',
        /// and any other value '\0', which LoadIndirectObject does not resolve.
        /// </summary>
        internal bool ReadXrefStreamEntries(PdfBlockStream stream, int firstObject, int objectCount, int typeWidth, int offsetWidth, int generationWidth) {
            if (((firstObject < 0) 
                        || ((objectCount < 0) 
                        || !this.IsValidXrefSize((((long)(firstObject)) + objectCount))))) {
                return false;
            }
            this.EnsureXrefCapacity((((long)(firstObject)) + objectCount));
            for (int objectNumber = firstObject; (objectNumber 
                        < (firstObject + objectCount)); objectNumber = (objectNumber + 1)) {
                int typeField = 0;
                int offsetField = 0;
                int generationField = 0;
                // All three fields are read even when the slot is already filled, so the stream
                // position stays aligned with the next record.
                for (int i = 0; (i 
                            < typeWidth); i = (i + 1)) {
                    typeField = ((typeField << 8) 
                                + stream.ReadByte());
                }
                for (int i = 0; (i 
                            < offsetWidth); i = (i + 1)) {
                    offsetField = ((offsetField << 8) 
                                + stream.ReadByte());
                }
                for (int i = 0; (i 
                            < generationWidth); i = (i + 1)) {
                    generationField = ((generationField << 8) 
                                + stream.ReadByte());
                }
                if ((this.xrefEntries[objectNumber] == null)) {
                    int entryKind = ((typeWidth != 0) 
                                ? typeField 
                                : 1);
                    char typeChar;
                    switch (entryKind) {
                        case 2:
                            typeChar = 'o';
                            break;
                        case 1:
                            typeChar = 'n';
                            break;
                        case 0:
                            typeChar = 'f';
                            break;
                        default:
                            typeChar = '\0';
                            break;
                    }
                    char entryType = typeChar;
                    long offset = ((offsetWidth != 0) 
                                ? offsetField 
                                : 0);
                    int generation = ((generationWidth != 0) 
                                ? generationField 
                                : 0);
                    this.xrefEntries[objectNumber] = new DiskDictionary(offset, generation, entryType);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Returns the object for a reference, loading and caching it on first use. Object numbers
        /// outside 1 to the array length minus one, empty slots and unknown kinds return null. A
        /// plain entry is parsed at its offset, and a stream with a referenced Length has its data
        /// read now through handler; an object-stream entry loads and unpacks its container and
        /// wraps a dictionary in a container carrying the object number; a free entry gives
        /// PdfCosNull.
        /// </summary>
        internal PdfCosObject LoadIndirectObject(DockingPaneProvider reference, PdfSecurityHandler handler) {
            PdfCosObject result = null;
            long objectNumber = reference.ObjectNumber;
            // Object 0 is never loaded, whatever its entry says.
            if (((objectNumber > 0) 
                        && (objectNumber < this.xrefEntries.Length))) {
                DiskDictionary entry = this.xrefEntries[((int)(objectNumber))];
                if ((entry != null)) {
                    result = entry.ResolvedObject;
                    if ((result == null)) {
                        switch (entry.Kind) {
                            case 'n':
                                this.reader.Seek(entry.Offset, SeekOrigin.Begin);
                                result = this.parser.ParseIndirectObject(this.buffer);
                                PdfCosStream stream = result as PdfCosStream;
                                if ((stream != null)) {
                                    if (((stream.DataOffset > 0) 
                                                && (stream.InternalStream == null))) {
                                        DockingPaneProvider lengthReference = stream[PdfNames.Length] as DockingPaneProvider;
                                        if ((lengthReference != null)) {
                                            // Loading the Length reference recurses through this
                                            // method and caches that number too; a Length that is
                                            // not a number leaves the data unread.
                                            PdfCosNumber length = this.LoadIndirectObject(lengthReference, handler) as PdfCosNumber;
                                            if ((length != null)) {
                                                this.reader.Seek(stream.DataOffset, SeekOrigin.Begin);
                                                stream.InternalStream = this.parser.ReadStreamData(((int)(length.Value)), ((int)(stream.DisconnectPane)), ((int)(stream.GenerationNumber)), handler.StreamHandler(stream), this.buffer);
                                            }
                                        }
                                    }
                                }
                                break;
                            case 'o':
                                DockingPaneProvider containerReference = new DockingPaneProvider(((int)(entry.Offset)), 0);
                                PdfCosStream objectStream = this.LoadIndirectObject(containerReference, handler) as PdfCosStream;
                                // Unpacking caches every object of the container whose entry
                                // points to it; those siblings are later returned as stored,
                                // without the wrapping below.
                                this.LoadObjectStream(objectStream, ((int)(objectNumber)));
                                result = this.xrefEntries[((int)(objectNumber))].ResolvedObject;
                                PdfCosDictionary dictionary = result as PdfCosDictionary;
                                if ((dictionary != null)) {
                                    PdfCosDictionaryContainer container = new PdfCosDictionaryContainer(dictionary);
                                    container.DisconnectPane = objectNumber;
                                    container.GenerateXmlFile = objectNumber;
                                    this.xrefEntries[((int)(objectNumber))].ResolvedObject = container;
                                    result = container;
                                }
                                break;
                            case 'f':
                                result = PdfCosNull.Instance;
                                break;
                        }
                        // A null result is cached as null, so an unresolved entry is tried again
                        // on the next call.
                        entry.ResolvedObject = result;
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Unpacks an object stream. Its header of count pairs, each an object number and an offset
        /// relative to first, is read with a separate parser over the decoded data, then each
        /// object is parsed at first plus its offset. Example: first 40 and a pair offset of 12
        /// parse at byte 52. Throws NodeAttribute when an object number is outside 1 to the array
        /// length minus one or an object fails to parse.
        /// </summary>
        private void LoadObjectStream(PdfCosStream objectStream, int objectNumber) {
            int count = objectStream.GetIntegerOrDefault(XmlFileSite.SaveToolbox(183), 0);
            int first = objectStream.GetIntegerOrDefault(XmlFileSite.SaveToolbox(156811), 0);
            int[] objectNumbers = new int[count];
            int[] offsets = new int[count];
            PdfBlockStream data = (objectStream.DecodedStream as PdfBlockStream);
            BookmarkSet streamParser = new BookmarkSet(data);
            DatabaseQueue tokenType = DatabaseQueue.optionsToken;
            for (int i = 0; (i < count); i = (i + 1)) {
                int length = streamParser.Tokenizer.ListResource(this.buffer, out tokenType);
                // A token that is not numeric leaves the slot at 0, which the range check below
                // then rejects.
                if ((tokenType == NumberToken)) {
                    objectNumbers[i] = ((int)(VectorDictionary.ParseNumber(this.buffer, 0, length)));
                }
                length = streamParser.Tokenizer.ListResource(this.buffer, out tokenType);
                if ((tokenType == NumberToken)) {
                    offsets[i] = ((int)(VectorDictionary.ParseNumber(this.buffer, 0, length)));
                }
            }
            for (int i = 0; (i < count); i = (i + 1)) {
                if (((objectNumbers[i] < 1) 
                            || (objectNumbers[i] >= this.xrefEntries.Length))) {
                    string rangeFormat = XmlFileSite.SaveToolbox(156824);
                    object[] rangeArgs = new object[] {
                            objectNumbers[i],
                            (this.xrefEntries.Length - 1)};
                    throw new NodeAttribute(string.Format(rangeFormat, rangeArgs));
                }
                data.Seek((first + offsets[i]), SeekOrigin.Begin);
                PdfCosObject value = streamParser.ParseObject(this.buffer, objectNumbers[i]);
                if ((value == null)) {
                    string readFormat = XmlFileSite.SaveToolbox(156895);
                    object[] readArgs = new object[] {
                            objectNumbers[i],
                            objectStream.DisconnectPane,
                            0};
                    throw new NodeAttribute(string.Format(readFormat, readArgs));
                }
                // Stored only when the entry names this stream as its container, so an object the
                // xref assigns elsewhere keeps its own entry; an object already cached for a
                // matching entry is overwritten.
                if (((this.xrefEntries[objectNumbers[i]].Kind == 'o') 
                            && (this.xrefEntries[objectNumbers[i]].Offset == objectStream.DisconnectPane))) {
                    this.xrefEntries[objectNumbers[i]].ResolvedObject = value;
                }
            }
        }
        
        /// <summary>
        /// Replaces references with loaded objects inside every cached dictionary and array. The
        /// scan goes by index, so objects cached at higher indexes while it runs are processed when
        /// reached, while those cached at lower indexes are not.
        /// </summary>
        internal void ResolveAllObjects() {
            for (int i = 0; (i 
                        < this.xrefEntries.Length); i = (i + 1)) {
                if (((this.xrefEntries[i] != null) 
                            && (this.xrefEntries[i].ResolvedObject != null))) {
                    switch (this.xrefEntries[i].ResolvedObject.Type) {
                        case PdfCosObjectType.Cos:
                        case PdfCosObjectType.Dictionary:
                            this.ResolveDictionary((this.xrefEntries[i].ResolvedObject as PdfCosDictionary));
                            break;
                        case PdfCosObjectType.Array:
                            this.ResolveArray((this.xrefEntries[i].ResolvedObject as PdfCosArray));
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Replaces each referenced value with its loaded object, or PdfCosNull when it cannot be
        /// loaded, and descends into direct dictionaries and arrays. Loaded objects and Cos-typed
        /// values are not descended here; ResolveAllObjects reaches them through their own entries
        /// when they are cached.
        /// </summary>
        private void ResolveDictionary(PdfCosDictionary dictionary) {
            string[] keys = dictionary.Keys;
            foreach (string key in keys) {
                switch (dictionary[key].Type) {
                    case PdfCosObjectType.IndirectReference:
                        PdfCosObject value = this.LoadIndirectObject((dictionary[key] as DockingPaneProvider), this.securityHandler);
                        if ((value == null)) {
                            value = PdfCosNull.Instance;
                        }
                        dictionary[key] = value;
                        break;
                    case PdfCosObjectType.Dictionary:
                        this.ResolveDictionary((dictionary[key] as PdfCosDictionary));
                        break;
                    case PdfCosObjectType.Array:
                        this.ResolveArray((dictionary[key] as PdfCosArray));
                        break;
                }
            }
        }
        
        /// <summary>
        /// Same steps as ResolveDictionary, element by element.
        /// </summary>
        private void ResolveArray(PdfCosArray array) {
            for (int i = 0; (i 
                        < array.Length); i = (i + 1)) {
                switch (array[i].Type) {
                    case PdfCosObjectType.IndirectReference:
                        PdfCosObject value = this.LoadIndirectObject((array[i] as DockingPaneProvider), this.securityHandler);
                        if ((value == null)) {
                            value = PdfCosNull.Instance;
                        }
                        array[i] = value;
                        break;
                    case PdfCosObjectType.Dictionary:
                        this.ResolveDictionary((array[i] as PdfCosDictionary));
                        break;
                    case PdfCosObjectType.Array:
                        this.ResolveArray((array[i] as PdfCosArray));
                        break;
                }
            }
        }
        
        /// <summary>
        /// Returns -1 for an object number that is not a page leaf.
        /// </summary>
        internal int GetPageIndex(long objectNumber) {
            return this.pageObjectNumbers.IndexOf(objectNumber);
        }
        
        /// <summary>
        /// Searches from the catalog's Pages dictionary with a counter of pages passed so far,
        /// starting at 0.
        /// </summary>
        internal PdfCosDictionary GetPage(int pageIndex) {
            if (((pageIndex < 0) 
                        || (pageIndex >= this.pageCount))) {
                throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(156702));
            }
            PdfCosDictionary pages = (this.catalog[PdfNames.Pages] as PdfCosDictionary);
            PdfCosArray path = new PdfCosArray();
            path.Add(pages);
            int counter = 0;
            PdfCosDictionary page = this.FindPage(pages, pageIndex, ref counter);
            return page;
        }
        
        /// <summary>
        /// Returns the leaf at pageIndex, loading referenced kids on the way, or null when it is
        /// not in this subtree. counter holds the number of pages before node; a subtree whose
        /// count range excludes pageIndex is skipped by adding its count, and a node without a
        /// count counts as one page. Example: root count 5 with kids of count 2 and 3, index 3: the
        /// first kid is skipped with counter 2; in the second, leaf one fails 3 equals 2 and raises
        /// counter to 3, and leaf two matches.
        /// </summary>
        private PdfCosDictionary FindPage(PdfCosDictionary node, int pageIndex, ref int counter) {
            PdfCosDictionary found;
            // A node is a leaf when its SaveToolbox(36214) string equals SaveToolbox(36225) or it
            // has no Kids; it is returned only when it sits exactly at pageIndex.
            if ((((node.GetStringOrDefault(XmlFileSite.SaveToolbox(36214), "") == XmlFileSite.SaveToolbox(36225)) 
                        || (node[PdfNames.Kids] == null)) 
                        && (pageIndex == counter))) {
                return node;
            }
            int count = node.GetIntegerOrDefault(XmlFileSite.SaveToolbox(156672), 1);
            if (((pageIndex >= counter) 
                        && (pageIndex 
                        < (counter + count)))) {
                PdfCosArray kids = (node[PdfNames.Kids] as PdfCosArray);
                found = null;
                for (int i = 0; (i 
                            < kids.Length); i = (i + 1)) {
                    found = (kids[i] as PdfCosDictionary);
                    if ((found == null)) {
                        DockingPaneProvider kidReference = kids[i] as DockingPaneProvider;
                        if ((kidReference != null)) {
                            found = this.LoadIndirectObject(kidReference, this.securityHandler) as PdfCosDictionary;
                        }
                    }
                    found = this.FindPage(found, pageIndex, ref counter);
                    if ((found != null)) {
                        return found;
                    }
                }
            }
            else {
                counter = (counter + count);
            }
            return null;
        }
        
        /// <summary>
        /// Resolves references reachable from root in place, depth-first with an explicit stack.
        /// With detach set, each Cos-typed container popped gets DisconnectPane 0 and is marked
        /// modified. References to containers whose SaveToolbox(36214) string equals
        /// SaveToolbox(36225), or in dictionaries also SaveToolbox(36236), are kept as references
        /// and not walked. Only containers reached through a reference in this walk are pushed; a
        /// value already held as a direct Cos-typed container is not, so a container substituted
        /// once is not walked again from another parent.
        /// </summary>
        private void ResolveReferences(PdfCosObject root, bool detach) {
            Stack<PdfCosObject> pending = new Stack<PdfCosObject>();
            pending.Push(root);
            Dictionary<PdfCosDictionaryContainer, bool> visited = new Dictionary<PdfCosDictionaryContainer, bool>();
            for (; (pending.Count > 0); ) {
                PdfCosObject current = pending.Pop();
                switch (current.Type) {
                    case PdfCosObjectType.Cos:
                    case PdfCosObjectType.Dictionary:
                        if (((current.Type == PdfCosObjectType.Cos) 
                                    && detach)) {
                            (current as PdfCosDictionaryContainer).DisconnectPane = 0;
                            (current as PdfCosDictionaryContainer).IsModified = true;
                        }
                        PdfCosDictionary dictionary = current as PdfCosDictionary;
                        string[] keys = dictionary.Keys;
                        for (int i = 0; (i 
                                    < keys.Length); i = (i + 1)) {
                            current = dictionary[keys[i]];
                            PdfCosObjectType valueType = current.Type;
                            if ((valueType == PdfCosObjectType.IndirectReference)) {
                                current = this.LoadIndirectObject((current as DockingPaneProvider), this.securityHandler);
                                if ((current != null)) {
                                    // Kept so the reference can be put back when the loaded object
                                    // has one of the excluded types.
                                    PdfCosObject original = dictionary[keys[i]];
                                    valueType = current.Type;
                                    dictionary[keys[i]] = current;
                                    if ((current.Type == PdfCosObjectType.Cos)) {
                                        current = (current as PdfCosDictionaryContainer);
                                        // Marked as Dictionary so it is pushed below; the excluded
                                        // types instead take the reference kind and are not
                                        // pushed.
                                        valueType = PdfCosObjectType.Dictionary;
                                        PdfCosDictionary resolved = current as PdfCosDictionary;
                                        string typeName = resolved.GetStringOrDefault(XmlFileSite.SaveToolbox(36214), "");
                                        if (((typeName == XmlFileSite.SaveToolbox(36225)) 
                                                    || (typeName == XmlFileSite.SaveToolbox(36236)))) {
                                            valueType = PdfCosObjectType.IndirectReference;
                                            dictionary[keys[i]] = original;
                                        }
                                    }
                                }
                            }
                            if (((valueType == PdfCosObjectType.Array) 
                                        || (valueType == PdfCosObjectType.Dictionary))) {
                                pending.Push(current);
                            }
                        }
                        break;
                    case PdfCosObjectType.Array:
                        PdfCosArray array = current as PdfCosArray;
                        for (int i = 0; (i 
                                    < array.Length); i = (i + 1)) {
                            current = array[i];
                            PdfCosObjectType itemType = current.Type;
                            if ((itemType == PdfCosObjectType.IndirectReference)) {
                                current = this.LoadIndirectObject((current as DockingPaneProvider), this.securityHandler);
                                if ((current != null)) {
                                    // In arrays only the SaveToolbox(36225) type is excluded; such
                                    // an item keeps its reference and is not pushed.
                                    if ((current.Type == PdfCosObjectType.Cos)) {
                                        if (((current as PdfCosDictionary).GetStringOrDefault(XmlFileSite.SaveToolbox(36214), "") != XmlFileSite.SaveToolbox(36225))) {
                                            array[i] = current;
                                            itemType = PdfCosObjectType.Dictionary;
                                        }
                                    }
                                    else {
                                        itemType = current.Type;
                                        array[i] = current;
                                    }
                                }
                            }
                            if (((itemType == PdfCosObjectType.Array) 
                                        || (itemType == PdfCosObjectType.Dictionary))) {
                                pending.Push(current);
                            }
                        }
                        break;
                }
            }
            visited.Clear();
        }
        
        /// <summary>
        /// Rebuilds the xref by scanning the file from position. If the header marker lies in the
        /// next 1024 bytes, the scan starts eight bytes past it. Each token of kind currentLine
        /// marks an object: its number and generation are the two numbers before it, and its offset
        /// is where the first of them starts. Every such object becomes a plain entry, a later one
        /// overwriting an earlier one with the same number; slot 0 becomes a free entry, and a
        /// synthesized trailer with Size, Root, Encrypt, Info and ID is appended. Always returns
        /// true.
        /// </summary>
        internal bool RebuildXrefTable(long position) {
            this.reader.Position = position;
            long start = this.reader.Position;
            this.reader.Read(this.buffer, 0, 1024);
            this.reader.Position = start;
            byte[] header = new byte[] {
                    37,
                    80,
                    68,
                    70,
                    45};
            int headerPosition = DirectoryDictionary.IndexOf(this.buffer, 0, header);
            if ((0 <= headerPosition)) {
                this.reader.Position = (start + (headerPosition + 8));
            }
            PdfCosObject encrypt = null;
            PdfCosObject id = null;
            PdfCosObject root = null;
            PdfCosObject infoObject = null;
            long tokenStart = 0;
            long objectNumber = 0;
            long maxObjectNumber = 0;
            long generation = 0;
            long objectOffset = 0;
            long lastNumberStart = 0;
            List<long[]> entries = new List<long[]>();
            int length = 0;
            DatabaseQueue tokenType;
            long[] entry;
            PdfCosDictionary trailerDictionary;
            int index = 0;
            long[] stored;
            PdfCosStream trailer;
            do {
                tokenStart = this.reader.Position;
                length = this.parser.Tokenizer.ListResource(this.buffer, out tokenType);
                if ((tokenType == NumberToken)) {
                    // Shifts a two-number window: after the tokens 12 and 0, objectNumber is 12,
                    // objectOffset is where 12 starts and generation is 0, so a following object
                    // keyword records those three values.
                    objectOffset = lastNumberStart;
                    objectNumber = generation;
                    lastNumberStart = tokenStart;
                    generation = ((int)(VectorDictionary.ParseNumber(this.buffer, 0, length)));
                }
                if ((tokenType == DatabaseQueue.currentLine)) {
                    this.SkipObject(ref encrypt, ref id);
                    // Objects whose number fails IsValidXrefSize are not recorded, though
                    // SkipObject has already consumed their body.
                    if (((objectNumber >= 0) 
                                && this.IsValidXrefSize((objectNumber + 1)))) {
                        long[] values = new long[] {
                                objectNumber,
                                generation,
                                objectOffset};
                        entry = values;
                        entries.Add(entry);
                        if ((objectNumber > maxObjectNumber)) {
                            maxObjectNumber = objectNumber;
                        }
                    }
                }
                // A parentLock token outside an object starts a dictionary; its Encrypt, ID, Root
                // and Info values replace earlier ones only when present, so the last dictionary
                // in the file that has a key supplies it.
                if ((tokenType == DatabaseQueue.parentLock)) {
                    trailerDictionary = this.parser.ParseDictionary(this.buffer, 0, 0);
                    if ((trailerDictionary[PdfNames.Encrypt] != null)) {
                        encrypt = trailerDictionary[PdfNames.Encrypt];
                    }
                    if ((trailerDictionary[PdfNames.ID] != null)) {
                        id = trailerDictionary[PdfNames.ID];
                    }
                    if ((trailerDictionary[PdfNames.Root] != null)) {
                        root = trailerDictionary[PdfNames.Root];
                    }
                    if ((trailerDictionary[PdfNames.Info] != null)) {
                        infoObject = trailerDictionary[PdfNames.Info];
                    }
                }
                if ((tokenType == DatabaseQueue.keywordsID)) {
                    this.reader.ReadByte();
                }
            }
            while ((tokenType != DatabaseQueue.parentId));
            // Entries were collected first so the array can be sized once from the largest number
            // seen.
            this.EnsureXrefCapacity((maxObjectNumber + 1));
            for (; (index < entries.Count); index = (index + 1)) {
                stored = entries[index];
                objectNumber = stored[0];
                generation = stored[1];
                objectOffset = stored[2];
                this.xrefEntries[((int)(objectNumber))] = new DiskDictionary(objectOffset, ((int)(generation)), 'n');
            }
            // Always overwrites slot 0, even when the scan recorded an object 0.
            this.xrefEntries[0] = new DiskDictionary(0, 65536, 'f');
            trailer = new PdfCosStream();
            trailer[PdfNames.Size] = new PdfCosNumber((maxObjectNumber + 1));
            trailer[PdfNames.Root] = root;
            trailer[PdfNames.Encrypt] = encrypt;
            trailer[PdfNames.Info] = infoObject;
            trailer[PdfNames.ID] = id;
            // Appended, not inserted, so methods reading trailers[0] see this trailer only when no
            // earlier trailer was stored.
            this.trailers.Add(trailer);
            return true;
        }
        
        /// <summary>
        /// Moves the reader past an object's body for RebuildXrefTable. When the body starts with a
        /// dictionary, Encrypt and ID are taken from it if its SaveToolbox(36214) string equals
        /// SaveToolbox(157047), and a length is read from its SaveToolbox(36609) entry. Tokens are
        /// then skipped until one of kind variableMap, queryID, keywordsID or parentId. For
        /// variableMap, the stream data is skipped either by jumping the length or by scanning for
        /// the nine-byte end marker.
        /// </summary>
        private void SkipObject(ref PdfCosObject encrypt, ref PdfCosObject id) {
            DatabaseQueue tokenType;
            long streamLength = 0;
            this.parser.Tokenizer.ListResource(this.buffer, out tokenType);
            if ((tokenType == DatabaseQueue.parentLock)) {
                PdfCosDictionary dictionary = this.parser.ParseDictionary(this.buffer, 0, 0);
                if ((dictionary == null)) {
                    // Throws NodeAttribute when the opening dictionary cannot be parsed.
                    throw new NodeAttribute(XmlFileSite.SaveToolbox(156998));
                }
                string typeName = dictionary.GetStringOrDefault(XmlFileSite.SaveToolbox(36214), "");
                if ((typeName == XmlFileSite.SaveToolbox(157047))) {
                    if ((dictionary[PdfNames.Encrypt] != null)) {
                        encrypt = dictionary[PdfNames.Encrypt];
                    }
                    if ((dictionary[PdfNames.ID] != null)) {
                        id = dictionary[PdfNames.ID];
                    }
                }
                streamLength = dictionary.GetIntegerOrDefault(XmlFileSite.SaveToolbox(36609), 0);
                // A length of 0 with a referenced Length becomes 1 so the jump-and-check below
                // runs; unless a node token follows one byte in, the scan fallback is used.
                if (((streamLength == 0) 
                            && (dictionary[PdfNames.Length] is DockingPaneProvider))) {
                    streamLength = (streamLength + 1);
                }
            }
            for (; ((tokenType != DatabaseQueue.variableMap) 
                        && ((tokenType != DatabaseQueue.queryID) 
                        && ((tokenType != DatabaseQueue.keywordsID) 
                        && (tokenType != DatabaseQueue.parentId)))); this.parser.Tokenizer.ListResource(this.buffer, out tokenType)) {
            }
            if ((tokenType == DatabaseQueue.variableMap)) {
                // Consumes the byte after the keyword, plus a following 10 when that byte is 13.
                int nextByte = this.reader.ReadByte();
                if ((nextByte == 13)) {
                    nextByte = this.reader.Peek();
                    if ((nextByte == 10)) {
                        this.reader.ReadByte();
                    }
                }
                long dataStart = this.reader.Position;
                // With no positive length the data is not skipped here, and RebuildXrefTable's
                // loop tokenizes through it.
                if ((streamLength > 0)) {
                    this.reader.Position = (dataStart + streamLength);
                    this.parser.Tokenizer.ListResource(this.buffer, out tokenType);
                    // A token other than node at the jump target sends the reader back to the data
                    // start for the byte scan.
                    if ((tokenType != DatabaseQueue.node)) {
                        this.reader.Position = dataStart;
                        byte[] endStream = new byte[] {
                                101,
                                110,
                                100,
                                115,
                                116,
                                114,
                                101,
                                97,
                                109};
                        this.reader.Read(this.buffer, 0, 9);
                        // Keeps the last nine bytes read in the buffer as a sliding window,
                        // shifting left by one for each new byte, until they match the marker or
                        // the stream ends; on a match the reader is just past the marker.
                        for (; !DirectoryDictionary.BytesEqual(this.buffer, 0, endStream, 0, 9); ) {
                            nextByte = this.reader.ReadByte();
                            if ((nextByte == -1)) {
                                break;
                            }
                            for (int i = 0; (i 
                                        < 8); i = (i + 1)) {
                                this.buffer[i] = this.buffer[(i + 1)];
                            }
                            this.buffer[8] = ((byte)(nextByte));
                        }
                        streamLength = ((this.reader.Position - dataStart) 
                                    - 9);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the catalog from the trailer's Root using the object already cached in its xref
        /// entry, without loading it; an uncached root gives the wrapper a null dictionary. Unlike
        /// LoadCatalog it copies no object number and leaves the cache unchanged.
        /// </summary>
        internal void SetCatalogFromTrailer() {
            PdfCosDictionary trailer = this.trailers[0];
            DockingPaneProvider rootReference = trailer[PdfNames.Root] as DockingPaneProvider;
            if ((rootReference != null)) {
                DiskDictionary entry = this.XrefEntries[((int)(rootReference.ObjectNumber))];
                this.catalog = new MenuItemFactory(entry.ResolvedObject as PdfCosDictionary);
            }
        }
    }
}
