/*
 * Reads integers from the base class's optionsSet stream in little-endian order, through an
 * eight-byte scratch buffer that each call reuses.
 */
using Mivoza.Pdf.Graphics;
using System.IO;

namespace Mivoza.Pdf.Pcl
{
	internal class WindowList : Package
	{
		private byte[] buffer;
		internal WindowList(Stream stream)
			:
			base(stream)
		{
			buffer = new byte[8];
		}

		internal override short ReadInt16()
		{
			optionsSet.Read(buffer, 0, 2);
			// The first byte is the low byte, so the bytes 0x34 then 0x12 give 0x1234.
			return (short)((int)(buffer[0]) + ((int)(buffer[1]) * 256));
		}

		internal override ushort ReadUInt16()
		{
			optionsSet.Read(buffer, 0, 2);
			return (ushort)((int)(buffer[0]) + ((int)(buffer[1]) * 256));
		}

		internal override int ReadInt32()
		{
			optionsSet.Read(buffer, 0, 4);
			return (int)buffer[0] + ((int)buffer[1] * 256)
							+ ((int)(buffer[2]) * 256 * 256)
							+ ((int)buffer[3] * 256 * 256 * 256);
		}

		internal override uint ReadUInt32()
		{
			optionsSet.Read(buffer, 0, 4);
			return (uint)buffer[0] + ((uint)buffer[1] * 256)
							+ ((uint)(buffer[2]) * 256 * 256)
							+ ((uint)buffer[3] * 256 * 256 * 256);
		}
	}
}
