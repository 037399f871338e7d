/*
 * Builds the character table and check-character rule for a four-state postal barcode framed by
 * '(' and ')'. Initialize fills colorID with one PdfPostalSymbolInfo per allowed character and
 * builds the 6×6 checkSymbolTable. GetCheckSumSymbols then reads those check values for each data
 * character and turns them into one extra check character. Initialize must therefore run before
 * GetCheckSumSymbols, because both the table and the check values are created there.
 */
using System;
using Mivoza.Pdf.Pcl;

namespace Mivoza.Pdf.Graphics
{
    /// <summary>
    /// Represents Royal Mail 4-state Customer Code barcode or RM4SCC.
    /// </summary>
    public class PdfRm4sccBarcode : PdfPostalBarcode
    {
        /// <summary>
        /// A lookup grid indexed as [row][column], where the row and column come from the two
        /// modulo-6 sums in GetCheckSumSymbols; it is null until Initialize runs.
        /// </summary>
        private char[][] checkSymbolTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfRm4sccBarcode"/> class.
        /// </summary>
        public PdfRm4sccBarcode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfRm4sccBarcode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="System.FormatException">The length of the <paramref name="data"/> is not valid.-or-<paramref name="data"/> does not contain valid symbols for target barcode standard.</exception>
        public PdfRm4sccBarcode(string data)
            : base(data)
        {
        }

        protected override void Initialize()
        {
            // The base call comes first so the start, stop, checksum and symbol-set values
            // assigned below replace whatever the postal base sets.
            base.Initialize();

            startSymbol = '(';
            stopSymbol = ')';
            enableCheckSum = true;
            allowedSymbols = CA2;

            // Each entry at [r][c] is the character whose check value is 0x0r0c; for example 'M'
            // has 0x0405 and sits at row 4, column 5, and 'Z' has 0x0000 and sits at [0][0].
            checkSymbolTable = new char[][]
            {
                new char[] { 'Z', 'U', 'V', 'W', 'X', 'Y' },
                new char[] { '5', '0', '1', '2', '3', '4' },
                new char[] { 'B', '6', '7', '8', '9', 'A' },
                new char[] { 'H', 'C', 'D', 'E', 'F', 'G' },
                new char[] { 'N', 'I', 'J', 'K', 'L', 'M' },
                new char[] { 'T', 'O', 'P', 'Q', 'R', 'S' }
            };

            // In each check value the high byte is the character's row (0 to 5) and the low byte
            // is its column (0 to 5); both are summed separately in GetCheckSumSymbols.
            colorID['0'] = new PdfPostalSymbolInfo((char)0x30, 0x0101, new byte[] { 0, 0, 2, 2 });
            colorID['1'] = new PdfPostalSymbolInfo((char)0x31, 0x0102, new byte[] { 0, 6, 3, 2 });
            colorID['2'] = new PdfPostalSymbolInfo((char)0x32, 0x0103, new byte[] { 0, 6, 2, 3 });
            colorID['3'] = new PdfPostalSymbolInfo((char)0x33, 0x0104, new byte[] { 6, 0, 3, 2 });
            colorID['4'] = new PdfPostalSymbolInfo((char)0x34, 0x0105, new byte[] { 6, 0, 2, 3 });
            colorID['5'] = new PdfPostalSymbolInfo((char)0x35, 0x0100, new byte[] { 6, 6, 3, 3 });
            colorID['6'] = new PdfPostalSymbolInfo((char)0x36, 0x0201, new byte[] { 0, 3, 6, 2 });
            colorID['7'] = new PdfPostalSymbolInfo((char)0x37, 0x0202, new byte[] { 0, 2, 0, 2 });
            colorID['8'] = new PdfPostalSymbolInfo((char)0x38, 0x0203, new byte[] { 0, 2, 6, 3 });
            colorID['9'] = new PdfPostalSymbolInfo((char)0x39, 0x0204, new byte[] { 6, 3, 0, 2 });
            colorID['A'] = new PdfPostalSymbolInfo((char)0x41, 0x0205, new byte[] { 6, 3, 6, 3 });
            colorID['B'] = new PdfPostalSymbolInfo((char)0x42, 0x0200, new byte[] { 6, 2, 0, 3 });
            colorID['C'] = new PdfPostalSymbolInfo((char)0x43, 0x0301, new byte[] { 0, 3, 2, 6 });
            colorID['D'] = new PdfPostalSymbolInfo((char)0x44, 0x0302, new byte[] { 0, 2, 3, 6 });
            colorID['E'] = new PdfPostalSymbolInfo((char)0x45, 0x0303, new byte[] { 0, 2, 2, 0 });
            colorID['F'] = new PdfPostalSymbolInfo((char)0x46, 0x0304, new byte[] { 6, 3, 3, 6 });
            colorID['G'] = new PdfPostalSymbolInfo((char)0x47, 0x0305, new byte[] { 6, 3, 2, 0 });
            colorID['H'] = new PdfPostalSymbolInfo((char)0x48, 0x0300, new byte[] { 6, 2, 3, 0 });
            colorID['I'] = new PdfPostalSymbolInfo((char)0x49, 0x0401, new byte[] { 3, 0, 6, 2 });
            colorID['J'] = new PdfPostalSymbolInfo((char)0x4A, 0x0402, new byte[] { 3, 6, 0, 2 });
            colorID['K'] = new PdfPostalSymbolInfo((char)0x4B, 0x0403, new byte[] { 3, 6, 6, 3 });
            colorID['L'] = new PdfPostalSymbolInfo((char)0x4C, 0x0404, new byte[] { 2, 0, 0, 2 });
            colorID['M'] = new PdfPostalSymbolInfo((char)0x4D, 0x0405, new byte[] { 2, 0, 6, 3 });
            colorID['N'] = new PdfPostalSymbolInfo((char)0x4E, 0x0400, new byte[] { 2, 6, 0, 3 });
            colorID['O'] = new PdfPostalSymbolInfo((char)0x4F, 0x0501, new byte[] { 3, 0, 2, 6 });
            colorID['P'] = new PdfPostalSymbolInfo((char)0x50, 0x0502, new byte[] { 3, 6, 3, 6 });
            colorID['Q'] = new PdfPostalSymbolInfo((char)0x51, 0x0503, new byte[] { 3, 6, 2, 0 });
            colorID['R'] = new PdfPostalSymbolInfo((char)0x52, 0x0504, new byte[] { 2, 0, 3, 6 });
            colorID['S'] = new PdfPostalSymbolInfo((char)0x53, 0x0505, new byte[] { 2, 0, 2, 0 });
            colorID['T'] = new PdfPostalSymbolInfo((char)0x54, 0x0500, new byte[] { 2, 6, 3, 0 });
            colorID['U'] = new PdfPostalSymbolInfo((char)0x55, 0x0001, new byte[] { 3, 3, 6, 6 });
            colorID['V'] = new PdfPostalSymbolInfo((char)0x56, 0x0002, new byte[] { 3, 2, 0, 6 });
            colorID['W'] = new PdfPostalSymbolInfo((char)0x57, 0x0003, new byte[] { 3, 2, 6, 0 });
            colorID['X'] = new PdfPostalSymbolInfo((char)0x58, 0x0004, new byte[] { 2, 3, 0, 6 });
            colorID['Y'] = new PdfPostalSymbolInfo((char)0x59, 0x0005, new byte[] { 2, 3, 6, 0 });
            colorID['Z'] = new PdfPostalSymbolInfo((char)0x5A, 0x0000, new byte[] { 2, 2, 0, 0 });
            // The start and stop characters get check value 0 and a single-entry array; the
            // checksum loop walks only data, so these two are never counted.
            colorID['('] = new PdfPostalSymbolInfo((char)0x28, 0x0000, new byte[] { 3 });
            colorID[')'] = new PdfPostalSymbolInfo((char)0x29, 0x0000, new byte[] { 2 });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            // When the checksum is switched off, no check characters are produced and null is
            // returned below.
            if (enableCheckSum)
            {
                var symbols = new char[1];
                int check1 = 0, check2 = 0;

                // Empty data leaves both sums at 0, which selects 'Z'.
                for (int i = 0; i < data.Length; i++)
                {
                    // Every data character must have an entry in colorID that is a
                    // PdfPostalSymbolInfo, because the cast reads its CheckValue.
                    var info = (PdfPostalSymbolInfo)colorID[data[i]];
                    // Shifting right by 8 keeps the row part, and masking with 0xFF keeps the
                    // column part.
                    check1 += info.CheckValue >> 8;
                    check2 += info.CheckValue & 0xFF;
                }

                // For example, "AB" gives row sums 2 + 2 = 4 and column sums 5 + 0 = 5, so the
                // check character is checkSymbolTable[4][5] = 'M'.
                check1 %= 6;
                check2 %= 6;
                // Since both sums are reduced modulo 6, the indexes always fall inside the 6×6
                // table.
                symbols[0] = checkSymbolTable[check1][check2];

                return symbols;
            }

            return null;
        }
    }
}
