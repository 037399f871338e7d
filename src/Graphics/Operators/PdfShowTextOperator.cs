using System.IO;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents 'Tj' (show text) operator.
    /// </summary>
    public class PdfShowTextOperator : PdfContentStreamOperator
    {
        private PdfCosString text;

        /// <summary>
        /// Initializes a new instance of the 'PdfShowTextOperator' class.
        /// </summary>
        public PdfShowTextOperator()
            : base(PdfContentStreamOperatorType.ShowText)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfShowTextOperator" /> class.
        /// </summary>
        /// <param name="text">The text to write.</param>
        public PdfShowTextOperator(PdfCosString text)
            : base(PdfContentStreamOperatorType.ShowText)
        {
            this.text = text;
        }

        /// <summary>
        /// Gets or sets a text to show.
        /// </summary>
        public PdfCosString Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// The string operand is written first, then the operator through the base class. A null
        /// text writes nothing.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            if (this.text != null)
            {
                // Binary content takes precedence over the text value.
                byte[] buffer = text.BinaryValue != null ? text.BinaryValue : VectorDictionary.EncodeString(text.Value);
                
                text.WriteLiteralString(stream, buffer);
                base.WriteTo(stream);
            }
        }
    }
}
