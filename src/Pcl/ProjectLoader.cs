/*
 * A COS object that prints and writes one fixed string and can carry an arbitrary payload
 * alongside. DeepCopy is not overridden, so the base version returns this same instance rather
 * than a new one.
 */
using Mivoza.Pdf;
using Mivoza.Pdf.Pcl;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    internal class ProjectLoader : PdfCosObject
    {
        #region Fields

        private object payload;

        #endregion

        #region Constructors

        internal ProjectLoader()
        {
        }

        /// <summary>
        /// The payload is kept only as Payload and plays no part in writing.
        /// </summary>
        internal ProjectLoader(object value)
        {
            payload = value;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return XmlFileSite.SaveToolbox(35885);
        }

        /// <summary>
        /// The objectNumber argument is ignored. Unlike PdfCosBinaryString.Write, nothing passes
        /// through the security handler, so the output is identical in every context.
        /// </summary>
        internal override void Write(MenuItemConverter context, long objectNumber)
        {
            TreeNodeSerializer.WriteString(context.OutputStream, XmlFileSite.SaveToolbox(35885));
        }

        #endregion

        #region Properties

        internal object Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        #endregion
    }
}
