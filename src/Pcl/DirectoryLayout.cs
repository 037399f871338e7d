using System.IO;
using System.IO.Compression;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Zlib (RFC 1950) stream for the Flate filter over System.IO.Compression: PathDictionary
    /// optionsSet compresses the data written to it into the output, managerInstance
    /// decompresses it.
    /// </summary>
    internal class DirectoryLayout
    {
        #region Fields

        private Stream output;
        private bool compress;
        private DeflateStream deflater;
        private MemoryStream compressed;
        private uint adlerA;
        private uint adlerB;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DirectoryLayout class. The level is the zlib level;
        /// every level compresses as System.IO.Compression's optimal level.
        /// </summary>
        internal DirectoryLayout(Stream output, PathDictionary mode, NodeEditor level)
        {
            this.output = output;
            this.compress = mode == PathDictionary.optionsSet;
            if (this.compress)
            {
                // 0x78 0x9C: deflate with a 32 KB window, default level, no dictionary.
                output.WriteByte(0x78);
                output.WriteByte(0x9C);
                this.deflater = new DeflateStream(output, CompressionLevel.Optimal, true);
                this.adlerA = 1;
                this.adlerB = 0;
            }
            else
            {
                this.compressed = new MemoryStream();
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Takes the next part of the input. Returns the count of bytes left over after the end of
        /// the compressed data, which is always 0, as the data is read to the end.
        /// </summary>
        internal int Write(byte[] data, int offset, int count)
        {
            if (this.compress)
            {
                for (int i = offset; i < offset + count; i++)
                {
                    this.adlerA = (this.adlerA + data[i]) % 65521;
                    this.adlerB = (this.adlerB + this.adlerA) % 65521;
                }
                this.deflater.Write(data, offset, count);
            }
            else
            {
                this.compressed.Write(data, offset, count);
            }
            return 0;
        }

        /// <summary>
        /// Ends the input: compressing writes the last block and the Adler-32 checksum;
        /// decompressing skips the zlib header, when there is one, and inflates everything taken.
        /// </summary>
        internal void Finish()
        {
            if (this.compress)
            {
                this.deflater.Dispose();
                uint adler = (this.adlerB << 16) | this.adlerA;
                this.output.WriteByte((byte)(adler >> 24));
                this.output.WriteByte((byte)(adler >> 16));
                this.output.WriteByte((byte)(adler >> 8));
                this.output.WriteByte((byte)adler);
            }
            else
            {
                byte[] data = this.compressed.GetBuffer();
                int length = (int)this.compressed.Length;
                int start = 0;
                if (length >= 2 && (data[0] & 0x0F) == 8 && ((data[0] << 8) | data[1]) % 31 == 0)
                {
                    start = 2;
                }
                using (DeflateStream inflater = new DeflateStream(new MemoryStream(data, start, length - start), CompressionMode.Decompress))
                {
                    inflater.CopyTo(this.output);
                }
            }
        }

        /// <summary>
        /// Releases the buffers; the output stream stays open.
        /// </summary>
        internal void Release()
        {
            this.deflater = null;
            this.compressed = null;
        }

        #endregion
    }
}
