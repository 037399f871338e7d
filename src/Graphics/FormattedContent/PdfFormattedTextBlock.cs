/*
 * Holds a run of text with one font, text colour, background colour and action, which layout
 * measures, cuts into words and stretches to fill a row. Wrap cuts the text into word blocks that
 * share this block's styling. The layout in PdfFormattedContent measures those blocks with
 * NominalWidth and ActualHeight and stores the width it assigns in Width. A block counts as
 * stretchable (CanWrap) when its text contains a space. TryMerge and Merge let neighbouring blocks
 * with the same styling objects become one block.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>  
    /// Represents a block that is produced into Pdf.Graphics.FormattedContent.PdfFormattedContent.
    /// </summary>
    public class PdfFormattedTextBlock : PdfFormattedBlock
    {
        /// <summary>
        /// Width assigned by layout; it is 0 until set and is not carried over by the copy
        /// constructor.
        /// </summary>
        private double actualWidth;
        protected string text;
        private PdfFont font;
        private PdfBrush textColor;
        private PdfBrush backgroundColor;
        private Mivoza.Pdf.Actions.PdfAction action;

        /// <summary>
        /// Instantiate PdfFormattedTextBlock.
        /// </summary>
        public PdfFormattedTextBlock()
            : this("")
        { }

        /// <summary>
        /// Instantiate new instance of PdfFormattedTextBlock class
        /// </summary>
        /// <param name="text"></param>
        public PdfFormattedTextBlock(string text)
        {
            this.text = text;
            // Without a font argument, the block uses 10-point Helvetica and black text, and the
            // background stays null.
            this.font = new PdfStandardFont(PdfStandardFontFace.Helvetica, 10);
            this.textColor = new PdfBrush(PdfRgbColor.Black);
        }

        /// <summary>
        /// Instantiate new instance of PdfFormattedTextBlock class
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        public PdfFormattedTextBlock(string text, PdfFont font)
        {
            this.text = text;
            this.font = font;
            this.textColor = new PdfBrush(PdfRgbColor.Black);
        }

        /// <summary>
        /// Copies the text and shares the same font, brush and action objects; the assigned width
        /// is not copied.
        /// </summary>
        internal PdfFormattedTextBlock(PdfFormattedTextBlock source)
        {
            this.text = source.Text;
            this.font = source.Font;
            this.textColor = source.TextColor;
            this.backgroundColor = source.BackgroundColor;
            this.action = source.Action;
        }

        internal override double MinimalHeight
        {
            get
            {
                // MinimalHeight is the font size and ActualHeight is the font's line height; both
                // are 0 without a font.
                if (font == null)
                {
                    return 0;
                }

                return font.Size;
            }
        }        

        internal override double ActualHeight
        {
            get
            {
                if (font == null)
                {
                    return 0;
                }

                return font.LineHeight;
            }
        }

        internal override double NominalWidth
        {
            get
            {
                // Width of the whole text as measured by the font; 0 when either the font or the
                // text is missing.
                if (this.font == null || this.text == null)
                {
                    return 0;
                }

                return this.font.GetTextWidth(this.text);               
            }
        }


        internal override double Width
        {
            get
            {
                return this.actualWidth;
            }

            set
            {
                this.actualWidth = value;
            }
        }

        internal override bool CanWrap
        {
            get
            {
                // Any space makes the block stretchable in AssignBlockActualWidth; tabs or line
                // feeds alone do not.
                for (var i = 0; i < this.text.Length; i++)
                {
                    if (this.text[i] == ' ')
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        public string Text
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
        /// Gets or sets text font.
        /// </summary>
        public PdfFont Font
        {
            get
            {
                return this.font;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Font");
                }

                this.font = value;
            }
        }

        /// <summary>
        /// Gets or sets text color.
        /// </summary>
        public PdfBrush TextColor
        {
            get
            {
                return this.textColor;
            }

            set
            {
                this.textColor = value;
            }
        }

        /// <summary>
        /// Gets or sets back ground color.
        /// </summary>
        public PdfBrush BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }

            set
            {
                this.backgroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the action to be performed
        /// </summary>
        public Mivoza.Pdf.Actions.PdfAction Action
        {
            get
            {
                return this.action;
            }

            set
            {
                this.action = value;
            }
        }       

        /// <summary>
        /// Returns the text of this block.
        /// </summary>
        /// <returns>Text of this block.</returns>
        public override string ToString()
        {
            return this.text;
        }

        internal virtual PdfFormattedTextBlock Substring(int index, int count)
        {
            // Returns a copy holding only the given part of the text; the styling objects are
            // shared with this block.
            var result = new PdfFormattedTextBlock(this);
            result.Text = this.Text.Substring(index, count);
            return result;
        }

        internal List<PdfFormattedTextBlock> Wrap()
        {
            List<PdfFormattedTextBlock> list = new List<PdfFormattedTextBlock>();
            PdfFormattedTextBlock box = null;
            int index = 0;
            int previous = -1;

            // Carriage returns are dropped and hyphens become soft hyphens (U+00AD) in every word
            // block; this block's own text is not changed.
            string tempText = this.text.Replace("\r", "");
            tempText = tempText.Replace("-", "\u00AD");

            // root is a styled copy, so every word block takes this block's font, colours and
            // action.
            PdfFormattedTextBlock root = this.Substring(0, this.Text.Length);
            root.Text = tempText;

            char[] separators = { ' ', '\n' };

            // The loop ends once no separator is left: the rest of the text becomes the last word,
            // and previous is set equal to index.
            while (index != previous)
            {
                previous = tempText.IndexOfAny(separators, index);

                if (previous == -1) //not found
                {
                    box = root.Substring(index, tempText.Length - index);
                    previous = index;
                }
                else
                {
                    // A run of spaces stays with the word before it. If a line feed follows the
                    // spaces, it joins the word too; otherwise the word ends at its last space.
                    while (previous < tempText.Length && tempText[previous] == ' ') //skip spaces
                    {
                        previous++;
                    }

                    if (previous >= tempText.Length || tempText[previous] != '\n')
                    {
                        previous--;
                    }

                    // Example: "ab  cd\nef" gives "ab  ", "cd\n" and "ef". A text ending in a
                    // separator yields a last, empty word, and an empty text yields one empty
                    // word.
                    box = root.Substring(index, previous - index + 1);

                    index = previous + 1;
                }

                list.Add(box);
            }
            return list;
        }

        internal override bool TryMerge(PdfFormattedBlock block)
        {
            bool result = false;

            PdfFormattedTextBlock bx = block as PdfFormattedTextBlock;

            if (bx != null)
            {
                // Styling matches only when the font, colours and action are the very same
                // objects, so equal but separate objects do not merge. A block that is not a text
                // block never merges.
                result = (object)this.font == (object)bx.Font &&
                    (object)this.textColor == (object)bx.TextColor &&
                    (object)this.backgroundColor == (object)bx.BackgroundColor &&
                    (object)this.action == (object)bx.Action;
            }

            // An image block is refused whatever the checks above gave.
            if (block is PdfFormattedImageBlock)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Merge does not check styling, so it relies on TryMerge having returned true; blocks that
        /// are not text blocks are ignored.
        /// </summary>
        internal override void Merge(PdfFormattedBlock block)
        {
            PdfFormattedTextBlock bx = block as PdfFormattedTextBlock;

            if (bx != null)
            {
                this.text += bx.Text;
            }
        }
    }
}
