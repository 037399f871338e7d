/*
 * Reads a PFB Type 1 font from the stream's current position. It checks three segment headers in
 * turn (marker 128, then types 1, 2, 1) and writes each segment's bytes, without headers, end to
 * end into one block stream. lengths gets the length each header declares.
 */
namespace Mivoza.Pdf.Pcl
{
    using System;
    using System.IO;
    using Mivoza.Pdf.Core;

    /// <summary>
    /// Represents the PFB file reader.
    /// </summary>
    internal class PfbFileReader
    {
        public PfbFileReader()
        {
        }

        internal static PdfBlockStream Read(Stream stream, out int[] lengths)
        {
            int streamLength = (int)stream.Length;

            int length = 0;
            PdfBlockStream destination = new PdfBlockStream();

            lengths = new int[3];

            byte[] pfbSegmentValue = new byte[] { 1, 2, 1 };

            for (int i = 0; i < 3; i++)
            {
                if (stream.ReadByte() != 128)
                {
                    throw new Exception("PFB segment " + i + ": invalid segment start");
                }

                if (stream.ReadByte() != pfbSegmentValue[i])
                {
                    throw new Exception("PFB segment " + i + ": invalid segment type");
                }

                // The length is 4 bytes, low byte first: bytes 10 27 00 00 (hex) give 0x2710 =
                // 10000.
                length = stream.ReadByte();
                length += stream.ReadByte() << 8;
                length += stream.ReadByte() << 16;
                length += stream.ReadByte() << 24;
                lengths[i] = length;

                //Some PFB files read lengths[2] incorrectly, this is attempt to fix this issue.
                int currentRead = length;
                if (i == 2)
                {
                    // 18 is the three 6-byte headers (marker, type and 4 length bytes). For
                    // example, a 5000-byte file with segments of 1000 and 3000 gives 5000 - 18 -
                    // 1000 - 3000 = 982 bytes here, while lengths[2] keeps the declared value.
                    currentRead = streamLength - 18 - lengths[0] - lengths[1];
                }

                byte[] bytes = new byte[currentRead];
                stream.Read(bytes, 0, bytes.Length);
                destination.Write(bytes, 0, currentRead);
            }

            return destination;
        }
    }
}
