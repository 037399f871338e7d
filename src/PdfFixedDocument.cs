/*
 * Wraps a PdfFile as an editable PDF document. The constructors create or load the file, and
 * InitDocument reads the catalog (ListResource) into typed collections and properties, with each
 * one gated by a PdfDocumentFeatures value. Most property setters write straight back into catalog
 * entries. Form, outlines, JavaScript, named destinations, attachments, page labels, optional
 * content and metadata are instead pushed into the catalog by the Update methods that Save and
 * EndSave run before writing. A document loaded with explicit features is written as an
 * incremental update from offsetStart, using the loaded file's security handler and ID; any other
 * document is written in full. InsertFile and AppendFile merge another file's pages, outlines,
 * named destinations, scripts, attachments and optional content order into this document, and
 * rebase its page-number destinations onto the inserted pages.
 */
using System;
using System.IO;

using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Annotations;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Destinations;
using Mivoza.Pdf.Forms;
using Mivoza.Pdf.Graphics.OptionalContent;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Portfolios;

namespace Mivoza.Pdf
{
    /// <summary>
    /// Represents a PDF fixed document.
    /// </summary>
    public class PdfFixedDocument : PdfDocument
    {
        /// <summary>
        /// Converter returned by pdfFile.BeginWrite in BeginSave and consumed by EndSave; it stays
        /// null until BeginSave has run.
        /// </summary>
        private MenuItemConverter package;
        /// <summary>
        /// Features passed to the loading constructor. It stays null for a new document and for one
        /// loaded without features. Null selects a full write in Save and BeginSave, and non-null
        /// an incremental update; when it is null, InitDocument builds a local features object with
        /// true instead.
        /// </summary>
        private PdfDocumentFeatures documentFeatures;
        /// <summary>
        /// Offset handed to the writer for incremental updates. InitDocument sets it to 1, or to
        /// the loaded file's xref entry count when features were supplied.
        /// </summary>
        private long offsetStart;
        private PdfVersionExtension versionExtension;
        /// <summary>
        /// Null when the features disable pages. InsertFile, UpdateAnnotations, InitForm, InitLinks
        /// and the optional content loader all index into it.
        /// </summary>
        private PdfPageCollection pages;
        /// <summary>
        /// Allocated only when EnableDocumentOutline is set; otherwise Outline returns null.
        /// </summary>
        private PdfOutlineItemCollection outlineCollection;
        /// <summary>
        /// Allocated only when pages and document form fields are both enabled.
        /// </summary>
        private PdfForm form;
        private PdfNamedDestinationCollection namedDestinations;
        /// <summary>
        /// Null unless EnableDocumentJavaScriptFragments is set, in which case UpdateJavaScript
        /// leaves the JavaScript name tree alone.
        /// </summary>
        private PdfJavaScriptBlockCollection javaScripts;
        /// <summary>
        /// Attachment collection, named fileAttachemnts as it stands; it is null unless
        /// EnableDocumentFileAttachments is set.
        /// </summary>
        private PdfDocumentFileAttachmentCollection fileAttachemnts;
        /// <summary>
        /// Created at load only when the catalog has a Collection entry; otherwise it stays null
        /// until a caller assigns one.
        /// </summary>
        private PdfPortfolio portfolio;
        private PdfOutputIntentCollection outputIntents;
        private PdfPageLabelingRangeCollection pageLabelingRanges;
        /// <summary>
        /// Loaded from OCProperties. InsertFile and FillInNode also use it to graft another file's
        /// Order tree onto DisplayTree.
        /// </summary>
        private PdfOptionalContentProperties optionalContentProperties;
        private PdfXmpMetadata xmpMetadata;
        private PdfAction openAction;
        /// <summary>
        /// The five JavaScript action fields mirror the WC, WS, DS, WP and DP keys of the catalog
        /// AA dictionary; each setter writes only its own key through ApplyAdditonalAction.
        /// </summary>
        private PdfJavaScriptAction ecmaScriptActionBeforeClose;
        private PdfJavaScriptAction ecmaScriptActionBeforeSave;
        private PdfJavaScriptAction ecmaScriptActionAfterSave;
        private PdfJavaScriptAction ecmaScriptActionBeforePrint;
        private PdfJavaScriptAction ecmaScriptActionAfterPrint;
        private PdfDocumentInformation documentInformation;
        private PdfViewerPreferences viewerPreferences;

        /// <summary>
        /// Initializes a new empty document.
        /// </summary>
        public PdfFixedDocument()
        {
            // A PdfFile built without a stream; documentFeatures stays null, so InitDocument uses
            // PdfDocumentFeatures(true) and Save writes the whole file.
            pdfFile = new PdfFile();
            InitDocument(pdfFile);
        }

        /// <summary>
        /// Initializes a document with the content of a stream.
        /// </summary>
        /// <param name="stream">Input stream with the PDF document content.</param>
        public PdfFixedDocument(Stream stream)
            : this(stream, null, null)
        {
        }

        /// <summary>
        /// Initializes a document with the content of a stream.
        /// </summary>
        /// <param name="stream">Input stream with the PDF document content.</param>
        /// <param name="documentFeatures">Document features used for document member allocation.</param>
        public PdfFixedDocument(Stream stream, PdfDocumentFeatures documentFeatures)
            : this(stream, null, documentFeatures)
        {
        }

        /// <summary>
        /// Initializes a document with the content of a stream.
        /// </summary>
        /// <param name="stream">Input stream with the PDF document content.</param>
        /// <param name="password">User or owner password if stream is encrypted.</param>
        public PdfFixedDocument(Stream stream, string password)
            : this(stream, password, null)
        {
        }

        /// <summary>
        /// Initializes a document with the content of a stream.
        /// </summary>
        /// <param name="stream">Input stream with the PDF document content.</param>
        /// <param name="password">User or owner password if stream is encrypted.</param>
        /// <param name="documentFeatures">Document features used for document member allocation.</param>
        public PdfFixedDocument(Stream stream, string password, PdfDocumentFeatures documentFeatures)
        {
            // The file is parsed with the password and features before InitDocument, which reads
            // it through FileReader and releases that reader at its end.
            pdfFile = new PdfFile(stream, password, documentFeatures);
            // Must be stored before InitDocument, which reads this field to choose the document
            // ID, the feature set and offsetStart.
            this.documentFeatures = documentFeatures;
            InitDocument(pdfFile);
        }

        /// <summary>
        /// Appends the content of a stream to the end of the document.
        /// </summary>
        /// <param name="stream">Input stream with the PDF document content.</param>
        public void AppendFile(Stream stream)
        {
            // Passing Pages.Count and Outline.Count places the new pages and outline items after
            // the existing ones. Both collections must be allocated, or this line throws.
            InsertFile(Pages.Count, Outline.Count, stream);
        }

        /// <summary>
        /// Inserts the content of a stream to the specified position of the document.
        /// </summary>
        /// <param name="pageIndex">Specifies the starting page index of the inserted content.</param>
        /// <param name="outlineIndex">Specifies the index of the outline after which added outlines are inserted.</param>
        /// <param name="stream">Input stream with the PDF document content.</param>
        public void InsertFile(int pageIndex, int outlineIndex, Stream stream)
        {
            // The input file is opened without a password and is used only within this call; its
            // pages and other objects are extracted from it and moved into this document.
            var inputFile = new PdfFile(stream);
            PdfPage page = null;

            // Each page goes in at pageIndex + ix, so the input order is kept. For example, with
            // pageIndex 2 and three input pages, they land at indices 2, 3 and 4, and the old page
            // 2 moves to index 5.
            for (var ix = 0; ix < inputFile.PageCount; ix++)
            {
                page = inputFile.ExtractPage(ix);
                Pages.Insert(pageIndex + ix, page);
            }

            var outlineCollection = inputFile.ExtractOutlines();

            // Named destinations of the input file; the true argument is passed through to
            // ExtractNamedDestinations.
            var inputNamedDestinations = inputFile.ExtractNamedDestinations(true);

            for (var ix = 0; ix < inputNamedDestinations.Count; ix++)
            {
                // Only page-number destinations are rebased; every other destination kind is left
                // as extracted.
                var pageNumberDestination = inputNamedDestinations[ix].Destination as PdfPageNumberDestination;

                if (pageNumberDestination != null)
                {
                    // Shifts an input page number into this document's numbering; PageNumber 0
                    // with pageIndex 4 becomes 4. These shifted destinations are what
                    // UpdateAnnotations and UpdateOutlineItemCollection substitute for named
                    // references.
                    pageNumberDestination.PageNumber = pageNumberDestination.PageNumber + pageIndex;
                }
            }

            // Runs only after the pages are in place, because the page-number case looks up
            // doc.Pages at pageIndex plus the input page number.
            UpdateAnnotations(this, pageIndex, inputFile.PageCount, inputNamedDestinations);

            // Runs before the outline items are inserted, so every item, nested ones included,
            // already targets the right page when it joins Outline.
            UpdateOutlineItemCollection(this, pageIndex, outlineCollection, inputNamedDestinations);

            // Items go in at outlineIndex + ix, which keeps their order; outlineIndex must be
            // between 0 and Outline.Count.
            for (int ix = 0; ix < outlineCollection.Count; ix++)
            {
                Outline.Insert(ix + outlineIndex, outlineCollection[ix]);
            }

            var javaScripts = inputFile.ExtractJavaScriptFragments();

            // Suffix counter, reset to 0 for each script and for each attachment.
            var count = 0;

            for (int ix = 0; ix < javaScripts.Count; ix++)
            {
                count = 0;

                // A clashing name gets "_0" appended. While that name is also taken, the loop
                // appends the next counter value to the already-extended name. So "init" becomes
                // "init_0", then "init_0_1", then "init_0_1_2", until the indexer returns null for
                // the current name.
                if (JavaScriptBlocks[javaScripts[ix].Name] != null)
                {
                    javaScripts[ix].Name = javaScripts[ix].Name + "_" + count.ToString();                    

                    while (JavaScriptBlocks[javaScripts[ix].Name] != null)
                    {
                        count++;

                        javaScripts[ix].Name = javaScripts[ix].Name + "_" + count.ToString();
                    }
                }

                // Added under its final name, which no block in JavaScriptBlocks had when the
                // lookup ran.
                JavaScriptBlocks.Add(javaScripts[ix]);
            }

            var fileAttachments = inputFile.ExtractFileAttachments();

            for (var ix = 0; ix < fileAttachments.Count; ix++)
            {
                count = 0;

                // Attachments are renamed through their Key value in the same way as scripts. For
                // example, a clashing "a.txt" becomes "a.txt_0", and then "a.txt_0_1" if that is
                // taken too.
                if (FileAttachments[fileAttachments[ix].Key.Value] != null)
                {
                    fileAttachments[ix].Key.Value = fileAttachments[ix].Key.Value + "_" + count.ToString();                    

                    while (FileAttachments[fileAttachments[ix].Key.Value] != null)
                    {
                        count++;

                        fileAttachments[ix].Key.Value = fileAttachments[ix].Key.Value + "_" + count.ToString();
                    }
                }

                FileAttachments.Add(fileAttachments[ix]);
            }
            
            // The input's Order tree is grafted only when this document already has optional
            // content properties; otherwise the input file's layer order is not carried over.
            if (optionalContentProperties != null)
            {
                // Read from the input file's reader, which is still open here, unlike this
                // document's own reader, which InitDocument releases.
                var inData = inputFile.FileReader.OptionalContentProperties;

                if (inData != null)
                {
                    // Follows the path OCProperties, then D, then Order; a missing or differently
                    // typed level at any step ends the merge without changes.
                    var inDefaultProps = inData[PdfNames.D] as PdfCosDictionary;

                    if (inDefaultProps != null)
                    {
                        var inOrder = inDefaultProps[PdfNames.Order] as PdfCosArray;

                        if (inOrder != null)
                        {
                            // Temporary root that only collects the top-level nodes; its children
                            // are moved into DisplayTree and the root itself is discarded.
                            PdfOptionalContentDisplayTreeNode inNode = new PdfOptionalContentDisplayTreeNode("first_node_in");

                            FillInNode(inNode, inOrder);

                            // Top-level nodes are appended after the nodes already in the display
                            // tree, so existing layers keep their place.
                            for (var ix = 0; ix < inNode.Nodes.Count; ix++)
                            {
                                optionalContentProperties.DisplayTree.Nodes.Add(inNode.Nodes[ix]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds display tree nodes from a PDF Order array. Each text string becomes a label node.
        /// A dictionary becomes a node only when it is the very object of one of this document's
        /// optional content groups; unmatched dictionaries and other entry types are skipped. A
        /// nested array supplies the children of the node created just before it, or of node itself
        /// when none was created yet at this level. For example, [G1 [G2 G3] "Label" [G4]] gives G1
        /// with children G2 and G3, then Label with child G4.
        /// </summary>
        private void FillInNode(PdfOptionalContentDisplayTreeNode node, PdfCosArray array)
        {
            // The node that a following nested array attaches its children to; it starts as the
            // parent itself.
            var currentTreeNode = node;

            for (var ix = 0; ix < array.Length; ix++)
            {
                var innerPdfCosArray = array[ix] as PdfCosArray;

                if (innerPdfCosArray != null)
                {
                    FillInNode(currentTreeNode, innerPdfCosArray);
                }
                else
                {
                    // Strings are tested before dictionaries, and their Value becomes the label of
                    // a new node.
                    var innerPdfCosNull = array[ix] as PdfCosString;

                    if (innerPdfCosNull != null)
                    {
                        currentTreeNode = new PdfOptionalContentDisplayTreeNode(innerPdfCosNull.Value);
                        node.Nodes.Add(currentTreeNode);
                    }
                    else
                    {
                        var innerPdfCosOCG = array[ix] as PdfCosDictionaryContainer;

                        if (innerPdfCosOCG != null)
                        {
                            // Matching is by object reference, not by content. Every group whose
                            // CosDictionary is this object gets a node; if none matches, no node
                            // is added and currentTreeNode keeps pointing at the previous node.
                            for (var jx = 0; jx < optionalContentProperties.OptionalContentGroups.Count; jx++)
                            {
                                if (optionalContentProperties.OptionalContentGroups[jx].CosDictionary == innerPdfCosOCG)
                                {
                                    currentTreeNode = new PdfOptionalContentDisplayTreeNode(optionalContentProperties.OptionalContentGroups[jx]);
                                    node.Nodes.Add(currentTreeNode);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates link annotation destinations of the inserted pages.
        /// </summary>
        /// <param name="doc">Document to update</param>
        /// <param name="pageIndex">Index of the first inserted page</param>
        /// <param name="numPages">Number of inserted pages</param>
        /// <param name="inNamedDestinations">Named destinations of the inserted document</param>
        void UpdateAnnotations(PdfFixedDocument doc, int pageIndex, int numPages, PdfNamedDestinationCollection inNamedDestinations)
        {
            // Only the pages from pageIndex to pageIndex + numPages - 1 are visited, which are the
            // newly inserted ones; links on the pages already in this document are not touched.
            for (int pageStamp = 0; pageStamp < numPages; pageStamp++)
            {
                PdfAnnotationCollection anotationsCol = Pages[pageStamp + pageIndex].Annotations;

                for (int annotIndex = 0; annotIndex < anotationsCol.Count; annotIndex++)
                {
                     // Only link annotations are rewritten; other annotation kinds are skipped.
                     PdfLinkAnnotation existCol = anotationsCol[annotIndex] as PdfLinkAnnotation;
                        
                     if (existCol != null)
                     {
                        // The GoTo action is consulted only when the link has no direct
                        // Destination; a link with both keeps its action unchanged.
                        if (existCol.Destination == null)
                        {
                            var goAction = existCol.Action as PdfGoToAction;

                            if (goAction != null && goAction.Destination != null)
                            {
                                if (goAction.Destination.Type == PdfDestinationType.NamedDestination)
                                {
                                    // A named reference is replaced by the input file's
                                    // destination of the same name, already shifted by InsertFile;
                                    // an unknown name leaves the named reference in place.
                                    var namedDestination = inNamedDestinations[((PdfNamedDestination)goAction.Destination).Name];

                                    if (namedDestination != null)
                                    {
                                        goAction.Destination = namedDestination.Destination;
                                    }
                                }
                                else if (goAction.Destination.Type == PdfDestinationType.PageNumberDestination)
                                {
                                    // A page-number destination is rebuilt as a direct page
                                    // destination. Its array is copied entry by entry into a new
                                    // array, and then its Page is bound to the inserted page. With
                                    // pageIndex 3 and PageNumber 1, the link ends up targeting
                                    // doc.Pages[4].
                                    var pageNumberDestionation = goAction.Destination as PdfPageNumberDestination;

                                    var destiArray = new PdfCosArray();

                                    for (var ix = 0; ix < pageNumberDestionation.DestinationArray.Length; ix++)
                                    {
                                        destiArray.Add(pageNumberDestionation.DestinationArray[ix]);
                                    }

                                    var destination = new PdfPageDirectDestination(destiArray);

                                    // PageNumber is relative to the input file, so adding
                                    // pageIndex converts it; a result outside the page range makes
                                    // the Pages indexer throw.
                                    destination.Page = doc.Pages[pageIndex + pageNumberDestionation.PageNumber];

                                    goAction.Destination = destination;
                                }
                            }
                        }
                        else
                        {
                            // The same two cases as for the action, applied to the annotation's
                            // own Destination.
                            if (existCol.Destination.Type == PdfDestinationType.NamedDestination)
                            {
                                var namedDestination = inNamedDestinations[((PdfNamedDestination) existCol.Destination).Name];

                                if (namedDestination != null)
                                {
                                    existCol.Destination = namedDestination.Destination;
                                }
                            }
                            else if (existCol.Destination.Type == PdfDestinationType.PageNumberDestination)
                            {
                                var pageNumberDestionation = existCol.Destination as PdfPageNumberDestination;

                                var destiArray = new PdfCosArray();

                                for (var ix = 0; ix < pageNumberDestionation.DestinationArray.Length; ix++)
                                {
                                    destiArray.Add(pageNumberDestionation.DestinationArray[ix]);
                                }

                                var destination = new PdfPageDirectDestination(destiArray);

                                destination.Page = doc.Pages[pageIndex + pageNumberDestionation.PageNumber];

                                existCol.Destination = destination;
                            }
                        }
                     }
                }
            }
        }

        /// <summary>
        /// Walks an outline tree depth first and rewrites each item's target the way
        /// UpdateAnnotations rewrites links. Named references take the matching input destination,
        /// and page-number destinations become direct destinations on doc.Pages[pageIndex +
        /// PageNumber]. An item's own Destination is used when present; otherwise the destination
        /// of its GoTo action is used. Children are handled by recursion, so the call depth equals
        /// the outline's nesting depth.
        /// </summary>
        void UpdateOutlineItemCollection(PdfFixedDocument doc, int pageIndex, PdfOutlineItemCollection outlines, PdfNamedDestinationCollection inNamedDestinations)
        {
            for (int ix = 0; ix < outlines.Count; ix++)
            {
                if (outlines[ix].Destination != null)
                {
                    if (outlines[ix].Destination.Type == PdfDestinationType.NamedDestination)
                    {
                        // An unknown name leaves the item pointing at its named reference.
                        var namedDestination = inNamedDestinations[((PdfNamedDestination) outlines[ix].Destination).Name];

                        if (namedDestination != null)
                        {
                            outlines[ix].Destination = namedDestination.Destination;
                        }
                    }
                    else if (outlines[ix].Destination.Type == PdfDestinationType.PageNumberDestination)
                    {
                        // For example, pageIndex 10 with PageNumber 0 yields a direct destination
                        // on doc.Pages[10], which is the first inserted page.
                        var pageNumberDestionation = outlines[ix].Destination as PdfPageNumberDestination;

                        var destiArray = new PdfCosArray();

                        for (var jx = 0; jx < pageNumberDestionation.DestinationArray.Length; jx++)
                        {
                            destiArray.Add(pageNumberDestionation.DestinationArray[jx]);
                        }

                        var destination = new PdfPageDirectDestination(destiArray);

                        destination.Page = doc.Pages[pageIndex + pageNumberDestionation.PageNumber];

                        outlines[ix].Destination = destination;
                    }
                }
                else
                {
                    // Items with neither a Destination nor a GoTo action with a destination are
                    // left as they are.
                    var goAction = outlines[ix].Action as PdfGoToAction;

                    if (goAction != null && goAction.Destination != null)
                    {
                        if (goAction.Destination.Type == PdfDestinationType.NamedDestination)
                        {
                            var namedDestination = inNamedDestinations[((PdfNamedDestination)goAction.Destination).Name];

                            if (namedDestination != null)
                            {
                                goAction.Destination = namedDestination.Destination;
                            }
                        }
                        else if (goAction.Destination.Type == PdfDestinationType.PageNumberDestination)
                        {
                            var pageNumberDestionation = goAction.Destination as PdfPageNumberDestination;

                            var destiArray = new PdfCosArray();

                            for (var jx = 0; jx < pageNumberDestionation.DestinationArray.Length; jx++)
                            {
                                destiArray.Add(pageNumberDestionation.DestinationArray[jx]);
                            }

                            var destination = new PdfPageDirectDestination(destiArray);

                            destination.Page = doc.Pages[pageIndex + pageNumberDestionation.PageNumber];

                            goAction.Destination = destination;
                        }
                    }
                }

                // Children are updated after the item itself, using the same pageIndex and name
                // lookup.
                if (outlines[ix].Items.Count > 0)
                {
                    UpdateOutlineItemCollection(doc, pageIndex, outlines[ix].Items, inNamedDestinations);
                }
            }
        }        

        /// <summary>
        /// Exposes the converter stored by BeginSave; it is null before the first BeginSave.
        /// </summary>
        internal MenuItemConverter Package
        {
            get
            {
                return package;
            }
        }


        /// <summary>
        /// PDF file version.
        /// </summary>
        public PdfVersion PdfVersion
        {
            // Maps the file's header version string to the enum; any string other than "1.0"
            // through "1.7" yields Unknown.
            get
            {
                PdfVersion version = PdfVersion.Unknown;

                // Read from pdfFile.HeaderVersion on every call rather than cached in a field.
                string headerVersion = pdfFile.HeaderVersion;

                switch (headerVersion)
                {
                    case "1.0":
                        {
                            version = PdfVersion.Version10;
                            break;
                        }
                    case "1.1":
                        {
                            version = PdfVersion.Version11;
                            break;
                        }
                    case "1.2":
                        {
                            version = PdfVersion.Version12;
                            break;
                        }
                    case "1.3":
                        {
                            version = PdfVersion.Version13;
                            break;
                        }
                    case "1.4":
                        {
                            version = PdfVersion.Version14;
                            break;
                        }
                    case "1.5":
                        {
                            version = PdfVersion.Version15;
                            break;
                        }
                    case "1.6":
                        {
                            version = PdfVersion.Version16;
                            break;
                        }
                    case "1.7":
                        {
                            version = PdfVersion.Version17;
                            break;
                        }
                }

                return version;
            }
            // Unknown is refused with ArgumentOutOfRangeException. Any other value is written as a
            // name; for example, Version15 becomes /1.5.
            set
            {
                if (value == PdfVersion.Unknown)
                {
                    throw new ArgumentOutOfRangeException("PdfVersion", "Can not assign 'Unknown' version.");
                }

                // Fallback that is used only if the value matches none of the cases below.
                string pdfVersion = "1.4";

                switch (value)
                {
                    case PdfVersion.Version10:
                        {
                            pdfVersion = "1.0";
                            break;
                        }
                    case PdfVersion.Version11:
                        {
                            pdfVersion = "1.1";
                            break;
                        }
                    case PdfVersion.Version12:
                        {
                            pdfVersion = "1.2";
                            break;
                        }
                    case PdfVersion.Version13:
                        {
                            pdfVersion = "1.3";
                            break;
                        }
                    case PdfVersion.Version14:
                        {
                            pdfVersion = "1.4";
                            break;
                        }
                    case PdfVersion.Version15:
                        {
                            pdfVersion = "1.5";
                            break;
                        }
                    case PdfVersion.Version16:
                        {
                            pdfVersion = "1.6";
                            break;
                        }
                    case PdfVersion.Version17:
                        {
                            pdfVersion = "1.7";
                            break;
                        }
                }

                // The value is stored under the catalog's Version key, while the getter reads
                // pdfFile.HeaderVersion.
                pdfFile.ListResource[PdfNames.Version] = new PdfCosName("/" + pdfVersion);
            }
        }

        /// <summary>
        /// Specifies a version extension of PDF specification.
        /// </summary>
        public PdfVersionExtension VersionExtension
        {
            get
            {
                return versionExtension;
            }
            // Reassigning the same instance does nothing. A non-null value is stored under
            // Extensions, then ADBE, and Extensions is created when missing. When an ADBE
            // dictionary already exists, only its ExtensionLevel and BaseVersion are copied over,
            // so its other keys survive. Null clears those two keys but leaves both the ADBE and
            // Extensions dictionaries in the catalog.
            set
            {
                if (versionExtension != value)
                {
                    versionExtension = value;

                    if (versionExtension != null)
                    {
                        var pdfValue = pdfFile.ListResource[PdfNames.Extensions] as PdfCosDictionary;

                        if (pdfValue == null)
                        {
                            pdfValue = new PdfCosDictionary();
                            pdfFile.ListResource[PdfNames.Extensions] = pdfValue;
                        }

                        var versionExtensionDictionary = pdfValue[PdfNames.ADBE] as PdfCosDictionary;

                        if (versionExtensionDictionary == null)
                        {
                            // With no existing ADBE entry, the extension's own CosDictionary
                            // object is stored under that key.
                            pdfValue[PdfNames.ADBE] = versionExtension.CosDictionary;
                        }
                        else
                        {
                            versionExtensionDictionary[PdfNames.ExtensionLevel] = versionExtension.CosDictionary[PdfNames.ExtensionLevel];
                            versionExtensionDictionary[PdfNames.BaseVersion] = versionExtension.CosDictionary[PdfNames.BaseVersion];
                        }
                    }
                    else
                    {
                        var pdfValue = pdfFile.ListResource[PdfNames.Extensions] as PdfCosDictionary;

                        if (pdfValue != null)
                        {
                            var versionExtensionDictionary = pdfValue[PdfNames.ADBE] as PdfCosDictionary;

                            if (versionExtensionDictionary != null)
                            {
                                versionExtensionDictionary[PdfNames.ExtensionLevel] = null;
                                versionExtensionDictionary[PdfNames.BaseVersion] = null;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Gets the document pages.
        /// </summary>
        public PdfPageCollection Pages
        {
            // Null when pages are disabled by the features passed at load.
            get
            {
                return pages;
            }
        }

        /// <summary>
        /// Gets the outline of the document.
        /// </summary>
        public PdfOutlineItemCollection Outline
        {
            // Null when EnableDocumentOutline is off; otherwise it holds the loaded items, or none
            // for a new document.
            get
            {
                return outlineCollection;
            }
        }

        /// <summary>
        /// Gets the document interactive form.
        /// </summary>
        public PdfForm Form
        {
            get
            {
                // Null unless both pages and document form fields were enabled at load.
                return form;
            }
        }

        /// <summary>
        /// Gets the document named destination collection.
        /// </summary>
        public PdfNamedDestinationCollection NamedDestinations
        {
            get
            {
                // Null unless named destinations were enabled; Save sorts the collection and
                // writes it to the Names tree.
                return namedDestinations;
            }
        }

        /// <summary>
        /// Gets the document JavaScript collection.
        /// </summary>
        public PdfJavaScriptBlockCollection JavaScriptBlocks
        {
            get
            {
                // Null unless JavaScript fragments were enabled; InsertFile relies on it being
                // allocated.
                return javaScripts;
            }
        }

        /// <summary>
        /// Gets the document attachment collection.
        /// </summary>
        public PdfDocumentFileAttachmentCollection FileAttachments
        {
            get
            {
                // Null unless file attachments were enabled; InsertFile relies on it being
                // allocated.
                return fileAttachemnts;
            }
        }

        /// <summary>
        /// Gets or sets the document's portfolio: its folders, files and their attributes. Null
        /// when the document is not a portfolio. When set, its files are saved as embedded files
        /// beside the document's attachments; null removes the collection dictionary.
        /// </summary>
        public PdfPortfolio Portfolio
        {
            get
            {
                return portfolio;
            }
            // Only null has an immediate effect, removing the catalog Collection entry. A non-null
            // portfolio is written later by UpdateFileAttachments during save.
            set
            {
                portfolio = value;

                if (portfolio == null)
                {
                    pdfFile.ListResource[PdfNames.Collection] = null;
                }
            }
        }

        /// <summary>
        /// Document output intents. It tells the document intented color model and color profile for rendering.
        /// </summary>
        public PdfOutputIntentCollection OutputIntents
        {
            get
            {
                return outputIntents;
            }
            // The collection's CosArray is placed in the catalog at once, and null removes the
            // entry, so the field and the catalog stay in step.
            set
            {
                outputIntents = value;

                if (outputIntents != null)
                {
                    pdfFile.ListResource[PdfNames.OutputIntents] = outputIntents.CosArray;
                }
                else
                {
                    pdfFile.ListResource[PdfNames.OutputIntents] = null;
                }
            }
        }

        /// <summary>
        /// Document page labeling ranges. Use page lableing ranges to assign custom labels to pages.
        /// </summary>
        public PdfPageLabelingRangeCollection PageLabelingRanges
        {
            // Always allocated by InitDocument, whatever the features; UpdatePageLabelingRanges
            // reads its Count without a null check.
            get
            {
                return pageLabelingRanges;
            }
        }

        /// <summary>
        /// Document optional content properties. It used for document level content cofiguration.
        /// </summary>
        public PdfOptionalContentProperties OptionalContentProperties
        {
            get
            {
                return optionalContentProperties;
            }
            // The CosDictionary goes under OCProperties at once. UpdateOptionalContentProperties
            // later fills its D configuration at save, or removes the entry when there are no
            // groups.
            set
            {
                optionalContentProperties = value;

                if (optionalContentProperties != null)
                {
                    pdfFile.ListResource[PdfNames.OCProperties] = optionalContentProperties.CosDictionary;
                }
                else
                {
                    pdfFile.ListResource[PdfNames.OCProperties] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets document metadata.
        /// </summary>
        public PdfXmpMetadata XmpMetadata
        {
            get
            {
                return xmpMetadata;
            }
            // Stores the metadata object's BaseCosObject under Metadata; UpdateMetadata refreshes
            // its content from DocumentInformation at each save.
            set
            {
                xmpMetadata = value;

                if (xmpMetadata != null)
                {
                    pdfFile.ListResource[PdfNames.Metadata] = xmpMetadata.BaseCosObject;
                }
                else
                {
                    pdfFile.ListResource[PdfNames.Metadata] = null;
                }
            }
        }

        /// <summary>
        /// Action to perform when document is opend.
        /// </summary>
        public PdfAction OpenAction
        {
            get
            {
                return openAction;
            }
            // The action's dictionary is stored under OpenAction, and null removes the key. At
            // load only a dictionary is read, so an OpenAction given in another form leaves this
            // property null.
            set
            {
                openAction = value;

                if (openAction != null)
                {
                    pdfFile.ListResource[PdfNames.OpenAction] = openAction.CosDictionary;
                }
                else
                {
                    pdfFile.ListResource[PdfNames.OpenAction] = null;
                }
            }
        }

        /// <summary>
        /// JavaScript action to perform before close attempt.
        /// </summary>
        public PdfJavaScriptAction BeforeCloseAction
        {
            get
            {
                return ecmaScriptActionBeforeClose;
            }
            // Each of these setters stores the action and updates its own key in AA immediately;
            // null removes the key, and AA itself once it is empty.
            set
            {
                ecmaScriptActionBeforeClose = value;

                ApplyAdditonalAction(PdfNames.WC, ecmaScriptActionBeforeClose);
            }
        }

        /// <summary>
        /// JavaScript action to perform before save.
        /// </summary>
        public PdfJavaScriptAction BeforeSaveAction
        {
            get
            {
                return ecmaScriptActionBeforeSave;
            }
            set
            {
                ecmaScriptActionBeforeSave = value;

                ApplyAdditonalAction(PdfNames.WS, ecmaScriptActionBeforeSave);
            }
        }

        /// <summary>
        /// JavaScript action to perform after save.
        /// </summary>
        public PdfJavaScriptAction AfterSaveAction
        {
            get
            {
                return ecmaScriptActionAfterSave;
            }
            set
            {
                ecmaScriptActionAfterSave = value;

                ApplyAdditonalAction(PdfNames.DS, ecmaScriptActionAfterSave);
            }
        }

        /// <summary>
        /// JavaScript action to perform before print.
        /// </summary>
        public PdfJavaScriptAction BeforePrintAction
        {
            get
            {
                return ecmaScriptActionBeforePrint;
            }
            set
            {
                ecmaScriptActionBeforePrint = value;

                ApplyAdditonalAction(PdfNames.WP, ecmaScriptActionBeforePrint);
            }
        }

        /// <summary>
        /// JavaScript action to perform after print.
        /// </summary>
        public PdfJavaScriptAction AfterPrintAction
        {
            get
            {
                return ecmaScriptActionAfterPrint;
            }
            set
            {
                ecmaScriptActionAfterPrint = value;

                ApplyAdditonalAction(PdfNames.DP, ecmaScriptActionAfterPrint);
            }
        }

        /// <summary>
        /// Gets or sets an object that contains general information on the document.
        /// </summary>
        public PdfDocumentInformation DocumentInformation
        {
            get
            {
                return documentInformation;
            }
            // Assigning the same instance does nothing. Null removes the info dictionary and also
            // the catalog Metadata entry, while the xmpMetadata field keeps its value;
            // UpdateMetadata then fills the XMP from a new, empty information object.
            set
            {
                if (documentInformation != value)
                {
                    documentInformation = value;

                    if (documentInformation != null)
                    {
                        pdfFile.InfoDictionary = documentInformation.CosDictionaryContainer;
                    }
                    else
                    {
                        pdfFile.InfoDictionary = null;
                        pdfFile.ListResource[PdfNames.Metadata] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets preferences for the viewer application to display the document.
        /// </summary>
        public PdfViewerPreferences ViewerPreferences
        {
            get
            {
                return viewerPreferences;
            }
            // Assigning the same instance does nothing; null removes the ViewerPreferences key.
            set
            {
                if (viewerPreferences != value)
                {
                    viewerPreferences = value;

                    if (viewerPreferences != null)
                    {
                        pdfFile.ListResource[PdfNames.ViewerPreferences] = viewerPreferences.CosDictionary;
                    }
                    else
                    {
                        pdfFile.ListResource[PdfNames.ViewerPreferences] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets how should document be displayed when it is opened.
        /// </summary>
        public PdfDisplayMode DisplayMode
        {
            // Reads the catalog PageMode, with UseNone as the default; an unrecognized name also
            // yields UseNone.
            get
            {
                PdfDisplayMode displayMode = PdfDisplayMode.UseNone;

                string pageMode = pdfFile.ListResource.GetKeyValueAsString(PdfNames.PageMode, PdfNames.UseNone.Value);

                if (pageMode == PdfNames.UseNone.Value)
                {
                    displayMode = PdfDisplayMode.UseNone;
                }
                else if (pageMode == PdfNames.UseOutlines.Value)
                {
                    displayMode = PdfDisplayMode.UseOutlines;
                }
                else if (pageMode == PdfNames.UseThumbs.Value)
                {
                    displayMode = PdfDisplayMode.UseThumbs;
                }
                else if (pageMode == PdfNames.FullScreen.Value)
                {
                    displayMode = PdfDisplayMode.FullScreen;
                }
                else if (pageMode == PdfNames.UseOC.Value)
                {
                    displayMode = PdfDisplayMode.UseOC;
                }
                else if (pageMode == PdfNames.UseAttachments.Value)
                {
                    displayMode = PdfDisplayMode.UseAttachments;
                }

                return displayMode;
            }
            // The enum member name is written as a PDF name; for example, UseOutlines becomes
            // /UseOutlines, so member names must match the PageMode names. The comparison goes
            // through the getter, so setting UseNone on a catalog without PageMode writes nothing.
            set
            {
                if (DisplayMode != value)
                {
                    pdfFile.ListResource[PdfNames.PageMode] = new PdfCosName("/" + value.ToString());
                }
            }
        }

        /// <summary>
        /// Gets or sets a layout how pages should be displaied.
        /// </summary>
        public PdfPageLayout PageLayout
        {
            // Reads the catalog PageLayout, with SinglePage as the default; an unrecognized name
            // also yields SinglePage.
            get
            {
                PdfPageLayout pageLayout = PdfPageLayout.SinglePage;

                string pageLayoutNameString = pdfFile.ListResource.GetKeyValueAsString(PdfNames.PageLayout, PdfNames.SinglePage.Value);

                if (pageLayoutNameString == PdfNames.SinglePage.Value)
                {
                    pageLayout = PdfPageLayout.SinglePage;
                }
                else if (pageLayoutNameString == PdfNames.OneColumn.Value)
                {
                    pageLayout = PdfPageLayout.OneColumn;
                }
                else if (pageLayoutNameString == PdfNames.TwoColumnLeft.Value)
                {
                    pageLayout = PdfPageLayout.TwoColumnLeft;
                }
                else if (pageLayoutNameString == PdfNames.TwoColumnRight.Value)
                {
                    pageLayout = PdfPageLayout.TwoColumnRight;
                }
                else if (pageLayoutNameString == PdfNames.TwoPageLeft.Value)
                {
                    pageLayout = PdfPageLayout.TwoPageLeft;
                }
                else if (pageLayoutNameString == PdfNames.TwoPageRight.Value)
                {
                    pageLayout = PdfPageLayout.TwoPageRight;
                }

                return pageLayout;
            }
            // As with DisplayMode, the enum name becomes the PDF name; for example, TwoPageLeft is
            // written as /TwoPageLeft. Setting SinglePage when the key is absent writes nothing.
            set
            {
                if (PageLayout != value)
                {
                    pdfFile.ListResource[PdfNames.PageLayout] = new PdfCosName("/" + value.ToString());
                }
            }
        }

        /// <summary>
        /// Applies additonal actions.
        /// </summary>
        private void ApplyAdditonalAction(PdfCosName actionEvent, PdfAction action)
        {
            // A non-null action is stored under actionEvent in AA, and AA is created when missing.
            // Null removes that key and then removes AA itself once it is empty. For example, if
            // only WC was set, clearing BeforeCloseAction leaves AA empty, so AA is dropped from
            // the catalog.
            if (action != null)
            {
                var pdfValue = pdfFile.ListResource[PdfNames.AA] as PdfCosDictionary;

                if (pdfValue == null)
                {
                    pdfValue = new PdfCosDictionary();
                    pdfFile.ListResource[PdfNames.AA] = pdfValue;
                }

                pdfValue[actionEvent] = action.CosDictionary;
            }
            else
            {
                var pdfValue = pdfFile.ListResource[PdfNames.AA] as PdfCosDictionary;

                if (pdfValue != null)
                {
                    pdfValue[actionEvent] = null;

                    if (pdfValue.Count == 0)
                    {
                        pdfFile.ListResource[PdfNames.AA] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Calls PrepareForSaving on every page. Save and EndSave run it last, after the Update
        /// methods have rebuilt the catalog entries.
        /// </summary>
        private void DetachKids()
        {
            if (pages != null)
            {
                for (var ix = 0; ix < Pages.Count; ix++)
                {
                    Pages[ix].PrepareForSaving();
                }
            }
        }

        /// <summary>
        /// Updates Form field dictionary resources.
        /// </summary>
        private void UpdateForm()
        {
            // DR is read before the null check, so resources starts as the form's current default
            // resources, or null if there are none.
            var resources = form != null ? form.AcroFormDictionary[PdfNames.DR] as PdfCosDictionary : null;

            if (Form != null)
            {
                var array = form.AcroFormDictionary[PdfNames.Fields] as PdfCosArray;

                if (array != null)
                {
                    for (var ix = 0; ix < array.Length; ix++)
                    {
                        var field = array[ix] as PdfCosDictionary;

                        if (field != null)
                        {
                            // Clearing Parent on a top-level field must not by itself mark the
                            // field as changed, so the modified flag is saved here and restored
                            // afterwards.
                            bool i = field.IsModified;

                            field[PdfNames.Parent] = null;

                            field.IsModified = i;

                            var fieldDefaultResources = field[PdfNames.DR] as PdfCosDictionary;

                            if (fieldDefaultResources != null)
                            {
                                // Each field's own DR is folded into the running value through
                                // AssemblyStack.MergeResources, in the order the fields appear in
                                // Fields.
                                resources = AssemblyStack.MergeResources(resources, fieldDefaultResources);
                            }
                        }
                    }
                }
                // Written back even when no field had resources, in which case the form's original
                // DR value is stored again.
                form.AcroFormDictionary[PdfNames.DR] = resources;
            }
        }

        /// <summary>
        /// Updates JavaScript resources. An emptied collection removes the JavaScript tree.
        /// </summary>
        private void UpdateJavaScript()
        {
            if (javaScripts != null)
            {
                // SortByName must run before NamesArray is read, so the array reflects the
                // current collection.
                javaScripts.SortByName();

                UpdateNameTree(PdfNames.JavaScript, javaScripts.NamesArray);
            }
        }

        /// <summary>
        /// Updates named destinations resources. An emptied collection removes the Dests tree.
        /// </summary>
        private void UpdateNamedDestinations()
        {
            if (namedDestinations != null)
            {
                // Sorted before NamesArray is read, as in UpdateJavaScript, so the written tree is
                // in name order.
                namedDestinations.SortByName();

                // The destinations now live in the Names tree; a catalog Dests, which the reader
                // takes first, would bring back the loaded ones.
                UpdateNameTree(PdfNames.Dests, namedDestinations.NamesArray);
                pdfFile.ListResource[PdfNames.Dests] = null;
            }
        }

        /// <summary>
        /// Writes a name tree of the catalog's Names dictionary as one flat Names array. Kids is
        /// cleared because the whole tree is now in the flat array; a Kids entry left over from
        /// the loaded file would compete with it. An empty array removes the tree.
        /// </summary>
        private void UpdateNameTree(PdfCosName key, PdfCosArray names)
        {
            var pdfValue = pdfFile.ListResource[PdfNames.Names] as PdfCosDictionary;

            // An empty array removes only the key. The Names dictionary itself stays, even if it
            // ends up empty, and nothing is created when there was no Names dictionary.
            if (names.Length == 0)
            {
                if (pdfValue != null)
                {
                    pdfValue[key] = null;
                }

                return;
            }

            if (pdfValue == null)
            {
                pdfValue = new PdfCosDictionary();
                pdfFile.ListResource[PdfNames.Names] = pdfValue;
            }

            var nameTree = pdfValue[key] as PdfCosDictionary;

            // A new tree is created as a PdfCosDictionaryContainer; an existing tree dictionary is
            // reused, so its other keys remain.
            if (nameTree == null)
            {
                nameTree = new PdfCosDictionaryContainer();
                pdfValue[key] = nameTree;
            }

            nameTree[PdfNames.Names] = names;
            nameTree[PdfNames.Kids] = null;
        }

        /// <summary>
        /// Updates file attachment resources: one embedded files tree holds the document's
        /// attachments and the portfolio's items, and an empty one is removed.
        /// </summary>
        protected override void UpdateFileAttachments()
        {
            // The portfolio names its items first, as a file loaded into both collections shares
            // its name string with the attachment.
            if (portfolio != null)
            {
                // Update receives the catalog and runs before the attachments are sorted and
                // merged below.
                portfolio.Update(pdfFile.ListResource);
            }

            if (fileAttachemnts != null)
            {
                // Sorted by key before its CosArray is read, so the flat Names array follows key
                // order.
                fileAttachemnts.SortByKey();

                var embeddedFiles = fileAttachemnts.CosArray;

                if (portfolio != null)
                {
                    // The portfolio's names are combined with the attachment array through
                    // PdfPortfolio.MergeNames, and the result feeds one EmbeddedFiles tree.
                    embeddedFiles = PdfPortfolio.MergeNames(embeddedFiles, portfolio.Items.NamesArray);
                }

                UpdateNameTree(PdfNames.EmbeddedFiles, embeddedFiles);
            }
            else if (portfolio != null)
            {
                // When attachments are disabled, the portfolio items alone form the EmbeddedFiles
                // tree.
                UpdateNameTree(PdfNames.EmbeddedFiles, portfolio.Items.NamesArray);
            }
        }

        /// <summary>
        /// The PageMode key on the outline dictionary is set only by InitOutlines, when it creates
        /// a blank Outlines dictionary. If that marker is present and Outline is empty, the
        /// dictionary is dropped from the catalog; the marker itself is removed either way. The
        /// catalog's modified flag is restored, so this cleanup alone does not mark the catalog
        /// changed. Outline dictionaries without PageMode are left untouched.
        /// </summary>
        private void UpdateOutlines()
        {
            var outlines = pdfFile.ListResource[PdfNames.Outlines] as PdfCosDictionary;

            if (outlines != null)
            {
                if (outlines[PdfNames.PageMode] != null)
                {
                    bool i = pdfFile.ListResource.IsModified;

                    if (Outline.Count == 0)
                    {
                        pdfFile.ListResource[PdfNames.Outlines] = null;
                    }

                    outlines[PdfNames.PageMode] = null;
                    
                    pdfFile.ListResource.IsModified = i;
                }
            }
        }

        /// <summary>
        /// Updates page labeling ranges.
        /// </summary>
        private void UpdatePageLabelingRanges()
        {
            // With no ranges, PageLabels is removed without marking the catalog modified; with
            // ranges, this method changes nothing.
            if (pageLabelingRanges.Count == 0)
            {
                bool i = pdfFile.ListResource.IsModified;

                pdfFile.ListResource[PdfNames.PageLabels] = null;

                pdfFile.ListResource.IsModified = i;
            }
        }

        /// <summary>
        /// Updates metadata.
        /// </summary>
        private void UpdateMetadata()
        {
            // XMP is refreshed from the info dictionary; without one the packet is still filled.
            if (xmpMetadata != null)
            {
                xmpMetadata.UpdateMetadata(documentInformation ?? new PdfDocumentInformation(new PdfCosDictionaryContainer()));
            }
        }

        /// <summary>
        /// Updates optional content properties.
        /// </summary>
        private void UpdateOptionalContentProperties()
        {
            // With no groups, OCProperties is removed and the catalog keeps its dirty state, so a
            // document with no layers writes none.
            if (optionalContentProperties != null && optionalContentProperties.OptionalContentGroups.Count > 0)
            {
                // These arrays feed the AS usage entries. ON collects groups whose VisibilityState
                // is not VisibleWhenOn, OFF those whose PrintState is not PrintWhenVisible, and
                // LOCKED those whose ExportState is not ExportWhenVisible. Each non-empty array
                // becomes one AS dictionary, with Event View, Print or Export respectively.
                PdfCosArray ON = new PdfCosArray();
                PdfCosArray OFF = new PdfCosArray();
                PdfCosArray LOCKED = new PdfCosArray();

                for (var ix = 0; ix < optionalContentProperties.OptionalContentGroups.Count; ix++)
                {
                    // DefaultState On puts the group in OnGroups and any other state puts it in
                    // OffGroups; a locked group is added to LockedGroups as well.
                    if (optionalContentProperties.OptionalContentGroups[ix].DefaultState == PdfOptionalContentGroupDefaultState.On)
                    {
                        optionalContentProperties.OnGroups.Add(optionalContentProperties.OptionalContentGroups[ix]);
                    }
                    else
                    {
                        optionalContentProperties.OffGroups.Add(optionalContentProperties.OptionalContentGroups[ix]);
                    }

                    if (optionalContentProperties.OptionalContentGroups[ix].Locked == true)
                    {
                        optionalContentProperties.LockedGroups.Add(optionalContentProperties.OptionalContentGroups[ix]);
                    }

                    // For example, a group with DefaultState On, not locked, VisibilityState
                    // VisibleWhenOn, a PrintState other than PrintWhenVisible and ExportState
                    // ExportWhenVisible goes to OnGroups and OFF only, which gives one AS
                    // dictionary with Event Print.
                    if (optionalContentProperties.OptionalContentGroups[ix].VisibilityState != PdfOptionalContentGroupVisibilityState.VisibleWhenOn)
                    {
                        ON.Add(optionalContentProperties.OptionalContentGroups[ix].CosDictionary);
                    }

                    if (optionalContentProperties.OptionalContentGroups[ix].PrintState != PdfOptionalContentGroupPrintState.PrintWhenVisible)
                    {
                        OFF.Add(optionalContentProperties.OptionalContentGroups[ix].CosDictionary);
                    }

                    if (optionalContentProperties.OptionalContentGroups[ix].ExportState != PdfOptionalContentGroupExportState.ExportWhenVisible)
                    {
                        LOCKED.Add(optionalContentProperties.OptionalContentGroups[ix].CosDictionary);
                    }
                }

                // The default configuration D must already exist in the properties dictionary; it
                // receives Order and, when needed, AS.
                PdfCosDictionary defaultConfiguration = optionalContentProperties.CosDictionary[PdfNames.D] as PdfCosDictionary;

                // Order is regenerated from DisplayTree at every save, so nodes grafted in by
                // InsertFile are written here.
                defaultConfiguration[PdfNames.Order] = optionalContentProperties.DisplayTree.Nodes.ToOrderArray();

                PdfCosArray usageApplicationArray = null;

                // AS is replaced only when some group needs an entry; when all three arrays are
                // empty, any AS already in D is left as it was.
                if (ON.Length > 0 || OFF.Length > 0 || LOCKED.Length > 0)
                {
                    usageApplicationArray = new PdfCosArray();
                    defaultConfiguration[PdfNames.AS] = usageApplicationArray;
                }

                if (ON.Length > 0)
                {
                    // Category repeats the event name as a one-element array, alongside the Event
                    // key.
                    var viewStateArray = new PdfCosArray();
                    viewStateArray.Add(PdfNames.View);

                    var usageApplicationDictionary = new PdfCosDictionary();
                    usageApplicationDictionary[PdfNames.Event] = PdfNames.View;
                    usageApplicationDictionary[PdfNames.OCGs] = ON;
                    usageApplicationDictionary[PdfNames.Category] = viewStateArray;

                    usageApplicationArray.Add(usageApplicationDictionary);
                }

                if (OFF.Length > 0)
                {
                    var viewStateArray = new PdfCosArray();
                    viewStateArray.Add(PdfNames.Print);

                    var usageApplicationDictionary = new PdfCosDictionary();
                    usageApplicationDictionary[PdfNames.Event] = PdfNames.Print;
                    usageApplicationDictionary[PdfNames.OCGs] = OFF;
                    usageApplicationDictionary[PdfNames.Category] = viewStateArray;

                    usageApplicationArray.Add(usageApplicationDictionary);
                }

                if (LOCKED.Length > 0)
                {
                    var viewStateArray = new PdfCosArray();
                    viewStateArray.Add(PdfNames.Export);

                    var usageApplicationDictionary = new PdfCosDictionary();
                    usageApplicationDictionary[PdfNames.Event] = PdfNames.Export;
                    usageApplicationDictionary[PdfNames.OCGs] = LOCKED;
                    usageApplicationDictionary[PdfNames.Category] = viewStateArray;

                    usageApplicationArray.Add(usageApplicationDictionary);
                }
            }
            else
            {
                bool i = pdfFile.ListResource.IsModified;
                pdfFile.ListResource[PdfNames.OCProperties] = null;
                pdfFile.ListResource.IsModified = i;
            }

        }

        /// <summary>
        /// Saves a document to a stream.
        /// </summary>
        /// <param name="stream">The output stream to save a document to.</param>
        /// <param name="securityHandler">Specifies the security filter to apply to the current document.</param>
        public override void Save(Stream stream, PdfSecurityHandler securityHandler)
        {
            // The Update methods rebuild the catalog entries before DetachKids prepares each page;
            // EndSave repeats the same order.
            UpdateForm();
            UpdateOutlines();
            UpdatePageLabelingRanges();
            UpdateJavaScript();
            UpdateNamedDestinations();
            UpdateFileAttachments();
            UpdateOptionalContentProperties();
            UpdateMetadata();
            DetachKids();

            // Only a standard security handler gets the document ID and its keys set here; other
            // handlers are passed to the writer as they are.
            var standardSecurityHandler = securityHandler as PdfStandardSecurityHandler;

            // For a full write a standard security handler takes the document ID, from which its
            // keys are derived, and is initialised before writing begins.
            if (standardSecurityHandler != null && documentFeatures == null)
            {
                standardSecurityHandler.DocumentId = this.id;
                standardSecurityHandler.ComputeKeys(null);
            }

            // Documents loaded with features are written through WriteFromOffset starting at
            // offsetStart, with the loaded file's handler, keys and ID, so the objects already
            // in the file stay readable; all others are written in full.
            if (documentFeatures == null)
            {
                pdfFile.WriteFile(stream, id, securityHandler);                
            }
            else
            {
                pdfFile.WriteIncrementalUpdate(stream, id, this.securityHandler, offsetStart);                
            }

            // Always called with close set to false.
            FinishSave(stream, false);
        }

        /// <summary>
        /// Begins to save the document.
        /// </summary>
        /// <param name="stream">The output stream to save the document to.</param>
        public void BeginSave(Stream stream)
        {
            // Starts the save without a security handler.
            BeginSave(stream, null);
        }

        /// <summary>
        /// Begins to save the document.
        /// </summary>
        /// <param name="stream">The output stream to save the document to.</param>
        /// <param name="securityHandler">Specifies the security filter to apply to the current document.</param>
        public void BeginSave(Stream stream, PdfSecurityHandler securityHandler)
        {
            // Unlike Save, BeginSave runs no Update methods; EndSave runs them, so edits made
            // between the two calls are still written.
            var standardSecurityHandler = securityHandler as PdfStandardSecurityHandler;

            if (standardSecurityHandler != null && documentFeatures == null)
            {
                standardSecurityHandler.DocumentId = this.id;
                standardSecurityHandler.ComputeKeys(null);
            }

            // As in Save, an update is written with the loaded file's handler, keys and Encrypt
            // dictionary, so the objects already in the file stay readable.
            package = pdfFile.BeginWrite(stream, documentFeatures == null ? securityHandler : this.securityHandler, offsetStart);
        }

        /// <summary>
        /// Ends save.
        /// </summary>
        public void EndSave()
        {
            // Must follow BeginSave on the same instance, since it passes the stored package to
            // EndWrite and takes the output stream from it.
            UpdateForm();
            UpdateOutlines();
            UpdatePageLabelingRanges();
            UpdateJavaScript();
            UpdateNamedDestinations();
            UpdateFileAttachments();
            UpdateOptionalContentProperties();
            UpdateMetadata();
            DetachKids();

            pdfFile.EndWrite(package, id);

            // Finishes on the stream held by the package that BeginSave created.
            FinishSave(package.OutputStream, false);
        }

        /// <summary>
        /// Initializes document properties.
        /// </summary>
        protected override void InitDocument(PdfFile file)
        {
            // The base initialization runs first; the file's security handler is read after it.
            base.InitDocument(file);

            // Kept for incremental saves, which write with the handler the file was loaded with.
            securityHandler = file.SecurityHandler;

            // An update keeps the loaded file's ID, from which its encryption keys are derived.
            PdfStandardSecurityHandler loadedHandler = securityHandler as PdfStandardSecurityHandler;
            if (this.documentFeatures != null && loadedHandler != null)
            {
                id = loadedHandler.DocumentId;
            }

            // A local features object, taken from the field when loading with features and
            // otherwise built with true; the field itself stays null in that case.
            var documentFeatures = this.documentFeatures ?? new PdfDocumentFeatures(true);

            // Perms is cleared both before and after the collections are built, and the IsModified
            // reset at the end keeps these removals from counting as edits.
            file.ListResource[PdfNames.Perms] = null;

            if (documentFeatures.EnablePages == true)
            {
                // Pages is only allocated when EnablePages is set; form and link setup below index
                // into pages and depend on it.
                pages = new PdfPageCollection(this, documentFeatures.EnablePageGraphics, documentFeatures.EnablePageAnnotations, documentFeatures.EnableDocumentFormFields);
            }

            // Read regardless of the features.
            InitVersionExtension();

            if (documentFeatures.EnableDocumentOutline == true)
            {
                // Runs after pages are allocated, so ReadOutlineDictionaries can bind outline
                // destinations to loaded pages.
                InitOutlines();
            }

            if (documentFeatures.EnablePages == true && documentFeatures.EnableDocumentFormFields == true)
            {
                // The form is initialized only when pages are enabled as well as form fields.
                InitForm(file.ListResource);
            }

            if (documentFeatures.EnablePages == true && documentFeatures.EnablePageAnnotations == true)
            {
                // Links are bound only when both pages and page annotations are loaded.
                InitLinks();
            }

            if (documentFeatures.EnableDocumentFileAttachments == true)
            {
                InitFileAttachments();
            }

            if (documentFeatures.EnableDocumentNamedDestinations == true)
            {
                // Uses pdfFile.FileReader, so it has to run before the reader is released at the
                // end of this method.
                InitNamedDestinations();
            }

            if (documentFeatures.EnableDocumentJavaScriptFragments == true)
            {
                InitJavaScript();
            }

            // These five run whatever the features say.
            InitPageLabelingRanges();

            InitAdditionalActions();

            InitOutputIntents();

            InitOptionalContentProperties();

            InitDocInfoAndViewerPrefs();

            pdfFile.ListResource[PdfNames.Perms] = null;

            // Clears the catalog's modified flag, so changes made while loading are not treated as
            // edits.
            pdfFile.ListResource.IsModified = false;

            // Stays 1 for a new document or one loaded without features. With features it becomes
            // the loaded file's xref entry count; for example, 120 entries gives offsetStart 120,
            // which Save and BeginSave pass on for the incremental write.
            offsetStart = 1;

            if (this.documentFeatures != null)
            {
                offsetStart = pdfFile.FileReader.XrefEntryCount;
            }

            // The reader is released here, so nothing called after loading may use
            // pdfFile.FileReader.
            pdfFile.FileReader = null;
        }

        /// <summary>
        /// Wraps the catalog's Extensions ADBE dictionary; other extension keys are ignored, and
        /// versionExtension stays null when ADBE is missing.
        /// </summary>
        private void InitVersionExtension()
        {
            var extensions = pdfFile.ListResource[PdfNames.Extensions] as PdfCosDictionary;

            if (extensions != null)
            {
                var adbeExtensionDictionary = extensions[PdfNames.ADBE] as PdfCosDictionary;

                if (adbeExtensionDictionary != null)
                {
                    versionExtension = new PdfVersionExtension(adbeExtensionDictionary);
                }
            }
        }

        /// <summary>
        /// For every page, loads its annotations and binds each link's page destination to the
        /// loaded PdfPage whose dictionary it references.
        /// </summary>
        private void InitLinks()
        {
            for (var ix = 0; ix < pages.Count; ix++)
            {
                pages[ix].LoadAnnotations();

                var annotationsCol = pages[ix].Annotations;

                for (var jx = 0; jx < annotationsCol.Count; jx++)
                {
                    var existCol = annotationsCol[jx] as PdfLinkAnnotation;

                    if (existCol != null)
                    {
                        var goAction = existCol.Action as PdfGoToAction;

                        // A GoTo action with a non-named destination is resolved through the first
                        // array entry, which is the page dictionary. Every other link, including a
                        // GoTo with a named destination, falls through to the annotation's own
                        // Destination.
                        if (goAction != null && goAction.Destination != null && goAction.Destination.Type != PdfDestinationType.NamedDestination)
                        {
                            var pageDictionary = goAction.Destination.DestinationArray[0] as PdfCosDictionary;

                            if (pageDictionary != null)
                            {
                                // FindPageIndex returns -1 when the dictionary is not one of the
                                // document's pages; such links keep an unbound destination.
                                var pageIndex = pages.FindPageIndex(pageDictionary);

                                if (pageIndex != -1)
                                {
                                    if (pageIndex < pages.Count)
                                    {
                                        var destination = goAction.Destination as PdfPageDirectDestination;

                                        destination.Page = pages[pageIndex];
                                    }
                                }
                            }
                        }
                        else
                        {
                            var destination = existCol.Destination as PdfPageDirectDestination;

                            if (destination != null)
                            {
                                var pageDictionary = destination.DestinationArray[0] as PdfCosDictionary;

                                if (pageDictionary != null)
                                {
                                    // Same page lookup as above, applied to the annotation's
                                    // direct destination.
                                    var pageIndex = pages.FindPageIndex(pageDictionary);
                                    if (pageIndex != -1)
                                    {
                                        if (pageIndex < pages.Count)
                                        {
                                            destination.Page = pages[pageIndex];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the root collection with no parent item and links it to this document. A loaded
        /// Outlines dictionary is read item by item. If there is none, a blank one with Count 0 and
        /// a PageMode marker is placed in the catalog, and UpdateOutlines removes it at save when
        /// no item was added.
        /// </summary>
        private void InitOutlines()
        {
            outlineCollection = new PdfOutlineItemCollection(null);

            outlineCollection.Document = this;

            var outlines = pdfFile.ListResource[PdfNames.Outlines] as PdfCosDictionary;

            if (outlines != null)
            {
                var first = outlines[PdfNames.First] as PdfCosDictionary;

                ReadOutlineDictionaries(first, outlineCollection);

                // Reset after reading, so that loading alone does not mark the outline root
                // modified.
                outlines.IsModified = false;
            }
            else
            {
                outlines = new PdfCosDictionaryContainer();
                outlines[PdfNames.Type] = PdfNames.Outlines;
                outlines[PdfNames.Count] = new PdfCosNumber(0);
                // Marker that UpdateOutlines checks to tell this created dictionary apart from one
                // read from the file.
                outlines[PdfNames.PageMode] = new PdfCosBoolean(true);
                outlines.IsModified = false;
                pdfFile.ListResource[PdfNames.Outlines] = outlines;
            }
        }

        /// <summary>
        /// Walks one level of the outline chain through Next and recurses through First for each
        /// item's children, so the call depth equals the outline's nesting depth. The loop ends
        /// when Next is missing or is not a dictionary.
        /// </summary>
        private void ReadOutlineDictionaries(PdfCosDictionary itemDictionary, PdfOutlineItemCollection outlines)
        {
            while (itemDictionary != null)
            {
                var nextOutlineDictionay = itemDictionary[PdfNames.Next] as PdfCosDictionary;

                var item = new PdfOutlineItem(itemDictionary);
                // Items read from the file go in through AddLoaded; the flag resets around it keep
                // both parent and item dictionaries unmodified.
                outlines.AddLoaded(item);

                if (outlines.ParentItem != null)
                    outlines.ParentItem.CosDictionary.IsModified = false;

                // A direct destination is matched to a page by comparing its first array entry, by
                // reference, with each page's ContentStreamContainer. The first match wins, no
                // match leaves Page unset, and nothing is bound when pages are disabled.
                var destination = item.Destination as PdfPageDirectDestination;

                if (destination != null)
                {
                    var destinationPageDictionary = destination.DestinationArray[0] as PdfCosDictionary;

                    if (destinationPageDictionary != null && pages != null)
                    {
                        for (var ix = 0; ix < pages.Count; ix++)
                        {
                            if (destinationPageDictionary == pages[ix].ContentStreamContainer)
                            {
                                destination.Page = pages[ix];
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Items without a direct destination fall back to the direct destination of a
                    // GoTo action, matched in the same way.
                    var actionDictionary = item.Action as PdfGoToAction;

                    if (actionDictionary != null)
                    {
                        destination = actionDictionary.Destination as PdfPageDirectDestination;

                        if (destination != null)
                        {
                            var destinationPageDictionary = destination.DestinationArray[0] as PdfCosDictionary;

                            if (destinationPageDictionary != null && pages != null)
                            {
                                for (var ix = 0; ix < pages.Count; ix++)
                                {
                                    if (destinationPageDictionary == pages[ix].ContentStreamContainer)
                                    {
                                        destination.Page = pages[ix];
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }

                // Children are read through First before the loop moves on to Next, so each item's
                // subtree is complete before its next sibling is added.
                ReadOutlineDictionaries(itemDictionary[PdfNames.First] as PdfCosDictionary, item.Items);

                itemDictionary = nextOutlineDictionay;

                // Cleared last, after the children and any page binding, so the item enters the
                // document unmodified.
                item.CosDictionary.IsModified = false;
            }
        }

        private void InitForm(PdfCosDictionary catalog)
        {
            // PdfForm receives the catalog, and InitializeFormObjects is then called on it to
            // build the form's objects.
            form = new PdfForm(this, catalog);
            form.InitializeFormObjects();
        }

        void InitAdditionalActions()
        {
            // OpenAction is read only when it is a dictionary; any other form leaves openAction
            // null.
            var pdfValue = pdfFile.ListResource[PdfNames.OpenAction] as PdfCosDictionary;
            if (pdfValue != null)
                openAction = PdfAction.CreateFromDictionary(pdfValue);

            var adictionary = pdfFile.ListResource[PdfNames.AA] as PdfCosDictionary;

            if (adictionary != null)
            {
                var pdictionary = adictionary[PdfNames.WC] as PdfCosDictionary;

                if (pdictionary != null)
                {
                    // CreateFromDictionary may build an action of another type, in which case the
                    // as cast leaves the field null.
                    ecmaScriptActionBeforeClose = PdfAction.CreateFromDictionary(pdictionary) as PdfJavaScriptAction;
                }

                pdictionary = adictionary[PdfNames.WS] as PdfCosDictionary;

                if (pdictionary != null)
                {
                    ecmaScriptActionBeforeSave = PdfAction.CreateFromDictionary(pdictionary) as PdfJavaScriptAction;
                }

                pdictionary = adictionary[PdfNames.DS] as PdfCosDictionary;

                if (pdictionary != null)
                {
                    ecmaScriptActionAfterSave = PdfAction.CreateFromDictionary(pdictionary) as PdfJavaScriptAction;
                }

                pdictionary = adictionary[PdfNames.WP] as PdfCosDictionary;

                if (pdictionary != null)
                {
                    ecmaScriptActionBeforePrint = PdfAction.CreateFromDictionary(pdictionary) as PdfJavaScriptAction;
                }

                pdictionary = adictionary[PdfNames.DP] as PdfCosDictionary;

                if (pdictionary != null)
                {
                    ecmaScriptActionAfterPrint = PdfAction.CreateFromDictionary(pdictionary) as PdfJavaScriptAction;
                }
            }
        }        

        private void InitDocInfoAndViewerPrefs()
        {
            if (pdfFile.InfoDictionary != null)
            {
                // Wraps the file's existing info dictionary; a file without one leaves
                // documentInformation null.
                documentInformation = new PdfDocumentInformation(pdfFile.InfoDictionary);
            }

            var dictionary = pdfFile.ListResource[PdfNames.ViewerPreferences] as PdfCosDictionary;

            if (dictionary != null)
            {
                viewerPreferences = new PdfViewerPreferences(dictionary);
            }

            // Metadata is taken only when it is a stream.
            var streamDictionary = pdfFile.ListResource[PdfNames.Metadata] as PdfCosStream;

            if (streamDictionary != null)
            {
                xmpMetadata = new PdfXmpMetadata(streamDictionary);
            }
        }

        private void InitJavaScript()
        {
            javaScripts = new PdfJavaScriptBlockCollection(pdfFile.ListResource);
        }

        private void InitNamedDestinations()
        {
            // Direct destinations are bound to loaded pages through the reader's page index. This
            // needs FileReader, so it only works during InitDocument.
            namedDestinations = new PdfNamedDestinationCollection(pdfFile.ListResource, false);

            for (var ix = 0; ix < namedDestinations.Count; ix++)
            {
                var destination = namedDestinations[ix].Destination as PdfPageDirectDestination;

                if (destination != null)
                {
                    var page = destination.DestinationArray[0] as PdfCosDictionaryContainer;

                    if (page != null)
                    {
                        // GetPageIndex receives the page dictionary's GenerateXmlFile value; a
                        // negative result, or pages being disabled, leaves the destination
                        // unbound.
                        var pageNumber = pdfFile.FileReader.GetPageIndex(page.GenerateXmlFile);

                        if (pageNumber >= 0 && pages != null)
                        {
                            destination.Page = pages[pageNumber];
                        }
                    }
                }
            }
        }

        private void InitFileAttachments()
        {
            // Allocated whenever attachments are enabled, even when the file has none.
            fileAttachemnts = new PdfDocumentFileAttachmentCollection(pdfFile.ListResource);

            if (pdfFile.ListResource[PdfNames.Collection] != null)
            {
                portfolio = new PdfPortfolio(pdfFile.ListResource);
            }
        }

        private void InitOutputIntents()
        {
            var outputIntentsArray = pdfFile.ListResource[PdfNames.OutputIntents] as PdfCosArray;

            if (outputIntentsArray != null)
            {
                // OutputIntents is read only when it is an array.
                outputIntents = new PdfOutputIntentCollection(outputIntentsArray);
            }
        }


        private void InitOptionalContentProperties()
        {
            var ocProperties = pdfFile.ListResource[PdfNames.OCProperties] as PdfCosDictionary;

            if (ocProperties != null)
            {
                // Pages whose resources list optional content groups in Properties get those
                // groups attached, so each page knows the layers it uses.
                optionalContentProperties = new PdfOptionalContentProperties(ocProperties);
                // Groups are linked to pages only when pages are loaded.
                for (var ix = 0; pages != null && ix < pages.Count; ix++)
                {
                    var resources = pages[ix].CosDictionary[PdfNames.Resources] as PdfCosDictionary;

                    if (resources != null)
                    {
                        var properties = resources[PdfNames.Properties] as PdfCosDictionary;

                        if (properties != null)
                        {
                            // Editable is switched on only while the page's group list is filled
                            // from its resources, and switched off again afterwards.
                            pages[ix].OptionalContentGroups.Editable = true;

                            string[] keys = properties.Keys;

                            foreach(var key in keys)
                            {
                                var ocg = properties[key] as PdfCosDictionary;

                                if (ocg != null)
                                {
                                    // Only dictionaries whose Type is /OCG and that match a group
                                    // of the document, via FindGroup, are attached; other property
                                    // entries are skipped.
                                    var type = ocg.GetKeyValueAsString(PdfNames.Type, "");

                                    if (type == "/OCG")
                                    {
                                        var optionalContentGroup = optionalContentProperties.OptionalContentGroups.FindGroup(ocg);

                                        if (optionalContentGroup != null)
                                        {
                                            pages[ix].OptionalContentGroups.Add(optionalContentGroup);
                                        }
                                    }
                                }
                            }

                            pages[ix].OptionalContentGroups.Editable = false;
                        }
                    }
                }
            }
        }

        private void InitPageLabelingRanges()
        {
            // Always created, so PageLabelingRanges is never null after loading.
            pageLabelingRanges = new PdfPageLabelingRangeCollection(pdfFile.ListResource);
        }

        /// <summary>
        /// Called at the end of Save and EndSave, always with close set to false.
        /// </summary>
        private void FinishSave(Stream stream, bool close)
        {
        }
    }
}
