/*
 * Lays out a sequence of flow content objects onto the pages of a wrapped PdfFixedDocument. It
 * moves a vertical cursor down each page and starts a new page whenever a piece does not fit.
 * AddContent drives the loop: it asks the content to lay itself out in the space between the
 * cursor and the bottom margin, draws it, and then either moves the cursor down or closes the page
 * and creates the next one. Headings passed through AddContent are recorded with a parent link, a
 * numbered destination and, when auto-numbered, a chapter number, and GenerateTableOfContents
 * later turns that list into outline items and an optional contents page. Page creation, page
 * completion and each draw raise events, while document-wide properties and Save are forwarded to
 * the fixed document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mivoza.Pdf.Core.Security;
using Mivoza.Pdf.Actions;
using Mivoza.Pdf.Destinations;
using System.Threading;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.FormattedContent;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Graphics.Colors;

namespace Mivoza.Pdf.FlowDocument
{
    /// <summary>
    /// The layout state in the fields below is plain instance state shared by AddContent,
    /// StartNewPage, GenerateTableOfContents and Save; only the event subscription accessors use
    /// interlocked updates.
    /// </summary>
    public class PdfFlowDocument : PdfDocument
    {
        #region Fields

        /// <summary>
        /// Source of page defaults; CreateNewPage builds a fresh PdfFlowPageDefaults from its
        /// PageDefaults for every page.
        /// </summary>
        private PdfFlowDocumentDefaults m_documentDefaults;
        /// <summary>
        /// Headings in the order they were added; AddContent only assigns ParentHeading from
        /// entries already in this list, so a parent set there always comes before its child.
        /// </summary>
        private List<PdfFlowHeadingContent> m_headingList;

        /// <summary>
        /// Receives every page and named destination produced by the layout, and is what Save
        /// finally writes.
        /// </summary>
        private PdfFixedDocument m_fixedDocument;
        /// <summary>
        /// Defaults for the current page only; replaced on each CreateNewPage, so changes a
        /// PageCreated handler makes here do not carry over to later pages.
        /// </summary>
        private PdfFlowPageDefaults m_pageDefaults;

        /// <summary>
        /// Null until the first AddContent or StartNewPage creates a page.
        /// </summary>
        private PdfPage m_currentPage;
        /// <summary>
        /// True once ClosePage has run for the current page; StartNewPage and Save check it so a
        /// page is not closed twice.
        /// </summary>
        private bool m_pageCompleted;
        /// <summary>
        /// Distance from the top edge of the current page to where the next content starts; reset
        /// to the top margin on each new page and advanced by each drawn piece.
        /// </summary>
        private double m_currentVerticalBounds;

        #endregion

        #region Events

        /// <summary>
        /// Backing delegates for the four events; the trailing underscore on the page-completed one
        /// keeps it apart from the m_pageCompleted flag.
        /// </summary>
        private EventHandler<PdfFlowPageCreatedEventArgs> m_pageCreated;
        private EventHandler<PdfFlowPageEventArgs> m_pageCompleted_;
        private EventHandler<PdfFlowContentDrawEventArgs> m_beforeContentDraw;
        private EventHandler<PdfFlowContentDrawEventArgs> m_afterContentDraw;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when new flow document page is created.
        /// </summary>
        public event EventHandler<PdfFlowPageCreatedEventArgs> PageCreated
        {
            add
            {
                EventHandler<PdfFlowPageCreatedEventArgs> saveHandler;
                EventHandler<PdfFlowPageCreatedEventArgs> expectedHandler;

                // Lock-free subscribe: snapshot the delegate, build the combined one, and store it
                // only if the field still holds the snapshot; if another thread changed it in
                // between, CompareExchange returns that other value and the loop retries with
                // fresh data.
                do
                {
                    saveHandler = m_pageCreated;
                    expectedHandler = saveHandler + value;
                }
                while (Interlocked.CompareExchange(ref m_pageCreated, expectedHandler, saveHandler) != saveHandler);
            }
            remove
            {
                EventHandler<PdfFlowPageCreatedEventArgs> saveHandler;
                EventHandler<PdfFlowPageCreatedEventArgs> expectedHandler;

                // Same retry loop as add; removing a handler that was never added leaves the list
                // unchanged, and removing the last one sets the field to null, which the raising
                // code checks for.
                do
                {
                    saveHandler = m_pageCreated;
                    expectedHandler = saveHandler - value;
                }
                while (Interlocked.CompareExchange(ref m_pageCreated, expectedHandler, saveHandler) != saveHandler);
            }
        }


        /// <summary>
        /// Occurs when flow document page is completed.
        /// </summary>
        public event EventHandler<PdfFlowPageEventArgs> PageCompleted
        {
            add
            {
                EventHandler<PdfFlowPageEventArgs> saveHandler;
                EventHandler<PdfFlowPageEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_pageCompleted_;
                    expectedHandler = saveHandler + value;
                }
                while (Interlocked.CompareExchange(ref m_pageCompleted_, expectedHandler, saveHandler) != saveHandler);
            }
            remove
            {
                EventHandler<PdfFlowPageEventArgs> saveHandler;
                EventHandler<PdfFlowPageEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_pageCompleted_;
                    expectedHandler = saveHandler - value;
                }
                while (Interlocked.CompareExchange(ref m_pageCompleted_, expectedHandler, saveHandler) != saveHandler);
            }
        }


        /// <summary>
        /// Occurs before content is drawn on page.
        /// </summary>
        public event EventHandler<PdfFlowContentDrawEventArgs> BeforeContentDraw
        {
            add
            {
                EventHandler<PdfFlowContentDrawEventArgs> saveHandler;
                EventHandler<PdfFlowContentDrawEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_beforeContentDraw;
                    expectedHandler = saveHandler + value;
                }
                while (Interlocked.CompareExchange(ref m_beforeContentDraw, expectedHandler, saveHandler) != saveHandler);
            }
            remove
            {
                EventHandler<PdfFlowContentDrawEventArgs> saveHandler;
                EventHandler<PdfFlowContentDrawEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_beforeContentDraw;
                    expectedHandler = saveHandler - value;
                }
                while (Interlocked.CompareExchange(ref m_beforeContentDraw, expectedHandler, saveHandler) != saveHandler);
            }
        }


        /// <summary>
        /// Occurs after content is drawn on page.
        /// </summary>
        public event EventHandler<PdfFlowContentDrawEventArgs> AfterContentDraw
        {
            add
            {
                EventHandler<PdfFlowContentDrawEventArgs> saveHandler;
                EventHandler<PdfFlowContentDrawEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_afterContentDraw;
                    expectedHandler = saveHandler + value;
                }
                while (Interlocked.CompareExchange(ref m_afterContentDraw, expectedHandler, saveHandler) != saveHandler);
            }
            remove
            {
                EventHandler<PdfFlowContentDrawEventArgs> saveHandler;
                EventHandler<PdfFlowContentDrawEventArgs> expectedHandler;

                do
                {
                    saveHandler = m_afterContentDraw;
                    expectedHandler = saveHandler - value;
                }
                while (Interlocked.CompareExchange(ref m_afterContentDraw, expectedHandler, saveHandler) != saveHandler);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfFlowDocument class.
        /// </summary>
        public PdfFlowDocument() : this(new PdfFlowDocumentDefaults()) { }


        /// <summary>
        /// Initializes a new instance of the PdfFlowDocument class with the specified defaults.
        /// </summary>
        /// <param name="documentDefaults">The defaults for this document.</param>
        public PdfFlowDocument(PdfFlowDocumentDefaults documentDefaults)
        {
            // Null defaults are rejected up front because every new page reads
            // m_documentDefaults.PageDefaults.
            if (documentDefaults == null)
                throw new ArgumentNullException("documentDefaults");

            m_documentDefaults = documentDefaults;

            m_fixedDocument = new PdfFixedDocument();
            // Built here so m_pageDefaults is not null before any page exists; CreateNewPage
            // replaces it before the first page is laid out.
            m_pageDefaults = new PdfFlowPageDefaults(documentDefaults.PageDefaults);

            m_headingList = new List<PdfFlowHeadingContent>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets PDF version.
        /// </summary>
        public PdfVersion PdfVersion
        {
            get
            {
                // Each document-level property in this region reads and writes the wrapped fixed
                // document directly, so values set here are the ones Save writes out.
                return m_fixedDocument.PdfVersion;
            }
            set
            {
                m_fixedDocument.PdfVersion = value;
            }
        }


        /// <summary>
        /// Gets or sets PDF version extension.
        /// </summary>
        public PdfVersionExtension VersionExtension
        {
            get
            {
                return m_fixedDocument.VersionExtension;
            }
            set
            {
                m_fixedDocument.VersionExtension = value;
            }
        }


        /// <summary>
        /// Gets document outline.
        /// </summary>
        public PdfOutlineItemCollection Outline
        {
            get
            {
                return m_fixedDocument.Outline;
            }
        }


        /// <summary>
        /// Gets document JavaScript blocks.
        /// </summary>
        public PdfJavaScriptBlockCollection JavaScriptBlocks
        {
            get
            {
                return m_fixedDocument.JavaScriptBlocks;
            }
        }


        /// <summary>
        /// Gets document file attachments.
        /// </summary>
        public PdfDocumentFileAttachmentCollection FileAttachments
        {
            get
            {
                return m_fixedDocument.FileAttachments;
            }
        }


        /// <summary>
        /// Gets or sets document output intents.
        /// </summary>
        public PdfOutputIntentCollection OutputIntents
        {
            get
            {
                return m_fixedDocument.OutputIntents;
            }
            set
            {
                m_fixedDocument.OutputIntents = value;
            }
        }


        /// <summary>
        /// Gets page labeling ranges.
        /// </summary>
        public PdfPageLabelingRangeCollection PageLabelingRanges
        {
            get
            {
                return m_fixedDocument.PageLabelingRanges;
            }
        }


        /// <summary>
        /// Gets or sets document XMP metadata.
        /// </summary>
        public PdfXmpMetadata XmpMetadata
        {
            get
            {
                return m_fixedDocument.XmpMetadata;
            }
            set
            {
                m_fixedDocument.XmpMetadata = value;
            }
        }


        /// <summary>
        /// Gets or sets document open action.
        /// </summary>
        public PdfAction OpenAction
        {
            get
            {
                return m_fixedDocument.OpenAction;
            }
            set
            {
                m_fixedDocument.OpenAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document before close action (JavaScript).
        /// </summary>
        public PdfJavaScriptAction BeforeCloseAction
        {
            get
            {
                return m_fixedDocument.BeforeCloseAction;
            }
            set
            {
                m_fixedDocument.BeforeCloseAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document before save action (JavaScript).
        /// </summary>
        public PdfJavaScriptAction BeforeSaveAction
        {
            get
            {
                return m_fixedDocument.BeforeSaveAction;
            }
            set
            {
                m_fixedDocument.BeforeSaveAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document after save action (JavaScript).
        /// </summary>
        public PdfJavaScriptAction AfterSaveAction
        {
            get
            {
                return m_fixedDocument.AfterSaveAction;
            }
            set
            {
                m_fixedDocument.AfterSaveAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document before print action (JavaScript).
        /// </summary>
        public PdfJavaScriptAction BeforePrintAction
        {
            get
            {
                return m_fixedDocument.BeforePrintAction;
            }
            set
            {
                m_fixedDocument.BeforePrintAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document after print action (JavaScript).
        /// </summary>
        public PdfJavaScriptAction AfterPrintAction
        {
            get
            {
                return m_fixedDocument.AfterPrintAction;
            }
            set
            {
                m_fixedDocument.AfterPrintAction = value;
            }
        }


        /// <summary>
        /// Gets or sets document information.
        /// </summary>
        public PdfDocumentInformation DocumentInformation
        {
            get
            {
                return m_fixedDocument.DocumentInformation;
            }
            set
            {
                m_fixedDocument.DocumentInformation = value;
            }
        }


        /// <summary>
        /// Gets or sets viewer preferences.
        /// </summary>
        public PdfViewerPreferences ViewerPreferences
        {
            get
            {
                return m_fixedDocument.ViewerPreferences;
            }
            set
            {
                m_fixedDocument.ViewerPreferences = value;
            }
        }


        /// <summary>
        /// Gets or sets document display mode.
        /// </summary>
        public PdfDisplayMode DisplayMode
        {
            get
            {
                return m_fixedDocument.DisplayMode;
            }
            set
            {
                m_fixedDocument.DisplayMode = value;
            }
        }


        /// <summary>
        /// Gets or sets page layout.
        /// </summary>
        public PdfPageLayout PageLayout
        {
            get
            {
                return m_fixedDocument.PageLayout;
            }
            set
            {
                m_fixedDocument.PageLayout = value;
            }
        }

        #endregion
        
        #region Properties (Private)

        /// <summary>
        /// Gets available width to draw page content.
        /// </summary>
        private double AvailableWidth
        {
            get
            {
                // Width between the left and right margins, e.g. a 612-wide page with 36 on each
                // side gives 540; content is laid out starting at the left margin.
                return m_currentPage.Width - m_pageDefaults.Margins.Left - m_pageDefaults.Margins.Right;
            }
        }



        /// <summary>
        /// Gets available height to draw page content.
        /// </summary>
        private double AvailableHeight
        {
            get
            {
                // Height from the cursor down to the bottom margin; e.g. height 792, cursor at 100
                // and bottom margin 36 leave 656, and the value shrinks as m_currentVerticalBounds
                // grows.
                return m_currentPage.Height - m_currentVerticalBounds - m_pageDefaults.Margins.Bottom;
            }
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Creates new page.
        /// </summary>
        /// <param name="pagePosition">Page position.</param>
        private void CreateNewPage(int pagePosition)
        {
            // Fresh defaults from the document every time, so margins or size changed by a
            // PageCreated handler apply to this page alone.
            m_pageDefaults = new PdfFlowPageDefaults(m_documentDefaults.PageDefaults);

            m_currentPage = new PdfPage();
            // Inserting at the given index lets the contents page go before existing pages;
            // ordinary flow passes Pages.Count to append.
            m_fixedDocument.Pages.Insert(pagePosition, m_currentPage);

            m_currentPage.Width = m_pageDefaults.Width;
            m_currentPage.Height = m_pageDefaults.Height;
            m_currentPage.Rotation = m_pageDefaults.Rotation;

            if (m_pageCreated != null)
            {
                PdfFlowPageCreatedEventArgs args = new PdfFlowPageCreatedEventArgs(m_currentPage, m_pageDefaults);
                m_pageCreated(this, args);

                // Size and rotation are applied again because the handler receives m_pageDefaults
                // and may have changed them after they were first copied to the page.
                m_currentPage.Width = m_pageDefaults.Width;
                m_currentPage.Height = m_pageDefaults.Height;
                m_currentPage.Rotation = m_pageDefaults.Rotation;
            }

            // The cursor starts at the top margin read after the handler ran, so a margin changed
            // by the handler takes effect on this page.
            m_currentVerticalBounds = m_pageDefaults.Margins.Top;
            m_pageCompleted = false;
        
        }


        /// <summary>
        /// Closes current page.
        /// </summary>
        private void ClosePage()
        {
            // Nothing to close if no page has been created yet, e.g. Save on a document with no
            // content.
            if (m_currentPage == null)
                return;

            m_pageCompleted = true;

            // Handlers get the page before the Compress call below runs on its graphics.
            if (m_pageCompleted_ != null)
            {
                PdfFlowPageEventArgs args = new PdfFlowPageEventArgs(m_currentPage);
                m_pageCompleted_(this, args);
            }

            m_currentPage.Graphics.Compress();
        }


        /// <summary>
        /// Sets TOC entry index.
        /// </summary>
        /// <param name="headingFlowContent">Heading flow content.</param>
        private void SetTocEntryIndex(PdfFlowHeadingContent headingFlowContent)
        {
            int tocIndex = 0;
            bool headingLevelMatch = false;
            bool topLevelMatch = false;

            // The new heading is already the last list entry, so the search starts one before it
            // and walks back to the nearest auto-numbered heading of the same level (a sibling) or
            // the nearest heading of lower level (a parent), whichever comes first; same-level
            // headings without AutoNumber are passed over.
            for (tocIndex = m_headingList.Count - 2; tocIndex >= 0; tocIndex--)
            {
                if (m_headingList[tocIndex].Level == headingFlowContent.Level
                    && m_headingList[tocIndex].AutoNumber == true)
                {
                    headingLevelMatch = true;
                    break;
                }
                else if (m_headingList[tocIndex].Level < headingFlowContent.Level)
                {
                    topLevelMatch = true;
                    break;
                }
            }

            // The number has one part per level, e.g. a level 3 heading gets three parts.
            headingFlowContent.HeadingNumber = new int[headingFlowContent.Level];

            if (topLevelMatch || headingLevelMatch)
            {
                // Start from the matched heading's number; a parent's shorter array fills only the
                // leading parts, leaving zeros after it.
                Array.Copy(m_headingList[tocIndex].HeadingNumber, headingFlowContent.HeadingNumber, m_headingList[tocIndex].HeadingNumber.Length);

                if (topLevelMatch)
                {
                    // Below a parent, the extra levels become 1, e.g. parent [1,2] and a level 3
                    // heading give [1,2,1], and a level 4 heading under the same parent gives
                    // [1,2,1,1].
                    for (tocIndex = m_headingList[tocIndex].HeadingNumber.Length; tocIndex < headingFlowContent.HeadingNumber.Length; tocIndex++)
                    {
                        headingFlowContent.HeadingNumber[tocIndex] = 1;
                    }
                }
                else
                {
                    // A sibling's number is copied and its last part incremented, e.g. a previous
                    // level 2 sibling [1,2] gives [1,3].
                    headingFlowContent.HeadingNumber[headingFlowContent.Level - 1]++;
                }
            }
            else
            {
                // No sibling or parent found, e.g. the first heading in the document, so every
                // part is 1: a first heading at level 2 becomes [1,1].
                for (tocIndex = 0; tocIndex < headingFlowContent.HeadingNumber.Length; tocIndex++)
                {
                    headingFlowContent.HeadingNumber[tocIndex] = 1;                    
                }
            }

            // The prefix (ChapterPath plus a horizontal bar) goes in a new block constructed from
            // the first block of the heading's first paragraph, inserted ahead of it so it
            // precedes the heading text.
            PdfFormattedTextBlock tocEntryTextBlock = new PdfFormattedTextBlock(headingFlowContent.FormattedContent.Paragraphs[0].Blocks[0] as PdfFormattedTextBlock);
            tocEntryTextBlock.Text = headingFlowContent.ChapterPath + Characters.HorizontalBar;
            headingFlowContent.FormattedContent.Paragraphs[0].Blocks.Insert(0, tocEntryTextBlock);
        }


        /// <summary>
        /// Creates document outline.
        /// </summary>
        /// <param name="tocSettings">TOC settings.</param>
        private void CreateDocumentOutline(PdfFlowDocumentTOCSettings tocSettings)
        {
            // Maps each heading already turned into an outline item to that item, so children can
            // be attached under their parent's item.
            Dictionary<PdfFlowHeadingContent, PdfOutlineItem> items = new Dictionary<PdfFlowHeadingContent, PdfOutlineItem>();
            PdfOutlineItemCollection itemsCollection = null;

            for (int i = 0; i < m_headingList.Count; i++)
            {
                // 0 means no level limit; with a limit, a heading passes only if its level is
                // within it, and since AddContent picks a parent of lower level, a child that
                // passes has a parent that passed too.
                if (m_headingList[i].Level <= tocSettings.MaxHeadingLevelForDocumentOutline 
                    || tocSettings.MaxHeadingLevelForDocumentOutline == 0)
                {
                    itemsCollection = m_fixedDocument.Outline;
                    PdfOutlineItem item = new PdfOutlineItem();
                    item.Title = m_headingList[i].ToString();
                    PdfNamedDestination dest = new PdfNamedDestination();
                    dest.Name = m_headingList[i].BookmarkDestinationName;
                    item.Destination = dest;

                    if (m_headingList[i].ParentHeading != null)
                    {
                        // Parents come earlier in m_headingList, so their item is already in the
                        // dictionary when a child is reached.
                        PdfOutlineItem parentItem = items[m_headingList[i].ParentHeading];
                        itemsCollection = parentItem.Items;
                    }

                    // Top-level headings go directly into the document outline; each call to this
                    // method appends another full set of items.
                    itemsCollection.Add(item);
                    items[m_headingList[i]] = item;
                }
            }

            items.Clear();
        }


        /// <summary>
        /// Creates contents page.
        /// </summary>
        /// <param name="tocSettings">TOC settings.</param>
        private void CreateContentsPage(PdfFlowDocumentTOCSettings tocSettings)
        {
            // Nothing is generated when no heading was added.
            if (m_headingList.Count > 0)
            {
                // The layout cursor is saved so that laying out the contents page through
                // AddContent does not move where ordinary content continues; it is restored at the
                // end.
                PdfPage lastPage = m_currentPage;
                PdfFlowPageDefaults lastPageDefaults = m_pageDefaults;
                double lastVerticalBounds = m_currentVerticalBounds;
                bool lastPageCompleteness = m_pageCompleted;

                int newPageIndex = tocSettings.ContentsPagePosition;
                // Positions outside 0..Count-1 append the page, e.g. with 5 pages both -1 and 5
                // give index 5, while 0 puts it first.
                if (tocSettings.ContentsPagePosition < 0 || tocSettings.ContentsPagePosition >= m_fixedDocument.Pages.Count)
                {
                    newPageIndex = m_fixedDocument.Pages.Count;
                }
                // The page is inserted before the entries are built, so the page numbers below
                // already count it: with the contents page at index 0, a heading on the former
                // first page reports page 2.
                CreateNewPage(newPageIndex);

                PdfFormattedContent tocContent = new PdfFormattedContent();

                for (int i = 0; i < m_headingList.Count; i++)
                {
                    // Same kind of level filter as the outline, with 0 meaning every level.
                    if (m_headingList[i].Level <= tocSettings.MaxHeadingLevelForContentsPage 
                        || tocSettings.MaxHeadingLevelForContentsPage == 0)
                    {
                        PdfNamedDestination destLink = new PdfNamedDestination();
                        destLink.Name = m_headingList[i].BookmarkDestinationName;
                        PdfGoToAction action = new PdfGoToAction();
                        action.Destination = destLink;

                        // Heading text and page number both carry a GoTo action to the named
                        // destination AddContent registered for that heading, so either part of
                        // the entry is a link.
                        PdfFormattedTextBlock headingPdfTextBlock = new PdfFormattedTextBlock(m_headingList[i].FormattedContent.ToString(), tocSettings.ContentsTextFont);
                        headingPdfTextBlock.TextColor = tocSettings.ContentsTextColor;
                        headingPdfTextBlock.Action = action;

                        // The page number is the 1-based index of the page where the heading was
                        // first drawn, formatted through the TocPageNumber resource, and the block
                        // is given ContentsEntryFiller as its fill character.
                        PdfFormattedFillTextBlock pageNumberPdfTextBlock = new PdfFormattedFillTextBlock(string.Format(PdfResources.GetString("TocPageNumber"), m_fixedDocument.Pages.IndexOf(m_headingList[i].ReferencePage) + 1), tocSettings.ContentsTextFont);
                        pageNumberPdfTextBlock.TextColor = tocSettings.ContentsTextColor;
                        pageNumberPdfTextBlock.FillCharacter = tocSettings.ContentsEntryFiller;
                        pageNumberPdfTextBlock.Action = action;

                        PdfFormattedParagraph tocEntryParagraph = new PdfFormattedParagraph();
                        tocEntryParagraph.Blocks.Add(headingPdfTextBlock);
                        tocEntryParagraph.Blocks.Add(pageNumberPdfTextBlock);
                        // Each level below the first adds one more ContentsHeadingIndent, e.g.
                        // level 3 with an indent of 10 gives 20.
                        tocEntryParagraph.LeftIndentation = (m_headingList[i].Level - 1) * tocSettings.ContentsHeadingIndent;
                        tocEntryParagraph.SpacingAfter = 3;

                        tocContent.Paragraphs.Add(tocEntryParagraph);
                    }
                }

                // The optional title is laid out first, through the same path as ordinary content.
                if (tocSettings.ContentsTitle != null)
                {
                    AddContent(tocSettings.ContentsTitle);
                }

                PdfFlowTextContent tocFlowTextContent = new PdfFlowTextContent(tocContent);
                // The entries go through AddContent as one text content, so they take the normal
                // layout loop, including its page breaks.
                AddContent(tocFlowTextContent);
                // Closed here because the restored state below points back to the last ordinary
                // page, so this page would otherwise never be closed.
                ClosePage();

                // Restore the saved cursor so later AddContent or Save continues on the last
                // ordinary page with its own completed flag.
                m_currentPage = lastPage;
                m_pageDefaults = lastPageDefaults;
                m_currentVerticalBounds = lastVerticalBounds;
                m_pageCompleted = lastPageCompleteness;
            }
        }

        #endregion

        #region Methods (Public)

        /// <summary>
        /// Adds flow content to document.
        /// </summary>
        /// <param name="flowContent">Flow content to add.</param>
        public void AddContent(PdfFlowContent flowContent)
        {
            if (flowContent == null)
                throw new ArgumentNullException("flowContent");

            // The first call creates the first page at index 0.
            if (m_currentPage == null)
            {
                CreateNewPage(0);
            }

            PdfFlowHeadingContent headingFlowContent = flowContent as PdfFlowHeadingContent;

            if (headingFlowContent != null)
            {
                // The parent is the closest earlier heading with a lower level, e.g. after levels
                // 1, 2, 3 a new level 2 heading gets the level 1 heading as parent.
                for (int i = m_headingList.Count - 1; i >= 0; i--)
                {
                    if (m_headingList[i].Level < headingFlowContent.Level)
                    {
                        headingFlowContent.ParentHeading = m_headingList[i];
                        break;
                    }
                }

                m_headingList.Add(headingFlowContent);
                // The suffix is the list count after adding, so the n-th heading gets n and names
                // stay unique; the outline and contents page link to this name.
                headingFlowContent.BookmarkDestinationName = PdfResources.GetString("TocHeainingEntryDestination") + m_headingList.Count.ToString();

                if (headingFlowContent.AutoNumber)
                {
                    // Numbering changes the heading's own formatted content before the layout
                    // instance is created below.
                    SetTocEntryIndex(headingFlowContent);
                }

                // Layout and drawing use a new instance built from the heading, while the list
                // keeps the original, which later receives ReferencePage.
                flowContent = new PdfFlowHeadingContent(headingFlowContent);
            }


            bool anchorDefined = false;
            bool bookmarkDefined = false;
            int loadResult = 0;
            double occupiedVerticalBounds = 0;
            // Slots for the bounds LayoutContent computes and DrawContent uses: index 0 is the
            // content bounds, 1 the inner and 2 the outer bounds, as passed to the draw events.
            PdfVisualRectangle[] contentBounds = new PdfVisualRectangle[3] { new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };

            // Reset once before the page loop; each LayoutContent call in the loop then works on
            // the same content object.
            flowContent.ResetLayout();

            do
            {
                // Results as handled below: 1 draws and ends the loop; 0 draws, then closes the
                // page and starts another; -1 draws nothing and only starts a new page before
                // layout is tried again. occupiedVerticalBounds returns the height used.
                loadResult = flowContent.LayoutContent(m_pageDefaults.Margins.Left, m_currentVerticalBounds, AvailableWidth, AvailableHeight, contentBounds, ref occupiedVerticalBounds);

                if (loadResult == 0 || loadResult == 1)
                {
                    // The anchor and bookmark are each registered once, on the first page that
                    // receives part of the content, and point at the cursor position where that
                    // part starts.
                    if (!anchorDefined)
                    {
                        // Null, empty or whitespace-only destination names register no anchor.
                        if (flowContent.DestinationName != null && flowContent.DestinationName.Trim() != "")
                        {
                            anchorDefined = true;

                            PdfPageDirectDestination destination = new PdfPageDirectDestination();
                            destination.Page = m_currentPage;
                            destination.ZoomMode = PdfDestinationZoomMode.XYZ;
                            destination.Left = 0;
                            destination.Top = m_currentVerticalBounds;
                            destination.Zoom = 0;

                            PdfNamedDestination namedDestination = new PdfNamedDestination();
                            namedDestination.Name = flowContent.DestinationName;
                            namedDestination.Destination = destination;

                            m_fixedDocument.NamedDestinations.Add(namedDestination);
                        }
                    }


                    if (!bookmarkDefined)
                    {
                        if (headingFlowContent != null)
                        {
                            // ReferencePage is set on the original heading in m_headingList, which
                            // the contents page uses for the page number.
                            bookmarkDefined = true;
                            headingFlowContent.ReferencePage = m_currentPage;

                            PdfPageDirectDestination destination = new PdfPageDirectDestination();
                            destination.Page = m_currentPage;
                            destination.ZoomMode = PdfDestinationZoomMode.XYZ;
                            destination.Left = 0;
                            destination.Top = m_currentVerticalBounds;
                            destination.Zoom = 0;

                            PdfNamedDestination namedDestination = new PdfNamedDestination();
                            namedDestination.Name = headingFlowContent.BookmarkDestinationName;
                            namedDestination.Destination = destination;

                            m_fixedDocument.NamedDestinations.Add(namedDestination);
                        }
                    }

                    // Before-draw handlers get new rectangles constructed from the computed
                    // bounds, while after-draw handlers get the array entries themselves.
                    if (m_beforeContentDraw != null)
                    {
                        PdfFlowContentDrawEventArgs args = new PdfFlowContentDrawEventArgs(m_currentPage, flowContent);
                        args.ContentBounds = new PdfVisualRectangle(contentBounds[0]);
                        args.ContentInnerBounds = new PdfVisualRectangle(contentBounds[1]);
                        args.ContentOuterBounds = new PdfVisualRectangle(contentBounds[2]);

                        m_beforeContentDraw(this, args);
                    }

                    // Drawn with the same position and size arguments that LayoutContent just
                    // received.
                    flowContent.DrawContent(m_currentPage.Graphics, m_pageDefaults.Margins.Left, m_currentVerticalBounds, AvailableWidth, AvailableHeight, contentBounds);

                    if (m_afterContentDraw != null)
                    {
                        PdfFlowContentDrawEventArgs args = new PdfFlowContentDrawEventArgs(m_currentPage, flowContent);
                        args.ContentBounds = contentBounds[0];
                        args.ContentInnerBounds = contentBounds[1];
                        args.ContentOuterBounds = contentBounds[2];

                        m_afterContentDraw(this, args);
                    }

                    // Advance the cursor by the height this piece used, e.g. cursor 100 plus 50
                    // used puts the next content at 150.
                    m_currentVerticalBounds += occupiedVerticalBounds;
                }

                // A page break follows a partial piece or a piece that was not drawn; the new page
                // is appended at the end of the document.
                if (loadResult == -1 || loadResult == 0)
                {
                    ClosePage();
                    CreateNewPage(m_fixedDocument.Pages.Count);
                }
            }
            while (loadResult != 1);
        }


        /// <summary>
        /// Starts a new page.
        /// </summary>
        public void StartNewPage()
        {
            // ClosePage is skipped if the page was already closed, e.g. by Save, so completion
            // handlers do not run twice for it.
            if (!m_pageCompleted)
            {
                ClosePage();
            }

            CreateNewPage(m_fixedDocument.Pages.Count);
        }


        /// <summary>
        /// Gets generated fixed document.
        /// </summary>
        /// <returns>Generated fixed document.</returns>
        public PdfFixedDocument GetFixedDocument()
        {
            // Returns the live document without closing the current page, unlike Save, so
            // PageCompleted handlers and compression have not yet run for that page.
            return m_fixedDocument;
        }



        /// <summary>
        /// Generates document table of contents with default TOC settings.
        /// </summary>
        public void GenerateTableOfContents()
        {
            // Uses settings that build an outline for every heading level and no contents page.
            GenerateTableOfContents(new PdfFlowDocumentTOCSettings());
        }


        /// <summary>
        /// Generates document table of contents with specified TOC settings.
        /// </summary>
        /// <param name="tocSettings">TOC settings.</param>
        public void GenerateTableOfContents(PdfFlowDocumentTOCSettings tocSettings)
        {
            // Reads only the headings added so far, so content added after this call is not
            // listed; the outline is built before the contents page.
            if (tocSettings == null)
                throw new ArgumentNullException("tocSettings");

            if (tocSettings.GenerateDocumentOutline)
            {
                CreateDocumentOutline(tocSettings);
            }

            if (tocSettings.GenerateContentsPage)
            {
                CreateContentsPage(tocSettings);
            }
        }


        /// <summary>
        /// Saves document to specified stream with specified security handler.
        /// </summary>
        /// <param name="stream">Stream to save document to.</param>
        /// <param name="securityHandler">Specifies security handler to encrypt document. Set to null, disables document encryption.</param>
        public override void Save(Stream stream, PdfSecurityHandler securityHandler)
        {
            // The open page is closed first so PageCompleted handlers run for it; the flag stays
            // set, so saving again does not close it a second time.
            if (!m_pageCompleted)
            {
                ClosePage();
            }

            m_fixedDocument.Save(stream, securityHandler);
        }
        #endregion
    }
}
