using System.IO;

using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.Operators
{
    /// <summary>
    /// Represents a show text operator that also sets the word and character spacing.
    /// </summary>
    public class PdfShowText4Operator : PdfContentStreamOperator
    {
        private PdfCosString text;
        private double wordSpacing;
        private double characterSpacing;
        /// <summary>
        /// Initializes a new instance of the 'PdfShowText4Operator' class.
        /// </summary>
        public PdfShowText4Operator()
            : base(PdfContentStreamOperatorType.ShowText4)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfShowText4Operator" /> class.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="wordSpacing">The spacing between each word.</param>
        /// <param name="characterSpacing">The spacing between each character.</param>
        public PdfShowText4Operator(PdfCosString text, double wordSpacing, double characterSpacing)
            : base(PdfContentStreamOperatorType.ShowText4)
        {
            this.text = text;
            this.wordSpacing = wordSpacing;
            this.characterSpacing = characterSpacing;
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
        /// Gets or sets a word spacing.
        /// </summary>
        public double WordSpacing
        {
            get
            {
                return this.wordSpacing;
            }
            set
            {
                this.wordSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets a character spacing.
        /// </summary>
        public double CharacterSpacing
        {
            get
            {
                return this.characterSpacing;
            }
            set
            {
                this.characterSpacing = value;
            }
        }

        /// <summary>
        /// The order is word spacing, character spacing, then the string, and it must stay that
        /// way. Changing it would swap the spacing values when the content is read back.
        /// </summary>
        internal override void WriteTo(Stream stream)
        {
            // A null text drops the spacing values as well, so nothing at all is emitted.
            if (this.text != null)
            {
                TreeNodeSerializer.WriteNumbers(stream, new double[] { this.wordSpacing, this.characterSpacing });
                // Raw bytes are used as they stand. Only the text value is converted.
                byte[] buffer = text.BinaryValue != null ? text.BinaryValue : VectorDictionary.EncodeString(text.Value);
                
                text.WriteLiteralString(stream, buffer);
                base.WriteTo(stream);
            }
        }
    }
}
