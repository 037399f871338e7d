using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
using System;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents the MP operator.
    /// </summary>
    public class PdfDefineMarkedContentOperator : PdfContentStreamOperator
    {
        #region fields
        private PdfCosName tag;
        #endregion
        #region initialization
        /// <summary>
        /// Initializes new instance of MP operator.
        /// </summary>
        public PdfDefineMarkedContentOperator()
            : base(PdfContentStreamOperatorType.DefineMarkedContent)
        {

        }
        /// <summary>
        /// Initializes new instance of MP operator with the specified tag.
        /// </summary>
        /// <param name="tag">Tag.</param>
        public PdfDefineMarkedContentOperator(PdfCosName tag)
            : base(PdfContentStreamOperatorType.DefineMarkedContent)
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
            // Null is rejected here, although the constructors accept it.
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
        /// Same layout as BMC, but for a single marked-content point: the tag plus a space, then
        /// the keyword. The tag is omitted when it is null.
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
