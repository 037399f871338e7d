/*
 * Pairs one wrapped line's text with its measured rectangle and gathers such lines in a read-only
 * list; only code in the assembly can create or change them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Graphics.Text
{
    public class PdfTextLine
    {
        private string text;
        private PdfVisualRectangle rectangle;

        internal PdfTextLine(string text, PdfVisualRectangle rectangle)
        {
            this.text = text;
            this.rectangle = rectangle;
        }

        public string Text
        {
            get { return text; }
            internal set { text = value; }
        }

        public PdfVisualRectangle Rectangle
        {
            get { return rectangle; }
            internal set { rectangle = value; }
        }
    }

    /// <summary>
    /// ReadOnlyCollection wraps the list it is given rather than copying it.
    /// </summary>
    public class PdfTextLineCollection : ReadOnlyCollection<PdfTextLine>
    {
        internal PdfTextLineCollection(IList<PdfTextLine> list)
            :
                base(list)
        {
        }
    }
}
