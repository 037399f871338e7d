/*
 * Computes Reed-Solomon check values over a Galois field of fieldSize elements reduced by the
 * primitive polynomial. Each ComputeErrorCorrection overload builds exponent and log tables and
 * multiplies out a generator polynomial with roots 2^1 through 2^correctionCount. It then divides
 * the data by that polynomial. The byte version holds values up to 255 and the short version
 * larger ones.
 */
namespace Mivoza.Pdf.Pcl
{
    internal class TextFileSet
    {
        protected TextFileSet()
        {
        }

        private static int Multiply(
            int left, int right, int logTable, int[] expTable, int fieldSize)
        {
            return 0;
        }

        /// <summary>
        /// Multiplication through logs: a zero operand returns 0 before the tables are read, so the
        /// d[0] sentinel is never used.
        /// </summary>
        private static int Multiply(
            int left, int right, int[] logTable, int[] expTable, int fieldSize)
        {
            if (left == 0 || right == 0)
                return 0;

            return expTable[(logTable[left] + logTable[right]) % (fieldSize - 1)];
        }

        /// <summary>
        /// Processes the whole array.
        /// </summary>
        public static byte[] ComputeErrorCorrection(byte[] data, int correctionCount, int fieldSize, int primitive)
        {
            return ComputeErrorCorrection(data, data.Length, correctionCount, fieldSize, primitive);
        }

        public static byte[] ComputeErrorCorrection(byte[] data
            , int dataLength, int correctionCount, int fieldSize, int primitive)
        {
            int i, j;
            int k;
            int[] d = new int[fieldSize];
            int[] e = new int[fieldSize];
            d[0] = 1 - fieldSize;
            e[0] = 1;
            // e[i] is 2 to the power i, reduced by XOR with primitive on reaching fieldSize; for
            // fieldSize 16 and primitive 19 this gives 2, 4, 8, then 16 ^ 19 = 3. d inverts e to
            // give logs.
            for (i = 1; i < fieldSize; i++)
            {
                e[i] = e[i - 1] * 2;
                if (e[i] >= fieldSize)
                    e[i] = e[i] ^ primitive;

                d[e[i]] = i;
            }
            int[] n = new int[correctionCount + 1];
            n[0] = 1;
            for (i = 1; i <= correctionCount; i++)
            {
                n[i] = 0;
            }
            // Each pass multiplies n by (x + e[i]). Coefficients are stored lowest first, and the
            // top one stays 1.
            for (i = 1; i <= correctionCount; i++)
            {
                n[i] = n[i - 1];
                for (j = i - 1; j >= 1; j--)
                {
                    n[j] = n[j - 1] ^ Multiply(n[j], e[i], d, e, fieldSize);
                }
                n[0] = Multiply(n[0], e[i], d, e, fieldSize);
            }
            byte[] o = new byte[correctionCount + 1];
            // Shift-register division: k feeds back the next data value XOR the leading remainder
            // term, and the remainder moves up one place. o[correctionCount] is never written and
            // stays 0. The result holds correctionCount check values, highest degree first,
            // followed by that 0.
            for (i = 0; i < dataLength; i++)
            {
                k = o[0] ^ data[i];
                for (j = 0; j < correctionCount; j++)
                {
                    o[j] = (byte)(o[j + 1] ^ Multiply(k, n[correctionCount - j - 1], d, e, fieldSize));
                }
            }

            return o;
        }

        /// <summary>
        /// Same steps as the byte overload, with short storage for data and result.
        /// </summary>
        public static short[] ComputeErrorCorrection(short[] data
            , int dataLength, int correctionCount, int fieldSize, int primitive)
        {
            int i, j;
            int k;
            int[] d = new int[fieldSize];
            int[] e = new int[fieldSize];
            d[0] = 1 - fieldSize;
            e[0] = 1;
            for (i = 1; i < fieldSize; i++)
            {
                e[i] = e[i - 1] * 2;
                if (e[i] >= fieldSize)
                    e[i] = e[i] ^ primitive;

                d[e[i]] = i;
            }
            int[] n = new int[correctionCount + 1];
            n[0] = 1;
            for (i = 1; i <= correctionCount; i++)
            {
                n[i] = 0;
            }
            for (i = 1; i <= correctionCount; i++)
            {
                n[i] = n[i - 1];
                for (j = i - 1; j >= 1; j--)
                {
                    n[j] = n[j - 1] ^ Multiply(n[j], e[i], d, e, fieldSize);
                }
                n[0] = Multiply(n[0], e[i], d, e, fieldSize);
            }
            short[] o = new short[correctionCount + 1];
            for (i = 0; i < dataLength; i++)
            {
                k = o[0] ^ data[i];
                for (j = 0; j < correctionCount; j++)
                {
                    o[j] = (short)(o[j + 1] ^ Multiply(k, n[correctionCount - j - 1], d, e, fieldSize));
                }
            }

            return o;
        }
    }
}
