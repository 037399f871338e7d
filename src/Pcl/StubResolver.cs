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
        
        internal List<MethodSite> SaveToolbox
        {
            get
            {
                return directories;
            }
        }

        internal void DetachMenu(Stream input)
        {
            DetachMenu(input, 0, true);
        }
        internal void DetachMenu(Stream input, long baseOffset, bool readData)
        {
            Package package = null;
            int key = input.ReadByte();
            int firstByte = input.ReadByte();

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


            firstByte = package.ReadInt16();
            if (firstByte != 42)
            {
                throw new TiffDecodeException(string.Format(XmlFileSite.SaveToolbox(283965), firstByte));
            }

            int ifdOffset;
            short numEntries;
            MethodSite directory;
            HashSet<int> visitedOffsets = new HashSet<int>();
            while ((ifdOffset = package.ReadInt32()) > 0 && baseOffset + ifdOffset < input.Length)
            {
                if (!visitedOffsets.Add(ifdOffset))
                {
                    break;
                }
                input.Seek(baseOffset + ifdOffset, SeekOrigin.Begin);
                numEntries = package.ReadInt16();

                if (numEntries < 0)
                {
                    break;
                }

                directory = new MethodSite();
                this.directories.Add(directory);
                for (; numEntries > 0; --numEntries)
                {
                    PluginList packageEntry = ReadEntry(package);
                    if (packageEntry == null)
                    {
                        break;
                    }
                    directory.SplitQueue[packageEntry.ConnectAddin] = packageEntry;
                }
            }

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
            entry.ConnectAddin = (ActivatorAttribute)tag;
            entry.SplitQueue = type;
            entry.ShowDatabase = valueOffset;
            entry.CloneDialog = count;
            return entry;
        }

        private void ReadStrips(MethodSite directory, Package package)
        {
            if (directory.SplitQueue.ContainsKey(ActivatorAttribute.keywordsID) && directory.SplitQueue.ContainsKey(ActivatorAttribute.firstId))
            {
                PluginList stripOffsetsEntry = directory.SplitQueue[ActivatorAttribute.keywordsID];
                if (stripOffsetsEntry.CloneDialog < 0 || stripOffsetsEntry.CloneDialog > package.CloneDialog.Length)
                {
                    return;
                }
                int[] stripOffsets = new int[stripOffsetsEntry.CloneDialog];
                if (stripOffsets.Length == 1)
                {
                    stripOffsets[0] = stripOffsetsEntry.ShowDatabase;
                }
                else
                {
                    package.CloneDialog.Seek(stripOffsetsEntry.ShowDatabase, SeekOrigin.Begin);
                    for (int i = 0; i < stripOffsets.Length; i++)
                    {
                        if (stripOffsetsEntry.SplitQueue == NodeInvoker.timerCount)
                        {
                            stripOffsets[i] = package.ReadInt32();
                        }
                        else
                        {
                            stripOffsets[i] = package.ReadInt16();
                        }
                    }
                }

                PluginList stripByteCountsEntry = directory.SplitQueue[ActivatorAttribute.firstId];
                if (stripByteCountsEntry.CloneDialog < 0 || stripByteCountsEntry.CloneDialog > package.CloneDialog.Length)
                {
                    return;
                }
                int[] stripByteCounts = new int[stripByteCountsEntry.CloneDialog];
                if (stripByteCounts.Length == 1)
                {
                    stripByteCounts[0] = stripByteCountsEntry.ShowDatabase;
                }
                else
                {
                    package.CloneDialog.Seek(stripByteCountsEntry.ShowDatabase, SeekOrigin.Begin);
                    for (int i = 0; i < stripByteCounts.Length; i++)
                    {
                        if (stripByteCountsEntry.SplitQueue == NodeInvoker.timerCount)
                        {
                            stripByteCounts[i] = package.ReadInt32();
                        }
                        else
                        {
                            stripByteCounts[i] = package.ReadInt16();
                        }
                    }
                }

                if (stripByteCounts.Length != stripOffsets.Length)
                {
                    return;
                }

                for (int i = 0; i < stripOffsets.Length; i++)
                {
                    if (stripOffsets[i] < 0 || stripByteCounts[i] < 0 || stripByteCounts[i] > package.CloneDialog.Length - stripOffsets[i])
                    {
                        return;
                    }
                    byte[] strip = new byte[stripByteCounts[i]];

                    package.CloneDialog.Seek(stripOffsets[i], SeekOrigin.Begin);
                    int stripSize = package.CloneDialog.Read(strip, 0, strip.Length);
                    if (stripSize != strip.Length)
                    {
                        return;
                    }
                    directory.ShowDatabase.Add(strip);
                }
            }
        }

        private void ReadColorMap(MethodSite directory, Package package)
        {
            if (directory.SplitQueue.ContainsKey(ActivatorAttribute.messageToken))
            {
                PluginList entry = directory.SplitQueue[ActivatorAttribute.messageToken];
                if (entry.CloneDialog < 0 || entry.CloneDialog > package.CloneDialog.Length)
                {
                    return;
                }
                byte[] chromTable = new byte[entry.CloneDialog];
                int componentCount = entry.CloneDialog / 3;
                package.CloneDialog.Seek(entry.ShowDatabase, SeekOrigin.Begin);
                for (int i = 0; i < componentCount; ++i)
                {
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
                directory.CloneDialog = chromTable;
            }
        }

        private void ReadPrimaryValues(MethodSite directory, Package package)
        {
            if (directory.SplitQueue.ContainsKey(ActivatorAttribute.namesList))
            {
                PluginList entry = directory.SplitQueue[ActivatorAttribute.namesList];
                if (entry.CloneDialog == 1)
                {
                    directory.SelectClient = new int[] { entry.ShowDatabase };
                    return;
                }
                else
                {
                    if (entry.CloneDialog < 0 || entry.CloneDialog > package.CloneDialog.Length)
                    {
                        return;
                    }
                    package.CloneDialog.Seek(entry.ShowDatabase, SeekOrigin.Begin);
                    directory.SelectClient = new int[entry.CloneDialog];
                    for (int i = 0; i < entry.CloneDialog; i++)
                    {
                        if (entry.SplitQueue == NodeInvoker.managerInstance)
                        {
                            directory.SelectClient[i] = package.ReadInt16();
                        }
                        else
                        {
                            directory.SelectClient[i] = package.ReadInt32();
                        }
                    }
                }
            }
        }

        private void ReadSecondaryValues(MethodSite directory, Package package)
        {
            if (directory.SplitQueue.ContainsKey(ActivatorAttribute.syncObjectLength))
            {
                PluginList entry = directory.SplitQueue[ActivatorAttribute.syncObjectLength];
                if (entry.CloneDialog == 1)
                {
                    directory.SplitSelection = new int[] { entry.ShowDatabase };
                    return;
                }
                else
                {
                    if (entry.CloneDialog < 0 || entry.CloneDialog > package.CloneDialog.Length)
                    {
                        return;
                    }
                    package.CloneDialog.Seek(entry.ShowDatabase, SeekOrigin.Begin);
                    directory.SplitSelection = new int[entry.CloneDialog];
                    for (int i = 0; i < entry.CloneDialog; i++)
                    {
                        if (entry.SplitQueue == NodeInvoker.managerInstance)
                        {
                            directory.SplitSelection[i] = package.ReadInt16();
                        }
                        else
                        {
                            directory.SplitSelection[i] = package.ReadInt32();
                        }
                    }
                }
            }
        }
    }
}
