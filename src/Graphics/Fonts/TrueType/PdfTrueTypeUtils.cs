using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Mivoza.Pdf.Core.Encodings;

namespace Mivoza.Pdf.Graphics.Fonts.TrueType
{
    /// <summary>
    /// Represents the offset table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class OffsetTable
    {
        /// <summary>
        /// Holds the sfnt version as a fixed-point number, the raw 32-bit tag divided by 65536, so
        /// a TrueType header of 0x00010000 reads as exactly 1.0.
        /// </summary>
        public double SfntVersion;

        /// <summary>
        /// Count of directory entries that follow the offset table; the reader loops exactly this
        /// many times, so a wrong value misaligns every later read.
        /// </summary>
        public UInt16 NumTables;

        /// <summary>
        /// Read and kept as stored; the reader never uses it to search the directory.
        /// </summary>
        public UInt16 SearchRange;

        public UInt16 EntryRange;

        public UInt16 RangeShift;
    }

    /// <summary>
    /// Represents the directory entry of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DirectoryEntry
    {
        /// <summary>
        /// Four ASCII bytes packed big-endian, first character in the highest byte.
        /// </summary>
        public UInt32 Tag;

        public UInt32 CheckSum;

        public UInt32 Offset;

        public UInt32 Length;

        /// <summary>
        /// Not filled while the directory is read; only tag, checksum, offset and length come from
        /// the file there.
        /// </summary>
        public byte[] TableData;

        /// <summary>
        /// Gets the tag name.
        /// </summary>
        public string TagName
        {
            get
            {
                // Unpacks the tag high byte first, so 0x676C7966 yields "glyf". Used as the
                // dictionary key, so it must stay case-sensitive and exactly four characters.
                return string.Format("{0}{1}{2}{3}", (char)((Tag >> 24) & 0xFF), (char)((Tag >> 16) & 0xFF), (char)((Tag >> 8) & 0xFF), (char)(Tag & 0xFF));
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture keeps the offset and length digits the same on every machine.
            return string.Format(CultureInfo.InvariantCulture, "{0}=>{1:X8}, off={2}, len={3}", TagName, Tag, Offset, Length);
        }
    }

    /// <summary>
    /// Represents the head table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class HeadTable
    {
        public double Version;

        public double FontRevision;

        public UInt16 Flags;

        public UInt16 UnitsPerEm;

        public int Created1;

        public int Created2;

        public int Modified1;

        public int Modified2;

        /// <summary>
        /// Four values for the bounding box.
        /// </summary>
        public double[] Bounds; // Bounding box

        public UInt16 MacStyle;

        public Int16 FontDirection;

        /// <summary>
        /// Selects short or long offsets in the glyph location table.
        /// </summary>
        public int IndexToLocFormat;

        public int GlyphDataFormat;
    }

    /// <summary>
    /// Represents the maximum profile table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class MaxpTable
    {
        public double Version;

        /// <summary>
        /// Kept unsigned because glyph counts are never negative.
        /// </summary>
        public UInt32 NumGlyphs;
    }

    /// <summary>
    /// Represents the composite glyph of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CompositeGlyph
    {
        public int Flags;

        public int GlyphIndex;

        public int Argument1;

        public int Argument2;

        public double XScale;

        public double YScale;

        public double Scale01;

        public double Scale10;
    }

    /// <summary>
    /// Represents the GLYF table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class GlyfTable
    {
        /// <summary>
        /// A negative count marks a composite glyph, whose parts go in Composites instead of points
        /// and contours.
        /// </summary>
        public int NumberOfContours;

        public int XMin;

        public int YMin;

        public int XMax;

        public int YMax;

        public UInt16[] EndPtsOfContours;

        public PdfPoint[] Points;

        public byte[] Flags;

        public CompositeGlyph[] Composites;

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Adds nothing to the default type name.
            return base.ToString();
        }
    }

    /// <summary>
    /// Represents the post table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class PostTable
    {
        public double Version;
        
        public double ItalicAngle;

        public int UnderlinePosition;

        public int UnderlineThickness;

        /// <summary>
        /// Zero means proportional spacing; any other value means fixed pitch.
        /// </summary>
        public UInt32 IsFixedPitch;

        public string[] GlyphNames;
    }

    /// <summary>
    /// Represents the OpenType for Windows data of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class OS2Table
    {
        public Int16 AvgCharWidth;
        
        public int WeightClass;

        public int WidthClass;

        /// <summary>
        /// Embedding permission bits, which decide whether the font may be embedded at all.
        /// </summary>
        public Int16 Type; // fsType

        public Int16 SubscriptXSize;

        public Int16 SubscriptYSize;

        public Int16 SubscriptXOffset;

        public Int16 SubscriptYOffset;

        public Int16 SuperscriptXSize;

        public Int16 SuperscriptYSize;

        public Int16 SuperscriptXOffset;

        public Int16 SuperscriptYOffset;

        public Int16 StrikeoutSize;

        public Int16 StrikeoutPosition;

        public Int16 FamilyClass;

        /// <summary>
        /// Expected to hold exactly 10 classification bytes.
        /// </summary>
        public byte[] Panose; // 10 bytes

        /// <summary>
        /// Expected to hold exactly 4 bytes.
        /// </summary>
        public byte[] VendorID; // 4 bytes

        public int Selection;

        public int FirstCharIndex;

        public int LastCharIndex;

        public Int16 TypoAscender;

        public Int16 TypoDescender;

        public Int16 TypoLineGap;

        public Int16 TypoLeading;

        public int WinAscent; // usWinAscent;

        public int WinDescent; // usWinDescent;

        public int CodePageRange1;

        public int CodePageRange2;

        public int XHeight;

        public int CapHeight;
    }

    /// <summary>
    /// Represents the encoding record of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class EncodingRecord
    {
        public UInt16 PlatformID;

        public UInt16 EncodingID;

        /// <summary>
        /// Signed here although the file stores the offset unsigned, so values above Int32.MaxValue
        /// would not fit.
        /// </summary>
        public int Offset;

        public UInt16 Language;

        public UInt16 Format;

        public PdfFontEncoding Encoding;

        /// <summary>
        /// Created empty with every record so callers can add to it without a null check.
        /// </summary>
        public Dictionary<char,int> EncodingMap = new Dictionary<char, int>();
    }

    /// <summary>
    /// Represents the cmap table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CmapTable
    {
        public double Version;

        public UInt16 NumTables;

        public EncodingRecord[] EncodingRecords;
    }

    /// <summary>
    /// Represents the horizontal header table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class HheaTable
    {
        /// <summary>
        /// Version
        /// </summary>
        public UInt32 Version;     // Fixed	1.0 for version 1.0

        /// <summary>
        /// Ascender
        /// </summary>
        public Int32 Ascender;     // short	Distance from baseline of highest ascender

        /// <summary>
        /// Descender
        /// </summary>
        public Int32 Descender;     // short	Distance from baseline of lowest descender

        /// <summary>
        /// LineGap
        /// </summary>
        public Int32 LineGap;     // short	typographic line gap

        /// <summary>
        /// AdvanceWidthMax
        /// </summary> 
        public Int32 AdvanceWidthMax;     // UFWORD	must be consistent with horizontal metrics

        /// <summary>
        /// MinLeftSideBearing
        /// </summary>
        public Int32 MinLeftSideBearing;     // FWORD	must be consistent with horizontal metrics

        /// <summary>
        /// MinRightSideBearing
        /// </summary>   
        public Int32 MinRightSideBearing;     // FWORD	must be consistent with horizontal metrics

        /// <summary>
        /// XMaxExtent
        /// </summary>
        public Int32 XMaxExtent;     // FWORD	max(lsb + (xMax-xMin))

        /// <summary>
        /// CaretSlopRise
        /// </summary>
        public Int32 CaretSlopRise;     // short	used to calculate the slope of the cursor (rise/run); 1 for vertical

        /// <summary>
        /// CaretSlopRun
        /// </summary>
        public Int32 CaretSlopRun;     // short	0 for vertical

        /// <summary>
        /// CaretOffset
        /// </summary>
        public Int32 CaretOffset;     // short	set value to 0 for non-slanted fonts

        /// <summary>
        /// MetricDataFormat
        /// </summary>
        public Int32 MetricDataFormat;     // short	0 for current format

        /// <summary>
        /// NumberOfHMetrics
        /// </summary>
        public Int32 NumberOfHMetrics;     // USHORT	number of advance widths in metrics table
    }

    /// <summary>
    /// Represents the horizontal metrics table of the class <see cref="PdfTrueTypeUtils"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class HmtxTable
    {
        /// <summary>
        /// Widths
        /// </summary>
        public UInt16[] Widths;

        /// <summary>
        /// AdvanceWidth
        /// </summary>
        public UInt16[] AdvanceWidth;

        /// <summary>
        /// LeftSideBearing
        /// </summary>
		public Int16[] LeftSideBearing;
    }
}
