using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Represents a dictionary whose Contents and ByteRange entries are written as raw placeholders.
    /// The output positions of these entries are recorded while the dictionary is written.
    /// </summary>
    internal class PcitureStack : PdfCosDictionaryContainer
    {
        #region Private

        /// <summary>
        /// Output offset where the Contents value begins; set only by Write, so it stays zero
        /// until the dictionary has been written.
        /// </summary>
        private long contentsStart;

        /// <summary>
        /// Output offset just past the Contents value, taken after the value has been written.
        /// </summary>
        private long contentsEnd;

        /// <summary>
        /// Output offset where the ByteRange value begins, recorded so the placeholder can be
        /// located in the written output.
        /// </summary>
        private long byteRangeStart;

        #endregion Private

        #region Construction

        /// <summary>
        /// Initialize a new instance of the dictionary.
        /// </summary>
        internal PcitureStack()
        {

        }

        /// <summary>
        /// Initialize a new instance of the dictionary with 
        /// the entries of the specified dictionary.
        /// </summary>
        /// <param name="source"></param>
        internal PcitureStack(PdfCosDictionary source)
        {
            // Every entry is copied through DeepCopy, so this dictionary does not share those
            // entry objects with the source.
            var keys = source.Keys;
            foreach (var key in keys)
            {
                this[key] = source[key].DeepCopy();
            }
            // Only a Contents entry that is a string object is rewritten; any other kind keeps the
            // copy made above.
            var contents = source[PdfNames.Contents] as PdfCosString;
            if (contents != null)
            {
                //
                // Update Contents string.
                //
                var contentsText = VectorDictionary.FormatBytes(contents.BinaryValue);
                // The text is written as it stands, with no string escaping, so its length in the
                // output is fixed by the text itself.
                this[PdfNames.Contents] = new QueueSite(contentsText);
            }
            //
            // Update ByteRange.
            //
            this[PdfNames.ByteRange] = new QueueSite(XmlFileSite.SaveToolbox(36145));
        }
        #endregion Construction

        #region Internal

        internal long ContentsStart
        {
            get
            {
                return this.contentsStart;
            }
            set
            {
                this.contentsStart = value;
            }
        }

        internal long ContentsEnd
        {
            get
            {
                return this.contentsEnd;
            }
            set
            {
                this.contentsEnd = value;
            }
        }

        internal long ByteRangeStart
        {
            get
            {
                return this.byteRangeStart;
            }
            set
            {
                this.byteRangeStart = value;
            }
        }

        /// <summary>
        /// Writes the dictionary as an indirect object, recording its start offset and the offsets
        /// of the Contents and ByteRange values.
        /// </summary>
        internal override void Write(MenuItemConverter writer, long ownerNumber)
        {
            // The object's offset is stored under its number before anything is written, so it is
            // the start of the object header.
            writer.ObjectOffsets[ObjectNumber] = writer.OutputStream.Position;
            TreeNodeSerializer.WriteIntegers(writer.OutputStream, new long[] { ObjectNumber });
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36106));
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36040));

            // Nested dictionary containers are written as references to their own objects instead
            // of inline.
            foreach (var entry in DisposeMemory)
            {
                PdfCosDictionaryContainer dictionary = entry.Value as PdfCosDictionaryContainer;
                if (dictionary != null)
                {
                    TreeNodeSerializer.WriteString(writer.OutputStream, entry.Key.Value + XmlFileSite.SaveToolbox(13304));
                    TreeNodeSerializer.WriteIntegers(writer.OutputStream, new long[] { dictionary.ObjectNumber });
                    TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36136));
                }
                else
                {
                    TreeNodeSerializer.WriteString(writer.OutputStream, entry.Key.Value + XmlFileSite.SaveToolbox(13304));
                    if (entry.Key.Equals(PdfNames.ByteRange))
                    {
                        // The position is taken after the key has been written, so it points at
                        // the first byte of the value.
                        this.byteRangeStart = writer.OutputStream.Position;
                    }
                    if (entry.Key.Equals(PdfNames.Contents))
                    {
                        this.contentsStart = writer.OutputStream.Position;
                    }
                    entry.Value.Write(writer, ownerNumber);
                    // Read after the value is written, so the difference from contentsStart is the
                    // written length of the Contents value.
                    if (entry.Key.Equals(PdfNames.Contents))
                    {
                        this.contentsEnd = writer.OutputStream.Position;
                    }
                }
            }
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36089));
            TreeNodeSerializer.WriteString(writer.OutputStream, XmlFileSite.SaveToolbox(36119));
        }
        #endregion Internal
    }
}
