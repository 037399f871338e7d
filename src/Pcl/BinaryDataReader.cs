namespace Mivoza.Pdf.Pcl
{
	using System.IO;

	/// <summary>
	/// Reads bytes and numbers from a stream; the derived reader (LittleEndianDataReader, low byte
	/// first) gives the byte order of the numbers.
	/// </summary>
	internal abstract class BinaryDataReader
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
		/// Reads an unsigned 16-bit number in the byte order of the derived reader.
		/// </summary>
		internal abstract ushort ReadUInt16();

		/// <summary>
		/// Reads an unsigned 32-bit number in the byte order of the derived reader.
		/// </summary>
		internal abstract uint ReadUInt32();
	}
}
