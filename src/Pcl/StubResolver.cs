/*
 * Parses a TIFF header and its chain of image file directories into MethodSite objects exposed
 * through Directories. Read picks a reader class from the two marker bytes, checks the value that
 * follows them, then follows the directory offsets and stores each 12-byte entry under its tag.
 * When readData is set, four later passes fill each directory's strips, colour map, BitsPerSample
 * and ExtraSamples, seeking to the offsets that entries hold. Read only adds to the directory list
 * and never clears it.
 */
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core.Exceptions;
using Mivoza.Pdf.Imaging.Tiff;

namespace Mivoza.Pdf.Pcl
{
    internal class StubResolver
    {
        private List<MethodSite> directories;
        internal StubResolver()
        {
            directories = new List<MethodSite>();
        }
        
        internal List<MethodSite> Directories
        {
            get
            {
                return directories;
            }
        }

        internal void Read(Stream input)
        {
            Read(input, 0, true);
        }
        /// <summary>
        /// baseOffset is added to each directory offset before the bounds check and the seek; when
        /// readData is false, reading stops after the directories and their entries.
        /// </summary>
        internal void Read(Stream input, long baseOffset, bool readData)
        {
            Package package = null;
            int key = input.ReadByte();
            int firstByte = input.ReadByte();

            // The two marker bytes pick WindowList for 'II' or FileOptions for 'MM', and that
            // reader interprets every later multi-byte value.
            if (key == (byte)('I') && firstByte == (byte)('I'))
            {
                package = new WindowList(input);
            }
            else if (key == (byte)('M') && firstByte == (byte)('M'))
            {
                package = new FileOptions(input);
            }
            else
            {
                throw new TiffDecodeException(XmlFileSite.SaveToolbox(283886));
            }


            // The 16-bit value after the marker must be 42; otherwise the exception message
            // includes the value that was read.
            firstByte = package.ReadInt16();
            if (firstByte != 42)
            {
                throw new TiffDecodeException(string.Format(XmlFileSite.SaveToolbox(283965), firstByte));
            }

            int ifdOffset;
            short numEntries;
            MethodSite directory;
            HashSet<int> visitedOffsets = new HashSet<int>();
            // The first directory offset follows that value, and each later offset is read right
            // after the previous directory's entries. The chain ends at a zero or negative offset,
            // or at one that lands at or past the end of the stream.
            while ((ifdOffset = package.ReadInt32()) > 0 && baseOffset + ifdOffset < input.Length)
            {
                // A cyclic chain would loop forever, so revisiting an offset ends the walk.
                if (!visitedOffsets.Add(ifdOffset))
                {
                    break;
                }
                input.Seek(baseOffset + ifdOffset, SeekOrigin.Begin);
                // The entry count is read as signed, so a count above 32767 comes out negative and
                // stops the walk.
                numEntries = package.ReadInt16();

                if (numEntries < 0)
                {
                    break;
                }

                // The directory is added before its entries, so it stays in the list even when its
                // entries stop early.
                directory = new MethodSite();
                this.directories.Add(directory);
                for (; numEntries > 0; --numEntries)
                {
                    PluginList packageEntry = ReadEntry(package);
                    // A zero tag ends this directory's entries early.
                    if (packageEntry == null)
                    {
                        break;
                    }
                    // A later entry with the same tag replaces the earlier one.
                    directory.Entries[packageEntry.Tag] = packageEntry;
                }
            }

            // Each pass covers every directory before the next pass starts, in the order strips,
            // colour map, bits per sample, extra samples.
            if (readData)
            {
                for (var i = 0; i < this.directories.Count; i++)
                {
                    ReadStrips(this.directories[i], package);
                }
                for (var i = 0; i < this.directories.Count; i++)
                {
                    ReadColorMap(this.directories[i], package);
                }
                for (var i = 0; i < this.directories.Count; i++)
                {
                    ReadPrimaryValues(this.directories[i], package);
                }
                for (var i = 0; i < this.directories.Count; i++)
                {
                    ReadSecondaryValues(this.directories[i], package);
                }
            }
        }

        /// <summary>
        /// Reads one 12-byte entry: tag, field type, count and a 4-byte value field. For a single
        /// value of type managerInstance, only the first two value bytes are kept and the other two
        /// are skipped; otherwise the four bytes form one 32-bit value, which is either the value
        /// itself or an offset to the values. Returns null for tag 0 without reading further.
        /// </summary>
        private PluginList ReadEntry(Package package)
        {
            ushort tag = package.ReadUInt16();
            if (tag <= 0)
            {
                return null;
            }

            NodeInvoker type = (NodeInvoker)package.ReadInt16();
            int count = package.ReadInt32();
            int valueOffset = 0;

            if ((type == NodeInvoker.managerInstance) && (count == 1))
            {
                valueOffset = package.ReadUInt16();
                package.ReadInt16(); /* padding */
            }
            else
            {
                valueOffset = package.ReadInt32();
            }

            PluginList entry = new PluginList();
            entry.Tag = (ActivatorAttribute)tag;
            entry.FieldType = type;
            entry.Value = valueOffset;
            entry.Count = count;
            return entry;
        }

        /// <summary>
        /// Needs both the keywordsID and firstId entries. A count of 1 means Value is the single
        /// offset or byte count; larger counts mean Value points at an array of 32-bit values for
        /// type timerCount and of 16-bit values otherwise.
        /// </summary>
        private void ReadStrips(MethodSite directory, Package package)
        {
            if (directory.Entries.ContainsKey(ActivatorAttribute.keywordsID) && directory.Entries.ContainsKey(ActivatorAttribute.firstId))
            {
                PluginList stripOffsetsEntry = directory.Entries[ActivatorAttribute.keywordsID];
                // A negative count, or one larger than the stream length, is rejected before the
                // array is allocated.
                if (stripOffsetsEntry.Count < 0 || stripOffsetsEntry.Count > package.BaseStream.Length)
                {
                    return;
                }
                int[] stripOffsets = new int[stripOffsetsEntry.Count];
                if (stripOffsets.Length == 1)
                {
                    stripOffsets[0] = stripOffsetsEntry.Value;
                }
                else
                {
                    package.BaseStream.Seek(stripOffsetsEntry.Value, SeekOrigin.Begin);
                    for (int i = 0; i < stripOffsets.Length; i++)
                    {
                        if (stripOffsetsEntry.FieldType == NodeInvoker.timerCount)
                        {
                            stripOffsets[i] = package.ReadInt32();
                        }
                        else
                        {
                            stripOffsets[i] = package.ReadInt16();
                        }
                    }
                }

                PluginList stripByteCountsEntry = directory.Entries[ActivatorAttribute.firstId];
                if (stripByteCountsEntry.Count < 0 || stripByteCountsEntry.Count > package.BaseStream.Length)
                {
                    return;
                }
                int[] stripByteCounts = new int[stripByteCountsEntry.Count];
                if (stripByteCounts.Length == 1)
                {
                    stripByteCounts[0] = stripByteCountsEntry.Value;
                }
                else
                {
                    package.BaseStream.Seek(stripByteCountsEntry.Value, SeekOrigin.Begin);
                    for (int i = 0; i < stripByteCounts.Length; i++)
                    {
                        if (stripByteCountsEntry.FieldType == NodeInvoker.timerCount)
                        {
                            stripByteCounts[i] = package.ReadInt32();
                        }
                        else
                        {
                            stripByteCounts[i] = package.ReadInt16();
                        }
                    }
                }

                // Offsets and byte counts must pair up one to one; otherwise no strip is read.
                if (stripByteCounts.Length != stripOffsets.Length)
                {
                    return;
                }

                for (int i = 0; i < stripOffsets.Length; i++)
                {
                    // Each strip must start at a non-negative offset and fit inside the stream:
                    // offset 100 with 50 bytes needs a stream of at least 150 bytes. If this
                    // fails, or a read comes up short, reading stops and the strips already added
                    // are kept.
                    if (stripOffsets[i] < 0 || stripByteCounts[i] < 0 || stripByteCounts[i] > package.BaseStream.Length - stripOffsets[i])
                    {
                        return;
                    }
                    byte[] strip = new byte[stripByteCounts[i]];

                    package.BaseStream.Seek(stripOffsets[i], SeekOrigin.Begin);
                    int stripSize = package.BaseStream.Read(strip, 0, strip.Length);
                    if (stripSize != strip.Length)
                    {
                        return;
                    }
                    directory.Strips.Add(strip);
                }
            }
        }

        /// <summary>
        /// Builds an interleaved table of triples from three runs of 16-bit values. A count of 6
        /// gives two triples: the first two values read fill positions 0 and 3, the next two fill 1
        /// and 4, and the last two fill 2 and 5.
        /// </summary>
        private void ReadColorMap(MethodSite directory, Package package)
        {
            if (directory.Entries.ContainsKey(ActivatorAttribute.messageToken))
            {
                PluginList entry = directory.Entries[ActivatorAttribute.messageToken];
                if (entry.Count < 0 || entry.Count > package.BaseStream.Length)
                {
                    return;
                }
                byte[] chromTable = new byte[entry.Count];
                int componentCount = entry.Count / 3;
                package.BaseStream.Seek(entry.Value, SeekOrigin.Begin);
                for (int i = 0; i < componentCount; ++i)
                {
                    // The signed read is reinterpreted as unsigned, then scaled from 0 to 65535
                    // down to 0 to 255 with rounding, so 65535 gives 255 and 32768 gives 128.
                    ushort value = (ushort)package.ReadInt16();
                    chromTable[3 * i] = (byte)(((255.0 * value) / 65535.0) + 0.5);
                }
                for (int i = 0; i < componentCount; ++i)
                {
                    ushort value = (ushort)package.ReadInt16();
                    chromTable[3 * i + 1] = (byte)(((255.0 * value) / 65535.0) + 0.5);
                }
                for (int i = 0; i < componentCount; ++i)
                {
                    ushort value = (ushort)package.ReadInt16();
                    chromTable[3 * i + 2] = (byte)(((255.0 * value) / 65535.0) + 0.5);
                }
                directory.ColorMap = chromTable;
            }
        }

        /// <summary>
        /// A single BitsPerSample value is taken straight from the entry's value field. More values
        /// are read from the offset it holds, as 16-bit values for type managerInstance and 32-bit
        /// values otherwise, and a count of 0 yields an empty array.
        /// </summary>
        private void ReadPrimaryValues(MethodSite directory, Package package)
        {
            if (directory.Entries.ContainsKey(ActivatorAttribute.namesList))
            {
                PluginList entry = directory.Entries[ActivatorAttribute.namesList];
                if (entry.Count == 1)
                {
                    directory.BitsPerSample = new int[] { entry.Value };
                    return;
                }
                else
                {
                    if (entry.Count < 0 || entry.Count > package.BaseStream.Length)
                    {
                        return;
                    }
                    package.BaseStream.Seek(entry.Value, SeekOrigin.Begin);
                    directory.BitsPerSample = new int[entry.Count];
                    for (int i = 0; i < entry.Count; i++)
                    {
                        if (entry.FieldType == NodeInvoker.managerInstance)
                        {
                            directory.BitsPerSample[i] = package.ReadInt16();
                        }
                        else
                        {
                            directory.BitsPerSample[i] = package.ReadInt32();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as ReadPrimaryValues, reading the syncObjectLength entry into ExtraSamples.
        /// </summary>
        private void ReadSecondaryValues(MethodSite directory, Package package)
        {
            if (directory.Entries.ContainsKey(ActivatorAttribute.syncObjectLength))
            {
                PluginList entry = directory.Entries[ActivatorAttribute.syncObjectLength];
                if (entry.Count == 1)
                {
                    directory.ExtraSamples = new int[] { entry.Value };
                    return;
                }
                else
                {
                    if (entry.Count < 0 || entry.Count > package.BaseStream.Length)
                    {
                        return;
                    }
                    package.BaseStream.Seek(entry.Value, SeekOrigin.Begin);
                    directory.ExtraSamples = new int[entry.Count];
                    for (int i = 0; i < entry.Count; i++)
                    {
                        if (entry.FieldType == NodeInvoker.managerInstance)
                        {
                            directory.ExtraSamples[i] = package.ReadInt16();
                        }
                        else
                        {
                            directory.ExtraSamples[i] = package.ReadInt32();
                        }
                    }
                }
            }
        }
    }
}
