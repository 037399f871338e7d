/*
 * Holds two state objects that extraction calls can share: an AssistantManager, which
 * text-fragment extraction configures and hands to its parser, and a QueueScope, which
 * visual-object extraction configures and hands to its parser; both are built once with a null
 * argument.
 */
namespace Mivoza.Pdf.Content
{
    public class PdfContentExtractionContext
    {
        #region Members
        private Pcl.AssistantManager executionContext;
        private Pcl.QueueScope graphicsContext;
        #endregion

        #region Constructors

        public PdfContentExtractionContext()
        {
            this.executionContext = new Pcl.AssistantManager( null );
            this.graphicsContext = new Pcl.QueueScope( null );
        }

        #endregion

        #region Properties

        internal Pcl.AssistantManager PdfExecutionContext { get { return this.executionContext; } }

        internal Pcl.QueueScope PdfContentExtractorStateGraphicsContext { get { return this.graphicsContext; } }

        #endregion
    }
}
