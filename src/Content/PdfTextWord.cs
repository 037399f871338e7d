using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a word of text together with the PdfTextFragments it spans.
    /// </summary>
    public class PdfTextWord
    {
        string _Text;
        PdfTextFragmentCollection _TextFragments;

        /// <summary>
        /// Text is fixed here and is not rebuilt from TextFragments, so the two only agree if the
        /// caller keeps them in step. TextFragments stays null until it is set.
        /// </summary>
        internal PdfTextWord(string text)
        {
            _Text = text;
        }

#region Public properties

        /// <summary>
        /// Gets the text this PdfTextWord holds.
        /// </summary>
        public string Text
        {
            get { return _Text; }
        }


        /// <summary>
        /// Gets the PdfTextFragment collection corresponding to this PdfTextWord
        /// </summary>
        public PdfTextFragmentCollection TextFragments
        {
            get
            {
                return _TextFragments;
            }
            internal set
            {
                _TextFragments = value;
            }
        }
#endregion

#region Public methods

        public override string ToString()
        {
            return _Text;
        }

#endregion
    }
}
