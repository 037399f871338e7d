namespace Mivoza.Pdf.Pcl
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Mivoza.Pdf.Core;
	using Mivoza.Pdf.Graphics.Fonts.TrueType;

	/// <summary>
	/// Writes the TrueType font program that is embedded in the document: the tables a PDF viewer
	/// needs, with the outlines of the glyphs not used emptied. Glyph ids stay as they are, so the
	/// widths, the cmap and the text already written still match.
	/// </summary>
	internal class EditorStream
	{
		/// <summary>
		/// Tables copied to the font program, in the tag order the table directory needs.
		/// </summary>
		private static readonly string[] tableTags = { "OS/2", "cmap", "cvt ", "fpgm", "glyf", "head", "hhea", "hmtx", "loca", "maxp", "name", "post", "prep" };

		private Dictionary<string, DirectoryEntry> tables;
		private ICollection<int> usedGlyphs;
		private bool subset;
		private PdfBlockStream cidSet;
		private int headOffset;

		/// <summary>
		/// Creates the writer for the tables of a font file and the glyph ids its text uses.
		/// </summary>
		internal EditorStream(ProcessStream fontFile, Dictionary<int, char> glyphs)
			: this(fontFile.TableDirectory, glyphs.Keys)
		{
		}

		/// <summary>
		/// Creates the writer for a table directory whose table data is read, and the glyph ids
		/// used.
		/// </summary>
		internal EditorStream(Dictionary<string, DirectoryEntry> tables, ICollection<int> glyphs)
		{
			this.tables = tables;
			this.usedGlyphs = glyphs;
		}

		/// <summary>
		/// Gets or sets whether the font is subset; a font whose OS/2 table forbids subsetting is
		/// written whole and this turns false.
		/// </summary>
		internal bool Subset
		{
			get
			{
				return this.subset;
			}
			set
			{
				this.subset = value;
			}
		}

		/// <summary>
		/// Gets the CIDSet stream written by WriteFontProgram: one bit a glyph id, high bit of the
		/// first byte for glyph 0, set for each glyph the font program keeps.
		/// </summary>
		internal PdfBlockStream CidSet
		{
			get
			{
				return this.cidSet;
			}
		}

		/// <summary>
		/// Writes the font program.
		/// </summary>
		internal PdfBlockStream WriteFontProgram()
		{
			byte[] head = (byte[])this.Table("head").Clone();
			int glyphCount = ReadUInt16(this.Table("maxp"), 4);
			bool shortOffsets = ReadUInt16(head, 50) == 0;
			byte[] glyf = this.Table("glyf");
			byte[] loca = this.Table("loca");

			DirectoryEntry os2;
			if (this.tables.TryGetValue("OS/2", out os2) && os2.TableData != null && os2.TableData.Length > 9 && (ReadUInt16(os2.TableData, 8) & 0x0100) != 0)
			{
				this.subset = false;
			}

			bool[] keep = new bool[glyphCount];
			Stack<int> pending = new Stack<int>();
			pending.Push(0);
			for (int g = 0; g < glyphCount; g++)
			{
				if (!this.subset || this.usedGlyphs.Contains(g))
				{
					pending.Push(g);
				}
			}
			while (pending.Count > 0)
			{
				int g = pending.Pop();
				if (g < 0 || g >= glyphCount || keep[g])
				{
					continue;
				}
				keep[g] = true;
				int start = GlyphOffset(loca, g, shortOffsets);
				int end = GlyphOffset(loca, g + 1, shortOffsets);
				if (end - start > 10 && (short)ReadUInt16(glyf, start) < 0)
				{
					AddComponents(glyf, start + 10, pending);
				}
			}

			// New glyf with the kept outlines, each padded to four bytes, and a long loca.
			MemoryStream newGlyf = new MemoryStream();
			byte[] newLoca = new byte[(glyphCount + 1) * 4];
			byte[] cids = new byte[(glyphCount + 7) / 8];
			for (int g = 0; g < glyphCount; g++)
			{
				WriteUInt32(newLoca, g * 4, (uint)newGlyf.Length);
				if (keep[g])
				{
					cids[g / 8] |= (byte)(0x80 >> (g % 8));
					int start = GlyphOffset(loca, g, shortOffsets);
					int length = GlyphOffset(loca, g + 1, shortOffsets) - start;
					newGlyf.Write(glyf, start, length);
					newGlyf.Write(new byte[3], 0, (4 - length % 4) % 4);
				}
			}
			WriteUInt32(newLoca, glyphCount * 4, (uint)newGlyf.Length);
			head[50] = 0;
			head[51] = 1;
			WriteUInt32(head, 8, 0);

			SortedDictionary<string, byte[]> output = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
			foreach (string tag in tableTags)
			{
				DirectoryEntry entry;
				if (this.tables.TryGetValue(tag, out entry) && entry.TableData != null)
				{
					output[tag] = entry.TableData;
				}
			}
			output["glyf"] = newGlyf.ToArray();
			output["loca"] = newLoca;
			output["head"] = head;

			byte[] font = WriteFont(output);
			// checkSumAdjustment makes the whole font sum to 0xB1B0AFBA.
			WriteUInt32(font, this.headOffset + 8, unchecked(0xB1B0AFBA - CheckSum(font, 0, font.Length)));

			PdfBlockStream result = new PdfBlockStream();
			result.Write(font, 0, font.Length);
			result.Seek(0, SeekOrigin.Begin);
			this.cidSet = new PdfBlockStream();
			this.cidSet.Write(cids, 0, cids.Length);
			this.cidSet.Seek(0, SeekOrigin.Begin);
			return result;
		}

		/// <summary>
		/// Writes the offset table, the table directory and the tables, each on a four-byte
		/// boundary.
		/// </summary>
		private byte[] WriteFont(SortedDictionary<string, byte[]> output)
		{
			int count = output.Count;
			int power = 1;
			int log = 0;
			while (power * 2 <= count)
			{
				power *= 2;
				log++;
			}
			int offset = 12 + count * 16;
			int size = offset;
			foreach (byte[] data in output.Values)
			{
				size += (data.Length + 3) & ~3;
			}
			byte[] font = new byte[size];
			WriteUInt32(font, 0, 0x00010000);
			WriteUInt16(font, 4, count);
			WriteUInt16(font, 6, power * 16);
			WriteUInt16(font, 8, log);
			WriteUInt16(font, 10, count * 16 - power * 16);
			int entry = 12;
			foreach (KeyValuePair<string, byte[]> table in output)
			{
				for (int i = 0; i < 4; i++)
				{
					font[entry + i] = (byte)table.Key[i];
				}
				Array.Copy(table.Value, 0, font, offset, table.Value.Length);
				WriteUInt32(font, entry + 4, CheckSum(font, offset, table.Value.Length));
				WriteUInt32(font, entry + 8, (uint)offset);
				WriteUInt32(font, entry + 12, (uint)table.Value.Length);
				if (table.Key == "head")
				{
					this.headOffset = offset;
				}
				offset += (table.Value.Length + 3) & ~3;
				entry += 16;
			}
			return font;
		}

		/// <summary>
		/// Adds the glyph ids of a composite glyph's components, read from its first component
		/// record on.
		/// </summary>
		private static void AddComponents(byte[] glyf, int position, Stack<int> pending)
		{
			int flags;
			do
			{
				flags = ReadUInt16(glyf, position);
				pending.Push(ReadUInt16(glyf, position + 2));
				position += (flags & 0x0001) != 0 ? 8 : 6;
				if ((flags & 0x0008) != 0)
				{
					position += 2;
				}
				else if ((flags & 0x0040) != 0)
				{
					position += 4;
				}
				else if ((flags & 0x0080) != 0)
				{
					position += 8;
				}
			}
			while ((flags & 0x0020) != 0 && position + 4 <= glyf.Length);
		}

		private byte[] Table(string tag)
		{
			return this.tables[tag].TableData;
		}

		private static int GlyphOffset(byte[] loca, int glyph, bool shortOffsets)
		{
			return shortOffsets ? ReadUInt16(loca, glyph * 2) * 2 : (int)((uint)ReadUInt16(loca, glyph * 4) << 16 | (uint)ReadUInt16(loca, glyph * 4 + 2));
		}

		private static uint CheckSum(byte[] data, int offset, int length)
		{
			uint sum = 0;
			for (int i = 0; i < length; i++)
			{
				sum = unchecked(sum + ((uint)data[offset + i] << (24 - 8 * (i % 4))));
			}
			return sum;
		}

		private static int ReadUInt16(byte[] data, int offset)
		{
			return (data[offset] << 8) | data[offset + 1];
		}

		private static void WriteUInt16(byte[] data, int offset, int value)
		{
			data[offset] = (byte)(value >> 8);
			data[offset + 1] = (byte)value;
		}

		private static void WriteUInt32(byte[] data, int offset, uint value)
		{
			WriteUInt16(data, offset, (int)(value >> 16));
			WriteUInt16(data, offset + 2, (int)(value & 0xFFFF));
		}
	}
}
