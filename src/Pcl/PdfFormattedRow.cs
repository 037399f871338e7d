using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.FormattedContent;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// One laid-out line of formatted content: the blocks on it, the paragraph it came from, the
    /// width the line may take, its height, and the offset at which its first block starts.
    /// </summary>
    internal class PdfFormattedRow
    {
        private PdfFormattedBlockCollection blocks;
        private PdfFormattedParagraph original;
        private bool isOrigin;
        private bool isLast;
        private bool canWrap;
        private double actualWidth;
        private double actualHeight;
        private double metrics;

        internal PdfFormattedRow()
        {
            blocks = new PdfFormattedBlockCollection();
        }

        /// <summary>
        /// The blocks on this line, in drawing order; on the first line of a paragraph with a
        /// bullet, the bullet is block 0.
        /// </summary>
        internal PdfFormattedBlockCollection Blocks
        {
            get { return blocks; }
        }

        /// <summary>
        /// The paragraph this line belongs to.
        /// </summary>
        internal PdfFormattedParagraph Original
        {
            get { return original; }
            set { original = value; }
        }

        /// <summary>
        /// True on the first line of a paragraph.
        /// </summary>
        internal bool IsOrigin
        {
            get { return isOrigin; }
            set { isOrigin = value; }
        }

        /// <summary>
        /// True on the last line of a paragraph.
        /// </summary>
        internal bool IsLast
        {
            get { return isLast; }
            set { isLast = value; }
        }

        /// <summary>
        /// True when the line ends with a hard line break.
        /// </summary>
        internal bool CanWrap
        {
            get { return canWrap; }
            set { canWrap = value; }
        }

        /// <summary>
        /// The width the line may take, after the paragraph's indents and bullet.
        /// </summary>
        internal double ActualWidth
        {
            get { return actualWidth; }
            set { actualWidth = value; }
        }

        /// <summary>
        /// The height of the line: that of its tallest block, set by OrganizeRows.
        /// </summary>
        internal double ActualHeight
        {
            get { return actualHeight; }
        }

        /// <summary>
        /// The horizontal offset of the line's first block from the left edge of the box.
        /// </summary>
        internal double Metrics
        {
            get { return metrics; }
            set { metrics = value; }
        }

        /// <summary>
        /// Finishes the line once its blocks are known: joins neighbouring blocks that merge into
        /// one, drops the spaces after its last word, so they take no width, and takes the height
        /// of its tallest block.
        /// </summary>
        internal void OrganizeRows()
        {
            // The bullet stays apart, and so does a fill block, which is drawn after its leaders
            // at the end of the line.
            int first = (isOrigin && original != null && original.Bullet != null) ? 1 : 0;
            for (int i = blocks.Count - 1; i > first; i--)
            {
                if (!(blocks[i] is PdfFormattedFillTextBlock) && !(blocks[i - 1] is PdfFormattedFillTextBlock) && blocks[i - 1].TryMerge(blocks[i]))
                {
                    blocks[i - 1].Merge(blocks[i]);
                    blocks.RemoveAt(i);
                }
            }

            PdfFormattedTextBlock last = blocks.Count > 0 ? blocks[blocks.Count - 1] as PdfFormattedTextBlock : null;
            if (last != null && last.Text != null)
            {
                last.Text = last.Text.TrimEnd();
            }

            actualHeight = 0;
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i].ActualHeight > actualHeight)
                {
                    actualHeight = blocks[i].ActualHeight;
                }
            }
        }

        /// <summary>
        /// Returns where a line starts: after the paragraph's left indent, the first-line indent
        /// on the first line or the hanging indent and bullet width on the others, then moved
        /// right by the width the line leaves free of its ActualWidth for right alignment and by
        /// half of it for centering. Left and justified lines start at the indent.
        /// </summary>
        internal static double ComputeMetrics(PdfFormattedRow row)
        {
            PdfFormattedParagraph paragraph = row.Original;
            double offset = paragraph.LeftIndentation;
            int first = 0;

            if (row.IsOrigin)
            {
                if (paragraph.FirstLineIndent > 0)
                {
                    offset += paragraph.FirstLineIndent;
                }

                if (paragraph.Bullet != null)
                {
                    first = 1;
                }
            }
            else
            {
                if (paragraph.FirstLineIndent < 0)
                {
                    offset -= paragraph.FirstLineIndent;
                }

                if (paragraph.Bullet != null)
                {
                    offset += paragraph.Bullet.NominalWidth;
                }
            }

            double contentWidth = 0;
            for (int i = first; i < row.Blocks.Count; i++)
            {
                contentWidth += row.Blocks[i].NominalWidth;
            }

            double free = row.ActualWidth - contentWidth;
            switch (paragraph.HorizontalAlign)
            {
                case PdfStringHorizontalAlign.Center:
                    offset += free / 2;
                    break;
                case PdfStringHorizontalAlign.Right:
                    offset += free;
                    break;
            }

            return offset;
        }
    }
}
