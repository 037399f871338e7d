using System;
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

            // padding "0" if its length is odd
            byte[] paddingData = data;
            if (data.Length % 2 == 1)
            {
                paddingData = new byte[data.Length + 1];
                paddingData[0] = (byte)'0';
                Array.Copy(data, 0, paddingData, 1, data.Length);
            }

            // every pair of digits is compressed into one codeword.
            // eg: "999129012345678901" -> "99" "91" "29" "01" "23" "45" "67" "89" "01"

            byte[] resultData = new byte[paddingData.Length / 2];

            // compress the integer digit data to bytes
            for (int i = 0; i < resultData.Length; i++)
            {
                if (paddingData[2 * i] < '0' || paddingData[2 * i] > '9')
                    throw new PdfBarcodeException(XmlFileSite.SaveToolbox(227077) + 2 * i);

                if (paddingData[2 * i + 1] < '0' || paddingData[2 * i + 1] > '9')
                    throw new PdfBarcodeException(XmlFileSite.SaveToolbox(227077) + (2 * i + 1));

                resultData[i] = (byte)((paddingData[2 * i] - '0') * 10 + (paddingData[2 * i + 1] - '0') + 130);

            }
            return resultData;
        }
    }
}
