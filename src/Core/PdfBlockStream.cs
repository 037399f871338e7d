using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Mivoza.Pdf.Core
{
	/// <summary>Implements a stream for use only in Mivoza.Pdf library.</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PdfBlockStream : PdfStream
	{
		/// <summary>Size of block.</summary>
		internal const int optionsSet = 1024;

		/// <summary>Byte data.</summary>
		private List<byte[]> blocks;

		/// <summary>Length of stream.</summary>
		private long length;

		/// <summary>Position of stream.</summary>
		private long position;

		/// <summary>Initializes new instance of <see cref="PdfBlockStream"/> class.</summary>
		public PdfBlockStream()
		{
			// The stream always starts with one empty block, so block 0 exists even at length 0.
			blocks = new List<byte[]>();
			blocks.Add(new byte[optionsSet]);
			position = 0;
			length = 0;
		}

		/// <summary>Gets buffer.</summary>
		internal List<byte[]> Blocks
		{
			get
			{
				return blocks;
			}
		}

		/// <summary>Gets the length of the stream in bytes.</summary>
		#region int Length { get; }
		/// <summary>Gets the length of the stream in bytes.</summary>
		public override long Length
		{

			get
			{
				return length;
			}
		}
		#endregion

		/// <summary>Gets or sets the position within the current stream.</summary>
		#region int Position { get; }
		/// <summary>Gets or sets the position within the current stream.</summary>
		public override long Position
		{

			get
			{
				return position;
			}

			set
			{
				// Setting the position on an empty stream has no effect, and larger values are
				// clamped to the length.
				if (length > 0)
				{
					position = value > length ? length : value;
				}
			}
		}
		#endregion

		/// <summary>Gets a value indicating whether the current stream supports reading.</summary>
		/// <returns>true if the stream supports reading; otherwise, false.</returns>
		#region bool CanRead { get; }
		/// <summary>Gets a value indicating whether the current stream supports reading.</summary>
		/// <returns>true if the stream supports reading; otherwise, false.</returns>
		public override bool CanRead
		{

			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>Gets a value indicating whether the current stream supports writing.</summary>
		/// <returns>true if the stream supports writing; otherwise, false.</returns>
		#region bool CanWrite { get; }
		/// <summary>Gets a value indicating whether the current stream supports writing.</summary>
		/// <returns>true if the stream supports writing; otherwise, false.</returns>
		public override bool CanWrite
		{

			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>Gets a value indicating whether the current stream supports seeking.</summary>
		#region bool CanSeek { get; }
		/// <summary>Gets a value indicating whether the current stream supports seeking.</summary>
		public override bool CanSeek
		{

			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.</summary>
		/// <returns>The total number of bytes read into the buffer.</returns>
		/// <param name="buffer">An array of bytes. When this method return, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
		/// <param name="offset">The byte offset in buffer at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		#region int Read(byte[] buffer, int offset, int count)
		/// <summary>Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.</summary>
		/// <returns>The total number of bytes read into the buffer.</returns>
		/// <param name="buffer">An array of bytes. When this method return, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
		/// <param name="offset">The byte offset in buffer at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// An empty stream or a position at the end reads nothing.
			if (length == 0 || position == length)
			{
				return 0;
			}

			int blockIndex = (int)(position / optionsSet);
			// For position 2500 with 1024-byte blocks: block 2, offset 452.
			int blockOffset = (int)(position - (blockIndex * optionsSet));
			// Reads are limited to the bytes that remain, so the loop below never goes past the
			// last written block.
			int toRead = (int)Math.Min(length - position, count);

			// The read fits in the rest of the current block.
			if (toRead <= optionsSet - blockOffset)
			{
				Array.Copy(blocks[blockIndex], blockOffset, buffer, offset, toRead);
			}
			else
			{
				// First the tail of the current block is copied, then whole blocks, then a partial
				// last block.
				Array.Copy(blocks[blockIndex], blockOffset, buffer, offset, optionsSet - blockOffset);
				offset += optionsSet - blockOffset;
				++blockIndex;
				int remaining = toRead - (optionsSet - blockOffset);
				while (remaining > 0)
				{
					int chunk = Math.Min(remaining, optionsSet);
					Array.Copy(blocks[blockIndex], 0, buffer, offset, chunk);
					offset += chunk;
					++blockIndex;
					remaining -= chunk;
				}
			}

			position += toRead;
			return toRead;
		}
		#endregion

		/// <summary>Reads a byte from the current position and increases current position by one.</summary>
		/// <returns>byte value.</returns>
		#region int ReadByte
		/// <summary>Reads a byte from the current position and increases current position by one.</summary>
		/// <returns>byte value.</returns>
		public override int ReadByte()
		{
			if (position == length)
			{
				return -1;
			}

			int blockIndex = (int)(position / optionsSet);
			int blockOffset = (int)(position - (blockIndex * optionsSet));
			++position;
			return blocks[blockIndex][blockOffset];
		}
		#endregion

		/// <summary>Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.</summary>
		/// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		#region void Write(byte[] buffer, int offset, int count)
		/// <summary>Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.</summary>
		/// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			// A zero or negative count writes nothing and leaves the position unchanged.
			if (count <= 0)
			{
				return;
			}

			if (position + count > blocks.Count * optionsSet)
			{
				long missingBytes = position + count - (blocks.Count * optionsSet);
				// Rounds up: 1 missing byte adds one block, 1025 add two.
				long missingBlocks = ((missingBytes + optionsSet) - 1) / optionsSet;
				for (int i = 0; i < missingBlocks; ++i)
				{
					blocks.Add(new byte[optionsSet]);
				}
			}

			int blockIndex = (int)(position / optionsSet);
			int blockOffset = (int) (position - (blockIndex * optionsSet));

			// Blocks are allocated before copying, so every block the loop reaches already exists.
			if (count <= optionsSet - blockOffset)
			{
				Array.Copy(buffer, offset, blocks[blockIndex], blockOffset, count);
			}
			else
			{
				Array.Copy(buffer, offset, blocks[blockIndex], blockOffset, optionsSet - blockOffset);
				offset += optionsSet - blockOffset;
				++blockIndex;
				int remaining = count - (optionsSet - blockOffset);
				while (remaining > 0)
				{
					int chunk = Math.Min(remaining, optionsSet);
					Array.Copy(buffer, offset, blocks[blockIndex], 0, chunk);
					offset += chunk;
					++blockIndex;
					remaining -= chunk;
				}
			}

			position += count;
			// Writing inside existing data overwrites it without changing the length.
			if (position > length)
			{
				length = position;
			}
		}
		#endregion

		/// <summary>Writes specified byte to the stream at the current position.</summary>
		/// <param name="value">byte value.</param>
		#region void WriteByte(byte value)
		/// <summary>Writes specified byte to the stream at the current position.</summary>
		/// <param name="value">byte value.</param>
		public override void WriteByte(byte value)
		{
			// When the position is exactly at the end of the allocated blocks, a new block is
			// added with the byte in its first slot.
			if (position == blocks.Count * optionsSet)
			{
				byte[] block = new byte[optionsSet];
				block[0] = value;
				blocks.Add(block);
			}
			else
			{
				int blockIndex = (int)(position / optionsSet);
				int blockOffset = (int) (position - (blockIndex * optionsSet));
				blocks[blockIndex][blockOffset] = value;
			}

			++position;
			if (position > length)
			{
				length = position;
			}

		}
		#endregion

		/// <summary>Sets the length of the current stream.</summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		#region void SetLength(long value)
		/// <summary>Sets the length of the current stream.</summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		public override void SetLength(long value)
		{
			// Rounds up to whole blocks; a length of 0 leaves no blocks, unlike the constructor,
			// which keeps one.
			long blockCount = (value + optionsSet - 1) / optionsSet;
			if (blockCount >= blocks.Count)
			{
				blockCount -= blocks.Count;
				for (int i = 0; i < blockCount; ++i)
				{
					blocks.Add(new byte[optionsSet]);
				}
			}
			else
			{
				// Shrinking drops the trailing blocks, so their data is lost.
				for (int i = blocks.Count - 1; i >= blockCount; --i)
				{
					blocks.RemoveAt(i);
				}
			}
			length = value;

			// The position is pulled back so it never points past the new end.
			if (position > length)
			{
				position = length;
			}
		}
		#endregion

		/// <summary>Flushes the stream.</summary>
		#region void Flush
		/// <summary>Flushes the stream.</summary>
		public override void Flush()
		{
		}
		#endregion

		/// <summary>Sets the position within the current stream.</summary>
		/// <param name="offset">A byte offset relative to the origin parameter.</param>
		/// <param name="origin">A value of type SeekOrigin indicating the reference point used to obtain the new position.</param>
		/// <returns>The new position within the current stream.</returns>
		#region long Seek(long offset, SeekOrigin origin)
		/// <summary>Sets the position within the current stream.</summary>
		/// <param name="offset">A byte offset relative to the origin parameter.</param>
		/// <param name="origin">A value of type SeekOrigin indicating the reference point used to obtain the new position.</param>
		/// <returns>The new position within the current stream.</returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					position = offset;
					break;
				case SeekOrigin.Current:
					position += offset;
					break;
				case SeekOrigin.End:
					// With SeekOrigin.End the offset is added to the length, so a negative
					// offset moves before the end.
					position = length + offset;
					break;
			}

			// Seeking outside the data is clamped to the range 0..length.
			if (position < 0)
			{
				position = 0;
			}

			if (position > length)
			{
				position = length;
			}

			return position;
		}
		#endregion

		/// <summary>Gets the byte at the current position in the buffer without advancing the position.</summary>
		/// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the buffer.</returns>
		public override int Peek()
		{
			if (position == length)
			{
				return -1;
			}

			int blockIndex = (int)(position / optionsSet);
			int blockOffset = (int)(position - (blockIndex * optionsSet));

			return blocks[blockIndex][blockOffset];
		}

		/// <summary>Writes stream to other stream.</summary>
		/// <param name="stream">The other stream.</param>
		public override void WriteTo(Stream stream)
		{
			// Only length bytes are written; unused space in the last block is skipped.
			int blockIndex = 0;
			long remaining = length;

			while (remaining > 0)
			{
				int chunk = (int)Math.Min(remaining, optionsSet);
				stream.Write(blocks[blockIndex], 0, chunk);
				++blockIndex;
				remaining -= chunk;
			}
		}

		/// <summary>Clones this stream.</summary>
		/// <returns>Cloned stream.</returns>
		public override PdfStream Clone()
		{
			PdfBlockStream clone = new PdfBlockStream();
			// The clone shares the block list, so writes through either stream change both; only
			// the position is separate.
			clone.blocks = blocks;
			clone.length = length;
			clone.position = 0;
			return clone;
		}

		/// <summary>Copies the stream data into a single array.</summary>
		/// <returns>Array of stream data.</returns>
		internal byte[] ToArray()
		{
			// The length is cast to an int array size, so the data must fit in one array.
			byte[] data = new byte[length];
			int dataOffset = 0;
			int blockIndex = 0;
			long remaining = length;

			while (remaining > 0)
			{
				int chunk = (int)Math.Min(remaining, optionsSet);
				Array.Copy(blocks[blockIndex], 0, data, dataOffset, chunk);
				dataOffset += chunk;
				remaining -= chunk;
				++blockIndex;
			}

			return data;
		}

		/// <summary>Reads content stream line and EOL character or end of content stream.</summary>
		/// <param name="line">Line buffer.</param>
		/// <returns>Line length.</returns>
		internal int ReadLine(byte[] line)
		{
			int lineLength = 0;

			for (int current = ReadByte(); current != -1; current = ReadByte())
			{
				line[lineLength++] = (byte)current;

				if (current == 13)
				{
					// A CR followed by LF keeps both bytes; a lone CR still ends the line.
					current = Peek();

					if (current == 10)
					{
						current = ReadByte();
						line[lineLength++] = (byte)current;
					}

					current = 10;
				}

				if (current == 10)
				{
					break;
				}
			}

			return lineLength;
		}
	}
}
