using System;
using System.IO;

namespace Mivoza.Pdf.Core.Filters
{
    /// <summary>
    /// Encodes a bilevel image with CCITT Group 4 (T.6) coding, as the CCITTFaxDecode filter reads
    /// it with K -1 and BlackIs1 false. The input holds packed rows, the first pixel in the high
    /// bit, each row padded to a whole byte, and a 1 bit marks a black pixel.
    /// </summary>
    internal class CcittEncoder
    {
        #region Code tables

        /// <summary>
        /// White terminating codes for runs 0 to 63 (T.4 table 2).
        /// </summary>
        internal static readonly string[] WhiteTerminatingCodes = new string[]
        {
            "00110101", "000111", "0111", "1000", "1011", "1100", "1110", "1111",
            "10011", "10100", "00111", "01000", "001000", "000011", "110100", "110101",
            "101010", "101011", "0100111", "0001100", "0001000", "0010111", "0000011", "0000100",
            "0101000", "0101011", "0010011", "0100100", "0011000", "00000010", "00000011", "00011010",
            "00011011", "00010010", "00010011", "00010100", "00010101", "00010110", "00010111", "00101000",
            "00101001", "00101010", "00101011", "00101100", "00101101", "00000100", "00000101", "00001010",
            "00001011", "01010010", "01010011", "01010100", "01010101", "00100100", "00100101", "01011000",
            "01011001", "01011010", "01011011", "01001010", "01001011", "00110010", "00110011", "00110100"
        };

        /// <summary>
        /// Black terminating codes for runs 0 to 63 (T.4 table 2).
        /// </summary>
        internal static readonly string[] BlackTerminatingCodes = new string[]
        {
            "0000110111", "010", "11", "10", "011", "0011", "0010", "00011",
            "000101", "000100", "0000100", "0000101", "0000111", "00000100", "00000111", "000011000",
            "0000010111", "0000011000", "0000001000", "00001100111", "00001101000", "00001101100", "00000110111", "00000101000",
            "00000010111", "00000011000", "000011001010", "000011001011", "000011001100", "000011001101", "000001101000", "000001101001",
            "000001101010", "000001101011", "000011010010", "000011010011", "000011010100", "000011010101", "000011010110", "000011010111",
            "000001101100", "000001101101", "000011011010", "000011011011", "000001010100", "000001010101", "000001010110", "000001010111",
            "000001100100", "000001100101", "000001010010", "000001010011", "000000100100", "000000110111", "000000111000", "000000100111",
            "000000101000", "000001011000", "000001011001", "000000101011", "000000101100", "000001011010", "000001100110", "000001100111"
        };

        /// <summary>
        /// White make-up codes for runs 64 to 1728 in steps of 64 (T.4 table 3).
        /// </summary>
        internal static readonly string[] WhiteMakeUpCodes = new string[]
        {
            "11011", "10010", "010111", "0110111", "00110110", "00110111", "01100100", "01100101",
            "01101000", "01100111", "011001100", "011001101", "011010010", "011010011", "011010100", "011010101",
            "011010110", "011010111", "011011000", "011011001", "011011010", "011011011", "010011000", "010011001",
            "010011010", "011000", "010011011"
        };

        /// <summary>
        /// Black make-up codes for runs 64 to 1728 in steps of 64 (T.4 table 3).
        /// </summary>
        internal static readonly string[] BlackMakeUpCodes = new string[]
        {
            "0000001111", "000011001000", "000011001001", "000001011011", "000000110011", "000000110100", "000000110101", "0000001101100",
            "0000001101101", "0000001001010", "0000001001011", "0000001001100", "0000001001101", "0000001110010", "0000001110011", "0000001110100",
            "0000001110101", "0000001110110", "0000001110111", "0000001010010", "0000001010011", "0000001010100", "0000001010101", "0000001011010",
            "0000001011011", "0000001100100", "0000001100101"
        };

        /// <summary>
        /// Make-up codes shared by both colours for runs 1792 to 2560 in steps of 64 (T.4 table 3).
        /// </summary>
        internal static readonly string[] ExtendedMakeUpCodes = new string[]
        {
            "00000001000", "00000001100", "00000001101", "000000010010", "000000010011", "000000010100", "000000010101",
            "000000010110", "000000010111", "000000011100", "000000011101", "000000011110", "000000011111"
        };

        /// <summary>
        /// Vertical mode codes for a1 - b1 from -3 to 3 (T.4 table 4).
        /// </summary>
        internal static readonly string[] VerticalCodes = new string[]
        {
            "0000010", "000010", "010", "1", "011", "000011", "0000011"
        };

        internal const string PassCode = "0001";
        internal const string HorizontalCode = "001";
        internal const string EndOfLineCode = "000000000001";

        #endregion

        #region Fields

        private int width;
        private int height;
        private Stream input;
        private PdfBlockStream output;
        private int bitBuffer;
        private int bitCount;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CcittEncoder class.
        /// </summary>
        /// <param name="width">Image width in pixels.</param>
        /// <param name="height">Image height in rows.</param>
        /// <param name="input">Packed rows, read from the current position.</param>
        internal CcittEncoder(int width, int height, Stream input)
        {
            this.width = width;
            this.height = height;
            this.input = input;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Codes every row against the one above it, the first against an all-white line, and ends
        /// the data with EOFB and zero bits up to a whole byte. Missing input reads as white.
        /// </summary>
        internal PdfBlockStream Encode()
        {
            this.output = new PdfBlockStream();
            this.bitBuffer = 0;
            this.bitCount = 0;
            int stride = (this.width + 7) / 8;
            byte[] row = new byte[stride];
            byte[] reference = new byte[stride];
            for (int y = 0; y < this.height; y++)
            {
                Array.Clear(row, 0, stride);
                int read = 0;
                while (read < stride)
                {
                    int n = this.input.Read(row, read, stride - read);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
                this.EncodeRow(row, reference);
                byte[] swap = reference;
                reference = row;
                row = swap;
            }
            this.WriteCode(EndOfLineCode);
            this.WriteCode(EndOfLineCode);
            if (this.bitCount > 0)
            {
                this.output.WriteByte((byte)(this.bitBuffer << (8 - this.bitCount)));
            }
            this.output.Position = 0;
            return this.output;
        }

        /// <summary>
        /// Colour of pixel x of a packed row, 1 for black; pixels outside the row are white.
        /// </summary>
        internal static int Pixel(byte[] row, int x, int width)
        {
            if (x < 0 || x >= width)
            {
                return 0;
            }
            return (row[x >> 3] >> (7 - (x & 7))) & 1;
        }

        /// <summary>
        /// The first changing element at or after start: a pixel whose colour differs from the one
        /// before it, or width when there is none.
        /// </summary>
        internal static int NextChange(byte[] row, int start, int width)
        {
            int x = start < 0 ? 0 : start;
            while (x < width && Pixel(row, x, width) == Pixel(row, x - 1, width))
            {
                x++;
            }
            return x;
        }

        /// <summary>
        /// b1, the first changing element of the reference line to the right of a0 whose colour
        /// is opposite to the colour of a0.
        /// </summary>
        internal static int FindB1(byte[] reference, int a0, int color, int width)
        {
            int b1 = NextChange(reference, a0 + 1, width);
            while (b1 < width && Pixel(reference, b1, width) == color)
            {
                b1 = NextChange(reference, b1 + 1, width);
            }
            return b1;
        }

        #endregion

        #region Private Methods

        private void EncodeRow(byte[] row, byte[] reference)
        {
            int a0 = -1;
            int color = 0;
            while (a0 < this.width)
            {
                int a1 = NextChange(row, a0 + 1, this.width);
                int b1 = FindB1(reference, a0, color, this.width);
                int b2 = NextChange(reference, b1 + 1, this.width);
                if (b2 < a1)
                {
                    this.WriteCode(PassCode);
                    a0 = b2;
                }
                else if (Math.Abs(a1 - b1) <= 3)
                {
                    this.WriteCode(VerticalCodes[a1 - b1 + 3]);
                    a0 = a1;
                    color = 1 - color;
                }
                else
                {
                    // When the row has no change after a1, a2 is the end of the row, not past it.
                    int a2 = Math.Min(NextChange(row, a1 + 1, this.width), this.width);
                    int start = a0 < 0 ? 0 : a0;
                    this.WriteCode(HorizontalCode);
                    this.WriteRun(a1 - start, color);
                    this.WriteRun(a2 - a1, 1 - color);
                    a0 = a2;
                }
            }
        }

        private void WriteRun(int run, int color)
        {
            while (run >= 2560)
            {
                this.WriteCode(ExtendedMakeUpCodes[12]);
                run -= 2560;
            }
            if (run >= 1792)
            {
                this.WriteCode(ExtendedMakeUpCodes[(run - 1792) / 64]);
            }
            else if (run >= 64)
            {
                this.WriteCode((color == 0 ? WhiteMakeUpCodes : BlackMakeUpCodes)[run / 64 - 1]);
            }
            this.WriteCode((color == 0 ? WhiteTerminatingCodes : BlackTerminatingCodes)[run % 64]);
        }

        private void WriteCode(string code)
        {
            for (int i = 0; i < code.Length; i++)
            {
                this.bitBuffer = (this.bitBuffer << 1) | (code[i] - '0');
                this.bitCount++;
                if (this.bitCount == 8)
                {
                    this.output.WriteByte((byte)this.bitBuffer);
                    this.bitBuffer = 0;
                    this.bitCount = 0;
                }
            }
        }

        #endregion
    }
}
