/*
 * Tests the flow layout of formatted text by building content from stub paragraphs in a
 * fixed-width font and checking the rows it produces. Content is wrapped with Prepare or Wrap at a
 * box width, then row counts, start offsets, heights, fitting, splits across boxes, and margins in
 * flow text and table cells are checked. The font and text blocks are made with
 * GetUninitializedObject, so only the fields the helpers set hold values and every other field
 * keeps its default of null, zero or false. Splitting tests also check that the source content
 * keeps the rest.
 */
using System.Runtime.CompilerServices;
using Mivoza.Pdf.FlowDocument;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.FormattedContent;
using Mivoza.Pdf.Pcl;
using Xunit;

namespace Mivoza.Pdf.Tests.FlowDocument
{
    public class FormattedLayoutTests
    {
        // A font whose letters are 500 and space 250 thousandths wide and whose lines are 1.2
        // sizes high. It is made without its constructor, which reads the string table.
        private class FixedFont : PdfFont
        {
            /// <summary>
            /// Every character but the space, the line feed included, measures 500, so at size 10 a
            /// width is 5 per letter and 2.5 per space.
            /// </summary>
            internal override double GetCharacterWidth(char ch)
            {
                return ch == ' ' ? 250 : 500;
            }

            internal override double LineHeight
            {
                // Line height follows Size, so the size 10 set below gives the 12 high rows that
                // every height in these tests adds up.
                get { return Size * 1.2; }
            }
        }

        // At size 10: a letter is 5 wide, a space 2.5, a line 12 high. Each block has a font of
        // its own, so blocks made here don't merge with each other.
        private static PdfFormattedTextBlock Block(string text)
        {
            // Size is the only font state set here; any other font field the layout reads stays at
            // its default.
            PdfFont font = (PdfFont)RuntimeHelpers.GetUninitializedObject(typeof(FixedFont));
            font.Size = 10;
            // Only Text and Font are set on the block; its other fields keep their defaults
            // because no constructor runs.
            PdfFormattedTextBlock block = (PdfFormattedTextBlock)RuntimeHelpers.GetUninitializedObject(typeof(PdfFormattedTextBlock));
            block.Text = text;
            block.Font = font;
            return block;
        }

        private static PdfFormattedParagraph Paragraph(string text)
        {
            // Wraps a single block; tests that need several blocks or an image call the paragraph
            // constructor themselves.
            return new PdfFormattedParagraph(Block(text));
        }

        private static PdfFormattedContent Content(params PdfFormattedParagraph[] paragraphs)
        {
            // Paragraphs are added in argument order, which is the order they are laid out in.
            PdfFormattedContent content = new PdfFormattedContent();
            foreach (PdfFormattedParagraph paragraph in paragraphs)
            {
                content.Paragraphs.Add(paragraph);
            }
            return content;
        }

        [Fact]
        public void WordsWrapWhenTheNextOneOverflowsTheBox()
        {
            // "aaaa " 22.5 + "bbbb " 22.5 fill 45 of 50; "cccc" (20) needs a new row.
            PdfFormattedRowCollection rows = Content(Paragraph("aaaa bbbb cccc")).Prepare(50);

            Assert.Equal(2, rows.Count);
            Assert.Equal("cccc", ((PdfFormattedTextBlock)rows[1].Blocks[0]).Text);
            // Only the first row starts the paragraph and only the second ends it.
            Assert.True(rows[0].IsOrigin && !rows[0].IsLast && rows[1].IsLast);
            // Two rows of 12 with no spacing before or after give 24.
            Assert.Equal(24, rows.ActualHeight, 9);
        }

        [Theory]
        [InlineData(PdfStringHorizontalAlign.Left, 5)]
        [InlineData(PdfStringHorizontalAlign.Center, 17.5)]
        [InlineData(PdfStringHorizontalAlign.Right, 30)]
        public void RowsStartAfterTheIndentAndTheAlignedFreeWidth(PdfStringHorizontalAlign align, double start)
        {
            // Box 50, left indent 5: the row may take 45, "aaaa" takes 20, so 25 are free.
            PdfFormattedParagraph paragraph = Paragraph("aaaa");
            paragraph.HorizontalAlign = align;
            paragraph.LeftIndentation = 5;

            PdfFormattedRowCollection rows = Content(paragraph).Prepare(50);

            // Metrics is the row's start: Left gives the indent 5, Center gives 5 + 25 / 2 = 17.5,
            // Right gives 5 + 25 = 30.
            Assert.Equal(start, rows[0].Metrics, 9);
        }

        [Fact]
        public void LineFeedInsideAParagraphStartsANewRow()
        {
            PdfFormattedRowCollection rows = Content(Paragraph("aaa\nbbb")).Prepare(100);

            Assert.Equal(2, rows.Count);
            // Neither block keeps the line feed in its text.
            Assert.Equal("aaa", ((PdfFormattedTextBlock)Assert.Single(rows[0].Blocks)).Text);
            Assert.True(rows[0].CanWrap);
            Assert.Equal("bbb", ((PdfFormattedTextBlock)Assert.Single(rows[1].Blocks)).Text);
        }

        [Fact]
        public void JustifiedRowsMergeTheirPiecesAndGiveTheFreeWidthToTheBlocksWithSpaces()
        {
            // Row 1 holds "aa " of one block and "bb ", "cc " of another (12.5 each) in a box of
            // 42. The pieces of the second block merge into "bb cc" (22.5), and the 42 are shared
            // out in proportion: 15 and 27.
            PdfFormattedParagraph paragraph = new PdfFormattedParagraph(Block("aa "), Block("bb cc dd"));
            paragraph.HorizontalAlign = PdfStringHorizontalAlign.Justified;

            PdfFormattedRowCollection rows = Content(paragraph).Prepare(42);

            Assert.Equal(2, rows.Count);
            Assert.Equal(2, rows[0].Blocks.Count);
            Assert.Equal("bb cc", ((PdfFormattedTextBlock)rows[0].Blocks[1]).Text);
            // The two pieces come to 12.5 + 22.5 = 35, so each is scaled by 42 / 35 = 1.2: 12.5
            // becomes 15 and 22.5 becomes 27.
            Assert.Equal(15, rows[0].Blocks[0].Width, 9);
            Assert.Equal(27, rows[0].Blocks[1].Width, 9);
        }

        [Fact]
        public void BulletIsNotMergedWithTheTextAfterIt()
        {
            PdfFormattedTextBlock text = Block("aaaa");
            PdfFormattedTextBlock bullet = Block("- ");
            // Sharing the text's font removes the usual reason these blocks stay apart, so two
            // blocks show the bullet itself is not merged.
            bullet.Font = text.Font;
            PdfFormattedParagraph paragraph = new PdfFormattedParagraph(text);
            paragraph.Bullet = bullet;

            PdfFormattedRowCollection rows = Content(paragraph).Prepare(50);

            Assert.Equal(2, rows[0].Blocks.Count);
            // The bullet's own text is unchanged after layout.
            Assert.Equal("- ", bullet.Text);
        }

        [Fact]
        public void ImageBlockInAParagraphIsAWordOfItsOwn()
        {
            // "aa " takes 12.5 of 20, so the image (10) starts row 2, and "b" (5) follows it.
            PdfFormattedImageBlock image = new PdfFormattedImageBlock(null, 10, 30);
            PdfFormattedParagraph paragraph = new PdfFormattedParagraph(Block("aa "), image, Block("b"));

            PdfFormattedRowCollection rows = Content(paragraph).Prepare(20);

            Assert.Equal(2, rows.Count);
            Assert.Same(image, rows[1].Blocks[0]);
            Assert.Equal("b", ((PdfFormattedTextBlock)rows[1].Blocks[1]).Text);
            // The row is as high as the image (30), not the 12 of the "b" beside it.
            Assert.Equal(30, rows[1].ActualHeight, 9);
        }

        [Fact]
        public void ImageBulletTakesItsWidthFromEveryRowOfTheParagraph()
        {
            // The bullet takes 10 of 50, so "aaaa " (22.5) and "bbbb" (20) no longer share a row.
            PdfFormattedParagraph paragraph = Paragraph("aaaa bbbb");
            paragraph.Bullet = new PdfFormattedImageBlock(null, 10, 14);

            PdfFormattedRowCollection rows = Content(paragraph).Prepare(50);

            Assert.Equal(2, rows.Count);
            Assert.Same(paragraph.Bullet, rows[0].Blocks[0]);
            // The 14 high bullet makes the first row taller than its 12 of text.
            Assert.Equal(14, rows[0].ActualHeight, 9);
            // The second row holds no bullet but still starts at 10, after the bullet's width.
            Assert.Equal(10, rows[1].Metrics, 9);
        }

        [Theory]
        [InlineData(26.9, 1, 15)]
        [InlineData(42.9, 2, 27)]
        [InlineData(43, 3, 43)]
        public void RowsFitWhileTheirHeightAndTheSpacingBeforeThemFit(double height, int count, double used)
        {
            // Rows: 3 + 12, 12 (then 4 after the paragraph), 12 = 43 in all.
            PdfFormattedParagraph first = Paragraph("aaaa bbbb cccc");
            first.SpacingBefore = 3;
            first.SpacingAfter = 4;
            PdfFormattedContent content = Content(first, Paragraph("dddd"));
            // Rows are wrapped at 50 before the fitting rows and Height are read.
            content.Wrap(50);

            double actual;
            // 26.9 is under 3 + 12 + 12, so one row fits using 15; 42.9 is under 43, so two rows
            // fit using 27, the 4 after the paragraph left out; at exactly 43 the third row fits.
            Assert.Equal(count, content.GetFittingRows(height, out actual));
            Assert.Equal(used, actual, 9);
            Assert.Equal(43, content.Height, 9);
        }

        [Fact]
        public void TableOfContentsRowKeepsItsPageNumberAsAFillBlock()
        {
            // A contents entry: the heading, then the page number drawn after dot leaders.
            PdfFormattedParagraph entry = Paragraph("Intro ");
            // Made without its constructor, so only Text, Font and FillCharacter are set; it
            // shares the heading's font yet stays a block of its own.
            PdfFormattedFillTextBlock number = (PdfFormattedFillTextBlock)RuntimeHelpers.GetUninitializedObject(typeof(PdfFormattedFillTextBlock));
            number.Text = "12";
            number.Font = ((PdfFormattedTextBlock)entry.Blocks[0]).Font;
            number.FillCharacter = '.';
            entry.Blocks.Add(number);

            PdfFormattedRowCollection rows = Content(entry).Prepare(100);

            // "Intro " is 27.5 and "12" is 10, far under 100, so the entry takes one row.
            Assert.Single(rows);
            PdfFormattedFillTextBlock laidOut = Assert.IsType<PdfFormattedFillTextBlock>(rows[0].Blocks[rows[0].Blocks.Count - 1]);
            Assert.Equal('.', laidOut.FillCharacter);
            Assert.Equal("12", laidOut.Text);
        }

        [Fact]
        public void SplitTextKeepsTheRowsThatFitAndContinuesTheParagraphFlush()
        {
            PdfFormattedParagraph paragraph = Paragraph("aaaa bbbb cccc");
            paragraph.SpacingBefore = 3;
            PdfFormattedContent content = Content(paragraph);

            // The part holds what fits in 15 (3 of spacing and one 12 high row); the rest stays in
            // content.
            PdfFormattedContent part = content.SplitByBox(50, 15, true);

            Assert.Equal(15, part.Height, 9);
            // The rest continues the paragraph, so its spacing before is set to 0 and the next box
            // starts flush.
            Assert.Equal(0, content.Paragraphs[0].SpacingBefore);
            Assert.Equal("cccc", content.ToString());
        }

        [Fact]
        public void PartSplitOffGivesTheHeightOfItsParagraph()
        {
            // Of the rows "aaaa bbbb" and "cccc", 12 high each, only the first fits in 15.
            PdfFormattedContent part = Content(Paragraph("aaaa bbbb cccc")).SplitByBox(50, 15, true);

            // The part keeps one height per paragraph, here the single row of 12.
            Assert.Equal(new[] { 12.0 }, part.ParagraphHeights);
        }

        [Fact]
        public void RestOfASplitParagraphKeepsItsWordAndLineBreaksWhenLaidOutAgain()
        {
            // Rows at 50: "aaaa bbbb", "cccc dddd", "eeee" (ended by the line feed), "ffff gggg".
            PdfFormattedContent content = Content(Paragraph("aaaa bbbb cccc dddd eeee\nffff gggg"));
            // A height of 12 takes exactly the first row, so content keeps the text from "cccc"
            // on.
            content.SplitByBox(50, 12, true);

            // Laying out a copy of the rest at the same width shows the line feed after "eeee"
            // survived the split.
            PdfFormattedRowCollection rows = new PdfFormattedContent(content).Prepare(50);

            Assert.Equal(new[] { "cccc dddd", "eeee", "ffff gggg" }, System.Linq.Enumerable.Select(rows, r => r.Blocks[0].ToString()));
        }

        [Fact]
        public void TextSplitAfterAParagraphWithSpacingAfterKeepsEveryRowThatFits()
        {
            // Rows of 12 and 12, 4 after the first paragraph, then 12 and 12: three rows take 40.
            PdfFormattedParagraph first = Paragraph("aaaa bbbb cccc");
            first.SpacingAfter = 4;
            PdfFlowTextContent text = new PdfFlowTextContent(Content(first, Paragraph("dddd eeee ffff")));

            PdfFlowContent[] parts = text.SplitContent(50, 40);

            // 12 + 12 + 4 + 12 fills the 40 exactly, so "dddd eeee" lands in the first part and
            // only "ffff" is left for the second.
            Assert.Equal(40, ((PdfFlowTextContent)parts[0]).FormattedContent.Height, 9);
            Assert.Equal("ffff", ((PdfFlowTextContent)parts[1]).FormattedContent.ToString());
        }

        [Fact]
        public void TextContentTakesItsMarginsAroundTheWrappedText()
        {
            // Width 60 less margins 2 + 1 and 3 + 1 leaves 53: two rows of 12.
            PdfFlowTextContent text = new PdfFlowTextContent(Content(Paragraph("aaaa bbbb cccc")));
            text.OuterMargins = new PdfFlowContentMargins { Left = 2, Top = 5, Right = 3, Bottom = 6 };
            text.InnerMargins = new PdfFlowContentMargins(1);
            PdfVisualRectangle[] bounds = { new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };
            double used = 0;

            text.ResetLayout();
            // All the text fits here and the call returns 1; the overflow test below gets 0.
            Assert.Equal(1, text.LayoutContent(0, 100, 60, 1000, bounds, ref used));

            // Top outer 5 and inner 1, two rows of 24, then inner 1 and bottom outer 6: 37 used.
            Assert.Equal(5 + 1 + 24 + 1 + 6, used, 9);
            // Left is 0 + 2 + 1 = 3, Top is 100 + 5 + 1 = 106, Width is 60 - 2 - 1 - 1 - 3 = 53,
            // Height is the two rows of 24.
            Assert.Equal(new[] { 3, 106, 53, 24.0 }, new[] { bounds[0].Left, bounds[0].Top, bounds[0].Width, bounds[0].Height });
        }

        [Fact]
        public void TextThatOverflowsTakesTheWholeHeightOfferedAndLoadsOnlyTheRowsThatFit()
        {
            // 20 high less the top margins 5 and 1 leaves 14: one row of 12.
            PdfFlowTextContent text = new PdfFlowTextContent(Content(Paragraph("aaaa bbbb cccc")));
            text.OuterMargins = new PdfFlowContentMargins(5);
            text.InnerMargins = new PdfFlowContentMargins(1);
            PdfVisualRectangle[] bounds = { new PdfVisualRectangle(), new PdfVisualRectangle(), new PdfVisualRectangle() };
            double used = 0;

            text.ResetLayout();
            // Width 66 less 5 + 1 on each side leaves 54, where the text wraps into two rows
            // needing 24, more than the 14 left.
            Assert.Equal(0, text.LayoutContent(0, 0, 66, 20, bounds, ref used));

            // The overflowing text reports all 20 as used, not just the 5 + 1 + 12 it fills.
            Assert.Equal(20, used, 9);
            Assert.Equal(12, bounds[0].Height, 9);
        }

        [Fact]
        public void CompositeCellIsAsHighAsItsContentsAndInnerMargins()
        {
            PdfFlowTableCompositeCell cell = new PdfFlowTableCompositeCell();
            cell.InnerMargins = new PdfFlowContentMargins(2);
            cell.Content.Add(new PdfFlowTextContent(Content(Paragraph("aaaa bbbb cccc"))));
            cell.Content.Add(new PdfFlowTextContent(Content(Paragraph("dddd"))));

            // 54 less 2 + 2 leaves the 50 that wraps the first text into two rows.
            Assert.Equal(2 + 24 + 12 + 2, cell.MeasureHeight(54), 9);
        }
    }
}
