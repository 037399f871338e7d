using System;
using System.Text;

namespace Mivoza.Pdf.Pcl
{
	/// <summary> <p>Class that lets one easily build an array of bytes by appending bits at a time.</p>
	/// 
	/// </summary>
	internal sealed class BuilderList
	{
		private const int DefaultSize = 32;
		
		private int sizeInBits;
		private byte[] array;
		
		internal BuilderList()
		{
			sizeInBits = 0;
			array = new byte[BuilderList.DefaultSize];
		}
		
		/// <summary> </summary>
		/// <param name="index">bit to return
		/// </param>
		/// <returns> true bit from underlying array
		/// </returns>
		internal int GetBit(int index)
		{
			if (index < 0 || index >= sizeInBits)
			{
				throw new System.IndexOutOfRangeException(XmlFileSite.SaveToolbox(35668));
			}
			// Bits are stored most significant first within each byte, the opposite of
			// TextFileOptions. Index 10 is byte 1 shifted right by 5.
			int byteValue = array[index >> 3] & 0xff;
			return (byteValue >> (7 - (index & 0x07))) & 0x01;
		}
		
		internal int GetSizeInBits()
		{
			return sizeInBits;
		}
		
		internal int GetSizeInBytes()
		{
			// Rounds up: 9 bits use 2 bytes.
			return (sizeInBits + 7) >> 3;
		}
		
		/// <param name="bit">bit to add
		/// </param>
		internal void AppendBit(int bit)
		{
			if (bit != 0 && bit != 1)
			{
				throw new System.ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(229493));
			}
			int numBitsInLastByte = sizeInBits & 0x07;
			if (numBitsInLastByte == 0)
			{
				// At a byte boundary, AppendByte adds a zero byte and grows storage as needed.
				// Taking back its 8 bits leaves that byte reserved but empty.
				AppendByte(0);
				sizeInBits -= 8;
			}
			this.array[sizeInBits >> 3] |= (byte) (bit << (7 - numBitsInLastByte));
			sizeInBits++;
		}
		
		
		///  <summary> Add a sequence of bits (0 or 1) to the buffer.</summary>
		/// <param name="value">the bits to add, aligned to the least significant bit
		/// </param>
		/// <param name="numBits">the number of bits of value to add
		/// </param>
		internal void AppendBits(int value, int numBits)
		{
			// Accepts at most 32 bits per call, the width of an int.
			if (numBits < 0 || numBits > BuilderList.DefaultSize)
			{
				throw new System.ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(229500));
			}
			
			int numBitsLeft = numBits;
			while (numBitsLeft > 0)
			{
				// Whole bytes are copied only while the buffer is byte-aligned. Otherwise bits go
				// one at a time, the most significant of the numBits first.
				if ((this.sizeInBits & 0x07) == 0 && numBitsLeft >= 8)
				{
					// byte-wise append
					int newByte = (value >> (numBitsLeft - 8)) & 0xFF;
					AppendByte(newByte);
					numBitsLeft -= 8;
				}
				else
				{
					int bit = (value >> (numBitsLeft - 1)) & 0x01;
					AppendBit(bit);
					numBitsLeft--;
				}
			}
		}
		
		
		///  <summary> Add a BuilderList to the buffer.</summary>
		/// <param name="bits">is the BuilderList
		/// </param>
		internal void AppendBitList(BuilderList bits)
		{
			for (int i = bits.GetSizeInBits(), j = 0; j < i; j++)
			{
				AppendBit(bits.GetBit(j));
			}
		}


		///  <summary> XOR the specified bits into the current bits</summary>
		/// <param name="other">bits to xor into BuilderList
		/// </param>
		internal void Xor(BuilderList other)
		{
			// The byte count comes from this list; other must have at least that many bytes.
			for (int sizeInBytes = (sizeInBits + 7) >> 3, i = 0; i < sizeInBytes; i++)
			{
				array[i] ^= other.array[i];
			}
		}
		
		/// <summary> </summary>
		/// <returns> String representations of BuilderList
		/// </returns>
		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(sizeInBits);
			for (int i = 0; i < sizeInBits; i++)
			{
				if (GetBit(i) == 0)
				{
					result.Append('0');
				}
				else if (GetBit(i) == 1)
				{
					result.Append('1');
				}
			}
			return result.ToString();
		}
		
		/// <returns> underlying array of bytes.
		/// </returns>
		internal byte[] GetArray()
		{
			return array;
		}
		
		///  <summary> Append a byte to the end of the buffer, doubling its capacity when full.</summary>
		/// <param name="value">the byte to add
		/// </param>
		private void AppendByte(int value)
		{
			// Capacity doubles when full: 32, then 64, then 128 bytes.
			if (sizeInBits >> 3 == array.Length)
			{
				byte[] newArray = new byte[array.Length << 1];
				Array.Copy(array, 0, newArray, 0, array.Length);
				array = newArray;
			}
			array[sizeInBits >> 3] = (byte) value;
			sizeInBits += 8;
		}
	}
}
