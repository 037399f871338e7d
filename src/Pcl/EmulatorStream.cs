using System;
namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Growable array of bytes.
	/// </summary>
	internal sealed class EmulatorStream
	{
		private const int InitialSize = 32; // New arrays are at least this long
		private byte[] bytes;
		private int size;
		
		
		internal EmulatorStream()
		{
			bytes = null;
			size = 0;
		}
		
		/// <summary>
		/// All size bytes count as present and zero, so appends go after them.
		/// </summary>
		internal EmulatorStream(int size)
		{
			bytes = new byte[size];
			this.size = size;
		}
		
		/// <summary> Copy a byte array</summary>
		internal EmulatorStream(byte[] byteArray)
		{
			// Keeps the passed array itself; writes through either reference are seen by both.
			bytes = byteArray;
			size = bytes.Length;
		}
		
		/// <summary> Access an unsigned byte at location index.
		/// 
		/// </summary>
		/// <param name="index">The index in the array to access
		/// </param>
		internal int GetUnsignedByte(int index)
		{
			// Masks to 0..255 so bytes above 127 do not come back negative.
			return (bytes[index] & 0xff);
		}
		
		/// <summary> Set the value at location index.
		/// 
		/// </summary>
		/// <param name="index">The index in the array to set.
		/// </param>
		/// <param name="value">The value to set for index.
		/// </param>
		internal void SetByte(int index, int value)
		{
			this.bytes[index] = (byte) value;
		}
		
		/// <summary> Returns the current size of the array
		/// 
		/// </summary>
		/// <returns> array size
		/// </returns>
		internal int GetSize()
		{
			return size;
		}

		/// <summary> Checks if the array is empty or not.
		/// 
		/// </summary>
		/// <returns> true if array is empty (size == 0), false otherwise.
		/// </returns>
		internal bool IsEmpty()
		{
			return size == 0;
		}
		
		/// <summary> Append a byte to the end of the array.</summary>
		internal void Append(int value)
		{
			// A size of 0 also covers the null buffer left by the empty constructor. Growth goes
			// to double the size, but at least 32.
			if (size == 0 || size >= bytes.Length)
			{
				// Array too short, need to expand it.
				int requestedSize = System.Math.Max(EmulatorStream.InitialSize, size << 1);
				EnsureCapacity(requestedSize);
			}
			
			bytes[size] = (byte) value;
			size++;
		}
		
		/// <summary> Reserve enough space to hold at least capacity bytes.
		/// 
		/// </summary>
		/// <param name="capacity">The minimum capacity for this array.
		/// </param>
		internal void EnsureCapacity(int capacity)
		{
			// Never shrinks; existing bytes are kept.
			if (bytes == null || bytes.Length < capacity)
			{
				byte[] newArray = new byte[capacity];
				if (bytes != null)
				{
					Array.Copy(bytes, 0, newArray, 0, bytes.Length);
				}
				bytes = newArray;
			}
		}

		/// <summary> Copy byte from source array into the underlying array</summary>
		internal void ReplaceWith(byte[] source, int offset, int count)
		{
			// Replaces the whole content with count bytes from source at offset, dropping the
			// earlier bytes and capacity.
			this.bytes = new byte[count];
			this.size = count;
			for (int i = 0; i < count; i++)
			{
				this.bytes[i] = source[offset + i];
			}
		}
	}
}
