/*
 * Plain holder for the header of a PFM font file, with no logic of its own. The fields follow the
 * order of the header's entries, from the version to the driver info.
 */
namespace Mivoza.Pdf.Pcl
{
    using System;
    using System.IO;
    using Mivoza.Pdf.Core;

    internal class PfmHeader
    {
        internal ushort version;
        internal ulong size;
        internal byte[] copyright;
        internal ushort type;
        internal ushort points;
        internal ushort vertRes;
        internal ushort horizRes;
        internal ushort ascent;
        internal ushort internalLeading;
        internal ushort externalLeading;
        internal byte italic;
        internal byte underline;
        internal byte strikeOut;
        internal ushort weight;
        internal byte charSet;
        internal ushort pixWidth;
        internal ushort pixHeight;
        internal byte pitchAndFamily;
        internal ushort avgWidth;
        internal ushort maxWidth;
        /// <summary>
        /// firstChar and lastChar bound the range of character codes the font covers, each a single
        /// byte.
        /// </summary>
        internal byte firstChar;
        internal byte lastChar;
        internal byte defaultChar;
        internal byte breakChar;
        internal ushort widthBytes;
        internal ulong device;
        internal ulong face;
        internal ulong bitsPointer;
        internal ulong bitsOffset;
        internal ushort sizeFields;
        /// <summary>
        /// extMetricsOffset and the four table fields after it hold file offsets of later tables;
        /// extMetricsOffset locates the data PfmExtTextMetrics holds.
        /// </summary>
        internal ulong extMetricsOffset;
        internal ulong extentTable;
        internal ulong originTable;
        internal ulong pairKernTable;
        internal ulong trackKernTable;
        internal ulong driverInfo;
    }
}
