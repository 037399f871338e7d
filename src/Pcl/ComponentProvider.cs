/*
 * Groups the blocks that layout treats as one word, as built by the paragraph's Words property;
 * its text joins its blocks' text and its nominal width adds up their widths, so a word made of
 * several runs is measured as a whole.
 */
using System.Collections.Generic;
using Mivoza.Pdf.Graphics.FormattedContent;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Formatted block that groups consecutive text blocks forming one word, or holds one block
    /// without text, such as an image.
    /// </summary>
    internal class ComponentProvider : PdfFormattedBlock
    {
        #region Constructors

        internal ComponentProvider()
        {
            m_textBlocks = new List<PdfFormattedBlock>();
        }

        #endregion

        #region Internal Properties

        internal List<PdfFormattedBlock> Blocks
        {
            get
            {
                return m_textBlocks;
            }
        }

        internal string Text
        {
            get
            {
                string text = "";
                // A single block needs no joining; with no blocks the loop is skipped and the text
                // stays empty.
                if (m_textBlocks.Count == 1)
                {
                    text = m_textBlocks[0].ToString();
                }
                else
                {
                    for (int i = 0; i < m_textBlocks.Count; i++)
                    {
                        text += m_textBlocks[i].ToString();
                    }
                }
                return text;
            }
        }

        internal override double NominalWidth
        {
            get
            {
                // Sums the widths of all grouped blocks, so an empty group has width 0.
                double total = 0;
                for (int i = 0; i < m_textBlocks.Count; i++)
                {
                    total += m_textBlocks[i].NominalWidth;
                }
                return total;
            }
        }

        #endregion

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        #region Fields

        private List<PdfFormattedBlock> m_textBlocks;

        #endregion
    }
}
