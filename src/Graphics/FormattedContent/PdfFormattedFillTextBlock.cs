namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// Represents a text block that is drawn at the right end of its line, with the space before it
    /// filled by repeating a fill character, such as the dot leaders before a page number in a
    /// table of contents.
    /// </summary>
    public class PdfFormattedFillTextBlock : PdfFormattedTextBlock
    {
        private char fillCharacter;

        /// <summary>
        /// Instantiate new instance of PdfFormattedFillTextBlock class with no fill character.
        /// </summary>
        /// <param name="text">The text of the block.</param>
        /// <param name="font">The font of the text and of the fill characters.</param>
        public PdfFormattedFillTextBlock(string text, PdfFont font)
            : base(text, font)
        {
        }

        /// <summary>
        /// Instantiate new instance of PdfFormattedFillTextBlock class as a copy of another fill block.
        /// </summary>
        /// <param name="source">The fill block whose text, font, colours, action and fill character are copied.</param>
        internal PdfFormattedFillTextBlock(PdfFormattedFillTextBlock source)
            : base(source)
        {
            this.fillCharacter = source.fillCharacter;
        }

        /// <summary>
        /// Gets or sets the character repeated before the text; the character 0 leaves the space empty.
        /// </summary>
        public char FillCharacter
        {
            get { return fillCharacter; }
            set { fillCharacter = value; }
        }

        /// <summary>
        /// Returns a part of the text as a fill block, so the words that the layout cuts from this
        /// block keep the fill character.
        /// </summary>
        internal override PdfFormattedTextBlock Substring(int index, int count)
        {
            PdfFormattedFillTextBlock result = new PdfFormattedFillTextBlock(this);
            result.Text = this.Text.Substring(index, count);
            return result;
        }
    }
}
