/*
 * Reads a little-endian printer font metrics (PFM) stream and turns it into Type1FontMetrics. Read
 * first parses the fixed header from the stream's current position. It then seeks to absolute
 * offsets taken from that header to read the extended text metrics, the font name and the
 * character width table. The stream must therefore be seekable, and the offsets must be measured
 * from its start. The file name is used only to supply a font name when the stored one is empty.
 */
namespace Mivoza.Pdf.Pcl
{
    using System;
    using System.IO;
    using Mivoza.Pdf.Core;

    internal class PfmFileReader
    {
        /// <summary>
        /// Used only by Read to derive a fallback font name.
        /// </summary>
        protected string fileName;

        internal PfmFileReader(string fileName)
        {
            this.fileName = fileName;
        }

        internal Type1FontMetrics Read(Stream stream)
        {
            LittleEndianDataReader reader = new LittleEndianDataReader(stream);

            PfmHeader staBuf = ReadHeader(reader);
            // This and the later reads seek with SeekOrigin.Begin, so the header offsets are
            // absolute positions in the stream.
            PfmExtTextMetrics psaBuf = ReadExtTextMetrics(reader, (long)staBuf.extMetricsOffset);

            string fontName = ReadString(reader, (long)staBuf.driverInfo);
            if (fontName == "")
            {
                // Takes the text between the last path separator and the last dot. For example,
                // "fonts\\Arial.pfm" gives "Arial", and a name with no separator or dot is used
                // whole.
                int first = this.fileName.LastIndexOfAny(new char[] { '/', '\\' });
                first = (first == -1) ? 0 : first + 1;
                int last = this.fileName.LastIndexOf('.');
                last = (last == -1) ? this.fileName.Length : last;
                fontName = this.fileName.Substring(first, last - first);
            }

            int[] metricRecord = ReadCharWidths(reader, (long)staBuf.extentTable, staBuf.firstChar, staBuf.lastChar);

            Type1FontMetrics fontMetrics = new Type1FontMetrics();
            fontMetrics.FontName = fontName;
            // A clear low bit in pitchAndFamily marks the font as fixed pitch.
            fontMetrics.IsFixedPitch = (staBuf.pitchAndFamily & 1) == 0;
            fontMetrics.Ascent = staBuf.ascent;
            fontMetrics.CapHeight = psaBuf.capHeight;
            // The descent is stored as a negative value, so a lowerCaseDescent of 200 becomes
            // -200.
            fontMetrics.Descent = -psaBuf.lowerCaseDescent;
            // The bounding box is estimated from the header with margins. With ascent 700, descent
            // 200, maxWidth 1000 and proportional pitch, it is {-100, -205, 1010, 705}.
            // Fixed-pitch fonts use a left edge of -20 instead of -100.
            fontMetrics.FontBoundingRectange = new double[] { fontMetrics.IsFixedPitch ? -20 : -100, -(psaBuf.lowerCaseDescent + 5), staBuf.maxWidth + 10, staBuf.ascent + 5 };
            // The slant is stored in tenths of a degree, so -120 becomes -12.0.
            fontMetrics.ItalicAngle = psaBuf.slant / 10.0f;
            fontMetrics.StemV = 80;
            fontMetrics.XHeight = psaBuf.xHeight;
            fontMetrics.FirstChar = staBuf.firstChar;
            fontMetrics.LastChar = staBuf.lastChar;

            double spaceWidth = 0.0;
            // metricRecord starts at firstChar, so each code is shifted down by firstChar to find
            // its width.
            for (int charCode = staBuf.firstChar; charCode <= staBuf.lastChar; charCode++)
            {
                (fontMetrics.CharMetricsDictionary)[charCode] = metricRecord[charCode - staBuf.firstChar];

                if (charCode == 32)
                {
                    spaceWidth = metricRecord[charCode - staBuf.firstChar];
                }
            }

            // The space width (code 32) becomes the default width. It stays 0 when 32 lies outside
            // firstChar..lastChar.
            fontMetrics.DefaultWidth = spaceWidth;

            return fontMetrics;
        }

        /// <summary>
        /// Fields are read strictly in file order; reordering or skipping any read shifts every
        /// later field.
        /// </summary>
        private PfmHeader ReadHeader(BinaryDataReader reader)
        {
            PfmHeader staBuf = new PfmHeader();
            staBuf.version = reader.ReadUInt16();
            staBuf.size = reader.ReadUInt32();
            staBuf.copyright = reader.ReadBytes(60);
            staBuf.type = reader.ReadUInt16();
            staBuf.points = reader.ReadUInt16();
            staBuf.vertRes = reader.ReadUInt16();
            staBuf.horizRes = reader.ReadUInt16();
            staBuf.ascent = reader.ReadUInt16();
            staBuf.internalLeading = reader.ReadUInt16();
            staBuf.externalLeading = reader.ReadUInt16();
            staBuf.italic = (byte)reader.ReadByte();
            staBuf.underline = (byte)reader.ReadByte();
            staBuf.strikeOut = (byte)reader.ReadByte();
            staBuf.weight = reader.ReadUInt16();
            staBuf.charSet = (byte)reader.ReadByte();
            staBuf.pixWidth = reader.ReadUInt16();
            staBuf.pixHeight = reader.ReadUInt16();
            staBuf.pitchAndFamily = (byte)reader.ReadByte();
            staBuf.avgWidth = reader.ReadUInt16();
            staBuf.maxWidth = reader.ReadUInt16();
            staBuf.firstChar = (byte)reader.ReadByte();
            staBuf.lastChar = (byte)reader.ReadByte();
            staBuf.defaultChar = (byte)reader.ReadByte();
            staBuf.breakChar = (byte)reader.ReadByte();
            staBuf.widthBytes = reader.ReadUInt16();
            staBuf.device = reader.ReadUInt32();
            staBuf.face = reader.ReadUInt32();
            staBuf.bitsPointer = reader.ReadUInt32();
            staBuf.bitsOffset = reader.ReadUInt32();
            staBuf.sizeFields = reader.ReadUInt16();
            staBuf.extMetricsOffset = reader.ReadUInt32();
            staBuf.extentTable = reader.ReadUInt32();
            staBuf.originTable = reader.ReadUInt32();
            staBuf.pairKernTable = reader.ReadUInt32();
            staBuf.trackKernTable = reader.ReadUInt32();
            staBuf.driverInfo = reader.ReadUInt32();
            return staBuf;
        }

        private PfmExtTextMetrics ReadExtTextMetrics(BinaryDataReader reader, long offset)
        {
            reader.BaseStream.Seek(offset, SeekOrigin.Begin);

            PfmExtTextMetrics psaBuf = new PfmExtTextMetrics();
            psaBuf.size = reader.ReadUInt16();
            psaBuf.scaleInfo = reader.ReadBytes(12);
            psaBuf.capHeight = reader.ReadUInt16();
            psaBuf.xHeight = reader.ReadUInt16();
            psaBuf.lowerCaseAscent = reader.ReadUInt16();
            psaBuf.lowerCaseDescent = reader.ReadUInt16();
            psaBuf.slant = reader.ReadInt16();
            psaBuf.superScript = reader.ReadInt16();
            psaBuf.subScript = reader.ReadInt16();
            psaBuf.superScriptSize = reader.ReadInt16();
            psaBuf.subScriptSize = reader.ReadInt16();
            psaBuf.underlineOffset = reader.ReadInt16();
            psaBuf.underlineWidth = reader.ReadInt16();
            return psaBuf;
        }

        private string ReadString(BinaryDataReader reader, long offset)
        {
            reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            // Reads a fixed 256-byte window and keeps the bytes before the first zero. If there is
            // no zero, all 256 bytes form the name.
            byte[] byteNullTerminatedString = reader.ReadBytes(256);

            int length = 0;

            for (; length < 256; length++)
            {
                if (byteNullTerminatedString[length] == 0x00)
                {
                    break;
                }
            }

            string value = PageService.Instance.Decode(byteNullTerminatedString, 0, length);
            return value;
        }

        private int[] ReadCharWidths(BinaryDataReader reader, long offset, byte first, byte last)
        {
            // One 16-bit width per code from first to last inclusive. For example, first 32 and
            // last 255 give 224 entries.
            int[] charWidths = new int[last - first + 1];

            reader.BaseStream.Seek(offset, SeekOrigin.Begin);

            for (int i = 0; i < charWidths.Length; i++)
            {
                charWidths[i] = reader.ReadUInt16();
            }

            return charWidths;
        }
    }
}
