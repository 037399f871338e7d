namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// CRC-32 of PNG chunks (ISO 3309, polynomial 0xEDB88320 reflected, start and final XOR
    /// 0xFFFFFFFF), as the PNG specification defines it.
    /// </summary>
    internal class BuilderService
    {
        private static uint[] table;
        private uint crc = 0xFFFFFFFF;

        /// <summary>
        /// Adds count bytes of data from offset to the checksum.
        /// </summary>
        internal void Update(byte[] data, int offset, int count)
        {
            if (table == null)
            {
                uint[] values = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    values[n] = c;
                }
                table = values;
            }
            for (int i = offset; i < offset + count; i++)
            {
                this.crc = table[(this.crc ^ data[i]) & 0xFF] ^ (this.crc >> 8);
            }
        }

        /// <summary>
        /// The checksum of the data added so far.
        /// </summary>
        internal int Checksum
        {
            get
            {
                return (int)(this.crc ^ 0xFFFFFFFF);
            }
        }
    }
}
