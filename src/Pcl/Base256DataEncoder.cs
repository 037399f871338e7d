using System;

namespace Mivoza.Pdf.Pcl
{
    //Data Matrix Base 256 encodation
    internal class Base256DataEncoder : BarcodeDataEncoder
    {
        internal Base256DataEncoder() : base() { }

        /// <summary>
        /// Adds a position-dependent value of 1 to 255 and wraps above 255. E.g. position 1: 149 *
        /// 2 = 298, mod 255 = 43, plus 1 = 44; data 250 gives 294, wrapped to 38.
        /// </summary>
        private byte Randomize(int data, int position)
        {
            // (149 * PositionInSequenceIncrmentedby1 mod 255) + 1
            int tempBytes = (149 * (position + 1) % 255) + 1;
            int temp = data + tempBytes;
            if (temp <= 255)
                return (byte)temp;
            else
                return (byte)(temp - 256);
        }

        internal override byte[] Encode(byte[] data)
        {
            if (data == null) return null;

            // transform data according to the Base 256 encodation

            int dataBytes = 1;
            if (data.Length > 249)                                     // a length above 249 is stored in two bytes
            {
                dataBytes++;
            }

            byte[] resultData = new byte[1 + dataBytes + data.Length];  // length of data + Latch Byte(1 byte) + dataBytes(= count lengthIndicator + data)
            resultData[0] = 231;                                        // Switches into Base 256 mode using latch codeword. 

            // if length of data is in the range 0-249
            if (data.Length <= 249)
            {
                // A length of 0 to 249 fits in the single length byte.
                resultData[1] = (byte)data.Length;   // data length         
            }
            else // if data length is higher than 249, then length should split. 
            {
                // E.g. a length of 300 is stored as 300 / 250 + 249 = 250, then 300 % 250 = 50.
                resultData[1] = (byte)(data.Length / 250 + 249);     // data length is carried
                resultData[2] = (byte)(data.Length % 250);              // data length is carried by two consecutive code word
            }

            // concatenate data to the latch byte and length data

            Array.Copy(data, 0, resultData, 1 + dataBytes, data.Length);


            // randomize the bytes following the latch codeword

            for (int i = 1; i < resultData.Length; i++)
            {
                // The loop starts at 1, so the latch 231 stays as is. The position passed is the
                // index in this array, counted from the latch.
                resultData[i] = Randomize(resultData[i], i);
            }

            return resultData;

        }

    }
}
