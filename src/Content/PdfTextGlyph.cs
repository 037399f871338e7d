using System;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a glyph of PdfTextFragment.
    /// </summary>
    public sealed class PdfTextGlyph
    {
        int _CharCode;
        int _CharCodeLength;
        string _Text;

        PdfPoint[] _GlyphCorners;

        internal PdfTextGlyph()
        {
            // Width and Height read corners 0, 1 and 3, so any array assigned later must hold at
            // least four points.
            _GlyphCorners = new PdfPoint[4] { new PdfPoint(), new PdfPoint(), new PdfPoint(), new PdfPoint() };
            // Codes default to one byte; decoders set 2 when a code consumes two bytes.
            _CharCodeLength = 1;
        }

#region Public properties

        /// <summary>
        /// Gets a character code.
        /// </summary>
        internal int CharCode
        {
            get
            {
                return _CharCode; 
            }
            set 
            { 
                _CharCode = value; 
            }
        }

        /// <summary>
        /// Gets character code length.
        /// </summary>
        internal int CharCodeLength
        {
            get 
            { 
                return _CharCodeLength; 
            }
            set 
            { 
                _CharCodeLength = value; 
            }
        }

        /// <summary>
        /// Gets the text this PdfTextGlyph holds.
        /// </summary>
        public string Text
        {
            get 
            { 
                return _Text; 
            }
            internal set 
            { 
                _Text = value; 
            }
        }

        /// <summary>
        /// Gets the four corners of this PdfTextGlyph bounding box.
        /// </summary>
        public PdfPoint[] GlyphCorners
        {
            get 
            { 
                return _GlyphCorners; 
            }
            internal set 
            { 
                _GlyphCorners = value; 
            }
        }

        /// <summary>
        /// Gets the width of this PdfTextGlyph.
        /// </summary>
        public double Width
        {
            get
            {
                // Width is the length of the edge from corner 0 to corner 1, so it holds for
                // rotated text. Example: corners (0,0) and (3,4) give 5.
                return Math.Sqrt((_GlyphCorners[0].X - _GlyphCorners[1].X) * (_GlyphCorners[0].X - _GlyphCorners[1].X) + (_GlyphCorners[0].Y - _GlyphCorners[1].Y) * (_GlyphCorners[0].Y - _GlyphCorners[1].Y));
            }
        }

        /// <summary>
        /// Gets the height of this PdfTextGlyph.
        /// </summary>
        public double Height
        {
            get
            {
                // Height is the length of the edge from corner 0 to corner 3.
                return Math.Sqrt((_GlyphCorners[0].X - _GlyphCorners[3].X) * (_GlyphCorners[0].X - _GlyphCorners[3].X) + (_GlyphCorners[0].Y - _GlyphCorners[3].Y) * (_GlyphCorners[0].Y - _GlyphCorners[3].Y));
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
