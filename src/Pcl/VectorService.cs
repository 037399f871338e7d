/*
 * Holds a grid of signed bytes as one array per row, so values are stored at [y][x] while every
 * accessor takes x first. Width and height are fixed at construction, and all cells start at zero.
 */
using System;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Two-dimensional matrix of signed bytes.
	/// </summary>
	internal sealed class VectorService
	{
		private sbyte[][] bytes;
		private int width;
		private int height;
		
		internal VectorService(int width, int height)
		{
			this.bytes = new sbyte[height][];
			for (int i = 0; i < height; i++)
			{
				this.bytes[i] = new sbyte[width];
			}
			this.width = width;
			this.height = height;
		}
		
		internal int GetHeight()
		{
			return height;
		}
		
		internal int GetWidth()
		{
			return width;
		}
		
		internal sbyte GetValue(int x, int y)
		{
			return bytes[y][x];
		}
		
		internal sbyte[][] GetArray()
		{
			// Returns the live rows, so writes through the result change this matrix.
			return bytes;
		}
		
		internal void SetValue(int x, int y, sbyte value)
		{
			bytes[y][x] = value;
		}
		
		internal void SetValue(int x, int y, int value)
		{
			// The cast keeps only the low eight bits of values outside -128 to 127 when unchecked.
			bytes[y][x] = (sbyte) value;
		}
		
		internal void Fill(sbyte value)
		{
			for (int y = 0; y < height; ++y)
			{
				for (int x = 0; x < width; ++x)
				{
					this.bytes[y][x] = value;
				}
			}
		}
		
		/// <returns> a string representation of this byte matrix.
		/// </returns>
		public override System.String ToString()
		{
			var result = new System.Text.StringBuilder(2 * width * height + 2);
			for (int y = 0; y < height; ++y)
			{
				for (int x = 0; x < width; ++x)
				{
					// Cells 0 and 1 each get their own string, and every other value shares a
					// third; each row ends with a newline.
					switch (bytes[y][x])
					{
						
						case 0: 
							result.Append(XmlFileSite.SaveToolbox(229525));
							break;
						
						case 1: 
							result.Append(XmlFileSite.SaveToolbox(229530));
							break;
						
						default: 
							result.Append(XmlFileSite.SaveToolbox(145958));
							break;
						
					}
				}
				result.Append('\n');
			}
			return result.ToString();
		}
	}
}
