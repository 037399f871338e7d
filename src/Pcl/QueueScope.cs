/*
 * Wraps a dictionary through AssistantManager and adds two flags, IncludeImageData and
 * KeepGraphicContainers, which stay false until set. The class itself never reads either flag.
 */
using Mivoza.Pdf;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Content;

namespace Mivoza.Pdf.Pcl
{
    internal class QueueScope : AssistantManager
    {
        #region Fields

        private bool editBuilder;

        private bool attachPath;

        #endregion

        #region Constructors
        internal QueueScope(PdfCosDictionary dictionary)
            : base(dictionary)
        {
        }

        #endregion

        #region Internal Properties

        internal bool IncludeImageData
        {
            get { return editBuilder; }
            set { editBuilder = value; }
        }

        internal bool KeepGraphicContainers
        {
            get { return attachPath; }
            set { attachPath = value; }
        }

        #endregion
    }
}
