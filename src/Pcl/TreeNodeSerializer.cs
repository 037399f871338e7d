/*
 * Writes PDF syntax as raw bytes to streams: a header, a Bates-number content stream, colour
 * operators, and numbers in plain decimal form. Every text writer narrows each character to its
 * low byte. The number writers follow every value with a space, so calls can be chained to build
 * operand lists before an operator. WriteColor builds on WriteNumbers, and WriteBatesNumbers
 * builds on WriteString plus a Flate compression step.
 */
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Graphics;

namespace Mivoza.Pdf.Pcl
{
    internal static class TreeNodeSerializer
    {
        /// <summary>
        /// version needs at least three characters; they replace bytes 5 to 7 of the fixed
        /// nine-byte line before it is written.
        /// </summary>
        internal static void WriteHeader(System.IO.Stream stream, string version)
        {
            byte[] array = new byte[] { 0x25, 0x50, 0x44, 0x46, 0x2D, 0x00, 0x00, 0x00, 0x0A };
            array[5] = (byte)version[0];
            array[6] = (byte)version[1];
            array[7] = (byte)version[2];
            stream.Write(array, 0, array.Length);

            // The second line is a leading byte, then each character of s shifted up by 0x80 and
            // narrowed to a byte, then 0x0A. As a result, buf is two bytes longer than s.
            string s = "\u201A\u00C4\u00F6\u201E\u00DC\u2026\u2020\u2021\u20AC\u2030Š\u2039Œ\n\u017DŽ";
            byte[] buf = new byte[s.Length + 2];
            buf[0] = 0x25;
            for (int index = 0; index < s.Length; ++index)
            {
                buf[index + 1] = (byte)(0x80 + s[index]);
            }
            buf[buf.Length - 1] = 0x0A;
            stream.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Writes a fixed prefix and the start of an artifact dictionary, then two text blocks with
        /// the same digits, one near the top and one near the bottom of rectangle. It then
        /// compresses the whole stream and marks it FlateDecode. Each block clips to a 100 by 14.5
        /// box at x = LLX + 2, with its bottom at URY - 25 or LLY + 5.
        /// </summary>
        internal static void WriteBatesNumbers(PdfCosStream cosStream, PdfStandardRectangle rectangle)
        {
            string s = "LTR \n0.501960784313726 0.501960784313726 0.501960784313726 rg\n";
            System.Collections.Generic.Dictionary<char, string> digitDict = new System.Collections.Generic.Dictionary<char, string>();
            digitDict['0'] = "/TT6 1 Tf\n0 0 0 rg\n";
            digitDict['1'] = "/TT5 1 Tf\n0 0 0 rg\n";
            digitDict['2'] = "/TT8 1 Tf\n0 0 0 rg\n";
            digitDict['3'] = "/TT3 1 Tf\n0 0 0 rg\n";
            digitDict['4'] = "/TT9 1 Tf\n0 0 0 rg\n";
            digitDict['5'] = "/TT2 1 Tf\n0 0 0 rg\n";
            digitDict['6'] = "/TT7 1 Tf\n0 0 0 rg\n";
            digitDict['7'] = "/TTE 1 Tf\n0 0 0 rg\n";
            digitDict['8'] = "/TT1 1 Tf\n0 0 0 rg\n";
            digitDict['9'] = "/TTD 1 Tf\n0 0 0 rg\n";
            digitDict['.'] = "/TTC 1 Tf\n0 0 0 rg\n";

            System.Collections.Generic.Dictionary<char, double> digitWidthDict = new System.Collections.Generic.Dictionary<char, double>();
            digitWidthDict['0'] = 14.06250;
            digitWidthDict['1'] = 3.125000;
            digitWidthDict['2'] = 13.81250;
            digitWidthDict['3'] = 11.515626;
            digitWidthDict['4'] = 14.71875;
            digitWidthDict['5'] = 12.421874;
            digitWidthDict['6'] = 13.46875;
            digitWidthDict['7'] = 14.12500;
            digitWidthDict['8'] = 13.937504;
            digitWidthDict['9'] = 13.593752;
            digitWidthDict['.'] = 3.812504;

            TreeNodeSerializer.WriteString(cosStream.InternalStream, "/Artifact <</Type /Pagination\n/Subtype /BatesN\n/Contents ");
            TreeNodeSerializer.WriteString(cosStream.InternalStream, "<<\n/Length 2 0 R\n>>\nstream\n");

            TreeNodeSerializer.WriteString(cosStream.InternalStream, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "q\n{0} {1} 100 14.5 re W n\nBT\n", rectangle.LLX + 2, rectangle.URY - 25));
            // s sets an rg fill with three equal components at the start of each block. Each
            // digit's own entry then selects a font at size 1 and sets a 0 0 0 rg fill.
            TreeNodeSerializer.WriteString(cosStream.InternalStream, s);
            TreeNodeSerializer.WriteString(cosStream.InternalStream, "1 0 0 1 3 3 Tm\n");
            // Each character of the literal digit string takes its font from digitDict and its
            // character spacing from digitWidthDict plus 1.5. For '3', 11.515626 + 1.5 =
            // 13.015626, which the 0.##### format writes as "13.01563 Tc".
            for (int n = 0; n < "221270925".Length; ++n)
            {
                string str = digitDict["221270925"[n]];
                TreeNodeSerializer.WriteString(cosStream.InternalStream, str);
                TreeNodeSerializer.WriteString(cosStream.InternalStream, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0:0.#####} Tc\n(\x1234\x1234) Tj", digitWidthDict["221270925"[n]] + 1.5));
            }
            TreeNodeSerializer.WriteString(cosStream.InternalStream, "ET\nQ\n");

            TreeNodeSerializer.WriteString(cosStream.InternalStream, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "q\n{0} {1} 100 14.5 re W n\nBT\n", rectangle.LLX + 2, rectangle.LLY + 5));
            TreeNodeSerializer.WriteString(cosStream.InternalStream, s);
            TreeNodeSerializer.WriteString(cosStream.InternalStream, "1 0 0 1 3 3 Tm\n");
            for (int i2 = 0; i2 < "221270925".Length; ++i2)
            {
                string str = digitDict["221270925"[i2]];
                TreeNodeSerializer.WriteString(cosStream.InternalStream, str);
                TreeNodeSerializer.WriteString(cosStream.InternalStream, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0:0.#####} Tc\n(\x1234\x1234) Tj", digitWidthDict["221270925"[i2]] + 1.5));
            }
            TreeNodeSerializer.WriteString(cosStream.InternalStream, "ET\nQ\n");

            // The stream is rewound before CompressFlate, and the result replaces InternalStream,
            // so the Filter entry set afterwards describes the compressed bytes.
            cosStream.InternalStream.Position = 0;

            cosStream.InternalStream = ClientList.CompressFlate(cosStream.InternalStream);

            cosStream[PdfNames.Filter] = PdfNames.FlateDecode;
        }

        /// <summary>
        /// Writes count colour components from values starting at offset, then the colour operator
        /// for that count: G, RG or K to stroke, g, rg or k to fill; other counts add no operator.
        /// </summary>
        internal static void WriteColor(this System.IO.Stream stream, double[] values, int offset, int count, bool useDecimals)
        {
            // Operands come first, each followed by a space. For example, values {0.5, 0, 1} with
            // count 3 and useDecimals false give "0.5 0 1 rg\n".
            WriteNumbers(stream, values, offset, count);
            switch (count)
            {
                case 1:
                    WriteString(stream, useDecimals ? "G\n" : "g\n");
                    break;
                case 4:
                    WriteString(stream, useDecimals ? "K\n" : "k\n");
                    break;
                case 3:
                    WriteString(stream, useDecimals ? "RG\n" : "rg\n");
                    break;
            }
        }

        /// <summary>
        /// Each character is written as its low byte, so characters above 0xFF lose their upper
        /// byte.
        /// </summary>
        internal static void WriteString(this System.IO.Stream stream, string text)
        {
            for (int i = 0; i < text.Length; ++i)
            {
                stream.WriteByte((byte)text[i]);
            }
        }
  
        /// <summary>
        /// Uses the same narrowing as WriteString, for a character array; no separator is added.
        /// </summary>
        internal static void WriteChars(System.IO.Stream stream, params char[] chars)
        {
            for (int i = 0; i < chars.Length; ++i)
            {
                stream.WriteByte((byte)chars[i]);
            }
        }

        /// <summary>
        /// Suited to single-digit values only: the minus sign is written, followed by the digit of
        /// the absolute value, so -3 produces '-' followed by '3'.
        /// </summary>
        internal static void WriteDigits(System.IO.Stream stream, params sbyte[] values)
        {
            for (int i = 0; i < values.Length; ++i)
            {
                if (values[i] < 0)
                {
                    stream.WriteByte(0x2D);
                }
                stream.WriteByte((byte)('0' + (values[i] < 0 ? -values[i] : values[i])));
                stream.WriteByte(0x20);
            }
        }
     
        internal static void WriteNumbers(this System.IO.Stream stream, params double[] values)
        {
            WriteNumbers(stream, values, 0, values.Length);
        }
   
        /// <summary>
        /// Writes count values starting at offset in fixed-point form with up to eight decimals,
        /// truncated rather than rounded, with trailing fractional zeros dropped and no exponent.
        /// For example, -2.25 becomes "-2.25" and 1 becomes "1".
        /// </summary>
        internal static void WriteNumbers(System.IO.Stream stream, double[] values, int offset, int count)
        {
            byte[] buffer = new byte[128];
            for (int i = 0; i < count; ++i)
            {
                // Scaling by 1e9, taking the magnitude and dividing by 10 keeps eight fractional
                // digits. A magnitude that truncates to zero here, such as 1e-9, is written as a
                // bare "0" with no sign.
                long l = (long)(values[i + offset] * 1e9);

                if (l < 0)
                    l = -l;

                l /= 10;

                if (l == 0)
                {
                    stream.WriteByte(0x30);
                }
                else
                {
                    int j = buffer.Length - 1;
                    int k = 0;

                    // The low eight digits are the fraction, filled right to left from the end of
                    // buffer. k marks the lowest non-zero digit, so trailing zeros are not
                    // written. For 0.5, l is 50000000, giving seven zeros and then 5, and k points
                    // at the 5.
                    for (int n = 0; n < 8; ++n)
                    {
                        byte b = (byte)(l % 10);
                        l /= 10;
                        buffer[j] = (byte)(b + 0x30);

                        if (b != 0 && k == 0)
                            k = j;

                        --j;
                    }

                    // A decimal point is added only when some fractional digit is non-zero.
                    // Otherwise k moves to where the last integer digit will go and the fraction
                    // is dropped, so 1 gives "1" rather than "1.00000000".
                    if (k != 0)
                    {
                        buffer[j] = 0x2E;
                        --j;
                    }
                    else
                        k = j;

                    byte digit;
                    // The integer part is written leftward, at least one digit, so 0.5 gets its
                    // leading "0". The minus sign is placed in front of it, and buffer from j
                    // through k is then written.
                    while (true)
                    {
                        digit = (byte)(l % 10);
                        l /= 10;
                        buffer[j] = (byte)(digit + 0x30);

                        if (l == 0)
                        {
                            if (values[i + offset] < 0)
                            {
                                --j;
                                buffer[j] = 0x2D;
                            }
                            break;
                        }

                        --j;
                    }

                    stream.Write(buffer, j, k - j + 1);
                }
                stream.WriteByte(0x20);
            }
        }

        /// <summary>
        /// Writes whole numbers as signed decimal text, each followed by a space; for example, -120
        /// becomes "-120 ". The value itself is never negated, so the full long range can be
        /// written.
        /// </summary>
        internal static void WriteIntegers(System.IO.Stream stream, params long[] values)
        {
            byte[] buffer = new byte[128];
            for (int i = 0; i < values.Length; ++i)
            {
                long l = values[i];

                if (l == 0)
                {
                    stream.WriteByte(0x30);
                }
                else
                {
                    int j = buffer.Length;

                    while (l != 0)
                    {
                        // For negative values the remainder is negative, so its magnitude is
                        // taken as the digit.
                        byte digit = (byte)System.Math.Abs(l % 10);
                        l /= 10;
                        --j;
                        buffer[j] = (byte)(digit + 0x30);
                    }

                    if (values[i] < 0)
                    {
                        --j;
                        buffer[j] = 0x2D;
                    }

                    stream.Write(buffer, j, (buffer.Length - j));
                }
                stream.WriteByte(0x20);
            }
        }
    }
}
