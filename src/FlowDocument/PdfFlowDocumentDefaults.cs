namespace Mivoza.Pdf.FlowDocument
{
    /// <summary>
    /// Holds the page settings that each new flow page copies from.
    /// </summary>
    public class PdfFlowDocumentDefaults
    {
        #region Fields

        private PdfFlowPageDefaults m_pageDefaults;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes new instance of the PdfFlowDocumentDefaults class.
        /// </summary>
        public PdfFlowDocumentDefaults()
        {
            m_pageDefaults = new PdfFlowPageDefaults();
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets the defaults for pages.
        /// </summary>
        public PdfFlowPageDefaults PageDefaults
        {
            // Returns the live instance, so changes apply to pages created after them.
            get
            {
                return m_pageDefaults;
            }
        }

        #endregion
    }
}
