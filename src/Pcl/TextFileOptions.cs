using System;

namespace Mivoza.Pdf.Pcl
{
	/// <summary> A simple, fast array of bits, represented compactly by an array of ints internally.</summary>
	internal sealed class TextFileOptions
	{
		internal int[] optionsSet;
		internal int managerInstance;

		/// <summary> Construct a new bit array, initially with all values set to 0.</summary>
		/// <param name="size">number of bits in the array
		/// </param>
		internal TextFileOptions(int size)
		{
			// Zero and negative sizes throw.
			if (size < 1)
			{
				throw new System.ArgumentException(XmlFileSite.SaveToolbox(229127));
			}
			this.managerInstance = size;
			this.optionsSet = MakeArray(size);
		}

		internal int GetSize()
		{
			return managerInstance;
		}

		/// <summary> <p>Gets the requested bit, where true means 1.</p></summary>
		/// <param name="index">bit to get
		/// </param>
		/// <returns> true iff bit is set
		/// </returns>
		internal bool GetBit(int index)
		{
			// index >> 5 picks the word and the low five bits pick the bit, least significant
			// first: index 37 is bit 5 of word 1. Indices past the size but inside the last word
			// are accepted.
			return (this.optionsSet[index >> 5] & (1 << (index & 0x1F))) != 0;
		}
		
		/// <summary> <p>Sets the bit at the specified index.</p></summary>
		/// <param name="index">index to set
		/// </param>
		internal void SetBit(int index)
		{
			this.optionsSet[index >> 5] |= 1 << (index & 0x1F);
		}
		
		/// <summary> <p>Flips the bit at the specified index.</p></summary>
		/// <param name="index">index to set
		/// </param>
		internal void FlipBit(int index)
		{
			this.optionsSet[index >> 5] ^= 1 << (index & 0x1F);
		}
		
		/// <summary> Sets a block of 32 bits, starting at bit index.</summary>
		/// <param name="index">first bit to set
		/// </param>
		/// <param name="newBits">the new value of the next 32 bits. Note again that the least-significant
		/// bit corresponds to bit index, the next-least-significant to index+1, and so on.
		/// </param>
		internal void SetWord(int index, int newBits)
		{
			// Replaces the whole word containing index and ignores its low five bits. Only a
			// multiple of 32 lines newBits up with index.
			this.optionsSet[index >> 5] = newBits;
		}
		
		/// <summary> Clears all bits (sets to false).</summary>
		internal void Clear()
		{
			for (int i = 0, length = optionsSet.Length; i < length; i++)
			{
				optionsSet[i] = 0;
			}
		}
		
		/// <summary> Efficient method to check if a range of bits is set, or not set.</summary>
		/// <param name="start">start of range, inclusive.
		/// </param>
		/// <param name="end">end of range, exclusive
		/// </param>
		/// <param name="value">if true, checks that bits in range are set, otherwise checks that they are not set
		/// </param>
		/// <returns> true iff all bits are set or not set in range, according to value argument
		/// </returns>
		/// <throws>  IllegalArgumentException if end is less than start or the range is not contained in the array </throws>
		internal bool IsRangeEqual(int start, int end, bool value)
		{
			if (end < start)
			{
				throw new System.ArgumentException();
			}
			if (end == start)
			{
				return true; // empty range matches
			}
			end--; // will be easier to treat this as the last actually set bit -- inclusive    
			int firstInt = start >> 5;
			int lastInt = end >> 5;
			for (int i = firstInt; i <= lastInt; i++)
			{
				// Only the first and last words use partial masks; the words between are checked
				// whole.
				int firstBit = i > firstInt ? 0 : start & 0x1F;
				int lastBit = i < lastInt ? 31 : end & 0x1F;
				int mask;
				if (firstBit == 0 && lastBit == 31)
				{
					mask = - 1;
				}
				else
				{
					mask = 0;
					for (int j = firstBit; j <= lastBit; j++)
					{
						mask |= 1 << j;
					}
				}
				
				// Return false if we're looking for 1s and the masked bits[i] isn't all 1s (that is,
				// equals the mask, or we're looking for 0s and the masked portion is not all 0s
				if ((this.optionsSet[i] & mask) != (value?mask:0))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <returns> underlying array of ints. The first element holds the first 32 bits, and the least
		/// significant bit is bit 0.
		/// </returns>
		internal int[] GetArray()
		{
			return optionsSet;
		}
		
		/// <summary> Reverses all bits in the array.</summary>
		internal void Reverse()
		{
			// Reverses only the first size bits; unused high bits of the last word end up zero.
			int[] newBits = new int[optionsSet.Length];
			int size = this.managerInstance;
			for (int i = 0; i < size; i++)
			{
				if (GetBit(size - i - 1))
				{
					newBits[i >> 5] |= 1 << (i & 0x1F);
				}
			}
			optionsSet = newBits;
		}
		
		private static int[] MakeArray(int size)
		{
			// Rounds up: 33 bits need two ints.
			int arrayLength = size >> 5;
			if ((size & 0x1F) != 0)
			{
				arrayLength++;
			}
			return new int[arrayLength];
		}
		
		
		/// <summary> </summary>
		/// <returns> string representation of the bit array
		/// </returns>
		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(managerInstance);
			for (int i = 0; i < managerInstance; i++)
			{
				// A space starts each group of eight bits, including the first.
				if ((i & 0x07) == 0)
				{
					result.Append(' ');
				}
				result.Append(GetBit(i)?'X':'.');
			}
			return result.ToString();
		}
	}
}
