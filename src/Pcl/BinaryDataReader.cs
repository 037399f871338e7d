namespace Mivoza.Pdf.Pcl
{
	using System.IO;

	/// <summary>
	/// Reads numbers from a stream, high byte first; LittleEndianDataReader reads them low byte
	/// first.
	/// </summary>
	internal class BinaryDataReader
	{
		private Stream stream;

		/// <summary>
		/// Creates the reader over a stream, read from its current position.
		/// </summary>
		internal BinaryDataReader(Stream stream)
		{
			this.stream = stream;
		}

		/// <summary>
		/// Gets the stream read from, for seeking.
		/// </summary>
		internal Stream BaseStream
		{
			get
			{
				return this.stream;
			}
		}

		/// <summary>
		/// Reads one byte; throws at the end of the stream.
		/// </summary>
		internal int ReadByte()
		{
			int value = this.stream.ReadByte();
			if (value < 0)
			{
				throw new EndOfStreamException();
			}
			return value;
		}

		/// <summary>
		/// Reads count bytes; past the end of the stream the array stays zero.
		/// </summary>
		internal byte[] ReadBytes(int count)
		{
			byte[] bytes = new byte[count];
			int read = 0;
			int n;
			while (read < count && (n = this.stream.Read(bytes, read, count - read)) > 0)
			{
				read += n;
			}
			return bytes;
		}

		/// <summary>
		/// Reads a signed 16-bit number.
		/// </summary>
		internal short ReadInt16()
		{
			return (short)this.ReadUInt16();
		}

		/// <summary>
		/// Reads an unsigned 16-bit number, high byte first.
		/// </summary>
		internal virtual ushort ReadUInt16()
		{
			int high = this.ReadByte();
			return (ushort)((high << 8) | this.ReadByte());
		}

		/// <summary>
		/// Reads an unsigned 32-bit number, high half first.
		/// </summary>
		internal virtual uint ReadUInt32()
		{
			uint high = this.ReadUInt16();
			return (high << 16) | this.ReadUInt16();
		}
	}
}
