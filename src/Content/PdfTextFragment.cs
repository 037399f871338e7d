/*
 * Holds one run of decoded glyphs that share font settings, together with the run's text,
 * PostScript font name, sizes, bounding corners, pen, brush and font dictionary. Setting Glyphs
 * rebuilds the text by joining each glyph's text. UpdateFragmentCorners derives the fragment's box
 * from the first and last glyph, so glyphs must be in place before the corners are refreshed.
 * CreateSubFragment copies the font settings into a new fragment over a clamped slice of the
 * glyphs and then runs both steps in that order. FriendlyFontName and GetEmbeddedFontData are
 * computed on each call from the stored PostScript name and the font dictionary.
 */
using System.Collections.Generic;
using System.Text;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Content
{
    /// <summary>
    /// Represents a sequence of PdfTextGlyphs which are consecutive in the text stream and have the same font characteristics (font name, font size, antialiasing mode, and so forth).
    /// </summary>
    public sealed class PdfTextFragment
    {
        /// <summary>
        /// The Glyphs setter overwrites this field, so a value set through Text only lasts until
        /// Glyphs is next assigned.
        /// </summary>
        string _Text;
        string _PostScriptFontName;
        double _FontSize;
        /// <summary>
        /// The FontSize setter resets this to FontSize, so a transformed size must be set after
        /// FontSize or it is lost.
        /// </summary>
        double _TransformedFontSize;
        /// <summary>
        /// Expected to hold four points. UpdateFragmentCorners writes into this array slot by slot
        /// rather than replacing it, so an array shorter than four passed to the setter makes that
        /// method throw.
        /// </summary>
        PdfPoint[] _FragmentCorners;

        PdfTextGlyphCollection _Glyphs;
        PdfPen _Pen;
        PdfBrush _Brush;

        // font dictionary
        PdfCosDictionary _FontDictionary;

        internal PdfTextFragment()
        {
            // Starting with four default points keeps FragmentCorners non-null and gives
            // UpdateFragmentCorners a slot for each corner.
            _FragmentCorners = new PdfPoint[4] { new PdfPoint(), new PdfPoint(), new PdfPoint(), new PdfPoint() };
        }

#region Public properties

        /// <summary>
        /// Gets the text this PdfTextFragment holds. This does not include any previous or next text of the source page.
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
        /// Gets the name of the PostScript font used to render this text.
        /// </summary>
        public string PostScriptFontName
        {
            get
            {
                return _PostScriptFontName;
            }
            internal set
            {
                _PostScriptFontName = value;
            }
        }

        /// <summary>
        /// Gets a friendly name of the font used to render this text.
        /// </summary>
        public string FriendlyFontName
        {
            get
            {
                // Works on the PostScript name as stored, so a null name throws at the first
                // IndexOf.
                string name = _PostScriptFontName;
                bool isBold = false;
                bool isItalic = false;
                bool isOblique = false;

                // The strings substituted in these two replacements are the same looked-up values
                // that the suffix checks below test for, so a name in either form reaches the same
                // branch.
                if (name.IndexOf(XmlFileSite.SaveToolbox(34016)) != -1)
                {
                    name = name.Replace(XmlFileSite.SaveToolbox(34016), XmlFileSite.SaveToolbox(34041));
                }
                if (name.IndexOf(XmlFileSite.SaveToolbox(34064)) != -1)
                {
                    name = name.Replace(XmlFileSite.SaveToolbox(34064), XmlFileSite.SaveToolbox(34081));
                }

                // Each suffix check trims a fixed count of trailing characters and records style
                // flags. The checks run in order on the already trimmed name, so several suffixes
                // can be stripped one after another.
                if (name.EndsWith(XmlFileSite.SaveToolbox(34041)))
                {
                    isBold = true;
                    isItalic = true;
                    name = name.Remove(name.Length - 11, 11);
                }
                if (name.EndsWith(XmlFileSite.SaveToolbox(34096)))
                {
                    isBold = true;
                    name = name.Remove(name.Length - 5, 5);
                }
                if (name.EndsWith(XmlFileSite.SaveToolbox(34107)))
                {
                    isOblique = true;
                    name = name.Remove(name.Length - 9, 9);
                }
                if (name.EndsWith(XmlFileSite.SaveToolbox(34081)))
                {
                    isItalic = true;
                    name = name.Remove(name.Length - 7, 7);
                }
                // These two checks trim two trailing characters and set no style flag.
                if (name.EndsWith(XmlFileSite.SaveToolbox(34126)))
                {
                    name = name.Remove(name.Length - 2, 2);
                }
                if (name.EndsWith(XmlFileSite.SaveToolbox(34131)))
                {
                    name = name.Remove(name.Length - 2, 2);
                }
                // Removes three characters from the position where the looked-up string first
                // occurs.
                int comaIndex = name.IndexOf(XmlFileSite.SaveToolbox(34136));
                if (comaIndex != -1)
                {
                    name = name.Remove(comaIndex, 3);
                }

                // Style words are appended in a fixed order of bold, oblique, then italic,
                // whatever order the suffixes had in the name.
                if (isBold)
                {
                    name += XmlFileSite.SaveToolbox(34143);
                }
                if (isOblique)
                {
                    name += XmlFileSite.SaveToolbox(34154);
                }
                if (isItalic)
                {
                    name += XmlFileSite.SaveToolbox(34173);
                }

                return name;
            }
        }

        /// <summary>
        /// Gets the size of the font used to render this text.
        /// </summary>
        public double FontSize
        {
            get
            {
                return _FontSize;
            }
            internal set
            {
                _FontSize = value;
                // Keeps the two sizes equal until TransformedFontSize is set separately.
                _TransformedFontSize = _FontSize; 
            }
        }

        /// <summary>
        /// Gets the transformed size of the font used to render this text.
        /// </summary>
        public double TransformedFontSize
        {
            get
            {
                return _TransformedFontSize;
            }
            internal set
            {
                _TransformedFontSize = value;
            }
        }

        /// <summary>
        /// Gets the four corners of this fragment bounding box.
        /// </summary>
        public PdfPoint[] FragmentCorners
        {
            get
            {
                return _FragmentCorners;
            }
            internal set
            {
                _FragmentCorners = value;
            }
        }

        /// <summary>
        /// Gets the collection of the PdfTextGlyphs this PdfTextFragment holds.
        /// </summary>
        public PdfTextGlyphCollection Glyphs
        {
            get
            {
                return _Glyphs;
            }
            internal set
            {
                _Glyphs = value;
                // Rebuilds Text by joining the glyph texts in collection order. A glyph with null
                // Text adds nothing, and a null collection throws on Count.
                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < _Glyphs.Count; i++)
                {
                    builder.Append(_Glyphs[i].Text);
                }

                // Text is recomputed only here, so later InsertGlyph or RemoveGlyph calls on the
                // same collection leave Text unchanged.
                _Text = builder.ToString();
            }
        }

        /// <summary>
        /// Gets the type of pen used to stroke text outlines.
        /// </summary>
        public PdfPen Pen
        {
            get
            {
                return _Pen;
            }
            internal set
            {
                _Pen = value;
            }
        }

        /// <summary>
        /// Gets the type of brush used to fill text.
        /// </summary>
        public PdfBrush Brush
        {
            get
            {
                return _Brush;
            }
            internal set
            {
                _Brush = value;
            }
        }

        /// <summary>
        /// Gets the font dictionary.
        /// </summary>
        internal PdfCosDictionary FontDictionary
        {
            get
            {
                return _FontDictionary;
            }
            set
            {
                _FontDictionary = value;
            }
        }
        
#endregion

#region Public methods

        public override string ToString()
        {
            // Returns the joined glyph text, which is null if neither Text nor Glyphs was ever
            // set.
            return _Text;
        }

        /// <summary>
        /// Gets the embedded font data as a byte array.
        /// </summary>
        /// <returns>Returns the embedded font data.</returns>
        public byte[] GetEmbeddedFontData()
        {
            // Stays null when no font file stream is found.
            byte[] data = null;

            // FontDictionary must be set before this call; a null dictionary throws on the
            // indexer.
            PdfCosDictionary dict = _FontDictionary;
            PdfCosArray descendantFonts = dict[PdfNames.DescendantFonts] as PdfCosArray;

            // In the PDF standard a composite font keeps its font descriptor on the first
            // descendant font, so the lookup moves there. If that first entry is not a dictionary,
            // dict becomes null and the method returns null.
            if (descendantFonts != null && descendantFonts.Length > 0)
            {
                dict = descendantFonts[0] as PdfCosDictionary;
            }

            if (dict != null)
            {
                PdfCosDictionary fontDescriptor = dict[PdfNames.FontDescriptor] as PdfCosDictionary;
                if (fontDescriptor != null)
                {
                    // Tries FontFile, then FontFile2, then FontFile3, and takes the first one that
                    // is a stream.
                    PdfCosStream fontFile = fontDescriptor[PdfNames.FontFile] as PdfCosStream;
                    if (fontFile == null)
                    {
                        fontFile = fontDescriptor[PdfNames.FontFile2] as PdfCosStream;
                        if (fontFile == null)
                        {
                            fontFile = fontDescriptor[PdfNames.FontFile3] as PdfCosStream;
                        }
                    }

                    if (fontFile != null)
                    {
                        // Reads the whole decoded stream into one array sized to its length, then
                        // rewinds to position 0 so later readers of the same decoded stream start
                        // at the beginning.
                        PdfStream fontFileDataStream = fontFile.DecodedStream;
                        data = new byte[fontFileDataStream.Length];
                        fontFileDataStream.Read(data, 0, data.Length);
                        fontFileDataStream.Position = 0;
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Clamps the range first. Example: with 10 glyphs, startPos 7 and count 5 reduce count to
        /// 3, giving glyphs 7, 8 and 9. A negative startPos becomes 0. When the clamped range
        /// covers every glyph, this same instance is returned rather than a copy.
        /// </summary>
        internal PdfTextFragment CreateSubFragment(int startPos, int count)
        {
            if (startPos < 0)
            {
                startPos = 0;
            }
            if (startPos + count > _Glyphs.Count)
            {
                count = _Glyphs.Count - startPos;
            }
            if (startPos == 0 && count == _Glyphs.Count)
            {
                return this;
            }

            // Font settings and glyph objects are shared by reference with this fragment.
            // TransformedFontSize is not copied; the FontSize setter makes it equal to FontSize.
            PdfTextFragment fragment = new PdfTextFragment();
            fragment.PostScriptFontName = _PostScriptFontName;
            fragment.FontSize = _FontSize;
            fragment.Pen = _Pen;
            fragment.Brush = _Brush;
            fragment.FontDictionary = _FontDictionary;

            List<PdfTextGlyph> newGlyphs = new List<PdfTextGlyph>();

            for (int i = startPos; i < startPos + count; i++)
            {
                newGlyphs.Add(_Glyphs[i]);
            }

            // The Glyphs setter must run before UpdateFragmentCorners, because it stores the
            // glyphs the corners are read from and also rebuilds Text.
            fragment.Glyphs = new PdfTextGlyphCollection(newGlyphs);
            fragment.UpdateFragmentCorners();

            return fragment;
        }

        /// <summary>
        /// Takes corners 0 and 3 from the first glyph and corners 1 and 2 from the last, so the box
        /// runs from the first glyph's near edge to the last glyph's far edge. An empty run
        /// collapses all four corners to the origin.
        /// </summary>
        internal void UpdateFragmentCorners()
        {
            if (_Glyphs.Count > 0)
            {
                _FragmentCorners[0] = _Glyphs[0].GlyphCorners[0];
                _FragmentCorners[1] = _Glyphs[_Glyphs.Count - 1].GlyphCorners[1];
                _FragmentCorners[2] = _Glyphs[_Glyphs.Count - 1].GlyphCorners[2];
                _FragmentCorners[3] = _Glyphs[0].GlyphCorners[3];
            }
            else
            {
                _FragmentCorners[0] = new PdfPoint(0, 0);
                _FragmentCorners[1] = new PdfPoint(0, 0);
                _FragmentCorners[2] = new PdfPoint(0, 0);
                _FragmentCorners[3] = new PdfPoint(0, 0);
            }
        }

#endregion
    }
}
