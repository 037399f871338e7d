using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Decodes LZWDecode data: codes of 9 to 12 bits, high bit first, 256 clears the table and
    /// 257 ends the data. With EarlyChange 1, the default, the code width grows one code early.
    /// </summary>
    internal class LineScope
    {
        #region Fields

        private PdfCosDictionary decodeParms;
        private int earlyChange;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LineScope class with the filter parameters, which may
        /// be null.
        /// </summary>
        internal LineScope(PdfCosDictionary decodeParms)
        {
            this.Reset(decodeParms);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Resets the decoder for a new run of data coded on its own, with the given parameters.
        /// </summary>
        internal void Reset(PdfCosDictionary decodeParms)
        {
            this.decodeParms = decodeParms;
            this.earlyChange = decodeParms != null ? decodeParms.GetIntegerOrDefault(PdfNames.EarlyChange, 1) : 1;
        }

        /// <summary>
        /// Decodes the stream from its current position, then applies the Predictor of the
        /// parameters, if any. Data that breaks off keeps what was decoded before it.
        /// </summary>
        internal PdfBlockStream Decode(Stream input)
        {
            PdfBlockStream output = new PdfBlockStream();
            byte[][] table = new byte[4096][];
            for (int i = 0; i < 256; i++)
            {
                table[i] = new byte[] { (byte)i };
            }
            int next = 258;
            int codeLength = 9;
            byte[] previous = null;
            int buffer = 0;
            int bits = 0;
            while (true)
            {
                while (bits < codeLength)
                {
                    int b = input.ReadByte();
                    if (b < 0)
                    {
                        return this.Finish(output);
                    }
                    buffer = (buffer << 8) | b;
                    bits += 8;
                }
                int code = (buffer >> (bits - codeLength)) & ((1 << codeLength) - 1);
                bits -= codeLength;
                if (code == 256)
                {
                    next = 258;
                    codeLength = 9;
                    previous = null;
                    continue;
                }
                if (code == 257)
                {
                    break;
                }
                byte[] entry;
                if (code < next && table[code] != null)
                {
                    entry = table[code];
                }
                else if (code == next && previous != null)
                {
                    entry = new byte[previous.Length + 1];
                    previous.CopyTo(entry, 0);
                    entry[previous.Length] = previous[0];
                }
                else
                {
                    break;
                }
                output.Write(entry, 0, entry.Length);
                if (previous != null && next < 4096)
                {
                    byte[] added = new byte[previous.Length + 1];
                    previous.CopyTo(added, 0);
                    added[previous.Length] = entry[0];
                    table[next++] = added;
                }
                previous = entry;
                if (next + this.earlyChange >= (1 << codeLength) && codeLength < 12)
                {
                    codeLength++;
                }
            }
            return this.Finish(output);
        }

        #endregion

        #region Private Methods

        private PdfBlockStream Finish(PdfBlockStream output)
        {
            output.Position = 0;
            if (this.decodeParms != null && this.decodeParms.GetIntegerOrDefault(PdfNames.Predictor, 1) > 1)
            {
                return ClientList.DecodePredictor(output, this.decodeParms);
            }
            return output;
        }

        #endregion
    }
}
