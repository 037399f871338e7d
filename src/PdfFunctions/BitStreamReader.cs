using System.IO;

namespace Mivoza.Pdf.PdfFunctions
{
    /// <summary>
    /// Reads values of a given bit width from a stream, most significant bit first, as the samples
    /// of a sampled function are packed. A byte is taken from the stream only when its bits are
    /// needed.
    /// </summary>
    internal class BitStreamReader
    {
        private Stream stream;

        /// <summary>
        /// The byte whose low bitsLeft bits are not read yet.
        /// </summary>
        private int currentByte;

        private int bitsLeft;

        /// <summary>
        /// Initializes a new instance of the BitStreamReader class.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        internal BitStreamReader(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Reads the next count bits (at most 32) as an unsigned number. Past the end of the stream
        /// the missing bits read as 0.
        /// </summary>
        /// <param name="count">The number of bits to read.</param>
        /// <returns>The value of the bits.</returns>
        internal uint ReadBits(int count)
        {
            uint value = 0;

            while (count > 0)
            {
                if (this.bitsLeft == 0)
                {
                    int b = this.stream.ReadByte();
                    this.currentByte = b < 0 ? 0 : b;
                    this.bitsLeft = 8;
                }

                int take = count < this.bitsLeft ? count : this.bitsLeft;
                int shift = this.bitsLeft - take;

                value = (value << take) | (uint)((this.currentByte >> shift) & ((1 << take) - 1));

                this.bitsLeft -= take;
                count -= take;
            }

            return value;
        }
    }
}
