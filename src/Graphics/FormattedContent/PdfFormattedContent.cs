/*
 * Lays out paragraphs of styled text into rows for a box of a given width, measures the result and
 * cuts it into pieces that fit a box. Prepare, called by Wrap and SplitByBox, turns each
 * paragraph's words into PdfFormattedRow objects, one or more per paragraph, and
 * AssignBlockActualWidth then gives each block its drawn width. The rows and the width they were
 * made for are kept in updatedParagraphs and textBoxWidth. Height, ParagraphHeights and
 * GetFittingRows read that layout, and Height and ParagraphHeights throw until one exists.
 * SplitByBox removes the fitting rows from the front of the row list, so repeated calls with the
 * same width walk through the content piece by piece.
 */
using System;
using System.Collections.Generic;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// Represents formatted string contents. PdfFormattedContent object is a collection of paragraphs.
    /// </summary>
    public class PdfFormattedContent
    {
        /// <summary>
        /// The source paragraphs; layout reads them, and SplitParagraphs trims them only when
        /// SplitByBox is asked to update paragraphs.
        /// </summary>
        private PdfFormattedParagraphCollection paragraphs;
        /// <summary>
        /// Rows from the last layout, in reading order; SplitByBox removes rows from its front, so
        /// after a split it holds only what has not been handed out yet.
        /// </summary>
        private PdfFormattedRowCollection updatedParagraphs;
        /// <summary>
        /// Width the rows in updatedParagraphs were laid out for; -1 means no layout has run yet,
        /// which Height and ParagraphHeights reject.
        /// </summary>
        private double textBoxWidth;

        /// <summary>
        /// Instantiate new instance of PdfFormattedContent class
        /// </summary>
        public PdfFormattedContent()
        {
            paragraphs = new PdfFormattedParagraphCollection();
            textBoxWidth = -1;
        }

        /// <summary>
        /// Instantiate new instance of PdfFormattedContent class
        /// </summary>
        /// <param name="text"></param>
        public PdfFormattedContent(string text)
            : this()
        {
            // A null text is rejected; otherwise the whole string is handed to one
            // PdfFormattedParagraph.
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            paragraphs.Add(new PdfFormattedParagraph(text));
        }

        /// <summary>
        /// Instantiate new instance of PdfFormattedContent class as a copy of another instance
        /// </summary>
        /// <param name="source"></param>
        public PdfFormattedContent(PdfFormattedContent source)
        {
            // Each paragraph is copied through its own copy constructor, but no layout is copied:
            // textBoxWidth is -1, so Wrap or SplitByBox must run before Height is read.
            paragraphs = new PdfFormattedParagraphCollection();
            for (var i = 0; i < source.paragraphs.Count; i++)
            {
                paragraphs.Add(new PdfFormattedParagraph(source.paragraphs[i]));
            }
            textBoxWidth = -1;
        }

        /// <summary>
        /// Gets collection of paragraphs
        /// </summary>
        public PdfFormattedParagraphCollection Paragraphs
        {
            get
            {
                return paragraphs;
            }
        }

        /// <summary>
        /// Gets actual height of formatted text block.
        /// </summary>
        public double Height
        {
            get
            {
                // updatedParagraphs is only set by a layout, and textBoxWidth stays -1 until one
                // has run, so this check guards the loop below.
                if (textBoxWidth < 0)
                {
                    throw new InvalidOperationException("Function Wrap() must be called.");
                }

                // A row that starts a paragraph adds SpacingBefore and its own height, a later row
                // is sized by the paragraph's LineSpacingMode, and the paragraph's last row adds
                // SpacingAfter. Example: one paragraph of three rows of height 12, Multiple with
                // LineSpacing 1.5, SpacingBefore 4 and SpacingAfter 6 gives 4 + 12 + 18 + 18 + 6 =
                // 58.
                double height = 0;
                for (var i = 0; i < updatedParagraphs.Count; i++)
                {
                    if (updatedParagraphs[i].IsOrigin)
                    {
                        height += updatedParagraphs[i].Original.SpacingBefore;
                    }

                    // The first row of a piece made by SplitByBox may continue a paragraph; it is
                    // measured by its own height, with no line spacing and, as it is not an origin
                    // row, no SpacingBefore.
                    if (i == 0 || updatedParagraphs[i].IsOrigin)
                    {
                        height += updatedParagraphs[i].ActualHeight;
                    }
                    else
                    {
                        // A mode other than these three adds nothing for the row.
                        switch (updatedParagraphs[i].Original.LineSpacingMode)
                        {
                            case PdfFormattedParagraphLineSpacing.Single:
                                height += updatedParagraphs[i].ActualHeight;
                                break;
                            case PdfFormattedParagraphLineSpacing.Exact:
                                height += updatedParagraphs[i].Original.LineSpacing;
                                break;
                            case PdfFormattedParagraphLineSpacing.Multiple:
                                height += updatedParagraphs[i].ActualHeight * updatedParagraphs[i].Original.LineSpacing;
                                break;
                        }
                    }

                    if (updatedParagraphs[i].IsLast)
                    {
                        height += updatedParagraphs[i].Original.SpacingAfter;
                    }
                }
                return height;
            }
        }

        public double[] ParagraphHeights
        {
            get
            {
                if (textBoxWidth < 0)
                {
                    throw new InvalidOperationException("Function Wrap() must be called.");
                }

                // One entry per paragraph; rows fill the entries in order, moving to the next
                // entry at each origin row. For a piece from SplitByBox, the first paragraph is
                // the owner of its first row, so the number of entries matches the number of
                // paragraphs.
                double[] heights = new double[paragraphs.Count];
                int pIndex = -1;

                for (var i = 0; i < updatedParagraphs.Count; i++)
                {
                    // Unlike Height, a first row that continues a paragraph opens the first entry
                    // here and still adds that paragraph's SpacingBefore.
                    if (updatedParagraphs[i].IsOrigin || i == 0)
                    {
                        pIndex++;
                        heights[pIndex] += updatedParagraphs[i].Original.SpacingBefore;
                    }

                    if (updatedParagraphs[i].IsOrigin || i == 0)
                    {
                        heights[pIndex] += updatedParagraphs[i].ActualHeight;
                    }
                    else
                    {
                        switch (updatedParagraphs[i].Original.LineSpacingMode)
                        {
                            case PdfFormattedParagraphLineSpacing.Single:
                                heights[pIndex] += updatedParagraphs[i].ActualHeight;
                                break;
                            case PdfFormattedParagraphLineSpacing.Exact:
                                heights[pIndex] += updatedParagraphs[i].Original.LineSpacing;
                                break;
                            case PdfFormattedParagraphLineSpacing.Multiple:
                                heights[pIndex] += updatedParagraphs[i].ActualHeight * updatedParagraphs[i].Original.LineSpacing;
                                break;
                        }
                    }

                    if (updatedParagraphs[i].IsLast)
                    {
                        heights[pIndex] += updatedParagraphs[i].Original.SpacingAfter;
                    }
                }
                return heights;
            }
        }

        internal double TextBoxWidth
        {
            get
            {
                return textBoxWidth;
            }
        }

        /// <summary>
        /// Splits formatted text by box width and height.
        /// </summary>
        /// <param name="width">Box width.</param>
        /// <param name="height">Box height</param>
        /// <returns>Returns part of formatted text that fit into box.</returns>
        public PdfFormattedContent SplitByBox(double width, double height)
        {
            // Splits without touching Paragraphs, so a later layout at another width starts again
            // from the full text.
            return SplitByBox(width, height, false);
        }

        /// <summary>
        /// Splits formatted text by box width and height.
        /// </summary>
        /// <param name="width">Box width.</param>
        /// <param name="height">Box height</param>
        /// <param name="updateParagraphs">Update paragraph collection after split</param>
        /// <returns>Returns part of formatted text that fit into box.</returns>
        public PdfFormattedContent SplitByBox(double width, double height, bool updateParagraphs)
        {
            PdfFormattedContent result;
            // Prepare reuses the current rows when the width is unchanged, so after an earlier
            // split this continues with the rows that split left behind; a new width lays out all
            // of Paragraphs again.
            updatedParagraphs = Prepare(width);

            // No rows left means the content is used up, and null tells the caller to stop.
            if (updatedParagraphs.Count == 0)
            {
                return null;
            }

            PdfFormattedRowCollection newparagraphs = new PdfFormattedRowCollection();

            // calculate how many rows fit into box
            int count = GetFittingRows(height);

            // Moves the fitting rows from the front of updatedParagraphs into the piece. If not
            // even the first row fits, count is 0 and an empty piece is returned, not null.
            for (int i = 0; i < count; i++)
            {
                newparagraphs.Add(updatedParagraphs[0]);
                updatedParagraphs.RemoveAt(0);
            }

            // SplitParagraphs rebuilds Paragraphs from the rows that remain, so a later layout at
            // a different width does not bring back rows already handed out.
            if (updateParagraphs)
            {
                SplitParagraphs();
            }

            // The piece lists each paragraph it touches once: the owner of its first row, plus the
            // owner of every row that starts a paragraph. These are the same paragraph objects as
            // in this content, not copies.
            result = new PdfFormattedContent();
            for (int i = 0; i < newparagraphs.Count; i++)
            {
                if (i == 0 || newparagraphs[i].IsOrigin)
                {
                    result.paragraphs.Add(newparagraphs[i].Original);
                }
            }
            // Handing over the rows and the width lets the piece answer Height at once, without
            // wrapping again.
            result.SetPreparedParagraphs(newparagraphs, width);

            return result;
        }

        /// <summary>
        /// Wraps paragraphs to fit width.
        /// </summary>
        /// <param name="width">Box width.</param>
        public void Wrap(double width)
        {
            // The same width keeps the current rows, including the removal of any rows already
            // taken out by SplitByBox.
            if (this.textBoxWidth == width)
            {
                return;
            }

            this.updatedParagraphs = Prepare(width);
        }

        /// <summary>
        /// Installs rows made elsewhere as this content's layout; they must have been made for
        /// width, since Prepare reuses them whenever that width is asked for again.
        /// </summary>
        internal void SetPreparedParagraphs(PdfFormattedRowCollection paragraphs, double width)
        {
            this.updatedParagraphs = paragraphs;
            this.textBoxWidth = width;
        }

        private void SplitParagraphs()
        {
            // Every row has been handed out, so no paragraph is left.
            if (updatedParagraphs.Count == 0)
            {
                paragraphs.Clear();
                return;
            }

            // Drops the paragraphs whose rows all went into earlier pieces, stopping at the owner
            // of the first remaining row.
            while (paragraphs.Count > 0 && paragraphs[0] != updatedParagraphs[0].Original)
            {
                paragraphs.RemoveAt(0);
            }

            // The remaining rows begin with the start of a paragraph, so that paragraph is kept
            // whole.
            if (updatedParagraphs[0].IsOrigin)
            {
                return;
            }

            // The first paragraph was cut partway through: its remaining rows are gathered into a
            // new paragraph that replaces it.
            var dummy = new PdfFormattedParagraph();
            var origin = updatedParagraphs[0].Original;

            for (var i = 0; i < updatedParagraphs.Count; i++)
            {
                // Stops at the first row of the next paragraph; rows of later paragraphs keep
                // their owners.
                if (updatedParagraphs[i].Original != origin)
                {
                    break;
                }

                updatedParagraphs[i].Original = dummy; //assign link to original paragraph to new item

                for (var j = 0; j < updatedParagraphs[i].Blocks.Count; j++)
                {
                    // OrganizeRows trimmed the break after the row's last word; a copy of that
                    // block takes it back, so the words stay apart when the rest is laid out again.
                    PdfFormattedTextBlock end = updatedParagraphs[i].Blocks[j] as PdfFormattedTextBlock;
                    // Only the last text block of a row that does not end its paragraph gets its
                    // break back: Symbol.cU if the row's CanWrap is set, Symbol.bS otherwise.
                    // Substring(0, Length) makes a copy, so the block still held by the row keeps
                    // its text.
                    if (end != null && j == updatedParagraphs[i].Blocks.Count - 1 && !updatedParagraphs[i].IsLast)
                    {
                        end = end.Substring(0, end.Text.Length);
                        end.Text += updatedParagraphs[i].CanWrap ? Symbol.cU : Symbol.bS;
                        dummy.Blocks.Add(end);
                        continue;
                    }

                    dummy.Blocks.Add(updatedParagraphs[i].Blocks[j]);
                }
            }

            // The continuation carries no first-line indent, bullet or SpacingBefore, since those
            // belong to the part already placed; the other settings come from the original
            // paragraph.
            dummy.FirstLineIndent = 0;
            dummy.Bullet = null;
            dummy.SpacingBefore = 0;
            dummy.SpacingAfter = origin.SpacingAfter;
            dummy.LeftIndentation = origin.LeftIndentation;
            dummy.RightIndentation = origin.RightIndentation;
            dummy.HorizontalAlign = origin.HorizontalAlign;
            dummy.LineSpacingMode = origin.LineSpacingMode;
            dummy.LineSpacing = origin.LineSpacing;

            // Prepare took the bullet's width out of the text width, so adding it to the left
            // indent keeps the continued text in line with the original's text.
            if (origin.Bullet != null)
            {
                dummy.LeftIndentation += origin.Bullet.Width;
            }

            // After the loop at the top, the cut paragraph is at index 0, and the new paragraph
            // takes its place.
            paragraphs.RemoveAt(0);
            paragraphs.Insert(0, dummy);
        }

        internal PdfFormattedRowCollection Prepare(double width)
        {
            // Width 0 means the box has no width: the last layout's width is reused if there is
            // one, else a very large width so that almost no word overflows a row.
            if (width == 0)
            {
                if (this.textBoxWidth > 0)
                {
                    width = this.textBoxWidth;
                }
                else
                {
                    // Use maximal textbox width.
                    width = 999999;
                }
            }

            // An unchanged width returns the current rows as they stand, including any removal of
            // rows by SplitByBox.
            if (this.textBoxWidth == width) return updatedParagraphs;

            this.textBoxWidth = width;

            double actualWidth = width;
            double lineWidth = width;
            int index = 0;

            // Starts a fresh row list; rows hold references to the paragraphs' bullet and word
            // blocks, not copies.
            updatedParagraphs = new PdfFormattedRowCollection();

            System.Collections.Generic.List<ComponentProvider> rows = null;
            ComponentProvider row = null;
            PdfStringLayoutOptions layout = new PdfStringLayoutOptions();

            // convert paragraphs collection to paragraphs with width of textbox
            bool isFirstInstanceOfParagraph = true;
            for (int pIndex = 0; pIndex < this.paragraphs.Count; pIndex++)
            {
                // Every paragraph opens with an origin row, which Height and GetFittingRows use to
                // add SpacingBefore.
                updatedParagraphs.Add(new PdfFormattedRow());
                updatedParagraphs[updatedParagraphs.Count - 1].Original = this.paragraphs[pIndex];
                updatedParagraphs[updatedParagraphs.Count - 1].IsOrigin = true;

                // set actual width          
                actualWidth = width - this.paragraphs[pIndex].LeftIndentation - this.paragraphs[pIndex].RightIndentation;
                // The text width for this paragraph is the box width less both indents and the
                // bullet. Example: width 200, indents of 10 and 10 and a bullet of 15 give 165.
                if (this.paragraphs[pIndex].Bullet != null)
                {
                    actualWidth -= this.paragraphs[pIndex].Bullet.NominalWidth;
                    updatedParagraphs[updatedParagraphs.Count - 1].Blocks.Add(this.paragraphs[pIndex].Bullet);
                }

                lineWidth = actualWidth;

                // A positive FirstLineIndent narrows only the first row, and a negative one
                // narrows every later row instead. With the 165 above, an indent of 20 gives rows
                // of 145, 165, 165 and so on, and an indent of -20 gives 165, 145, 145.
                if (this.paragraphs[pIndex].FirstLineIndent >= 0)
                {
                    lineWidth -= this.paragraphs[pIndex].FirstLineIndent;
                }

                updatedParagraphs[updatedParagraphs.Count - 1].ActualWidth = lineWidth;

                isFirstInstanceOfParagraph = true;

                layout.HorizontalAlign = this.paragraphs[pIndex].HorizontalAlign;

                rows = this.paragraphs[pIndex].Words;

                // A paragraph with no words still gets one row holding a space in the default
                // font, so it takes up one line of height.
                if (rows.Count == 0) //no text
                {
                    updatedParagraphs[updatedParagraphs.Count - 1].Blocks.Add(new PdfFormattedTextBlock(" "));
                    updatedParagraphs[updatedParagraphs.Count - 1].IsLast = true;
                    continue;
                }

                bool lineend = false;

                for (index = 0; index < rows.Count; index++)
                {
                    row = rows[index];

                    // A new row starts when a word would overflow, unless it is the first word of
                    // the paragraph, or after a word ending in a line feed.
                    if ((row.NominalWidth > lineWidth && index > 0) || lineend)
                    {
                        // A word wider than a whole row still goes into a new row of its own,
                        // which leaves lineWidth negative; the first word of a paragraph stays in
                        // the first row whatever its width.
                        updatedParagraphs.Add(new PdfFormattedRow());
                        updatedParagraphs[updatedParagraphs.Count - 1].Original = this.paragraphs[pIndex];

                        // Rows after the first use the full text width, reduced by a negative
                        // FirstLineIndent.
                        lineWidth = actualWidth;
                        if (this.paragraphs[pIndex].FirstLineIndent < 0)
                        {
                            lineWidth += this.paragraphs[pIndex].FirstLineIndent;
                        }

                        updatedParagraphs[updatedParagraphs.Count - 1].ActualWidth = lineWidth;
                    }

                    // A block without text, such as an image, is a word of its own and is not
                    // trimmed.
                    PdfFormattedTextBlock firstBlock = row.Blocks[0] as PdfFormattedTextBlock;
                    PdfFormattedTextBlock lastBlock = row.Blocks[row.Blocks.Count - 1] as PdfFormattedTextBlock;

                    // Wrap ends a word just after a line feed, so such a word ends its row.
                    lineend = lastBlock != null && lastBlock.Text.EndsWith(Symbol.cU);

                    // Only the paragraph's first word is trimmed, and the block's Text is changed
                    // in place.
                    if (isFirstInstanceOfParagraph && firstBlock != null) // Remove heading white spaces
                    {
                        firstBlock.Text = firstBlock.Text.TrimStart(new char[] { '\r', '\n', ' ', '\t' });
                    }

                    // What remains of lineWidth is what the next word's overflow test compares
                    // against.
                    lineWidth -= row.NominalWidth;

                    isFirstInstanceOfParagraph = false; // the heading white spaces removed


                    PdfFormattedRow rowInstance = updatedParagraphs[updatedParagraphs.Count - 1];
                    rowInstance.Original = this.paragraphs[pIndex];
                    for (int j = 0; j < row.Blocks.Count; j++)
                    {
                        rowInstance.Blocks.Add(row.Blocks[j]);
                    }
                    // A row's CanWrap ends up true only if its last word ended in Symbol.cU;
                    // SplitParagraphs reads it to choose which break to restore.
                    rowInstance.CanWrap = lineend;
                }

                // Marks the paragraph's final row, so the height calculations add SpacingAfter
                // once per paragraph.
                updatedParagraphs[updatedParagraphs.Count - 1].IsLast = true;
            }

            // Block widths are assigned for all rows at once, after every paragraph has been
            // broken into rows.
            this.AssignBlockActualWidth();

            return updatedParagraphs;
        }

        /// <summary>
        /// Gives every block its drawn width. Blocks without a space keep their measured width, and
        /// what is left of the row's ActualWidth is shared among the blocks that contain a space,
        /// in proportion to their measured widths. Example: with ActualWidth 100 and blocks of 30
        /// (no space), 20 and 10 (with spaces), 70 is left, split into 46.67 and 23.33.
        /// </summary>
        void AssignBlockActualWidth()
        {
            IList<PdfFormattedBlock> blocks = null;
            double lineWidth = 0;
            int i;
            for (int rowIndex = 0; rowIndex < updatedParagraphs.Count; rowIndex++)
            {
                // Metrics place the row within its own width, ActualWidth, once OrganizeRows has
                // trimmed it.
                updatedParagraphs[rowIndex].OrganizeRows();
                updatedParagraphs[rowIndex].Metrics = PdfFormattedRow.ComputeMetrics(updatedParagraphs[rowIndex]);
                lineWidth = updatedParagraphs[rowIndex].ActualWidth;

                // OrganizeRows has trimmed the spaces after the row's last word.
                blocks = updatedParagraphs[rowIndex].Blocks;

                bool[] chars = new bool[blocks.Count];
                double charWidth = 0;

                int begin = 0;
                // The bullet, the first block of an origin row whose paragraph has one, is fixed
                // at its measured width and not subtracted, since Prepare already took it out of
                // ActualWidth.
                if (updatedParagraphs[rowIndex].IsOrigin && (updatedParagraphs[rowIndex].Original.Bullet != null))
                {
                    begin = 1;
                    updatedParagraphs[rowIndex].Blocks[0].Width = updatedParagraphs[rowIndex].Blocks[0].NominalWidth;
                }

                for (i = begin; i < blocks.Count; i++) //1 - skip bullet
                {

                    chars[i] = blocks[i].CanWrap;
                    if (!chars[i])
                    {
                        lineWidth -= blocks[i].NominalWidth;
                        continue;
                    }

                    // charWidth stays 0 only when no block can stretch, and then the division
                    // below is never reached.
                    charWidth += blocks[i].NominalWidth;
                }

                for (i = begin; i < blocks.Count; i++) //1 - skip bullet
                {
                    if (chars[i]) //space char
                    {
                        blocks[i].Width = lineWidth * (blocks[i].NominalWidth / charWidth);
                        continue;
                    }

                    blocks[i].Width = blocks[i].NominalWidth;
                }
            }
        }

        /// <summary>
        /// Returns count of rows fit in height.
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        internal int GetFittingRows(double height)
        {
            // The measured height is discarded; only the row count is needed.
            double actualHeight = 0;
            int count = GetFittingRows(height, out actualHeight);
            return count;
        }

        /// <summary>
        /// Calculates box height, updates actualHeight variable; returns count of rows fit in height.
        /// </summary>
        /// <param name="height"></param>
        /// <param name="actualHeight"></param>
        /// <returns></returns>
        internal int GetFittingRows(double height, out double actualHeight)
        {
            // Works greedily from the front: rows are measured with the same rules as Height and
            // counted up to the first one that would pass height, and later rows are not tried
            // even if they are smaller. Example: rows of 12 with Single spacing, no paragraph
            // spacing and a height of 30: totals 12 and 24 fit, 36 does not, so 2 is returned with
            // actualHeight 24.
            int count = 0;
            actualHeight = 0;

            double rowHeight = 0;
            double remainHeight = 0;

            for (var i = 0; i < this.updatedParagraphs.Count; i++)
            {
                rowHeight = 0;

                if (this.updatedParagraphs[i].IsOrigin)
                {
                    rowHeight += this.updatedParagraphs[i].Original.SpacingBefore;
                }

                if (i == 0 || this.updatedParagraphs[i].IsOrigin)
                {
                    rowHeight += this.updatedParagraphs[i].ActualHeight;
                }
                else
                {
                    switch (this.updatedParagraphs[i].Original.LineSpacingMode)
                    {
                        case PdfFormattedParagraphLineSpacing.Single:
                            rowHeight += this.updatedParagraphs[i].ActualHeight;
                            break;
                        case PdfFormattedParagraphLineSpacing.Exact:
                            rowHeight += this.updatedParagraphs[i].Original.LineSpacing;
                            break;
                        case PdfFormattedParagraphLineSpacing.Multiple:
                            rowHeight += this.updatedParagraphs[i].ActualHeight * this.updatedParagraphs[i].Original.LineSpacing;
                            break;
                    }
                }

                if (remainHeight + rowHeight > height)
                {
                    break;
                }

                // The height returned is the one just tested, spacing after earlier paragraphs
                // included, so a box of that height takes the same rows again.
                actualHeight = remainHeight + rowHeight;

                count++;

                // SpacingAfter is not part of the test for a paragraph's last row; it goes into
                // the running total, so it counts against the next row.
                if (this.updatedParagraphs[i].IsLast)
                {
                    rowHeight += this.updatedParagraphs[i].Original.SpacingAfter;
                }

                remainHeight += rowHeight;
            }

            return count;
        }

        /// <summary>
        /// Converts paragraphs to string.
        /// </summary>
        /// <returns>Text of paragraphs converted to string.</returns>
        public override string ToString()
        {
            // Paragraphs are joined with a single newline; paragraphs removed by SplitParagraphs
            // are no longer part of the text.
            string result = "";
            for (var i = 0; i < paragraphs.Count; i++)
            {
                if (i > 0)
                {
                    result += "\n";
                }

                result += paragraphs[i].ToString();
            }
            return result;
        }
    }
}
