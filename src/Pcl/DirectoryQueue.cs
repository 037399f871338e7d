/*
 * Copies the whole stream into a byte array and walks it bit by bit through bitPosition and
 * ReadBit. Each row is decoded into a scratch line, either as alternating runs or against the
 * previously decoded row. The scratch line and the reference row then swap, and the row is written
 * out. Internally a set bit is black: Fill only ever sets bits, and WriteRow inverts the rows on
 * output unless BlackIs1 is true. The run-code tables are built on first use and shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Filters;

namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Decodes CCITTFaxDecode data: Group 3 one-dimensional coding (K 0), mixed one- and
    /// two-dimensional coding (K above 0) and Group 4 coding (K below 0). Rows come out packed,
    /// the first pixel in the high bit, black as 1 when BlackIs1 is true and as 0 otherwise.
    /// </summary>
    internal class DirectoryQueue
    {
        #region Fields

        /// <summary>
        /// The key is the code's bit length shifted left 16, ORed with the code's value, and the
        /// entry is its run length. whiteRuns is assigned last in GetTable because a non-null
        /// whiteRuns is what marks both tables as built.
        /// </summary>
        private static Dictionary<int, int> whiteRuns;
        private static Dictionary<int, int> blackRuns;

        /// <summary>
        /// The sign of K picks the coding: 0 is one-dimensional only, above 0 mixes both codings
        /// with a tag bit per row, and below 0 is two-dimensional only with no EOLs.
        /// </summary>
        private int k;
        private int columns;
        /// <summary>
        /// Zero or less means no row limit and decoding runs until the data ends.
        /// </summary>
        private int rows;
        private bool blackIs1;
        private bool byteAlign;

        /// <summary>
        /// The whole input is held here so that SkipEndOfLine and PeekEndOfLine can look ahead and
        /// then rewind bitPosition.
        /// </summary>
        private byte[] data;
        /// <summary>
        /// This counts bits from the high bit of byte 0 and may run past the end of the data.
        /// </summary>
        private long bitPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads K, Columns, Rows, BlackIs1 and EncodedByteAlign from the filter parameters; a
        /// missing dictionary or entry takes the filter's default.
        /// </summary>
        internal DirectoryQueue(PdfCosDictionary decodeParms)
        {
            // Without a parameters dictionary, K is 0 and Columns is 1728, Rows stays 0 (no
            // limit), and BlackIs1 and EncodedByteAlign stay false.
            this.k = 0;
            this.columns = 1728;
            if (decodeParms != null)
            {
                this.k = decodeParms.GetIntegerOrDefault(PdfNames.K, 0);
                this.columns = decodeParms.GetIntegerOrDefault(PdfNames.Columns, 1728);
                this.rows = decodeParms.GetIntegerOrDefault(PdfNames.Rows, 0);
                this.blackIs1 = decodeParms.GetKeyValueAsBool(PdfNames.BlackIs1, false);
                this.byteAlign = decodeParms.GetBooleanOrDefault(PdfNames.EncodedByteAlign, false);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Decodes the stream from its current position. Decoding ends at EOFB or RTC, after Rows
        /// rows, or where the data runs out or stops making sense; the rows decoded so far are
        /// kept.
        /// </summary>
        internal PdfBlockStream Decode(Stream input)
        {
            MemoryStream buffer = new MemoryStream();
            input.CopyTo(buffer);
            this.data = buffer.ToArray();
            this.bitPosition = 0;

            PdfBlockStream output = new PdfBlockStream();
            // For example, 1728 columns give 216 bytes per row, and 10 columns give 2 bytes with 6
            // unused low bits.
            int stride = (this.columns + 7) / 8;
            // The reference row starts all zero, an all-white row, which is what the first
            // two-dimensional row is decoded against.
            byte[] reference = new byte[stride];
            byte[] line = new byte[stride];
            long totalBits = (long)this.data.Length * 8;
            int rowCount = 0;
            // With a width of zero or less the loop never runs, so no rows are decoded.
            while ((this.rows <= 0 || rowCount < this.rows) && this.bitPosition < totalBits && this.columns > 0)
            {
                long rowStart = this.bitPosition;
                // With EncodedByteAlign, each Group 4 row starts on a byte boundary.
                if (this.byteAlign && this.k < 0)
                {
                    this.Align();
                }
                bool twoDimensional = this.k < 0;
                if (this.k >= 0)
                {
                    // With EncodedByteAlign an EOL ends on a byte boundary; zeros that run past
                    // one are fill bits and the leading zeros of the row's first code.
                    if (this.SkipEndOfLine() && (!this.byteAlign || (this.bitPosition & 7) == 0))
                    {
                        // An EOL directly after another one marks the end of the data, so decoding
                        // stops instead of reading it as a row.
                        if (this.PeekEndOfLine())
                        {
                            break;
                        }
                    }
                    else if (this.byteAlign)
                    {
                        // When no EOL ended on a byte boundary, decoding rewinds to the row start,
                        // skips fill bits to the next byte and takes an optional EOL from there.
                        this.bitPosition = rowStart;
                        this.Align();
                        this.SkipEndOfLine();
                    }
                    if (this.k > 0)
                    {
                        // With K above 0, the bit after the EOL is the row's tag: 1 means
                        // one-dimensional coding and 0 means two-dimensional.
                        twoDimensional = this.ReadBit() == 0;
                    }
                }
                else if (this.PeekEndOfLine())
                {
                    break;
                }

                // The line must be cleared, because Fill only sets black bits and white pixels
                // rely on zeros.
                Array.Clear(line, 0, stride);
                bool complete = twoDimensional ? this.DecodeTwoDimensional(line, reference) : this.DecodeOneDimensional(line);
                // ReadBit returns zeros past the end of the data, so a row that needed those
                // invented bits is dropped rather than written.
                if (!complete || this.bitPosition > totalBits)
                {
                    break;
                }
                // The new row becomes the reference for the next row, and the old reference
                // becomes scratch space that is cleared before its next use.
                byte[] swap = reference;
                reference = line;
                line = swap;
                this.WriteRow(output, reference, stride);
                rowCount++;
                // A row that consumed no bits would be decoded again and again, so decoding stops.
                if (this.bitPosition == rowStart)
                {
                    break;
                }
            }
            // The position is rewound so that the caller reads the rows from the start.
            output.Position = 0;
            return output;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// With BlackIs1 false, each byte is inverted so that black comes out as 0: a row byte 0xF0
        /// (four black pixels, then four white) is written as 0x0F.
        /// </summary>
        private void WriteRow(Stream output, byte[] row, int stride)
        {
            for (int i = 0; i < stride; i++)
            {
                output.WriteByte(this.blackIs1 ? row[i] : (byte)~row[i]);
            }
        }

        /// <summary>
        /// Runs alternate from white, so a row that starts black begins with a white run of 0. A
        /// run longer than the space left is clipped by Fill and also ends the loop. An unknown
        /// code returns false.
        /// </summary>
        private bool DecodeOneDimensional(byte[] line)
        {
            int a0 = 0;
            int color = 0;
            while (a0 < this.columns)
            {
                int run = this.ReadRun(color);
                if (run < 0)
                {
                    return false;
                }
                Fill(line, a0, a0 + run, color, this.columns);
                a0 += run;
                color = 1 - color;
            }
            return true;
        }

        /// <summary>
        /// a0 starts at -1, before the first pixel, and start clamps it to 0 for filling.
        /// </summary>
        private bool DecodeTwoDimensional(byte[] line, byte[] reference)
        {
            int a0 = -1;
            int color = 0;
            while (a0 < this.columns)
            {
                int b1 = CcittEncoder.FindB1(reference, a0, color, this.columns);
                int b2 = CcittEncoder.NextChange(reference, b1 + 1, this.columns);
                int start = a0 < 0 ? 0 : a0;
                int mode = this.ReadMode();
                if (mode == 4)
                {
                    // Pass mode fills from start to b2 in the current colour and keeps that colour
                    // for the next code.
                    Fill(line, start, b2, color, this.columns);
                    a0 = b2;
                }
                else if (mode == 5)
                {
                    // Horizontal mode reads one run in the current colour and one in the other.
                    // After both runs the colour is back where it began, so it is not flipped.
                    int run1 = this.ReadRun(color);
                    int run2 = run1 < 0 ? -1 : this.ReadRun(1 - color);
                    if (run2 < 0)
                    {
                        return false;
                    }
                    Fill(line, start, start + run1, color, this.columns);
                    Fill(line, start + run1, start + run1 + run2, 1 - color, this.columns);
                    a0 = start + run1 + run2;
                }
                else if (mode >= -3 && mode <= 3)
                {
                    // In vertical mode, a1 is b1 moved by the offset: b1 = 10 with mode -1 gives
                    // a1 = 9, so pixels from start up to 8 take the current colour and the colour
                    // then flips.
                    int a1 = b1 + mode;
                    // An a1 left of the current start contradicts the row decoded so far, so the
                    // row is given up.
                    if (a1 < start)
                    {
                        return false;
                    }
                    Fill(line, start, a1, color, this.columns);
                    a0 = a1;
                    color = 1 - color;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only colour 1 (black) sets bits, and white is left to the cleared line. `to` is clipped
        /// to the width, and an empty or reversed range does nothing. For example, from 3 to 6 in
        /// black sets bits 0x10, 0x08 and 0x04, so byte 0 becomes 0x1C.
        /// </summary>
        private static void Fill(byte[] line, int from, int to, int color, int width)
        {
            if (color == 0)
            {
                return;
            }
            if (to > width)
            {
                to = width;
            }
            for (int x = from; x < to; x++)
            {
                line[x >> 3] |= (byte)(0x80 >> (x & 7));
            }
        }

        /// <summary>
        /// Reads a two-dimensional mode: -3 to 3 for vertical, 4 for pass, 5 for horizontal and
        /// -100 for a code that is none of these.
        /// </summary>
        private int ReadMode()
        {
            // Bits are collected one at a time and compared after each bit, so the first mode code
            // the bits match is taken. A vertical code's index minus 3 gives its offset, so the
            // entry at index 3 means offset 0. Seven bits without a match give -100.
            string code = string.Empty;
            while (code.Length < 7)
            {
                code += (char)('0' + this.ReadBit());
                if (code == CcittEncoder.PassCode)
                {
                    return 4;
                }
                if (code == CcittEncoder.HorizontalCode)
                {
                    return 5;
                }
                int index = Array.IndexOf(CcittEncoder.VerticalCodes, code);
                if (index >= 0)
                {
                    return index - 3;
                }
            }
            return -100;
        }

        /// <summary>
        /// Reads make-up codes and the terminating code of one run; -1 when no code matches.
        /// </summary>
        private int ReadRun(int color)
        {
            // Codes are tried from 1 to 13 bits. Putting the length in the key keeps codes such as
            // "01" and "001" apart even though their values are equal: "0111" gives the key (4 <<
            // 16) | 7 = 262151.
            Dictionary<int, int> table = GetTable(color);
            int total = 0;
            while (true)
            {
                int code = 0;
                int run = -1;
                for (int length = 1; length <= 13 && run < 0; length++)
                {
                    code = (code << 1) | this.ReadBit();
                    if (!table.TryGetValue((length << 16) | code, out run))
                    {
                        run = -1;
                    }
                }
                if (run < 0)
                {
                    return -1;
                }
                total += run;
                // Runs below 64 are terminating codes that end the run. Larger runs are make-up
                // codes, and further codes follow and are added: a make-up 128 and then a
                // terminating 5 give 133.
                if (run < 64)
                {
                    return total;
                }
            }
        }

        private static Dictionary<int, int> GetTable(int color)
        {
            if (whiteRuns == null)
            {
                Dictionary<int, int> white = new Dictionary<int, int>();
                Dictionary<int, int> black = new Dictionary<int, int>();
                for (int i = 0; i < 64; i++)
                {
                    // Terminating code i stands for a run of i, make-up code i for (i + 1) * 64,
                    // and the extended make-up codes, shared by both colours, for 1792 and up in
                    // steps of 64.
                    AddCode(white, CcittEncoder.WhiteTerminatingCodes[i], i);
                    AddCode(black, CcittEncoder.BlackTerminatingCodes[i], i);
                }
                for (int i = 0; i < CcittEncoder.WhiteMakeUpCodes.Length; i++)
                {
                    AddCode(white, CcittEncoder.WhiteMakeUpCodes[i], (i + 1) * 64);
                    AddCode(black, CcittEncoder.BlackMakeUpCodes[i], (i + 1) * 64);
                }
                for (int i = 0; i < CcittEncoder.ExtendedMakeUpCodes.Length; i++)
                {
                    AddCode(white, CcittEncoder.ExtendedMakeUpCodes[i], 1792 + i * 64);
                    AddCode(black, CcittEncoder.ExtendedMakeUpCodes[i], 1792 + i * 64);
                }
                blackRuns = black;
                whiteRuns = white;
            }
            return color == 0 ? whiteRuns : blackRuns;
        }

        private static void AddCode(Dictionary<int, int> table, string code, int run)
        {
            table[(code.Length << 16) | Convert.ToInt32(code, 2)] = run;
        }

        /// <summary>
        /// Skips fill bits and an EOL code if they come next; returns whether one was skipped.
        /// </summary>
        private bool SkipEndOfLine()
        {
            long start = this.bitPosition;
            int zeros = 0;
            while (this.bitPosition < (long)this.data.Length * 8 && this.ReadBit() == 0)
            {
                zeros++;
            }
            // Eleven or more zeros followed by the 1 that stopped the loop form an EOL, and any
            // zeros beyond eleven are fill bits. Data that ends after eleven or more zeros also
            // counts. Fewer zeros mean no EOL, and the position is restored.
            if (zeros >= 11)
            {
                return true;
            }
            this.bitPosition = start;
            return false;
        }

        /// <summary>
        /// This looks for exactly eleven zeros followed by a 1, with no fill bits allowed, and
        /// always restores the position.
        /// </summary>
        private bool PeekEndOfLine()
        {
            long start = this.bitPosition;
            bool found = true;
            for (int i = 0; i < 12 && found; i++)
            {
                found = this.ReadBit() == (i == 11 ? 1 : 0);
            }
            this.bitPosition = start;
            return found;
        }

        private void Align()
        {
            // Rounds up to a multiple of 8: bit 13 moves to 16, and 16 stays at 16.
            this.bitPosition = (this.bitPosition + 7) & ~7L;
        }

        /// <summary>
        /// Reads the next bit; past the end of the data it reads 0 and still moves on, so the
        /// caller sees the overrun.
        /// </summary>
        private int ReadBit()
        {
            long index = this.bitPosition >> 3;
            int bit = 0;
            if (index < this.data.Length)
            {
                // Bits are taken from the high end of each byte first: bit position 10 reads byte
                // 1 shifted right by 5.
                bit = (this.data[index] >> (7 - (int)(this.bitPosition & 7))) & 1;
            }
            this.bitPosition++;
            return bit;
        }

        #endregion
    }
}
