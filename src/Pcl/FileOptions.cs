using System.IO;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Reads big-endian integers (Motorola byte order, as in PNG chunks and "MM" TIFF files) from
    /// the base stream.
    /// </summary>
    internal class FileOptions : Package
    {
        private byte[] buffer;

        internal FileOptions(Stream stream)
            : base(stream)
        {
            buffer = new byte[8];
        }

        /// <summary>
        /// Reads one byte; -1 at the end of the stream.
        /// </summary>
        internal int ReadByte()
        {
            return optionsSet.ReadByte();
        }

        internal override short ReadInt16()
        {
            optionsSet.Read(buffer, 0, 2);
            // High byte first: bytes 0x12 0x34 give 0x1234.
            return (short)((buffer[0] << 8) | buffer[1]);
        }

        internal override ushort ReadUInt16()
        {
            optionsSet.Read(buffer, 0, 2);
            return (ushort)((buffer[0] << 8) | buffer[1]);
        }

        internal override int ReadInt32()
        {
            optionsSet.Read(buffer, 0, 4);
            return (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
        }

        internal override uint ReadUInt32()
        {
            return (uint)ReadInt32();
        }
    }
}
