using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    // handle the numeric input data
    internal class NumericDataEncoder : BarcodeDataEncoder
    {
        internal NumericDataEncoder() : base() { }



        internal override byte[] Encode(byte[] data)
        {
            if (data == null) return null;

            // every pair of digits is compressed into one codeword, the pair's value plus 130; an
            // odd last digit is an ASCII codeword of its own, its character code plus 1.
            // eg: "12345" -> "12" "34" '5', that is 142 164 54

            byte[] resultData = new byte[(data.Length + 1) / 2];

            // compress the integer digit data to bytes
            for (int i = 0; i < resultData.Length; i++)
            {
                // On a non-digit, the message has the index of the offending byte appended.
                if (data[2 * i] < '0' || data[2 * i] > '9')
                    throw new PdfBarcodeException(XmlFileSite.SaveToolbox(227077) + 2 * i);

                // An odd final digit becomes an ASCII codeword; it fills the last slot, so the
                // loop ends.
                if (2 * i + 1 == data.Length)
                {
                    resultData[i] = (byte)(data[2 * i] + 1);
                    break;
                }

                if (data[2 * i + 1] < '0' || data[2 * i + 1] > '9')
                    throw new PdfBarcodeException(XmlFileSite.SaveToolbox(227077) + (2 * i + 1));

                // Pairs 00 to 99 give codewords 130 to 229.
                resultData[i] = (byte)((data[2 * i] - '0') * 10 + (data[2 * i + 1] - '0') + 130);

            }
            return resultData;
        }
    }
}
