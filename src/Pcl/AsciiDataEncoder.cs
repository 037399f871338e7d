/*
 * Maps each input byte to Data Matrix ASCII codewords. A byte below 128 becomes one codeword, its
 * value plus 1. A byte from 128 up becomes two codewords, the upper shift 235 followed by its
 * value minus 127.
 */
using System.Linq;
using System.IO;


namespace Mivoza.Pdf.Pcl
{
    // Data Matrix ASCII encodation
    internal class AsciiDataEncoder : BarcodeDataEncoder
    {
        internal AsciiDataEncoder() : base() { }

        internal override byte[] Encode(byte[] data)
        {
            if (data == null) return null;

            // value + 1, extended values are preceded by the upper shift codeword
            MemoryStream resultData = new MemoryStream();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < 128)
                {
                    resultData.WriteByte((byte)(data[i] + 1));
                }
                else
                {
                    resultData.WriteByte(235);
                    // Example: input 200 gives 235, then 200 - 128 + 1 = 73.
                    resultData.WriteByte((byte)((data[i] - 128) + 1));
                }
            }

            return resultData.ToArray();
        }
    }
}
