/*
 * Reads binary numbers either in BinaryReader's little-endian layout or, when the flag passed to
 * two of the constructors is true, by reversing each value's bytes before BitConverter decodes
 * them, which on a little-endian host gives big-endian order. Every numeric override checks the
 * same readonly flag, so the byte order is fixed for the reader's lifetime.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Mivoza.Pdf.Pcl
{
internal class ComponentOptions : BinaryReader
    {
        /// <summary>
        /// Set only by the two constructors taking a bool; the other two leave it false, so those
        /// readers behave exactly like BinaryReader.
        /// </summary>
        readonly bool optionsSet;

        internal ComponentOptions(Stream version)
            : base(version)
        {
        }
        
        internal ComponentOptions(Stream version, Encoding encoding)
            : base(version, encoding)
        {
        }

        internal ComponentOptions(Stream version, Encoding encoding, bool disposeRng)
            : base(version, encoding)
        {
            optionsSet = disposeRng;
        }

        /// <summary>
        /// The same bool also picks the text encoding: true gives big-endian UTF-16 for ReadChar
        /// and ReadString, false gives UTF-8.
        /// </summary>
        internal ComponentOptions(Stream version, bool disposeRng)
            : base(version, disposeRng ? Encoding.BigEndianUnicode : Encoding.UTF8)
        {
            optionsSet = disposeRng;
        }

        public override double ReadDouble()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(8);
                // BitConverter follows host byte order, so for stream bytes 00 01 the reversal
                // gives 01 00 and ToInt16 returns 1 on a little-endian host, where base.ReadInt16
                // would give 256.
                Array.Reverse(buffer);
                return BitConverter.ToDouble(buffer, 0);
            }
            else
            {
                // BinaryReader decodes little-endian whatever the host's byte order.
                return base.ReadDouble();
            }
        }

        public override Int16 ReadInt16()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(2);
                Array.Reverse(buffer);
                return BitConverter.ToInt16(buffer, 0);
            }
            else
            {
                return base.ReadInt16();
            }
        }

        public override Int32 ReadInt32()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(4);
                Array.Reverse(buffer);
                return BitConverter.ToInt32(buffer, 0);
            }
            else
            {
                return base.ReadInt32();
            }
        }

        public override Int64 ReadInt64()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(8);
                Array.Reverse(buffer);
                return BitConverter.ToInt64(buffer, 0);
            }
            else
            {
                return base.ReadInt64();
            }
        }

        public override Single ReadSingle()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(4);
                Array.Reverse(buffer);
                // The four IEEE 754 bytes are reversed as a whole, so a stream that stores the
                // sign and exponent byte first decodes correctly on a little-endian host.
                return BitConverter.ToSingle(buffer, 0);
            }
            else
            {
                return base.ReadSingle();
            }
        }

        public override UInt16 ReadUInt16()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(2);
                Array.Reverse(buffer);
                return BitConverter.ToUInt16(buffer, 0);
            }
            else
            {
                return base.ReadUInt16();
            }
        }

        public override UInt32 ReadUInt32()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(4);
                Array.Reverse(buffer);
                return BitConverter.ToUInt32(buffer, 0);
            }
            else
            {
                return base.ReadUInt32();
            }
        }

        public override UInt64 ReadUInt64()
        {
            if (optionsSet)
            {
                byte[] buffer = ReadBytes(8);
                Array.Reverse(buffer);
                // Eight bytes are consumed per call in either branch, so the stream position
                // advances by the same amount whatever the flag.
                return BitConverter.ToUInt64(buffer, 0);
            }
            else
            {
                return base.ReadUInt64();
            }
        }
    }
}
