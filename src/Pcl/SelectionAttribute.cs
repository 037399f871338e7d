/*
 * Returns a stream's bytes after a four-byte header, inverting each when bit 32 of the fourth
 * header byte is clear.
 */
using System.IO;

namespace Mivoza.Pdf.Pcl
{
    internal class SelectionAttribute
    {
        public SelectionAttribute()
        {
        }

        internal static byte[] UpdateResource(long key, Stream stream)
        {
            int i;
            for (i = 1; i < 4; i++)
            {
                stream.ReadByte();
            }

            ushort selection = (ushort)stream.ReadByte();

            // Negating makes the test below fire when the stored bit is clear, e.g. 0x00 inverts
            // the payload, 0x20 keeps it.
            selection = (ushort)~selection;

            byte[] buffer = new byte[stream.Length - stream.Position];

            stream.Read(buffer, 0, buffer.Length);

            if ((selection & 32) != 0)
            {
                for (int j = 0; j < buffer.Length; j++)
                {
                    buffer[j] = (byte)~buffer[j];
                }
            }

            return buffer;
        }
    }
}
