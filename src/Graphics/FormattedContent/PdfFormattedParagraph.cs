using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Pcl;
namespace Mivoza.Pdf.Graphics.FormattedContent
{
    /// <summary>
    /// class PdfFormattedParagraph
    /// </summary>
    public class PdfFormattedParagraph
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfFormattedParagraph class.
        /// </summary>
        public PdfFormattedParagraph()
        {
            // The block collection exists from construction, so the Blocks property never returns
            // null.
            m_blocks = new PdfFormattedBlockCollection();
            // Defaults are left alignment and single line spacing; the numeric spacing and indent
            // fields start at zero.
            m_horizonalAlign = PdfStringHorizontalAlign.Left;
            m_lingSpacingMode = PdfFormattedParagraphLineSpacing.Single;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFormattedParagraph class.
        /// </summary>
        /// <param name="text">Paragraph text content.</param>
        public PdfFormattedParagraph(string text)
            : this()
        {
            // The text is wrapped in one text block; a null string is passed through unchecked
            // here, unlike the collection's Add(string).
            m_blocks.Add(new PdfFormattedTextBlock(text));
        }

        /// <summary>
        /// Initializes a new instance of the PdfFormattedParagraph class.
        /// </summary>
        /// <param name="blocks">Paragraph content blocks.</param> 
        public PdfFormattedParagraph(params PdfFormattedBlock[] blocks)
            : this()
        {
            // A null array throws, but null entries inside it are skipped, so Blocks never
            // receives a null from this constructor.
            if (blocks == null)
            {
                throw new ArgumentNullException("blocks");
            }
            for (int i = 0; i < blocks.Length; i++)
            {
                if (blocks[i] != null)
                {
                    m_blocks.Add(blocks[i]);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the PdfFormattedParagraph class.
        /// </summary>
        /// <param name="source">PdfFormattedParagraph object that is source of paragraph formatting and text properties.</param>
        public PdfFormattedParagraph(PdfFormattedParagraph source)
            : this()
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Every field except the block collection is copied by value; adding a field means
            // adding a line here too.
            m_horizonalAlign = source.m_horizonalAlign;
            m_lingSpacingMode = source.m_lingSpacingMode;
            m_lineSpacing = source.m_lineSpacing;
            m_spacingBefore = source.m_spacingBefore;
            m_spacingAfter = source.m_spacingAfter;
            m_indent = source.m_indent;
            m_leftIndent = source.m_leftIndent;
            m_rightIndent = source.m_rightIndent;
            m_bullet = source.m_bullet;
            for (int i = 0; i < source.Blocks.Count; i++)
            {
                if (source.Blocks[i] != null)
                {
                    // Blocks are shared with the source paragraph, not cloned, so a change to a
                    // block shows in both paragraphs.
                    m_blocks.Add(source.Blocks[i]);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the paragraph block collection.
        /// </summary>
        public PdfFormattedBlockCollection Blocks
        {
            get
            {
                return m_blocks;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph horizontal alignment.
        /// </summary>
        public PdfStringHorizontalAlign HorizontalAlign
        {
            get
            {
                return m_horizonalAlign;
            }
            set
            {
                m_horizonalAlign = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph line spacing mode.
        /// </summary>
        public PdfFormattedParagraphLineSpacing LineSpacingMode
        {
            get
            {
                return m_lingSpacingMode;
            }
            set
            {
                m_lingSpacingMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph line spacing.
        /// This property is used when the LineSpacingMode property is set to PdfFormattedParagraphLineSpacing.Multiple.
        /// </summary>
        public double LineSpacing
        {
            get
            {
                return m_lineSpacing;
            }
            set
            {
                m_lineSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph spacing before.
        /// </summary>
        public double SpacingBefore
        {
            get
            {
                return m_spacingBefore;
            }
            set
            {
                m_spacingBefore = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph spacing after.
        /// </summary>
        public double SpacingAfter
        {
            get
            {
                return m_spacingAfter;
            }
            set
            {
                m_spacingAfter = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph first line indent.
        /// </summary>
        public double FirstLineIndent
        {
            get
            {
                return m_indent;
            }
            set
            {
                m_indent = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph left indentation.
        /// </summary>
        public double LeftIndentation
        {
            get
            {
                return m_leftIndent;
            }
            set
            {
                m_leftIndent = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph right indentation.
        /// </summary>
        public double RightIndentation
        {
            get
            {
                return m_rightIndent;
            }
            set
            {
                m_rightIndent = value;
            }
        }

        /// <summary>
        /// Gets or sets the paragraph bullet block.
        /// Bullet formatted block can be PdfFormattedTextBlock or PdfFormattedImageBlock type.
        /// </summary>
        public PdfFormattedBlock Bullet
        {
            get
            {
                return m_bullet;
            }
            set
            {
                m_bullet = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_blocks.Count; i++)
            {
                // This throws if a null block was added to Blocks after construction.
                sb.Append(m_blocks[i].ToString());
            }
            return sb.ToString();
        }

        #region Internal Methods

        /// <summary>
        /// Builds the word list used for layout: each item groups the text blocks that together
        /// form one word, so a word made of differently formatted runs is measured and kept on a
        /// line as a whole; a block without text is a word by itself.
        /// </summary>
        internal List<ComponentProvider> Words
        {
            get
            {
                PdfFormattedTextBlock textBlock = null;
                List<ComponentProvider> list = new List<ComponentProvider>();
                if (m_blocks.Count > 0)
                {
                    for (int i = 0; i < m_blocks.Count; i++)
                    {
                        textBlock = m_blocks[i] as PdfFormattedTextBlock;
                        if (textBlock == null)
                        {
                            // A block without text, such as an image, is a word of its own.
                            ComponentProvider item = new ComponentProvider();
                            list.Add(item);
                            item.Blocks.Add(m_blocks[i]);
                            continue;
                        }
                        List<PdfFormattedTextBlock> words = textBlock.Wrap(); // split into words
                        if (words.Count > 0)
                        {
                            int length = 0;
                            // A block boundary is not a word boundary by itself, so the first word
                            // of this block may join the last word already collected, unless that
                            // word is a block without text.
                            PdfFormattedTextBlock previousBlock = list.Count > 0 ? list[list.Count - 1].Blocks[list[list.Count - 1].Blocks.Count - 1] as PdfFormattedTextBlock : null;
                            if (previousBlock != null)
                            {
                                string previousWordEnd = previousBlock.Text;
                                bool previousWorldPredefinedCharacterSplit = (previousWordEnd.EndsWith(Symbol.bS) || previousWordEnd.EndsWith(Symbol.cU));
                                string nextWordStart = words[0].Text;
                                bool currentWorldPredefinedCharacterSplit = (nextWordStart.StartsWith(Symbol.bS) || nextWordStart.StartsWith(Symbol.cU) || nextWordStart.StartsWith(Symbol.cV));
                                // Joining happens only when neither side has a split character at
                                // the boundary; for example, "Hel" then "lo world" gives the words
                                // "Hello" and "world".
                                if (previousWorldPredefinedCharacterSplit == false && currentWorldPredefinedCharacterSplit == false)
                                {
                                    //connect to previous word if there are no predefined characters for split;
                                    list[list.Count - 1].Blocks.Add(words[0]);
                                    // Starting the copy loop at one skips the word just joined to
                                    // the previous group.
                                    length++;
                                }
                            }
                            // Each remaining word starts its own group, so within one block every
                            // word after the first is always a separate group.
                            for (; length < words.Count; length++) //copy the rest
                            {
                                ComponentProvider item = new ComponentProvider();
                                list.Add(item);
                                item.Blocks.Add(words[length]);
                            }
                        }
                    }
                }
                // An empty paragraph, or one whose blocks split into no words, gives an empty
                // list.
                return list;
            }
        }

        #endregion

        #region Fields

        //change this also in PdfFormattedParagraph copy contructor
        private PdfFormattedBlockCollection m_blocks;
        private PdfStringHorizontalAlign m_horizonalAlign;
        private PdfFormattedParagraphLineSpacing m_lingSpacingMode;
        private double m_lineSpacing;
        private double m_spacingBefore;
        private double m_spacingAfter;
        private double m_indent;
        private double m_leftIndent;
        private double m_rightIndent;
        private PdfFormattedBlock m_bullet;

        #endregion
    }

    /// <summary>
    /// Represents read-only collection of paragraphs.
    /// </summary>
    public class PdfFormattedParagraphCollection : Collection<PdfFormattedParagraph>
    {
        /// <summary>
        /// Initializes a new instance of the PdfFormattedParagraphCollection class.
        /// </summary>
        internal PdfFormattedParagraphCollection()
        {
        }

        /// <summary>
        /// Creates a new instance of the PdfFormattedParagraph class with the specified text content and adds it to the end of the PdfFormattedParagraphCollection.
        /// </summary>
        /// <param name="content">Paragraph text content.</param>
        /// <returns>Created paragraph.</returns>
        public PdfFormattedParagraph Add(string content)
        {
            // A null content throws here, before the paragraph constructor would accept it.
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            PdfFormattedParagraph paragraph = new PdfFormattedParagraph(content);
            base.Add(paragraph);
            return paragraph;
        }

        /// <summary>
        /// Creates a new instance of the PdfFormattedParagraph class with the specified content, and adds it to the end of the PdfFormattedParagraphCollection.
        /// </summary>
        /// <param name="blocks">Paragraph content blocks.</param>
        /// <returns>Created paragraph.</returns>
        public PdfFormattedParagraph Add(params PdfFormattedBlock[] blocks)
        {
            // Null entries inside the array are dropped by the paragraph constructor.
            if (blocks == null)
            {
                throw new ArgumentNullException("blocks");
            }
            PdfFormattedParagraph paragraph = new PdfFormattedParagraph(blocks);
            base.Add(paragraph);
            return paragraph;
        }
    }
}
