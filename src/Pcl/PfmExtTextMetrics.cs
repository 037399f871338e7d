/*
 * Plain holder for a PFM font file's extended text metrics: heights, slant, script sizes and
 * underline values, as 16-bit fields with no logic of its own.
 */
namespace Mivoza.Pdf.Pcl
{
    using System;
    using System.IO;
    using Mivoza.Pdf.Core;

    internal class PfmExtTextMetrics
    {
        internal ushort size;
        /// <summary>
        /// Allocated by whoever fills the fields; it has no size here.
        /// </summary>
        internal byte[] scaleInfo;
        internal ushort capHeight;
        internal ushort xHeight;
        internal ushort lowerCaseAscent;
        internal ushort lowerCaseDescent;
        internal short slant;
        internal short superScript;
        internal short subScript;
        internal short superScriptSize;
        internal short subScriptSize;
        internal short underlineOffset;
        internal short underlineWidth;
    }
}
