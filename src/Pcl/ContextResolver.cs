using System;
using System.IO;
using Mivoza.Pdf.Core;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Read-only buffering wrapper that keeps a 64 KB window of the base stream starting at
	/// bufferStart.
	/// </summary>
	internal class ContextResolver : PdfStream
	{
		private Stream baseStream;
		private byte[] buffer;
		private int bufferLength;
		private int bufferPosition;
		private long bufferStart;

		internal ContextResolver(Stream stream)
		{
			baseStream = stream;
			bufferPosition = 0;
			// The window begins wherever the base stream is now, so Position reports absolute
			// offsets in the base stream.
			bufferStart = stream.Position;
			buffer = new byte[65536];
			bufferLength = stream.Read(buffer, 0, buffer.Length);
		}

		#region public override long Length { get; }
		/// <summary>Gets the length of the stream in bytes.</summary>
		public override long Length
		{
			get
			{
				return baseStream.Length;
			}
		}
		#endregion

		#region public override long Position { get; set; }
		/// <summary>Gets or sets the position within the current stream.</summary>
		public override long Position
		{
			get
			{
				// The logical position is the window start plus the offset within it; the base
				// stream itself is usually further ahead.
				return bufferStart + bufferPosition;
			}
			set
			{
				if (value != Position)
				{
					// Moving to any position inside the loaded window only changes bufferPosition
					// and does no I/O.
					if (value == bufferStart)
					{
						bufferPosition = 0;
					}
					else if (value < bufferStart)
					{
						// Any other target reloads the window from the base stream at that
						// position.
						baseStream.Position = value;
						bufferStart = baseStream.Position;
						bufferPosition = 0;
						bufferLength = baseStream.Read(buffer, 0, buffer.Length);
					}
					else if (value - bufferStart < bufferLength)
					{
						bufferPosition = (int)(value - bufferStart);
					}
					else
					{
						baseStream.Position = value;
						bufferStart = baseStream.Position;
						bufferPosition = 0;
						bufferLength = baseStream.Read(buffer, 0, buffer.Length);
					}
				}
			}
		}
		#endregion

		#region public override bool CanRead { get; }
		/// <summary>Gets a value indicating whether the current stream supports reading.</summary>
		/// <returns>true if the stream supports reading; otherwise, false.</returns>
		public override bool CanRead
		{
			get
			{
				return baseStream.CanRead;
			}
		}
		#endregion

		#region public override bool CanWrite { get; }
		/// <summary>Gets a value indicating whether the current stream supports writing.</summary>
		/// <returns>true if the stream supports writing; otherwise, false.</returns>
		public override bool CanWrite
		{
			get
			{
				return baseStream.CanWrite;
			}
		}
		#endregion

		#region public override bool CanSeek { get; }
		/// <summary>Gets a value indicating whether the current stream supports seeking.</summary>
		public override bool CanSeek
		{
			get
			{
				return baseStream.CanSeek;
			}
		}
		#endregion

		#region public override int Read(byte[] buffer, int offset, int count)
		/// <summary>Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.</summary>
		/// <returns>The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.</returns>
		/// <param name="buffer">An array of bytes. When this method return, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
		/// <param name="offset">The byte offset in buffer at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// First copies what is left in the window, at most count bytes.
			int bytesRead = count < (bufferLength - bufferPosition) ? count : bufferLength - bufferPosition;
			Array.Copy(this.buffer, bufferPosition, buffer, offset, bytesRead);
			bufferPosition += bytesRead;
			count -= bytesRead;
			offset += bytesRead;
			bool refill = false;

			if (count > 0)
			{
				// Anything still needed is read straight from the base stream, which is already
				// positioned after the window.
				bytesRead += baseStream.Read(buffer, offset, count);
				refill = true;
			}
			else if (bufferPosition == bufferLength)
			{
				// The window is used up, so the base stream is moved to just past it before the
				// next window is loaded.
				baseStream.Position = bufferStart + bufferLength;
				refill = true;
			}

			if (refill)
			{
				// After either path the window is reloaded from where the base stream now stands,
				// which keeps Position continuous.
				bufferStart = baseStream.Position;
				bufferPosition = 0;
				bufferLength = baseStream.Read(this.buffer, 0, this.buffer.Length);
			}

			return bytesRead;
		}
		#endregion

		#region public override int ReadByte()
		/// <summary>Reads a byte from the stream and advances the position within the stream by one byte, or returns -1 if at the end of the stream.</summary>
		/// <returns>The unsigned byte cast to an Int32, or -1 if at the end of the stream.</returns>
		public override int ReadByte()
		{
			// When the window is used up, the next window starts right after it.
			if (bufferPosition == bufferLength)
			{
				bufferStart += bufferLength;
				baseStream.Position = bufferStart;
				bufferPosition = 0;
				bufferLength = baseStream.Read(buffer, 0, buffer.Length);
			}

			if (bufferPosition < bufferLength)
			{
				return buffer[bufferPosition++];
			}

			// An empty reload means the end of the base stream.
			return -1;
		}
		#endregion

		#region public override void Write(byte[] buffer, int offset, int count)
		/// <summary>Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.</summary>
		/// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			// Writes go straight to the base stream and are not seen in the loaded window, so
			// later reads can return old data.
			baseStream.Write(buffer, offset, count);
		}
		#endregion

		#region public override void WriteByte(byte value)
		/// <summary>Writes a byte to the current position in the stream and advances the position within the stream by one byte.</summary>
		/// <param name="value">The byte to write to the stream.</param>
		public override void WriteByte(byte value)
		{
			baseStream.WriteByte(value);
		}
		#endregion

		#region public override void SetLength(long value)
		/// <summary>Sets the length of the current stream.</summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		public override void SetLength(long value)
		{
			baseStream.SetLength(value);
		}
		#endregion

		#region public override void Flush()
		/// <summary>Clears all buffers for this stream and causes any buffered data to be written to the underlying device.</summary>
		public override void Flush()
		{
			baseStream.Flush();
		}
		#endregion

		#region public override long Seek(long offset, SeekOrigin origin)
		/// <summary>Sets the position within the current stream.</summary>
		/// <param name="offset">A byte offset relative to the origin parameter.</param>
		/// <param name="origin">A value of type System.IO.SeekOrigin indicating the reference point used to obtain the new position.</param>
		/// <returns>The new position within the current stream.</returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					Position = offset;
					break;
				case SeekOrigin.Current:
					Position = Position + offset;
					break;
				case SeekOrigin.End:
					// As in PdfBlockStream, an End offset is added to the length.
					Position = baseStream.Length + offset;
					break;
			}

			return Position;
		}
		#endregion

		/// <summary>
		/// Same line splitting as PdfBlockStream.ReadLine, but stops when line is full; at
		/// end of stream a -1 is stored as byte 255 and counted.
		/// </summary>
		internal int ReadLine(byte[] line)
		{
			int lineLength = 0;
			int current = 0;

			while (lineLength < line.Length && current != -1)
			{
				current = ReadByte();
				line[lineLength] = (byte)current;
				++lineLength;
			
				if (current == 13)
				{
					current = Peek();
					
					if (current == 10 && lineLength < line.Length)
					{
						current = ReadByte();
						line[lineLength] = (byte)current;
						++lineLength;
					}
					else
					{
						// A lone CR, or one whose LF no longer fits in line, is treated as a line end,
						// as if it were LF.
						current = 10;
					}
				}

				if (current == 10)
				{
					break;
				}
			}

			return lineLength;
		}

		public override int Peek()
		{
			int value = -1;

			if (bufferPosition < bufferLength)
			{
				value = buffer[bufferPosition];
			}
			else
			{
				// Beyond the window the byte is read from the base stream and the base stream is
				// moved back, so the window stays valid.
				long savedPosition = baseStream.Position;
				value = baseStream.ReadByte();
				if (value != -1)
				{
					baseStream.Position = savedPosition;
				}
			}

			return value;
		}
	}
}
