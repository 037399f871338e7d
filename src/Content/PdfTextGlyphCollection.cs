/*
 * Exposes text glyphs read-only, while internal insert and remove methods change the wrapped list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a collection of PdfTextGlyphs.
    /// </summary>
    public sealed class PdfTextGlyphCollection : ReadOnlyCollection<PdfTextGlyph>
    {
        internal PdfTextGlyphCollection(IList<PdfTextGlyph> list)
            : base(list)
        { }

        /// <summary>
        /// Edits go through Items, the wrapped list itself. A fixed-size list such as an array
        /// throws NotSupportedException.
        /// </summary>
        internal void InsertGlyph(int index, PdfTextGlyph item)
        {
            Items.Insert(index, item);
        }

        internal void RemoveGlyph(int index)
        {
            Items.RemoveAt(index);
        }
    }
}
