using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.FlowDocument
{
    /// <summary>
    /// Controls the outline and contents page built by GenerateTableOfContents. The defaults give
    /// an outline only, with no level limit.
    /// </summary>
    public class PdfFlowDocumentTOCSettings
    {
        #region Fields

        private bool m_generateDocumentOutline;
        private uint m_maxHeadingLevelForDocumentOutline;

        private bool m_generateContentsPage;
        private uint m_maxHeadingLevelForContentsPage;
        /// <summary>
        /// Left at 0, which puts the contents page first in the document.
        /// </summary>
        private int m_contentsPagePosition;

        private PdfFont m_tocTextFont;
        private PdfBrush m_tocTextBrush;
        private double m_headingIndent;
        private char m_tocFillCharacter;
        private PdfFlowContent m_tocTitle;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of PdfFlowDocumentTOCSettings class.
        /// </summary>
        public PdfFlowDocumentTOCSettings()
        {
            m_generateDocumentOutline = true;
            m_maxHeadingLevelForDocumentOutline = 0;

            m_generateContentsPage = false;
            m_maxHeadingLevelForContentsPage = 0;

            m_tocTextFont = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
            m_tocTextBrush = new PdfBrush(PdfRgbColor.Black);
            m_headingIndent = 0;
            // Uses the null character as the default filler between entry text and page number.
            m_tocFillCharacter = '\0';
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets value indicating if table of contents document outline should be generated. Defaults to true.
        /// </summary>
        public bool GenerateDocumentOutline
        {
            get
            {
                return m_generateDocumentOutline;
            }
            set
            {
                m_generateDocumentOutline = value;
            }
        }


        /// <summary>
        /// Gets or sets value indicating the maximum heading level to be included to document outline. Heading level is ignored if set to 0. Defaults to 0.
        /// </summary>
        public uint MaxHeadingLevelForDocumentOutline
        {
            get
            {
                return m_maxHeadingLevelForDocumentOutline;
            }
            set
            {
                m_maxHeadingLevelForDocumentOutline = value;
            }
        }


        /// <summary>
        /// Gets or sets value indicating if table of contents page should be generated. Defaults to false.
        /// </summary>
        public bool GenerateContentsPage
        {
            get
            {
                return m_generateContentsPage;
            }
            set
            {
                m_generateContentsPage = value;
            }
        }


        /// <summary>
        /// Gets or sets value indicating the maximum heading level to be included to table of contents page. Heading level is ignored if set to 0. Defaults to 0.
        /// </summary>
        public uint MaxHeadingLevelForContentsPage
        {
            get
            {
                return m_maxHeadingLevelForContentsPage;
            }
            set
            {
                m_maxHeadingLevelForContentsPage = value;
            }
        }


        /// <summary>
        /// Gets or sets value that specifies table of contents page position. 0-based; negative or out of range values place the page at the end of the document.
        /// </summary>
        public int ContentsPagePosition
        {
            get
            {
                return m_contentsPagePosition;
            }
            set
            {
                m_contentsPagePosition = value;
            }
        }


        /// <summary>
        /// Gets or sets table of contents page text font.
        /// </summary>
        public PdfFont ContentsTextFont
        {
            get
            {
                return m_tocTextFont;
            }
            set
            {
                m_tocTextFont = value;
            }
        }


        /// <summary>
        /// Gets or sets table of contents page text color.
        /// </summary>
        public PdfBrush ContentsTextColor
        {
            get
            {
                return m_tocTextBrush;
            }
            set
            {
                m_tocTextBrush = value;
            }
        }


        /// <summary>
        /// Gets or sets indentation for heading with higher level in table of contents page.
        /// </summary>
        public double ContentsHeadingIndent
        {
            get
            {
                return m_headingIndent;
            }
            set
            {
                // A negative indent would move deeper entries to the left of the margin, so it is
                // rejected.
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("value");
                }

                m_headingIndent = value;
            }
        }


        /// <summary>
        /// Gets or sets character which forms a table of contents page entry.
        /// </summary>
        public char ContentsEntryFiller
        {
            get
            {
                return m_tocFillCharacter;
            }
            set
            {
                m_tocFillCharacter = value;
            }
        }


        /// <summary>
        /// Gets or sets flow content (heading, paragraph and etc.) which should be added to beginning of table of contents page.
        /// </summary>
        public PdfFlowContent ContentsTitle
        {
            get
            {
                return m_tocTitle;
            }
            set
            {
                // Added through AddContent. A heading placed here is therefore also recorded in
                // the heading list, but only after the outline and contents entries were built.
                m_tocTitle = value;
            }
        }
        #endregion
    }
}
