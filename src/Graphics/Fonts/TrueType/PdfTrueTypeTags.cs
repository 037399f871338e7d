using System.ComponentModel;

namespace Mivoza.Pdf.Graphics.Fonts.TrueType
{
    /// <summary>
    /// Defines common OpenType font table tags.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum PdfTrueTypeTags
    {
        /// <summary>
        /// 'ttcf' font collection tag.
        /// </summary>
        Ttcf = 1953784678,

        /// <summary>
        /// 'OTTO' OpenType font tag.
        /// </summary>
        Otto = 1330926671,

        /// <summary>
        /// 'true'.
        /// </summary>
        True = 1953658213,

        /// <summary>
        /// 'typ1.
        /// </summary>
        Typ1 = 1954115633,

        /// <summary>
        /// 'head' font header table tag.
        /// </summary>
        Head = 1751474532,

        /// <summary>
        /// 'maxp' maximum profile table tag.
        /// </summary>
        Maxp = 1835104368,

        /// <summary>
        /// 'cmap' character to glyph index mapping table.
        /// </summary>
        Cmap = 1668112752,

        /// <summary>
        /// 'name' tag.
        /// </summary>
        Name = 1851878757,

        /// <summary>
        /// 'post' PostScript information tag.
        /// </summary>
        Post = 1886352244,

        /// <summary>
        /// 'hhea' horizontal header table tag.
        /// </summary>
        Hhea = 1751672161,

        /// <summary>
        /// 'hmtx' horizontal metrics table tag.
        /// </summary>
        Hmtx = 1752003704,

        /// <summary>
        /// 'OS/2' OS/2 and Windows specific metrics table tag.
        /// </summary>
        Os2 = 1330851634,

        /// <summary>
        /// 'loca' glyph locations table tag.
        /// </summary>
        Loca = 1819239265,

        /// <summary>
        /// 'glyf' glyf data table tag.
        /// </summary>
        Glyf = 1735162214,

        /// <summary>
        /// 'CFF' tag.
        /// </summary>
        Cff = 1128678944
    }
}
