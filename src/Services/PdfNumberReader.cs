/*
 * Reads big-endian integers and fixed-point numbers through a caller-supplied scratch buffer,
 * which must hold at least four bytes for ReadInt.
 */
using System.ComponentModel;
using System.IO;

namespace Mivoza.Pdf.Services
{
    /// <exclude/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfNumberReader
    {
        public static int ReadByte(Stream stream)
        {
            return stream.ReadByte();
        }

        /// <summary>
        /// The top two bits form a signed integer part, sign-extended by OR-ing with 0xFFFE, and
        /// the low 14 bits are a fraction over 16384. For example, 0x7000 gives 1.75 and 0xC000
        /// gives -1.0.
        /// </summary>
        public static double ReadF2Dot14(Stream stream, byte[] buffer)
        {
            ushort _t = ReadUShort(stream, buffer);
            ushort _i = (ushort)(_t >> 14);

            if ((_i & 0x2) == 0x2)
                _i |= 0xFFFE;

            short _i1 = (short)_i;

            return _i1 + (_t & 0x3FFF) / 16384.0F;
        }

        public static uint ReadUInt(Stream stream, byte[] buffer)
        {
            return (uint)ReadInt(stream, buffer);
        }

        public static int ReadInt(Stream stream, byte[] buffer)
        {
            stream.Read(buffer, 0, 4);
            return (buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + buffer[3];
        }

        public static uint ReadUInt24(Stream stream, byte[] buffer)
        {
            stream.Read(buffer, 0, 3);
            return ((uint)buffer[0] << 16) + ((uint)buffer[1] << 8) + buffer[2];
        }

        /// <summary>
        /// The 16.16 value is read as unsigned, so 0x00018000 gives 1.5.
        /// </summary>
        public static double ReadFixed(Stream stream, byte[] buffer)
        {
            return (float)ReadUInt(stream, buffer) / 65536.0F;
        }

        public static ushort ReadUShort(Stream stream, byte[] buffer)
        {
            stream.Read(buffer, 0, 2);
            return (ushort)((buffer[0] << 8) + buffer[1]);
        }

        public static short ReadShort(Stream stream, byte[] buffer)
        {
            return (short)ReadUShort(stream, buffer);
        }
    }
}
