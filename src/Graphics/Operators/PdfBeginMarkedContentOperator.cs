using System;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the BMC operator.
    /// </summary>
    public class PdfBeginMarkedContentOperator : PdfContentStreamOperator
    {
        #region fields
        PdfCosName tag;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of BMC operator.
        /// </summary>
        public PdfBeginMarkedContentOperator()
            : base(PdfContentStreamOperatorType.BeginMarkedContent)
        {

        }
        /// <summary>
        /// Initializes new instance of BMC operator with the specified tag.
        /// </summary>
        /// <param name="tag">Tag.</param>
        public PdfBeginMarkedContentOperator(PdfCosName tag)
            : base(PdfContentStreamOperatorType.BeginMarkedContent)
        {
            this.tag = tag;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets tag.
        /// </summary>
        public PdfCosName Tag
        {
            get
            {
                return tag;
            }
            // The setter refuses null, but the default constructor and the other constructor can
            // both leave the tag null.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                tag = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Writes the tag name followed by a space, then the operator keyword. With no tag only the
        /// keyword is written, because the default constructor leaves the tag null.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            if ((object)tag != null)
            {
                TreeNodeSerializer.WriteString(stream, tag.Value);

                stream.WriteByte((byte)32);
            }
            base.WriteTo(stream);
        }
        #endregion
    }
}
