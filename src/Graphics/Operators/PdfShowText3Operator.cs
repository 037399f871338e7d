using System.IO;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents a show text operator.
    /// </summary>
    public class PdfShowText3Operator : PdfContentStreamOperator
    {
        private PdfCosString text;

        /// <summary>
        /// Initializes a new instance of the 'PdfShowText3Operator' class.
        /// </summary>
        public PdfShowText3Operator()
            : base(PdfContentStreamOperatorType.ShowText3)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfShowText3Operator" /> class.
        /// </summary>
        /// <param name="text">The text to write.</param>
        public PdfShowText3Operator(PdfCosString text)
            : base(PdfContentStreamOperatorType.ShowText3)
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
        /// Operand before operator. With a null text the whole operator is left out rather than
        /// written with no operand.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            if (this.text != null)
            {   
                // Binary bytes win over the text value when both exist. Only the text value goes
                // through the conversion.
                byte[] buffer = text.BinaryValue != null ? text.BinaryValue : VectorDictionary.EncodeString(text.Value);

                text.WriteLiteralString(stream, buffer);
                base.WriteTo(stream);
            }
        }
    }
}
