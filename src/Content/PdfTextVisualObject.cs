/*
 * Represents one run of text together with text-state values: rendering mode, character and word
 * spacing, horizontal scaling, leading, rise and the text matrix. The fragment is fixed at
 * construction, while the state values are assigned afterwards through internal setters. An
 * internal font identifier and font dictionary travel with it for use inside the assembly.
 */
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Graphics.Text;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents text visual object.
    /// </summary>
    public class PdfTextVisualObject : PdfVisualObject
    {
        /// <summary>
        /// Set only in the constructor, because TextFragment has no setter.
        /// </summary>
        PdfTextFragment textFragment;

        PdfTextRenderingMode renderingMode;

        double characterSpacing;

        double wordSpacing;

        /// <summary>
        /// Numeric state fields start at 0 until assigned, so an unset HorizontalScaling reads 0,
        /// not the PDF default of 100.
        /// </summary>
        double horizontalScaling;

        double textLeading;

        double textRise;

        PdfMatrix textMatrix;

        /// <summary>
        /// Backs FontDictionaryID.
        /// </summary>
        string processDomain;

        /// <summary>
        /// Backs FontDictionary.
        /// </summary>
        PdfCosDictionary publishPane;

        internal PdfTextVisualObject(PdfTextFragment textFragment)
        {
            this.textFragment = textFragment;

            // Marks the inherited type as Text.
            this.type = PdfVisualObjectType.Text;
        }

        /// <summary>
        /// Gets text fragment.
        /// </summary>
        public PdfTextFragment TextFragment
        {
            get
            {
                return textFragment;
            }
        }

        /// <summary>
        /// Gets rendering mode.
        /// </summary>
        public PdfTextRenderingMode RenderingMode
        {
            get { return renderingMode; }
            internal set { renderingMode = value; }
        }

        /// <summary>
        /// Gets character spacing.
        /// </summary>
        public double CharacterSpacing
        {
            get { return characterSpacing; }
            internal set { characterSpacing = value; }
        }

        /// <summary>
        /// Gets word spacing.
        /// </summary>
        public double WordSpacing
        {
            get { return wordSpacing; }
            internal set { wordSpacing = value; }
        }


        /// <summary>
        /// Gets horizontal text scaling.
        /// </summary>
        public double HorizontalScaling
        {
            get { return horizontalScaling; }
            internal set { horizontalScaling = value; }
        }

        /// <summary>
        /// Gets text leading.
        /// </summary>
        public double TextLeading
        {
            get { return textLeading; }
            internal set { textLeading = value; }
        }

        /// <summary>
        /// Gets text rise.
        /// </summary>
        public double TextRise
        {
            get { return textRise; }
            internal set { textRise = value; }
        }

        /// <summary>
        /// Gets text matrix.
        /// </summary>
        public PdfMatrix TextMatrix
        {
            get { return textMatrix; }
            internal set { textMatrix = value; }
        }

        /// <summary>
        /// Readable and writable only inside the assembly, unlike the public read-only state
        /// properties.
        /// </summary>
        internal string FontDictionaryID
        {
            get
            {
                return processDomain;
            }
            set
            {
                processDomain = value;
            }
        }

        internal PdfCosDictionary FontDictionary
        {
            get
            {
                return publishPane;
            }
            set
            {
                publishPane = value;
            }
        }

        public override string ToString()
        {
            // A null fragment yields an empty string instead of throwing.
            if (textFragment == null)
            {
                return "";
            }

            return textFragment.ToString();
        }
    }
}
