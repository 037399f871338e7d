using System;
using System.IO;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents 'TJ' (show text with positioning) operator.
    /// </summary>
    public class PdfShowText2Operator : PdfContentStreamOperator
    {
        private PdfCosArray text;

        /// <summary>
        /// Initializes a new instance of the 'PdfShowText2Operator' class.
        /// </summary>
        public PdfShowText2Operator()
            : base(PdfContentStreamOperatorType.ShowText2)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfShowText2Operator" /> class.
        /// </summary>
        /// <param name="text">The text to write.</param>
        public PdfShowText2Operator(PdfCosArray text)
            : base(PdfContentStreamOperatorType.ShowText2)
        {
            this.text = text;
        }

        /// <summary>
        /// Gets or sets a text to show.
        /// </summary>
        public PdfCosArray Text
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
        /// Writes the operands as one array, then lets the base class write the operator. With a
        /// null array nothing is written, not even the operator.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            if (this.text != null)
            {
                stream.WriteByte((byte)'[');

                for (int i = 0; i < this.text.Length; i++)
                {
                    // Numbers are position adjustments and strings are glyph runs. Entries of any
                    // other type are skipped without notice.
                    if (this.text[i].Type == PdfCosObjectType.Number)
                    {
                        TreeNodeSerializer.WriteNumbers(stream, new double[] { (this.text[i] as PdfCosNumber).Value });
                    }
                    else if (this.text[i].Type == PdfCosObjectType.String)
                    {
                        PdfCosString str = this.text[i] as PdfCosString;
                        // Raw bytes take precedence over the string value, so a string built from
                        // binary data is written unchanged.
                        byte[] buffer = str.BinaryValue != null ? str.BinaryValue : VectorDictionary.EncodeString(str.Value);
                        str.WriteLiteralString(stream, buffer);
                    }
                }

                stream.WriteByte((byte)']');
                // The operator keyword must follow its operands, so the base call comes after the
                // closing bracket.
                base.WriteTo(stream);
            }
        }
    }
}
