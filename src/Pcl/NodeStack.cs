/*
 * Reads the sfnt header of a font held in a stream, either a plain TrueType or OpenType file or
 * one face of a collection chosen by FaceIndex. ReadFontFile parses the offset table and the table
 * directory and files each entry in TableDirectory under its four-character tag. It then hands
 * over to ReadTables and drops the reader, and FindTableEntry later looks entries up by that tag.
 * FaceIndex must be set before ReadFontFile runs, since it picks the face in a collection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mivoza.Pdf.Graphics.Fonts.TrueType;

namespace Mivoza.Pdf.Pcl
{
	internal class NodeStack : ProcessStream
	{
		int faceIndex;

		internal NodeStack(Stream stream)
		{
			managerInstance = stream;
		}

        internal int FaceIndex
        {
            get
            {
                return this.faceIndex;
            }
            set
            {
                this.faceIndex = value;
            }
        }

        protected override void ReadFontFile()
        {
            Boolean nextSession = true;
            if (this.managerInstance != null)
            {
                this.timerCount = new BinaryReader(managerInstance);

                const uint TTC_FONT_FORMAT_TAG = (uint)'t' << 24 | (uint)'t' << 16 | (uint)'c' << 8 | (uint)('f' & 0xFF);
                const uint TRUE_TYPE_FORMAT_TAG = (uint)'t' << 24 | (uint)'r' << 16 | (uint)'u' << 8 | (uint)('e' & 0xFF);
                const uint OPEN_TYPE_FORMAT_TAG = (uint)'O' << 24 | (uint)'T' << 16 | (uint)'T' << 8 | (uint)('O' & 0xFF);

                uint tag = this.ReadUInt32(this.timerCount);

                // A collection header is followed by a version, a font count and one offset per
                // face, but only offsets up to the chosen face are read. For example, FaceIndex 2
                // reads three offsets and seeks to the third, where that face's own header tag is
                // read.
                if (tag == TTC_FONT_FORMAT_TAG)
                {
                    this.ReadUInt32(this.timerCount); //version

                    uint numFonts = this.ReadUInt32(timerCount);

                    // This throws before any offset is read when FaceIndex is negative or not
                    // below the font count.
                    if(this.faceIndex < 0 || this.faceIndex >= numFonts)
                        throw new ArgumentOutOfRangeException("faceIndex", "Font index is out of range.");

                    uint[] tableDirectoryOffsets = new uint[this.faceIndex + 1];

                    for (int i = 0; i <= this.faceIndex; i++)
                    {
                        tableDirectoryOffsets[i] = this.ReadUInt32(this.timerCount);
                    }

                    this.timerCount.BaseStream.Seek(tableDirectoryOffsets[this.faceIndex], SeekOrigin.Begin);

                    tag = this.ReadUInt32(this.timerCount);
                }

                this.previousManager = new OffsetTable();

                // Version 1.0 is stored as 0x00010000, and 65536 / 65536 gives 1.0. The 'true' and
                // 'OTTO' tags give other values, so they are accepted by direct comparison
                // instead.
                this.previousManager.SfntVersion = tag / 65536f;

                if ((this.previousManager.SfntVersion == (Double)1) || tag == TRUE_TYPE_FORMAT_TAG || tag == OPEN_TYPE_FORMAT_TAG)
                {
                    this.previousManager.NumTables = this.ResolveImage(timerCount);
                    this.previousManager.SearchRange = this.ResolveImage(timerCount);
                    this.previousManager.EntryRange = this.ResolveImage(timerCount);
                    this.previousManager.RangeShift = this.ResolveImage(timerCount);

                    this.optionsToken = new Dictionary<String, DirectoryEntry>();

                    for (int i = 0; i < this.previousManager.NumTables; i++)
                    {
                        DirectoryEntry nextValue = new DirectoryEntry();

                        nextValue.Tag = this.ReadUInt32(this.timerCount);
                        nextValue.CheckSum = this.ReadUInt32(this.timerCount);
                        nextValue.Offset = this.ReadUInt32(this.timerCount);
                        nextValue.Length = this.ReadUInt32(this.timerCount);

                        this.TableDirectory[nextValue.TagName] = nextValue;
                    }
                }
                else
                {
                    // An unrecognised tag skips ReadTables and leaves the reader in place. A null
                    // stream leaves nextSession true, so ReadTables still runs.
                    nextSession = false;
                }
            }

            if (nextSession)
            {
                this.ReadTables();
                this.timerCount = null;
            }
        }

        protected override DirectoryEntry FindTableEntry(String tableName)
        {
            // Returns null when the tag is absent, so callers must check the result.
            DirectoryEntry entry = null;

            if (this.TableDirectory.ContainsKey(tableName))
            {
                entry = this.TableDirectory[tableName];
            }
            return entry;
        }
	}
}
